using System;
using System.Windows.Forms;
using CysaVex.Models;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll showes each step of reading the build installed on the computer.
    /// </summary>
    public partial class uc_ProcessFetchInstalledBuilds : UserControl
    {
        uc_Computer parent = null;

        public uc_ProcessFetchInstalledBuilds(uc_Computer parent)
        {
            InitializeComponent();
            this.parent = parent;
        }

        /// <summary>
        /// Show the current step which is processing now; an error takes precedence over the status.
        /// </summary>
        public void setState(PluginState pluginState)
        {
            pBarFetchingInstalledBuilds.Value = Math.Min(pluginState.step, pBarFetchingInstalledBuilds.Maximum);
            if (!string.IsNullOrEmpty(pluginState.error))
                lblStatusInstalledBuilds.Text = "Error: " + pluginState.error;
            else if (!string.IsNullOrEmpty(pluginState.status))
                lblStatusInstalledBuilds.Text = "Status: " + pluginState.status;
        }
    }
}
