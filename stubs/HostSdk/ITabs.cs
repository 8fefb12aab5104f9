// Stand-in for the host's ITabs interface: the host hands each tab page to the plug-in to fill.
using System.Windows.Forms;

namespace LabTech.Interfaces
{
    public interface ITabs
    {
        string Name { get; }
        void Initialize(IControlCenter host);
        void ConfigInit(TabPage page);
        void ComputerInit(int computerId, TabPage page);
        void Decommision();
    }
}
