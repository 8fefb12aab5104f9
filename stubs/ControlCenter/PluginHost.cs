// Stand-in for the host program ("Control Center"): loads the plug-in's assembly by reflection and
// drives its IPlugin, IPermissions, IMenu and ITabs classes as the host does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LabTech.Interfaces;

namespace ControlCenter
{
    public class PluginHost
    {
        public ControlCenter Host { get; }
        public IPlugin Plugin { get; }
        public List<IPermissions> Permissions { get; }
        public List<IMenu> Menus { get; }
        public List<ITabs> Tabs { get; }

        public PluginHost(ControlCenter host, string assemblyPath)
        {
            Host = host;
            Type[] types = Assembly.LoadFrom(assemblyPath).GetTypes().Where(t => t.IsClass && !t.IsAbstract).ToArray();
            Plugin = Create<IPlugin>(types).Single();
            Permissions = Create<IPermissions>(types);
            Menus = Create<IMenu>(types);
            Tabs = Create<ITabs>(types);
        }

        private static List<T> Create<T>(Type[] types)
        {
            return types.Where(t => typeof(T).IsAssignableFrom(t)).Select(t => (T)Activator.CreateInstance(t)).ToList();
        }

        /// <summary>
        /// Installs the plug-in the first time it is loaded into this database, then initializes its
        /// classes and logs each permission set. A plug-in that is not compatible or not licensed is
        /// not loaded.
        /// </summary>
        public bool Start()
        {
            if (!Plugin.IsCompatible(Host) || !Plugin.IsLicensed(Host))
            {
                Host.LogMessage("Plugin " + Plugin.Name + " is not compatible or not licensed; it is not loaded.");
                return false;
            }
            if (Host.Scalar("SELECT COUNT(*) FROM plugins WHERE Name = @name", "@name", Plugin.Name).ToString() == "0")
            {
                if (!Plugin.Install(Host)) return false;
                Host.Execute("INSERT INTO plugins (Name, Version) VALUES (@name, @version)", "@name", Plugin.Name, "@version", Plugin.Version);
                Host.LogMessage("Plugin " + Plugin.Name + " has been installed.");
            }
            foreach (IPermissions permissions in Permissions)
            {
                permissions.Initialize(Host);
                Hashtable set = permissions.GetPermissionSet(1, true, "");
                Host.LogMessage("Permission set of " + permissions.Name + ": " + (set == null || set.Count == 0 ? "empty" :
                    string.Join(", ", set.Cast<DictionaryEntry>().Select(e => e.Key + "=" + e.Value).OrderBy(s => s))));
            }
            foreach (IMenu menu in Menus) menu.Initialize(Host);
            foreach (ITabs tabs in Tabs) tabs.Initialize(Host);
            return true;
        }

        public bool Remove()
        {
            if (!Plugin.Remove(Host)) return false;
            Host.Execute("DELETE FROM plugins WHERE Name = @name", "@name", Plugin.Name);
            Host.LogMessage("Plugin " + Plugin.Name + " has been removed.");
            return true;
        }

        public void Stop()
        {
            foreach (IMenu menu in Menus) menu.Decommision();
            foreach (IPermissions permissions in Permissions) permissions.Decommision();
            foreach (ITabs tabs in Tabs) tabs.Decommision();
        }
    }
}
