namespace CysaVex.Models
{
    /// <summary>
    /// Kind of an operation's log entry.
    /// </summary>
    public enum LogCode
    {
        BeginOperation,
        Intermediate,
        SuccessEnd,
        ErrorEnd
    }
}
