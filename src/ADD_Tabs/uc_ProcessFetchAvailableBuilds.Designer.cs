namespace CysaVex.ADD_Tabs
{
    partial class uc_ProcessFetchAvailableBuilds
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
            this.lblStatusAvailableBuilds = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.pBarFetchingAvailableBuilds = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblMainInfo = new System.Windows.Forms.Label();
            this.btnTryAgain = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatusAvailableBuilds
            // 
            this.lblStatusAvailableBuilds.AutoSize = true;
            this.lblStatusAvailableBuilds.Location = new System.Drawing.Point(10, 136);
            this.lblStatusAvailableBuilds.Name = "lblStatusAvailableBuilds";
            this.lblStatusAvailableBuilds.Size = new System.Drawing.Size(153, 13);
            this.lblStatusAvailableBuilds.TabIndex = 29;
            this.lblStatusAvailableBuilds.Text = "Status: Connecting to server ...";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(9, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(219, 20);
            this.lblName.TabIndex = 26;
            this.lblName.Text = "Backup Agent Information";
            // 
            // pBarFetchingAvailableBuilds
            // 
            this.pBarFetchingAvailableBuilds.BackColor = System.Drawing.SystemColors.Info;
            this.pBarFetchingAvailableBuilds.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.pBarFetchingAvailableBuilds.Location = new System.Drawing.Point(12, 108);
            this.pBarFetchingAvailableBuilds.Name = "pBarFetchingAvailableBuilds";
            this.pBarFetchingAvailableBuilds.Size = new System.Drawing.Size(271, 19);
            this.pBarFetchingAvailableBuilds.TabIndex = 28;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Location = new System.Drawing.Point(10, 85);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(51, 13);
            this.lblProgress.TabIndex = 27;
            this.lblProgress.Text = "Progress:";
            // 
            // lblMainInfo
            // 
            this.lblMainInfo.AutoSize = true;
            this.lblMainInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainInfo.Location = new System.Drawing.Point(10, 40);
            this.lblMainInfo.Name = "lblMainInfo";
            this.lblMainInfo.Size = new System.Drawing.Size(496, 16);
            this.lblMainInfo.TabIndex = 25;
            this.lblMainInfo.Text = "Please wait until information about available builds will be received from the server.";
            // 
            // btnTryAgain
            // 
            this.btnTryAgain.Location = new System.Drawing.Point(209, 187);
            this.btnTryAgain.Name = "btnTryAgain";
            this.btnTryAgain.Size = new System.Drawing.Size(75, 23);
            this.btnTryAgain.TabIndex = 30;
            this.btnTryAgain.Text = "Try Again";
            this.btnTryAgain.UseVisualStyleBackColor = true;
            this.btnTryAgain.Visible = false;
            this.btnTryAgain.Click += new System.EventHandler(this.btnTryAgain_Click);
            // 
            // uc_ProcessFetchAvailableBuilds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnTryAgain);
            this.Controls.Add(this.lblStatusAvailableBuilds);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.pBarFetchingAvailableBuilds);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblMainInfo);
            this.Name = "uc_ProcessFetchAvailableBuilds";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lblStatusAvailableBuilds;
        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.ProgressBar pBarFetchingAvailableBuilds;
        public System.Windows.Forms.Label lblProgress;
        public System.Windows.Forms.Label lblMainInfo;
        private System.Windows.Forms.Button btnTryAgain;
    }
}
