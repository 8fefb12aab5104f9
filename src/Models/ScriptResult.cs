/*
 * Carries a script run's outcome. ToString puts each field on its own CRLF-separated line, for
 * example "HisID - 5" followed by "Code - 0".
 */
using System;

namespace CysaVex.Models
{
    public class ScriptResult
    {
        public int Code { get; set; }
        public int HisID { get; set; }
        public DateTime HistoryDate { get; set; }
        public string Message { get; set; }
        public string StartedDate { get; set; }

        public override string ToString()
        {
            return $"HisID - {HisID}\r\nCode - {Code}\r\nMessage - {Message}\r\nHistoryDate - {HistoryDate}\r\nStartedDate - {StartedDate}";
        }
    }
}
