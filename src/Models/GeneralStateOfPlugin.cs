namespace CysaVex.Models
{
    /// <summary>
    /// State of the plug-in's registration, stored in the init table (Plugin_state starts at 1).
    /// </summary>
    public enum GeneralStateOfPlugin
    {
        Registering = 1,
        ProcessRegistering = 2,
        Registered = 3
    }
}
