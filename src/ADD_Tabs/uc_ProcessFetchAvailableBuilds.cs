using System;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using CysaVex.Models;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll showes particalar step of receiving a list with available build from the server.
    /// </summary>
    public partial class uc_ProcessFetchAvailableBuilds : UserControl
    {
        uc_Computer parent = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This user controll is the child of something</param>
        public uc_ProcessFetchAvailableBuilds(uc_Computer parent)
        {
            try
            {
                InitializeComponent();
                this.parent = parent;
                pBarFetchingAvailableBuilds.Visible = true;
                pBarFetchingAvailableBuilds.Minimum = 0;
                // Progress runs from 0 to 3 and starts at 1, so the first step shows as under way.
                pBarFetchingAvailableBuilds.Maximum = 3;
                pBarFetchingAvailableBuilds.Value = 1;
                pBarFetchingAvailableBuilds.Step = 1;
            }
            catch (Exception ex)
            {
                lblMainInfo.Text = "In constructor: " + ex.Message;
            }
        }

        /// <summary>
        /// Show the current step which is processing now.
        /// </summary>
        /// <param name="pluginState"></param>
        public void setState(PluginState pluginState) {
            try
            {
                // The step is assigned directly, so a step outside 0–3 throws and is reported in
                // lblMainInfo.
                pBarFetchingAvailableBuilds.Value = pluginState.step;
                // A status takes precedence over an error; the retry button appears only for a
                // state that has an error and no status.
                if (!string.IsNullOrEmpty(pluginState.status))
                {
                    lblStatusAvailableBuilds.Text = "Status: " + pluginState.status;
                } else if (!String.IsNullOrEmpty(pluginState.error)) {
                    lblStatusAvailableBuilds.Text = "Error: " + pluginState.error;
                    btnTryAgain.Visible = true;
                }
            }
            catch (Exception ex) {
                lblMainInfo.Text = "In setState: " + ex.Message;
            }
        }

        private void btnTryAgain_Click(object sender, EventArgs e)
        {
            // A retry restarts the fetch at step 0.
            parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.ProcessGetAvailableBuilds, 0);
            parent.switchModOfPlugin();
        }
    }
}
