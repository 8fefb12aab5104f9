// Stand-in for the host's IControlCenter interface: the members that the plug-in calls.
using System;
using System.Data;
using LabTech.Scripting;

namespace LabTech.Interfaces
{
    public interface IControlCenter
    {
        /// <summary>First column of the first row as text, "-9999" when the query yields no row.</summary>
        string GetSQL(string query);
        void SetSQL(string query);
        DataSet GetDataSet(string query);
        /// <summary>Adds a command for the computer's agent and returns its CmdID.</summary>
        int SendCommand(int computerId, int command, string parameters);
        /// <summary>Schedules the script for the computer at the time given, with its parameters.</summary>
        void QueueScript(int computerId, scriptResultReturn resultReturn, int scriptId, string parameters, DateTime nextRun, bool option);
        void LogMessage(string message);
    }
}
