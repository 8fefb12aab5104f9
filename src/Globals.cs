

namespace CysaVex
{
    public static class Globals
    {
        /// <summary>
        /// mVersion appears in the menu and permission names and is reported as the plug-in
        /// version.
        /// </summary>
        public static readonly int mVersion = 1;
        public static readonly string mAuthor = "Jane Doe";
        public static readonly string PluginName = "Managed Backup";
        // CYSAVEX_ENDPOINT, when set, points the plug-in at another address of the backup service.
        public static readonly string EndPoint = System.Environment.GetEnvironmentVariable("CYSAVEX_ENDPOINT") ?? "https://backups.example/v2.0/";
    }
}
