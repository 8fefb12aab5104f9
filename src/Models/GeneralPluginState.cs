/*
 * Carries one application-wide progress report: a state, a step number, and status and error texts
 * that are never left null.
 */
namespace CysaVex.Models
{
    public class GeneralPluginState
    {
        /// <summary>
        /// Null texts become empty strings, matching the defaults kept by the parameterless
        /// constructor.
        /// </summary>
        public GeneralPluginState(GeneralStateOfPlugin state, int step, string status = null, string error = null)
        {
            this.state = state;
            this.step = step;
            this.status = status == null ? "" : status;
            this.error = error == null ? "" : error;
        }
        public GeneralPluginState() {}

        public GeneralStateOfPlugin state { get; set; }
        public int step { get; set; }
        public string status { get; set; } = "";
        public string error { get; set; } = "";
    }

}
