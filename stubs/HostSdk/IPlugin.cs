// Stand-in for the host's IPlugin interface: the members that the host calls or the plug-in implements explicitly.
namespace LabTech.Interfaces
{
    public interface IPlugin
    {
        string Name { get; }
        int Version { get; }
        string hMD5 { get; set; }
        bool IsCompatible(IControlCenter host);
        bool IsLicensed(IControlCenter host);
        bool Install(IControlCenter host);
        bool Remove(IControlCenter host);
    }
}
