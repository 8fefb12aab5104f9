using System;
using CysaVex.Models;
using System.Windows.Forms;
using LabTech.Scripting;
using System.Web.UI.DataVisualization.Charting;
using LabTech.Interfaces;
using CysaVex.Workers;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// This user controll is the first tab of the plugin and represents the information about installed Backup agent.
    /// </summary>
    public partial class uc_Installed : UserControl
    {
        private uc_Computer parent = null;
        private buildTypes build = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">This user controll is the child of something</param>
        /// <param name="build">Object which contains information about installed build.</param>
        public uc_Installed(uc_Computer parent, buildTypes build)
        {
            InitializeComponent();
            this.parent = parent;
            this.build = build;
            // The labels keep their designer captions with the build's edition and version
            // appended, e.g. "Version:" becomes "Version: " plus the version; a null build leaves
            // them unchanged.
            setState(build);
        }

        /// <summary>
        /// Set the information about installed build.
        /// </summary>
        /// <param name="build"></param>
        private void setState(buildTypes build) {
            if (build != null)
            {
                lblInstalledEdition.Text += " " + build.StringForViewingWithoutVersion;
                lblInstalledVersion.Text += " " + build.Version;
            }
        }

        private void btnUninstall_Click(object sender, EventArgs e)
        {
            // The state is stored before the delete worker starts, so it cannot overwrite the
            // worker's first step, and the worker starts before the view switches; the detail
            // records the edition as its enum number and the version.
            parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.ProcessUninstall, 0, null, null, 
                String.Format("buildEdition={0} version={1}", (int)build.innerType, build.Version));
            parent.StartDeletingBuildWorker(build);
            parent.switchModOfPlugin();
        }
    }
}
