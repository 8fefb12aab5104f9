/*
 * Menu provider for the host: the main and tools menus add nothing, and the view menu adds one
 * item that opens a plain form titled Hello World. Only one form instance is kept, and a click
 * while it is open brings it to the front instead of opening another. Decommision closes and
 * disposes that form and drops the host reference.
 */
using LabTech.Interfaces;
using System;
using System.Windows.Forms;


namespace CysaVex
{
    #region Menus
    public class clsMenus : IMenu
    {
        IControlCenter objHost;
        Form helloWorldForm;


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

        private void ShowHelloWorldForm(object sender, EventArgs e)
        {
            // IsDisposed catches a form the user has already closed, which then gets replaced by a
            // new one.
            if (helloWorldForm != null && !helloWorldForm.IsDisposed)
                helloWorldForm.BringToFront();
            else
            {
                helloWorldForm = new Form();
                helloWorldForm.Text = "Hello World";
                helloWorldForm.Show();
            }

        }

        public MenuItem[] CreateViewMenu()
        {
            var menu = new MenuItem[1];
            var item = new MenuItem("HELLO WORLD", ShowHelloWorldForm);
            menu[0] = item;
            return menu;
        }

        public void Decommision()
        {
            if (helloWorldForm != null && !helloWorldForm.IsDisposed)
            {
                helloWorldForm.Close();
                helloWorldForm.Dispose();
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
