using LabTech.Interfaces;
using System;
using System.Windows.Forms;


namespace CysaVex
{
    #region Menus
    public class clsMenus : IMenu
    {
        IControlCenter objHost;
        Form F;


        public string Name
        {
            get { return Globals.PluginName + " Menu v" + Globals.mVersion; }
        }

        public MenuItem[] CreateMainMenu()
        {

            return null;
        }

        public MenuItem[] CreateToolsMenu()
        {
            return null;
        }

        private void ShowApprovalForm(object sender, EventArgs e)
        {
            if (F != null && !F.IsDisposed)
                F.BringToFront();
            else
            {
                F = new Form();
                F.Text = "Hello World";
                F.Show();
            }

        }

        public MenuItem[] CreateViewMenu()
        {
            var menu = new MenuItem[1];
            var item = new MenuItem("HELLO WORLD", ShowApprovalForm);
            menu[0] = item;
            return menu;
        }

        public void Decommision()
        {
            if (F != null && !F.IsDisposed)
            {
                F.Close();
                F.Dispose();
            }
            objHost = null;
        }

        public void Initialize(IControlCenter Host)
        {
            objHost = Host;
        }
    }
    #endregion
}
