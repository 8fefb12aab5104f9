namespace CysaVex.ADD_Tabs
{
    partial class uc_ProcessRegistering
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
            this.pBarRegistering = new System.Windows.Forms.ProgressBar();
            this.lblStatusInitProcess = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(9, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(180, 20);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Plugin Registration";
            // 
            // lblMainInfo
            // 
            this.lblMainInfo.AutoSize = true;
            this.lblMainInfo.Location = new System.Drawing.Point(10, 40);
            this.lblMainInfo.Name = "lblMainInfo";
            this.lblMainInfo.Size = new System.Drawing.Size(300, 13);
            this.lblMainInfo.TabIndex = 1;
            this.lblMainInfo.Text = "Please wait until the plugin is registered on the server.";
            // 
            // pBarRegistering
            // 
            this.pBarRegistering.Location = new System.Drawing.Point(12, 75);
            this.pBarRegistering.Maximum = 3;
            this.pBarRegistering.Name = "pBarRegistering";
            this.pBarRegistering.Size = new System.Drawing.Size(271, 19);
            this.pBarRegistering.TabIndex = 2;
            // 
            // lblStatusInitProcess
            // 
            this.lblStatusInitProcess.AutoSize = true;
            this.lblStatusInitProcess.Location = new System.Drawing.Point(10, 105);
            this.lblStatusInitProcess.Name = "lblStatusInitProcess";
            this.lblStatusInitProcess.Size = new System.Drawing.Size(153, 13);
            this.lblStatusInitProcess.TabIndex = 3;
            this.lblStatusInitProcess.Text = "Status: Connecting to server ...";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(209, 135);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 23);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // uc_ProcessRegistering
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblMainInfo);
            this.Controls.Add(this.pBarRegistering);
            this.Controls.Add(this.lblStatusInitProcess);
            this.Controls.Add(this.btnBack);
            this.Name = "uc_ProcessRegistering";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.Label lblMainInfo;
        public System.Windows.Forms.ProgressBar pBarRegistering;
        public System.Windows.Forms.Label lblStatusInitProcess;
        public System.Windows.Forms.Button btnBack;
    }
}
