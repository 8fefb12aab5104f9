// Stand-in for the host's IMenu interface: the members that the host calls.
using System.Windows.Forms;

namespace LabTech.Interfaces
{
    public interface IMenu
    {
        string Name { get; }
        void Initialize(IControlCenter host);
        MenuItem[] CreateMainMenu();
        MenuItem[] CreateToolsMenu();
        MenuItem[] CreateViewMenu();
        void Decommision();
    }
}
