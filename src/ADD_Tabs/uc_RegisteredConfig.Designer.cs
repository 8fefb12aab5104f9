namespace CysaVex.ADD_Tabs
{
    partial class uc_RegisteredConfig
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
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblLogin = new System.Windows.Forms.Label();
            this.checkBoxForcedUpdate = new System.Windows.Forms.CheckBox();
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
            this.lblName.Text = "Plugin is registered";
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Location = new System.Drawing.Point(10, 46);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(54, 13);
            this.lblCompany.TabIndex = 1;
            this.lblCompany.Text = "Company:";
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(10, 65);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(47, 13);
            this.lblProduct.TabIndex = 2;
            this.lblProduct.Text = "Product:";
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new System.Drawing.Point(10, 84);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(36, 13);
            this.lblLogin.TabIndex = 3;
            this.lblLogin.Text = "Login:";
            // 
            // checkBoxForcedUpdate
            // 
            this.checkBoxForcedUpdate.AutoSize = true;
            this.checkBoxForcedUpdate.Location = new System.Drawing.Point(13, 115);
            this.checkBoxForcedUpdate.Name = "checkBoxForcedUpdate";
            this.checkBoxForcedUpdate.Size = new System.Drawing.Size(380, 17);
            this.checkBoxForcedUpdate.TabIndex = 4;
            this.checkBoxForcedUpdate.Text = "Update the list of services on the computer before reading the installed build";
            this.checkBoxForcedUpdate.UseVisualStyleBackColor = true;
            // 
            // uc_RegisteredConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.checkBoxForcedUpdate);
            this.Name = "uc_RegisteredConfig";
            this.Size = new System.Drawing.Size(550, 350);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.Label lblCompany;
        public System.Windows.Forms.Label lblProduct;
        public System.Windows.Forms.Label lblLogin;
        public System.Windows.Forms.CheckBox checkBoxForcedUpdate;
    }
}
