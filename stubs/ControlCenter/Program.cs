// Stand-in for the host program ("Control Center"): its start.
using System;
using System.IO;
using System.Windows.Forms;

namespace ControlCenter
{
    public static class Program
    {
        /// <summary>
        /// Arguments: [remove]. Settings: CONTROLCENTER_DB (connection string), CONTROLCENTER_COMPUTER
        /// (the computer's id, 1 by default) and CONTROLCENTER_PLUGIN (the plug-in's assembly,
        /// CysaVex.dll beside the program by default).
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            string connectionString = Environment.GetEnvironmentVariable("CONTROLCENTER_DB");
            if (string.IsNullOrEmpty(connectionString))
            {
                Console.Error.WriteLine("Set CONTROLCENTER_DB to the connection string of the host's database.");
                return 2;
            }
            int computerId = int.Parse(Environment.GetEnvironmentVariable("CONTROLCENTER_COMPUTER") ?? "1");
            string pluginPath = Environment.GetEnvironmentVariable("CONTROLCENTER_PLUGIN")
                ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CysaVex.dll");

            var host = new ControlCenter(connectionString);
            host.CreateHostTables();
            host.AddComputer(computerId);
            var plugins = new PluginHost(host, pluginPath);
            if (args.Length > 0 && args[0] == "remove")
                return plugins.Remove() ? 0 : 1;
            if (!plugins.Start()) return 1;
            Application.Run(new HostWindow(plugins, computerId));
            return 0;
        }
    }
}
