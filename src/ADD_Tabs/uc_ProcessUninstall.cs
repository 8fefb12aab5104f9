/*
 * Shows the uninstall progress for one computer from each PluginState passed to setState. Once the
 * state reaches DeleteIsComplete, it offers a Continue button that gives the owning uc_Computer a
 * fresh state and asks it to switch views.
 */
using System;
using System.Windows.Forms;
using CysaVex.Models;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll showes each step of uninstalling the build, and the way on when the
    /// uninstall has ended (DeleteIsComplete).
    /// </summary>
    public partial class uc_ProcessUninstall : UserControl
    {
        uc_Computer parent = null;

        public uc_ProcessUninstall(uc_Computer parent)
        {
            InitializeComponent();
            this.parent = parent;
        }

        public void setState(PluginState pluginState)
        {
            // The step is capped at the bar's Maximum of 3, so a step of 5 shows a full bar
            // instead of exceeding the range.
            pBarUninstall.Value = Math.Min(pluginState.step, pBarUninstall.Maximum);
            // An error outranks the status; when both are empty, the label keeps its previous
            // text.
            if (!string.IsNullOrEmpty(pluginState.error))
                lblStatusUninstall.Text = "Error: " + pluginState.error;
            else if (!string.IsNullOrEmpty(pluginState.status))
                lblStatusUninstall.Text = "Status: " + pluginState.status;
            // This is re-evaluated on every call, so the button hides again for any later state
            // other than DeleteIsComplete.
            btnContinue.Visible = pluginState.state == StateOfPlugin.DeleteIsComplete;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // Restarts at step 0 of AfterRegisteringGetFromDBInstalledBuilds, the same state that
            // a successful install's Continue leads to.
            parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.AfterRegisteringGetFromDBInstalledBuilds, 0);
            parent.switchModOfPlugin();
        }
    }
}
