/*
 * Carries one command's numeric ID, its text output and its status.
 */
namespace CysaVex.Models
{
    public class CommandInfo
    {
        public int CommandID { get; set; }

        public string Output { get; set; }

        public CommandStatus Status { get; set; }
    }
}
