// Stand-in for the host program ("Control Center"): its main window, with the plug-in's menus, its
// config page and one computer's page. The computer page is not the first one shown, as in the host.
using System.Windows.Forms;
using LabTech.Interfaces;

namespace ControlCenter
{
    public class HostWindow : Form
    {
        public TabControl Pages { get; } = new TabControl { Dock = DockStyle.Fill };
        public TabPage ConfigPage { get; } = new TabPage("Plugin config");
        public TabPage ComputerPage { get; }

        public HostWindow(PluginHost plugins, int computerId)
        {
            Text = "Control Center";
            Width = 900;
            Height = 560;
            ComputerPage = new TabPage("Computer " + computerId);
            var mainMenu = new MainMenu();
            var mainItem = mainMenu.MenuItems.Add("Main");
            var toolsItem = mainMenu.MenuItems.Add("Tools");
            var viewItem = mainMenu.MenuItems.Add("View");
            foreach (IMenu menu in plugins.Menus)
            {
                AddItems(mainItem, menu.CreateMainMenu());
                AddItems(toolsItem, menu.CreateToolsMenu());
                AddItems(viewItem, menu.CreateViewMenu());
            }
            foreach (MenuItem item in new[] { mainItem, toolsItem })
                if (item.MenuItems.Count == 0) mainMenu.MenuItems.Remove(item);
            Menu = mainMenu;
            foreach (ITabs tabs in plugins.Tabs)
            {
                tabs.ConfigInit(ConfigPage);
                tabs.ComputerInit(computerId, ComputerPage);
            }
            Pages.TabPages.Add(ConfigPage);
            Pages.TabPages.Add(ComputerPage);
            Controls.Add(Pages);
            FormClosed += (s, e) => plugins.Stop();
        }

        private static void AddItems(MenuItem parent, MenuItem[] items)
        {
            if (items != null) parent.MenuItems.AddRange(items);
        }
    }
}
