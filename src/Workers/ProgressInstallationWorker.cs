/*
 * Follows an install script on one computer and records its progress as ProcessInstall plugin
 * states and log entries. The constructor resumes from a saved state, taking the step, build,
 * start time and count of already handled results from its state parameters. At step 1 it waits up
 * to 30 seconds for the script to be scheduled. From step 2 on it polls the script results,
 * handles only those past the saved count, and advances one step at a time through the expected
 * messages until a failure or success result ends the run at step 9. Cancelling while polling
 * saves the handled count with the state.
 */
using System.Threading;
using CysaVex.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CysaVex.Workers
{
    public class ProgressInstallationWorker : Worker
    {
        private int scriptID;
        private buildTypes buildType;
        private int Step;
        private PluginState pluginState;
        private int numSavedLogsFromDB;
        private string startedTime;
        public ProgressInstallationWorker(Repository repo, int compID, int scriptID, PluginState pluginState) :
            base(compID, repo)
        {
            this.pluginState = pluginState;
            this.Step = pluginState.step;
            this.buildType = Utility.ParseBuildFromParams(pluginState.stateParams);
            this.startedTime = Utility.ParseStartedTimeFromParams(pluginState.stateParams);
            this.numSavedLogsFromDB = Utility.ParseNumSavedLogsFromStateParams(pluginState.stateParams);
            this.scriptID = scriptID;
        }
        public override void StartWork(CancellationToken token)
        {
            try
            {
                if (Step == 1)
                {
                    // The one-shot timer only sets isTimerExpire after 30000 ms. The loop below
                    // checks it on each pass, and the run goes on to step 2 either way, with a
                    // pending message instead of a scheduled one.
                    timer = new Timer(delegate (object o)
                    {
                        isTimerExpire = true;
                    }, null, 30000, Timeout.Infinite);
                    bool isAlreadyScheduled = false;
                    while (!isAlreadyScheduled && !isTimerExpire)
                    {
                        // Cancelling before scheduling is seen returns without writing any state,
                        // so the saved step stays at 1.
                        if (token.IsCancellationRequested) { return; }
                        isAlreadyScheduled = repo.IsScriptScheduled(compID, scriptID);
                    }
                    Step = 2;
                    if (!isTimerExpire)
                        this.SetPluginStateAndLog(Step, "The script for downloading and installing has been scheduled.", null, LogCode.BeginOperation);
                    else
                        this.SetPluginStateAndLog(Step, "The script for downloading and installing is pending.", null, LogCode.BeginOperation);
                    if (token.IsCancellationRequested) { return; }
                }
                if (Step > 1)
                {
                    while (!token.IsCancellationRequested)
                    {
                        List<ScriptResult> scriptResults = repo.GetResultScript(compID, scriptID, startedTime);
                        if (scriptResults != null && scriptResults.Count > numSavedLogsFromDB)
                        {
                            // Code 2 is turned into 0 so those results sort with the ordinary
                            // messages. The order is then every code 0 by date, then code 1, then
                            // code 3, so a failure in the same batch is handled before a success.
                            foreach (ScriptResult scriptResult in scriptResults.Where(x => x.Code == 2)) scriptResult.Code = 0;
                            List<ScriptResult> sortedScriptResults = scriptResults.OrderBy(x => x.Code).ThenBy(y => y.HistoryDate).ToList();
                            // Starts past the results handled on earlier passes, so each message
                            // is acted on once.
                            for (int i = numSavedLogsFromDB; i < sortedScriptResults.Count; i++)
                            {
                                if (sortedScriptResults[i].Code == 1)
                                {
                                    Step = 9;
                                    this.SetPluginStateAndLog(Step, null, "The script for downloading and installing has failed at" + sortedScriptResults[i].HistoryDate + ".", LogCode.ErrorEnd);
                                    return;
                                }
                                else if (sortedScriptResults[i].Code == 3)
                                {
                                    Step = 9;
                                    this.SetPluginStateAndLog(Step, "The build has been successfully installed and configured!", null, LogCode.SuccessEnd);
                                    return;
                                }
                                else if (sortedScriptResults[i].Message.StartsWith("Script is running"))
                                {
                                    // Each message only moves the run on from the step just before
                                    // it, so repeated and out-of-order messages are skipped.
                                    if (Step == 2)
                                    {
                                        Step = 3;
                                        this.SetPluginStateAndLog(Step, sortedScriptResults[i].Message, null, LogCode.Intermediate);
                                    }
                                }
                                else if (sortedScriptResults[i].Message.StartsWith("Script is downloading"))
                                {
                                    if (Step == 3)
                                    {
                                        Step = 4;
                                        this.SetPluginStateAndLog(Step, sortedScriptResults[i].Message, null, LogCode.Intermediate);
                                    }
                                }
                                else if (sortedScriptResults[i].Message.StartsWith("Installation file"))
                                {
                                    if (Step == 4)
                                    {
                                        Step = 5;
                                        this.SetPluginStateAndLog(Step, sortedScriptResults[i].Message, null, LogCode.Intermediate);
                                    }
                                }
                                else if (sortedScriptResults[i].Message.StartsWith("InstallDir="))
                                {
                                    if (Step == 5)
                                    {
                                        Step = 6;
                                        // Takes the text between the first and second '=', e.g.
                                        // InstallDir=C:\App gives C:\App, and saves the build with
                                        // that path before reporting it.
                                        buildType.Path = sortedScriptResults[i].Message.Split('=')[1];
                                        repo.SetBuildForComputer(compID, buildType);
                                        string message = string.Format("Build have been installed in {0}", buildType.Path);
                                        this.SetPluginStateAndLog(Step, message, null, LogCode.Intermediate);
                                    }
                                }
                                else if (sortedScriptResults[i].Message.StartsWith("Result of changing"))
                                {
                                    if (Step == 6)
                                    {
                                        Step = 7;
                                        // The outcome is the part after the last Interface started
                                        // marker, with Settings saved. removed; a '+' already in
                                        // the text also splits. An outcome containing ERROR is
                                        // stored as an error without the ERROR: prefix.
                                        string[] splitted = sortedScriptResults[i].Message.Replace("Interface started", "+").Split('+');
                                        string preResult = splitted[splitted.Length - 1].Replace("Settings saved.", "");
                                        if (preResult.Contains("ERROR"))
                                            this.SetPluginStateAndLog(Step, null, preResult.Replace("ERROR:", "").Trim(), LogCode.Intermediate);
                                        else
                                            this.SetPluginStateAndLog(Step, preResult.Trim(), null, LogCode.Intermediate);
                                    }
                                }
                                else if (sortedScriptResults[i].Message.StartsWith("Result of adding"))
                                {
                                    // Step 6 is accepted as well as 7, so the run can go from the
                                    // install path straight to this result when no settings-change
                                    // message was handled.
                                    if (Step == 7 || Step == 6)
                                    {
                                        Step = 8;
                                        // Only the last line of the message is reported, splitting
                                        // on both carriage return and line feed.
                                        string[] splitted = sortedScriptResults[i].Message.Split('\r', '\n');
                                        string preResult = splitted[splitted.Length - 1];
                                        if (preResult.Contains("ERROR"))
                                            this.SetPluginStateAndLog(Step, null, preResult.Replace("ERROR:", "").Trim(), LogCode.Intermediate);
                                        else
                                            this.SetPluginStateAndLog(Step, preResult.Trim(), null, LogCode.Intermediate);
                                    }
                                }
                            }
                            // Recorded after the batch so that the next pass skips every result
                            // seen so far.
                            numSavedLogsFromDB = sortedScriptResults.Count;
                        }
                        Thread.Sleep(5);
                    }
                    if (token.IsCancellationRequested)
                    {
                        // SetPluginStateAndLog rebuilds the parameters without the handled count,
                        // so the count is appended here before saving, recording how far reading
                        // got.
                        this.pluginState.stateParams += string.Format(" numSavedLogsFromDB={0}",numSavedLogsFromDB);
                        repo.SetPluginState(this.pluginState);
                        return;
                    }
                }
            }
            catch(Exception exp)
            {
                // A failure while following the script ends the install with its error.
                Step = 9;
                this.SetPluginStateAndLog(Step, null, exp.Message, LogCode.ErrorEnd);
            }
        }
        /// <summary>
        /// Writes a log entry first, using the status as its message or else the error, and puts
        /// the returned operation id into fresh state parameters, e.g. buildEdition=2 version=5.1
        /// startedTime=T operID=17. It then updates the shared plugin state at the given step and
        /// saves it.
        /// </summary>
        private void SetPluginStateAndLog(int step, string status, string error, LogCode logCode)
        {
            int operID = repo.SetLog(new Log
            {
                CompID = compID,
                Message = status != null ? status : error,
                OperationType = StateOfPlugin.ProcessInstall,
                OperCode = logCode
            });
            string stateParams = string.Format("buildEdition={0} version={1} startedTime={2} operID={3}",
            (int)this.buildType.innerType, this.buildType.Version, this.startedTime, operID);
            this.pluginState.SetFields(StateOfPlugin.ProcessInstall, step, status, error, stateParams);
            repo.SetPluginState(this.pluginState);
        }
    }
}
