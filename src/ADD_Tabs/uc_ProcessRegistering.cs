using System;
using System.Windows.Forms;
using CysaVex.Models;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll shows each step of the registration, for a computer's tab or for the
    /// config tab, and leads back to the Registering view after an error.
    /// </summary>
    public partial class uc_ProcessRegistering : UserControl
    {
        private uc_Computer computerParent = null;
        private uc_Config configParent = null;

        public uc_ProcessRegistering(uc_Computer parent)
        {
            InitializeComponent();
            this.computerParent = parent;
        }

        public uc_ProcessRegistering(uc_Config parent)
        {
            InitializeComponent();
            this.configParent = parent;
        }

        public void setState(PluginState pluginState)
        {
            showStep(pluginState.step, pluginState.status, pluginState.error);
        }

        public void setState(GeneralPluginState pluginState)
        {
            showStep(pluginState.step, pluginState.status, pluginState.error);
        }

        /// <summary>
        /// An error takes precedence over the status and shows the way back.
        /// </summary>
        private void showStep(int step, string status, string error)
        {
            pBarRegistering.Value = Math.Min(step, pBarRegistering.Maximum);
            if (!string.IsNullOrEmpty(error))
            {
                lblStatusInitProcess.Text = "Error: " + error;
                btnBack.Visible = true;
            }
            else if (!string.IsNullOrEmpty(status))
            {
                lblStatusInitProcess.Text = "Status: " + status;
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (computerParent != null)
            {
                computerParent.PluginState = new PluginState(computerParent.mComputerID, StateOfPlugin.Registering, 0);
                computerParent.switchModOfPlugin();
            }
            else
            {
                configParent.PluginState = new GeneralPluginState(GeneralStateOfPlugin.Registering, 0);
                configParent.switchModOfPlugin();
            }
        }
    }
}
