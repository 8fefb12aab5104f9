namespace CysaVex.Models
{
    /// <summary>
    /// The host's states of a command sent to an agent.
    /// </summary>
    public enum CommandStatus
    {
        WaitingToSend = 0,
        Sent = 1,
        Executing = 2,
        Success = 3,
        Error = 4
    }
}
