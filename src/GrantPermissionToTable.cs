/*
 * Permission provider that answers every request with the same fixed table list, ignoring the user
 * id, admin flag and classes passed in. The host reference set by Initialize is used only to log
 * an error, and Decommision clears it.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using LabTech.Interfaces;


namespace CysaVex
{
    //Class that grants all users access to the plugin's SQL tables
    public class GrantPermissionToTable : IPermissions
    {
        IControlCenter controlCenterHost;
        public string Name
        {
            get { return Globals.PluginName; }
        }

        public Hashtable GetPermissionSet(int userId, bool isSuperAdmin, string userClasses)
        {
            try
            {
                // Each key is a database table name and each value is the access level granted on
                // that table.
                var reportTables = new Hashtable
                {
                    {"plugin_torbero_managedbackup_availablebuilds", "All"},
                    {"plugin_torbero_managedbackup_computers", "All"},
                    {"plugin_torbero_managedbackup_config", "All"},
                    {"plugin_torbero_managedbackup_init", "All"},
                    {"plugin_torbero_managedbackup_logs", "All"},
                    {"plugin_torbero_managedbackup_pluginstate", "All"},
                    {"plugin_torbero_managedbackup_users", "All"},
                    {"plugin_cloudberry_test", "All"},
                };

                return reportTables;
            }
            catch (Exception e)
            {
                // Logs the failing method and message through the host, then returns null instead
                // of a permission set.
                controlCenterHost.LogMessage(string.Format("Plugin {0} commited an error in {1} {2}",
                    Name, e.TargetSite.Name, e.Message));
                return null;
            }
        }

        public void Initialize(IControlCenter host)
        {
            controlCenterHost = host;
        }

        public void Decommision()
        {
            controlCenterHost = null;
        }
    }
}
