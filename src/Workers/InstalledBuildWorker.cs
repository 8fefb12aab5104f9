/*
 * Finds which build is installed on one computer and stores it in the repository, reporting each
 * stage as a ProcessInstalled plugin state at steps 1 to 5. When the repository asks for forced
 * updates, it first sends a command and polls until that command succeeds or fails. It then sends
 * one version query per backup-like service, polls all of them until each has finished, and turns
 * each output into a buildTypes record through GetInstalledBuildInfo. The first record with a
 * known type, or else the first one, is saved. With no services, a novalue build is saved and the
 * state moves to ProcessGetAvailableBuilds.
 */
using CysaVex.ADD_Tabs;
using CysaVex.Models;
using CysaVex.RESTApi;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System;

namespace CysaVex.Workers
{
    public class InstalledBuildWorker : Worker
    {
        private int Step;
        private bool isForcedUpdateService;
        public InstalledBuildWorker(Repository repo, ObjHostWrapper objHost, int compID, OwnerInfo ownerInfo) :
            base(compID, repo, objHost, ownerInfo: ownerInfo)
        {
            // Read once at construction, so a later change of the setting affects only workers
            // created afterwards.
            this.isForcedUpdateService = repo.IsForcedUpdateServices();
        }
        public override void StartWork(CancellationToken token)
        {
            try
            {
                Step = 1;
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, "Starting..."));
                int id;
                if (isForcedUpdateService)
                {
                    id = objHost.SendCommand(compID, 28, "");
                    Step = 2;
                    SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, "The command updating the list of installed programms has been sent."));
                    CommandInfo comInfo = new CommandInfo { Status = CommandStatus.WaitingToSend };
                    // Polls without a pause, and either a final status or a cancelled token ends
                    // the wait.
                    while (comInfo.Status != CommandStatus.Success && comInfo.Status != CommandStatus.Error && !token.IsCancellationRequested)
                    {
                        comInfo = repo.GetCommandStatusAndOutPut(id);
                    }
                    if (token.IsCancellationRequested)
                    {
                        // A cancelled run resets the saved step to 0 with empty status and error
                        // before returning.
                        SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, 0));
                        return;
                    }
                    Step = 3;
                    SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, "The command updating the list of installed programms has been executed."));
                }
                List<Service> serviceList = repo.GetBackupLikeServForPC(compID);
                Dictionary<int, string> cbbFolderByCommandID = new Dictionary<int, string>();
                foreach (Service service in serviceList)
                {
                    // Quotes are stripped from the service path before cmd.exe quotes it again.
                    // The value kept per command id is the path with cbb.exe removed, e.g.
                    // C:\Tools\cbb.exe gives C:\Tools\. Two equal command ids would make Add
                    // throw, and the outer catch then reports that error at the current step.
                    cbbFolderByCommandID.Add(objHost.SendCommand(compID, 2, "cmd.exe!!!/c \"" + service.CbbPath.Replace("\"", "") + "\" version -detailed"), service.CbbPath.Replace(@"cbb.exe", ""));
                }
                Step = 4;
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, "The command fetching the list of installed build has been sent."));

                List<buildTypes> installedInfo = new List<buildTypes>();
                // Counts down once per finished command; a finished command is not read again, so
                // the loop ends when the last service has answered.
                int unfinishedCount = cbbFolderByCommandID.Count;
                HashSet<int> finishedCommands = new HashSet<int>();
                while (unfinishedCount != 0 && !token.IsCancellationRequested)
                {
                    foreach (KeyValuePair<int, string> pair in cbbFolderByCommandID)
                    {
                        if (finishedCommands.Contains(pair.Key)) continue;
                        CommandInfo comInfo = repo.GetCommandStatusAndOutPut(pair.Key);
                        if (comInfo != null)
                        {
                            if (comInfo.Status == CommandStatus.Success || comInfo.Status == CommandStatus.Error)
                            {
                                finishedCommands.Add(pair.Key);
                                --unfinishedCount;
                                // A failed command is treated like an empty output, so
                                // GetInstalledBuildInfo records it as Unknown with only its
                                // folder.
                                if (comInfo.Status == CommandStatus.Error) comInfo.Output = null;
                                buildTypes bT = GetInstalledBuildInfo(comInfo.Output, pair.Value);
                                if (bT != null)
                                    installedInfo.Add(bT);
                            }
                        }
                    }
                }
                if (token.IsCancellationRequested)
                {
                    SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, 0));
                    return;
                }
                Step = 5;
                if (installedInfo.Count != 0)
                {
                    // Prefers the first record whose type is not unknown. For example, with an
                    // unknown record followed by a known one, the second is saved. When every
                    // record is unknown, the first one is saved anyway.
                    buildTypes informationFromCB = installedInfo.Where(x => x.innerType != buildTypes.buildTypeEnum.unknown).FirstOrDefault();
                    if (informationFromCB == null) informationFromCB = installedInfo.FirstOrDefault();
                    // Only a successful write moves on to
                    // AfterRegisteringGetFromDBInstalledBuilds. A failed write stays in
                    // ProcessInstalled at step 5 with an error.
                    if (repo.SetBuildForComputer(compID, informationFromCB))
                        SetPluginState(new PluginState(compID, StateOfPlugin.AfterRegisteringGetFromDBInstalledBuilds, Step, "The list of installed build has been fetched."));
                    else
                        SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, error: "Cannot write data to database! Please try again later."));
                }
                else
                {
                    // The list is empty only when there are no services, so a novalue build is
                    // stored and the flow jumps to fetching available builds at step 0.
                    buildTypes bT = new buildTypes(buildTypes.buildTypeEnum.novalue);
                    if (repo.SetBuildForComputer(compID, bT)) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetAvailableBuilds, 0, "Connecting to server...")); }
                    else SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, error: "Cannot write data to database! Please try again later."));
                }

            }
            catch (Exception exp) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessInstalled, Step, error: exp.Message)); }
        }
        private buildTypes GetInstalledBuildInfo(string output, string path)
        {
            try
            {
                if (string.IsNullOrEmpty(output)) return new buildTypes { StringFromCL = "Unknown", Version = "", Path = path };
                string[] splitted = output.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (splitted[splitted.Length - 1].Contains("Unexpected argument")) return new buildTypes { StringFromCL = "Unknown", Version = "", Path = path };
                string new_ver = splitted[1];
                string edition = splitted[3];
                if (splitted[4].Replace("OwnerId=", "") == this.ownerInfo.OwnerId)
                {
                    return new buildTypes { StringFromCL = edition, Version = new_ver, Path = path };
                }
                return new buildTypes { StringFromCL = "Unknown", Version = "", Path = path };
            }
            catch (Exception)
            {
                return new buildTypes { StringFromCL = "Unknown", Version = "", Path = path };
            }
        }
    }
}
