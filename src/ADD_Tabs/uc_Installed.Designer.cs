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
            this.button1 = new System.Windows.Forms.Button();
            this.lblInstalledVersion = new System.Windows.Forms.Label();
            this.lblInstalledEdition = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnUninstall = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(195, 134);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 25);
            this.button1.TabIndex = 22;
            this.button1.Text = "Update";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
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
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(9, 11);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(219, 20);
            this.label14.TabIndex = 18;
            this.label14.Text = "Backup Agent Information";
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
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblInstalledVersion);
            this.Controls.Add(this.lblInstalledEdition);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.btnUninstall);
            this.Name = "uc_Installed";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button button1;
        public System.Windows.Forms.Label lblInstalledVersion;
        public System.Windows.Forms.Label lblInstalledEdition;
        public System.Windows.Forms.Label label14;
        public System.Windows.Forms.Button btnUninstall;
    }
}
