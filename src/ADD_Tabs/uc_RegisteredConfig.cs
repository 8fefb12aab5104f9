using System;
using System.Windows.Forms;
using CysaVex.Models;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll shows the registered owner on the config tab and switches the forced
    /// update of services that is done before the installed build is fetched.
    /// </summary>
    public partial class uc_RegisteredConfig : UserControl
    {
        private uc_Config parent = null;

        public uc_RegisteredConfig(uc_Config parent)
        {
            InitializeComponent();
            this.parent = parent;
            OwnerInfo ownerInfo = parent.repo.GetOwnerInfo();
            if (ownerInfo != null)
            {
                lblCompany.Text += " " + ownerInfo.Company;
                lblProduct.Text += " " + ownerInfo.Product;
                lblLogin.Text += " " + ownerInfo.Login;
            }
            // Read before the handler is attached, so showing the stored mode writes nothing.
            checkBoxForcedUpdate.Checked = parent.repo.IsForcedUpdateServices();
            checkBoxForcedUpdate.CheckedChanged += checkBoxForcedUpdate_CheckedChanged;
        }

        private void checkBoxForcedUpdate_CheckedChanged(object sender, EventArgs e)
        {
            parent.repo.SetModeUpdateServices(checkBoxForcedUpdate.Checked);
        }
    }
}
