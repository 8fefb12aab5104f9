/*
 * Passes SQL queries, agent commands and script requests straight through to the IControlCenter
 * supplied at construction and returns its results unchanged. The wrapper adds no checks, caching
 * or state of its own.
 */
using System;
using System.Data;
using LabTech.Interfaces;
using LabTech.Scripting;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// Wraps the host for the plug-in's repository, views and workers.
    /// </summary>
    public class ObjHostWrapper
    {
        /// <summary>
        /// It must not be null: it is stored unchecked, and every method dereferences it.
        /// </summary>
        private readonly IControlCenter host;

        public ObjHostWrapper(IControlCenter host)
        {
            this.host = host;
        }

        public string GetSQL(string query)
        {
            return host.GetSQL(query);
        }

        public void SetSQL(string query)
        {
            host.SetSQL(query);
        }

        public DataSet GetDataSet(string query)
        {
            return host.GetDataSet(query);
        }

        public int SendCommand(int computerId, int command, string parameters)
        {
            return host.SendCommand(computerId, command, parameters);
        }

        /// <summary>
        /// All six arguments are forwarded in the same order, so the host defines their meaning.
        /// </summary>
        public void QueueScript(int computerId, scriptResultReturn resultReturn, int scriptId, string parameters, DateTime nextRun, bool option)
        {
            host.QueueScript(computerId, resultReturn, scriptId, parameters, nextRun, option);
        }
    }
}
