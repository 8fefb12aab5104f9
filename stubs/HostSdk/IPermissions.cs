// Stand-in for the host's IPermissions interface: the members that the host calls.
using System.Collections;

namespace LabTech.Interfaces
{
    public interface IPermissions
    {
        string Name { get; }
        void Initialize(IControlCenter host);
        Hashtable GetPermissionSet(int userId, bool isSuperAdmin, string userClasses);
        void Decommision();
    }
}
