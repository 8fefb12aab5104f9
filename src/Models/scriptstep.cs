/*
 * Holds one script step's action, function ID and step ID as strings.
 */
namespace CysaVex.Models
{
    public class scriptstep
    {
        public string Action { get; set; }
        public string FunctionID { get; set; }
        public string StepID { get; set; }
    }
}
