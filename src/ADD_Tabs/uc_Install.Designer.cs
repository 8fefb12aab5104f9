namespace CysaVex.ADD_Tabs
{
    partial class uc_Install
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
            this.btnDownload = new System.Windows.Forms.Button();
            this.lblClientPass = new System.Windows.Forms.Label();
            this.lblClientLogin = new System.Windows.Forms.Label();
            this.cmbUsers = new System.Windows.Forms.ComboBox();
            this.cmbBuilds = new System.Windows.Forms.ComboBox();
            this.txtClientPass = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblMainInfo = new System.Windows.Forms.Label();
            this.checkBoxSpecifyUser = new System.Windows.Forms.CheckBox();
            this.lblBuilds = new System.Windows.Forms.Label();
            this.btnTryAgain = new System.Windows.Forms.Button();
            this.linkToSite = new System.Windows.Forms.LinkLabel();
            this.lblNotRequested = new System.Windows.Forms.Label();
            this.lblAfterRequest = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(177, 212);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(167, 23);
            this.btnDownload.TabIndex = 19;
            this.btnDownload.Text = "Download and Install";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            this.btnDownload.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnDownload_KeyDown);
            // 
            // lblClientPass
            // 
            this.lblClientPass.AutoSize = true;
            this.lblClientPass.Location = new System.Drawing.Point(74, 173);
            this.lblClientPass.Name = "lblClientPass";
            this.lblClientPass.Size = new System.Drawing.Size(56, 13);
            this.lblClientPass.TabIndex = 16;
            this.lblClientPass.Text = "Password:";
            // 
            // lblClientLogin
            // 
            this.lblClientLogin.AutoSize = true;
            this.lblClientLogin.Location = new System.Drawing.Point(92, 144);
            this.lblClientLogin.Name = "lblClientLogin";
            this.lblClientLogin.Size = new System.Drawing.Size(36, 13);
            this.lblClientLogin.TabIndex = 17;
            this.lblClientLogin.Text = "Login:";
            // 
            // cmbUsers
            // 
            this.cmbUsers.Enabled = false;
            this.cmbUsers.FormattingEnabled = true;
            this.cmbUsers.Location = new System.Drawing.Point(129, 141);
            this.cmbUsers.Name = "cmbUsers";
            this.cmbUsers.Size = new System.Drawing.Size(215, 21);
            this.cmbUsers.TabIndex = 25;
            // 
            // cmbBuilds
            // 
            this.cmbBuilds.FormattingEnabled = true;
            this.cmbBuilds.Location = new System.Drawing.Point(129, 77);
            this.cmbBuilds.Name = "cmbBuilds";
            this.cmbBuilds.Size = new System.Drawing.Size(215, 21);
            this.cmbBuilds.TabIndex = 20;
            this.cmbBuilds.SelectedIndexChanged += new System.EventHandler(this.cmbBuilds_SelectedIndexChanged);
            // 
            // txtClientPass
            // 
            this.txtClientPass.Enabled = false;
            this.txtClientPass.Location = new System.Drawing.Point(129, 170);
            this.txtClientPass.Name = "txtClientPass";
            this.txtClientPass.Size = new System.Drawing.Size(215, 20);
            this.txtClientPass.TabIndex = 24;
            this.txtClientPass.UseSystemPasswordChar = true;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(9, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(219, 20);
            this.lblName.TabIndex = 22;
            this.lblName.Text = "Backup Agent Information";
            // 
            // lblMainInfo
            // 
            this.lblMainInfo.AutoSize = true;
            this.lblMainInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainInfo.Location = new System.Drawing.Point(11, 41);
            this.lblMainInfo.Name = "lblMainInfo";
            this.lblMainInfo.Size = new System.Drawing.Size(178, 16);
            this.lblMainInfo.TabIndex = 21;
            this.lblMainInfo.Text = "Backup agent is not installed";
            // 
            // checkBoxSpecifyUser
            // 
            this.checkBoxSpecifyUser.AutoSize = true;
            this.checkBoxSpecifyUser.Location = new System.Drawing.Point(15, 116);
            this.checkBoxSpecifyUser.Name = "checkBoxSpecifyUser";
            this.checkBoxSpecifyUser.Size = new System.Drawing.Size(138, 17);
            this.checkBoxSpecifyUser.TabIndex = 23;
            this.checkBoxSpecifyUser.Text = "Specify user credentials";
            this.checkBoxSpecifyUser.UseVisualStyleBackColor = true;
            this.checkBoxSpecifyUser.CheckedChanged += new System.EventHandler(this.checkBoxSpecifyUser_CheckedChanged);
            // 
            // lblBuilds
            // 
            this.lblBuilds.AutoSize = true;
            this.lblBuilds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuilds.Location = new System.Drawing.Point(12, 81);
            this.lblBuilds.Name = "lblBuilds";
            this.lblBuilds.Size = new System.Drawing.Size(116, 13);
            this.lblBuilds.TabIndex = 18;
            this.lblBuilds.Text = "Select Edition to install:";
            // 
            // btnTryAgain
            // 
            this.btnTryAgain.Location = new System.Drawing.Point(240, 137);
            this.btnTryAgain.Name = "btnTryAgain";
            this.btnTryAgain.Size = new System.Drawing.Size(73, 23);
            this.btnTryAgain.TabIndex = 26;
            this.btnTryAgain.Text = "Try again";
            this.btnTryAgain.UseVisualStyleBackColor = true;
            this.btnTryAgain.Visible = false;
            this.btnTryAgain.Click += new System.EventHandler(this.btnTryAgain_Click);
            this.btnTryAgain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.btnTryAgain_KeyDown);
            // 
            // linkToSite
            // 
            this.linkToSite.AutoSize = true;
            this.linkToSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkToSite.Location = new System.Drawing.Point(308, 114);
            this.linkToSite.Name = "linkToSite";
            this.linkToSite.Size = new System.Drawing.Size(38, 16);
            this.linkToSite.TabIndex = 27;
            this.linkToSite.TabStop = true;
            this.linkToSite.Text = "here.";
            this.linkToSite.Visible = false;
            this.linkToSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkToSite_LinkClicked);
            // 
            // lblNotRequested
            // 
            this.lblNotRequested.AutoSize = true;
            this.lblNotRequested.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNotRequested.Location = new System.Drawing.Point(21, 114);
            this.lblNotRequested.Name = "lblNotRequested";
            this.lblNotRequested.Size = new System.Drawing.Size(388, 16);
            this.lblNotRequested.TabIndex = 30;
            this.lblNotRequested.Text = "Build for this edition has NOT been requested. Request";
            this.lblNotRequested.Visible = false;
            // 
            // lblAfterRequest
            // 
            this.lblAfterRequest.AutoSize = true;
            this.lblAfterRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblAfterRequest.Location = new System.Drawing.Point(51, 140);
            this.lblAfterRequest.Name = "lblAfterRequest";
            this.lblAfterRequest.Size = new System.Drawing.Size(222, 16);
            this.lblAfterRequest.TabIndex = 31;
            this.lblAfterRequest.Text = "After Request have been made";
            this.lblAfterRequest.Visible = false;
            // 
            // uc_Install
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAfterRequest);
            this.Controls.Add(this.linkToSite);
            this.Controls.Add(this.lblNotRequested);
            this.Controls.Add(this.txtClientPass);
            this.Controls.Add(this.lblClientPass);
            this.Controls.Add(this.btnTryAgain);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.lblClientLogin);
            this.Controls.Add(this.cmbUsers);
            this.Controls.Add(this.cmbBuilds);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblMainInfo);
            this.Controls.Add(this.checkBoxSpecifyUser);
            this.Controls.Add(this.lblBuilds);
            this.Name = "uc_Install";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button btnDownload;
        public System.Windows.Forms.Label lblClientPass;
        public System.Windows.Forms.Label lblClientLogin;
        public System.Windows.Forms.ComboBox cmbUsers;
        public System.Windows.Forms.ComboBox cmbBuilds;
        public System.Windows.Forms.TextBox txtClientPass;
        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.Label lblMainInfo;
        public System.Windows.Forms.CheckBox checkBoxSpecifyUser;
        public System.Windows.Forms.Label lblBuilds;
        private System.Windows.Forms.Button btnTryAgain;
        private System.Windows.Forms.LinkLabel linkToSite;
        private System.Windows.Forms.Label lblNotRequested;
        private System.Windows.Forms.Label lblAfterRequest;
    }
}
