namespace CysaVex.ADD_Tabs
{
    partial class uc_Installed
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
            this.btnUpdate = new System.Windows.Forms.Button();
            this.lblInstalledVersion = new System.Windows.Forms.Label();
            this.lblInstalledEdition = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.btnUninstall = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(195, 134);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(89, 25);
            this.btnUpdate.TabIndex = 22;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Visible = false;
            // 
            // lblInstalledVersion
            // 
            this.lblInstalledVersion.AutoSize = true;
            this.lblInstalledVersion.Location = new System.Drawing.Point(10, 65);
            this.lblInstalledVersion.Name = "lblInstalledVersion";
            this.lblInstalledVersion.Size = new System.Drawing.Size(45, 13);
            this.lblInstalledVersion.TabIndex = 20;
            this.lblInstalledVersion.Text = "Version:";
            // 
            // lblInstalledEdition
            // 
            this.lblInstalledEdition.AutoSize = true;
            this.lblInstalledEdition.Location = new System.Drawing.Point(10, 46);
            this.lblInstalledEdition.Name = "lblInstalledEdition";
            this.lblInstalledEdition.Size = new System.Drawing.Size(74, 13);
            this.lblInstalledEdition.TabIndex = 21;
            this.lblInstalledEdition.Text = "Installed build:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(9, 11);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(219, 20);
            this.lblName.TabIndex = 18;
            this.lblName.Text = "Backup Agent Information";
            // 
            // btnUninstall
            // 
            this.btnUninstall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUninstall.Location = new System.Drawing.Point(195, 101);
            this.btnUninstall.Name = "btnUninstall";
            this.btnUninstall.Size = new System.Drawing.Size(89, 25);
            this.btnUninstall.TabIndex = 16;
            this.btnUninstall.Text = "Uninstall";
            this.btnUninstall.UseVisualStyleBackColor = true;
            this.btnUninstall.Click += new System.EventHandler(this.btnUninstall_Click);
            // 
            // uc_Installed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.lblInstalledVersion);
            this.Controls.Add(this.lblInstalledEdition);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.btnUninstall);
            this.Name = "uc_Installed";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button btnUpdate;
        public System.Windows.Forms.Label lblInstalledVersion;
        public System.Windows.Forms.Label lblInstalledEdition;
        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.Button btnUninstall;
    }
}
