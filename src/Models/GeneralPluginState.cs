namespace CysaVex.Models
{
    /// <summary>
    /// Progress of work that does not belong to one computer. A null status or error becomes an
    /// empty string.
    /// </summary>
    public class GeneralPluginState
    {
        public GeneralPluginState(GeneralStateOfPlugin __state, int __step, string __status = null, string __error = null)
        {
            this.state = __state;
            this.step = __step;
            this.status = __status == null ? "" : __status;
            this.error = __error == null ? "" : __error;
        }
        public GeneralPluginState() {}

        public GeneralStateOfPlugin state { get; set; }
        public int step { get; set; }
        public string status { get; set; } = "";
        public string error { get; set; } = "";
    }

}
