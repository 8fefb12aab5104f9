/*
 * Watches one computer's plugin state in the repository, polling every 10 ms and raising
 * WorkerDone each time the stored state differs from the last one seen. PluginState equality
 * judges the differences, so only changes of state, step, status or error count. Reading stops
 * once the step reaches lastStep, the state leaves the starting one, or the token is cancelled.
 * Handlers run on the thread calling StartWork.
 */
using System;
using System.Threading;
using CysaVex.Models;

namespace CysaVex.Workers
{
    public class WorkerReader
    {
        protected Repository repo;
        protected PluginState pluginState;
        protected int lastStep;
        protected StateOfPlugin initialStateOfPlugin;
        protected int compID;

        public event EventHandler<ReadingStateEventArgs> WorkerDone;
        public WorkerReader(int compID, Repository repo, int lastStep, StateOfPlugin stateOfPlugin)
        {
            this.compID = compID;
            // Starts at step 0 with empty texts, so the first stored state is reported unless it
            // matches exactly.
            this.pluginState = new PluginState { step = 0, state = stateOfPlugin };
            this.repo = repo;
            this.lastStep = lastStep;
            this.initialStateOfPlugin = stateOfPlugin;
        }
        public virtual void StartWork(CancellationToken ct)
        {
            try
            {
                while (pluginState.step < lastStep && pluginState.state == this.initialStateOfPlugin && !ct.IsCancellationRequested)
                {
                    PluginState newPluginState = repo.GetPluginState(compID);
                    // A missing state is skipped and read again on the next pass.
                    if (newPluginState != null)
                        if (newPluginState != pluginState)
                        {
                            pluginState = newPluginState;
                            this.OnWorkerDone(new ReadingStateEventArgs(pluginState, lastStep, initialStateOfPlugin));
                        }
                    Thread.Sleep(10);
                }
            }
            catch (Exception exp)
            {
                // Any exception ends reading with one event carrying a ProcessRegistering state at
                // step 0 and the exception message, whatever state was being watched.
                this.OnWorkerDone(new ReadingStateEventArgs(new PluginState(compID, StateOfPlugin.ProcessRegistering, 0, null, exp.Message), lastStep, initialStateOfPlugin));
            }
        }
        protected void OnWorkerDone(ReadingStateEventArgs e)
        {
            this.WorkerDone?.Invoke(this, e);
        }
    }

    public class ReadingStateEventArgs : EventArgs
    {
        public int LastStep { get; set; }
        public StateOfPlugin InitialStateOfPlugin { get; set; }
        public PluginState PluginState { get; set; }
        public ReadingStateEventArgs(PluginState pluginState, int lastStep, StateOfPlugin initialStateOfPlugin) : base()
        {
            this.PluginState = pluginState;
            this.LastStep = lastStep;
            this.InitialStateOfPlugin = initialStateOfPlugin;
        }
    }
}
