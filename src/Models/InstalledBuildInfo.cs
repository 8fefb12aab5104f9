namespace CysaVex.Models
{
    /// <summary>
    /// info about expication build (build is that build that current)
    /// </summary>
    public class InstalledBuildInfo
    {
        // uninstpath file path to app desrittor
        public string UninstPath { get; set; }

        //edition of build
        public string Edition { get; set; }

        //version of build
        public string Version { get; set; }
    }
}
