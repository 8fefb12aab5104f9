/*
 * Holds one history entry: IDs, a timestamp, a message, a plugin state and a log code.
 */
namespace CysaVex.Models
{
    using System;

    public class Log
    {
        public int CompID { get; set; }

        public int HisID { get; set; }

        public DateTime HistoryDate { get; set; }

        public string Message { get; set; }

        public StateOfPlugin OperationType { get; set; }

        public LogCode OperCode { get; set; }

        public int OperID { get; set; }
    }
}
