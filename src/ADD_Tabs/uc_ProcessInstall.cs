using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CysaVex.Models;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll showes each step of the download and install script, the logs of the
    /// operation, and the way on when the script has ended.
    /// </summary>
    public partial class uc_ProcessInstall : UserControl
    {
        uc_Computer parent = null;
        PluginState pluginState = null;

        public uc_ProcessInstall(uc_Computer parent)
        {
            InitializeComponent();
            this.parent = parent;
        }

        /// <summary>
        /// Show the current step; step 9 ends the script, in failure when it has an error.
        /// </summary>
        public void setState(PluginState pluginState)
        {
            this.pluginState = pluginState;
            pBarInstall.Value = Math.Min(pluginState.step, pBarInstall.Maximum);
            if (!string.IsNullOrEmpty(pluginState.error))
                lblStatusInstall.Text = "Error: " + pluginState.error;
            else if (!string.IsNullOrEmpty(pluginState.status))
                lblStatusInstall.Text = "Status: " + pluginState.status;
            btnContinue.Visible = pluginState.step == 9;
        }

        private void btnLogs_Click(object sender, EventArgs e)
        {
            List<Log> logs = parent.repo.GetLogsByOperID(parent.mComputerID, StateOfPlugin.ProcessInstall,
                Utility.ParseOperIDFromParams(pluginState.stateParams));
            // LogsDialog needs at least one entry; before the first step is logged there is none.
            if (logs != null && logs.Count > 0)
                new LogsDialog(logs).ShowDialog(this);
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(pluginState.error))
                parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.AfterRegisteringGetFromDBInstalledBuilds, 0);
            else
                parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.Install, 0);
            parent.switchModOfPlugin();
        }
    }
}
