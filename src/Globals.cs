using LabTech.Data;


namespace CysaVex
{
    public static class Globals
    {
        public static readonly int mVersion = 1;
        public static readonly string mAuthor = "Jane Doe";
        public static readonly string PluginName = "Managed Backup";
        public static readonly string EndPoint = "https://backups.example/v2.0/";
    }
}
