/*
 * Permission provider that grants nothing: it returns an empty permission set for every user,
 * whatever the id, admin flag or classes. Initialize stores the host and Decommision clears it.
 */
using System.Collections;
using LabTech.Interfaces;


namespace CysaVex
{
    #region Permissions
    public class clsPermissions : IPermissions
    {
        IControlCenter objHost;

        public string Name
        {
            get { return Globals.PluginName + " Permissions v" + Globals.mVersion; }
        }

        void DoInitialSetup()
        {
        }

        public void Decommision()
        {
            objHost = null;
        }

        public Hashtable GetPermissionSet(int UserID, bool IsSuperAdmin, string UserClasses)
        {
            var Permissions = new Hashtable();

            return Permissions;
        }

        public void Initialize(IControlCenter Host)
        {
            objHost = Host;
        }
    }
    #endregion
}
