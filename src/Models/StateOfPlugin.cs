namespace CysaVex.Models
{
    /// <summary>
    /// State of the plug-in for one computer, stored as its number in the pluginstate table.
    /// </summary>
    public enum StateOfPlugin
    {
        Registering,
        ProcessRegistering,
        AfterRegisteringGetFullInstalledBuilds,
        AfterRegisteringGetFromDBInstalledBuilds,
        ProcessInstalled,
        Installed,
        ProcessGetAvailableBuilds,
        Install,
        ProcessGetUsers,
        UsersGot,
        ProcessInstall,
        ProcessUninstall,
        DeleteIsComplete,
        ProcessUpdate
    }
}
