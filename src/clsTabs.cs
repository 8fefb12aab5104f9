/*
 * Fills the host's tab pages with the plug-in's controls. Initialize keeps the host interface, and
 * each config page or computer page gets a new control built with it. Decommision drops that
 * reference, so a page filled after it gets a null host.
 */
using LabTech.Interfaces;
using System.Windows.Forms;
using CysaVex.ADD_Tabs;


namespace CysaVex
{
    #region Tabs
    public class clsTabs : ITabs
    {
        IControlCenter objHost;

        public string Name
        {
            get { return Globals.PluginName + " Tabs v" + Globals.mVersion; }
        }

        public void ConfigInit(TabPage page)
        {
            page.Controls.Add(new uc_Config(objHost));
        }

        public void ComputerInit(int ID, TabPage page)
        {
            page.Controls.Add(new uc_Computer(ID, objHost));
        }

        public void Decommision()
        {
            objHost = null;
        }

        public void Initialize(IControlCenter Host)
        {
            objHost = Host;
        }
    }
    #endregion
}
