namespace CysaVex.ADD_Tabs
{
    partial class uc_ProcessUninstall
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblMainInfo = new System.Windows.Forms.Label();
            this.pBarUninstall = new System.Windows.Forms.ProgressBar();
            this.lblStatusUninstall = new System.Windows.Forms.Label();
            this.btnContinue = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(9, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(219, 20);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Uninstalling the Backup Agent";
            // 
            // lblMainInfo
            // 
            this.lblMainInfo.AutoSize = true;
            this.lblMainInfo.Location = new System.Drawing.Point(10, 40);
            this.lblMainInfo.Name = "lblMainInfo";
            this.lblMainInfo.Size = new System.Drawing.Size(400, 13);
            this.lblMainInfo.TabIndex = 1;
            this.lblMainInfo.Text = "Please wait until the build is uninstalled from the computer.";
            // 
            // pBarUninstall
            // 
            this.pBarUninstall.Location = new System.Drawing.Point(12, 75);
            this.pBarUninstall.Maximum = 3;
            this.pBarUninstall.Name = "pBarUninstall";
            this.pBarUninstall.Size = new System.Drawing.Size(271, 19);
            this.pBarUninstall.TabIndex = 2;
            // 
            // lblStatusUninstall
            // 
            this.lblStatusUninstall.AutoSize = true;
            this.lblStatusUninstall.Location = new System.Drawing.Point(10, 105);
            this.lblStatusUninstall.Name = "lblStatusUninstall";
            this.lblStatusUninstall.Size = new System.Drawing.Size(120, 13);
            this.lblStatusUninstall.TabIndex = 3;
            this.lblStatusUninstall.Text = "Status: Sending the uninstall command...";
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(209, 135);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(75, 23);
            this.btnContinue.TabIndex = 4;
            this.btnContinue.Text = "Continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Visible = false;
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // uc_ProcessUninstall
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblMainInfo);
            this.Controls.Add(this.pBarUninstall);
            this.Controls.Add(this.lblStatusUninstall);
            this.Controls.Add(this.btnContinue);
            this.Name = "uc_ProcessUninstall";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.Label lblMainInfo;
        public System.Windows.Forms.ProgressBar pBarUninstall;
        public System.Windows.Forms.Label lblStatusUninstall;
        public System.Windows.Forms.Button btnContinue;
    }
}
