/*
 * DeletingBuildArgs carries an uninstall result. GeneralWorkerReader polls the repository for the
 * general plug-in state and raises WorkerDone for each new state it reads. It stops once the step
 * reaches lastStep, the state leaves the one it started in, five minutes pass, or the token is
 * cancelled. ReadingGeneralStateEventArgs hands each new state to handlers along with the limits
 * it was read against.
 */
using CysaVex;
using CysaVex.Models;
using System;
using System.Threading;

namespace CysaVex.Workers
{
    public class DeletingBuildArgs : EventArgs
    {
        public bool isDeleted {get; set;}
        public int IndexInList { get; set; }
        public string ErrorString { get; set; }

        public DeletingBuildArgs(bool isDeleted, int IndexInList, string ErrorString = null)
        {
            this.isDeleted = isDeleted;
            this.ErrorString = ErrorString;
            this.IndexInList = IndexInList;
        }
    }

    class GeneralWorkerReader
    {
        public GeneralWorkerReader(Repository repo, int lastStep, GeneralPluginState pluginState)
        {
            this.pluginState = pluginState;
            this.repo = repo;
            this.lastStep = lastStep;
            // Captured once so the loop can tell when the state value has moved on.
            this.initialStateOfPlugin = pluginState.state;
        }

        protected Repository repo;
        protected Timer timer;
        protected bool isTimerExpire;
        protected GeneralPluginState pluginState;
        protected int lastStep;
        protected GeneralStateOfPlugin initialStateOfPlugin;

        public virtual void StartWork(CancellationToken ct)
        {
            try
            {
                timer = new Timer((o) =>
                {
                    isTimerExpire = true;
                }, null, 5 * 60 * 1000, Timeout.Infinite);

                while (!isTimerExpire && pluginState.step < lastStep && pluginState.state == initialStateOfPlugin && !ct.IsCancellationRequested)
                {
                    var newPluginState = repo.GetGeneralPluginState();
                    // A null read is skipped. A state that differs under the type's != operator
                    // replaces the held one before the event, so the loop condition checks it
                    // next; with lastStep 3, reading step 3 raises the event and then ends the
                    // loop.
                    if (newPluginState != null && newPluginState != pluginState)
                    {
                        pluginState = newPluginState;
                        OnWorkerDone(new ReadingGeneralStateEventArgs(pluginState, lastStep, initialStateOfPlugin));
                    }
                }
            }
            catch (System.Exception)
            { }
        }
        public event EventHandler<ReadingGeneralStateEventArgs> WorkerDone;

        protected void OnWorkerDone(ReadingGeneralStateEventArgs e)
        {
            if (WorkerDone != null)
            {
                // Handlers run on the thread that called StartWork.
                WorkerDone(this, e);
            }
        }

    }

    public class ReadingGeneralStateEventArgs : EventArgs
    {
        public int LastStep { get; set; }
        public GeneralStateOfPlugin InitialStateOfPlugin { get; set; }

        public GeneralPluginState PluginState { get; set; }

        public ReadingGeneralStateEventArgs(GeneralPluginState pluginState, int lastStep, GeneralStateOfPlugin initialStateOfPlugin)
        {
            this.PluginState = pluginState;
            this.LastStep = lastStep;
            this.InitialStateOfPlugin = initialStateOfPlugin;
        }
    }
}
