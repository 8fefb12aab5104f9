/*
 * Uninstalls a backup build from one computer. It sends the uninstaller command through the host
 * and polls the repository until the command succeeds or fails. It then polls until the service
 * lookup no longer finds the build, and finally clears the computer's build record. Each stage is
 * reported with SetPluginState under a step number that rises by one. A single five-minute timer
 * sets isTimerExpire, which bounds both polling loops.
 */
using System;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using CysaVex.Models;
using CysaVex.ADD_Tabs;

namespace CysaVex.Workers
{
    public class DeletingBuildWorker: Worker
    {
        buildTypes build;
        string stateParams;
        int itemIndex;
        int Step;
        public DeletingBuildWorker(Repository repo, ObjHostWrapper objHost, int compID, buildTypes build) :
            base(compID, repo, objHost)
        {
            this.build = build;
            // Uses the same layout that Utility.ParseBuildFromParams reads: edition 2 and version
            // 5.8 give "buildEdition=2 version=5.8".
            this.stateParams = string.Format("buildEdition={0} version={1}", (int)build.innerType, build.Version);
        }
        public override void StartWork()
        {
            //the uninstall is given 5 minutes
            timer = new Timer((o) =>
            {
                isTimerExpire = true;
            }, null, 5 * 60 * 1000, Timeout.Infinite);

            //1. sending command
            var uninstallCommand = string.Format("cmd.exe!!!/c {0} /S", build.UninstPath);
            // The returned operation id is the key that the status polling below looks up.
            int operationID = objHost.SendCommand(compID, 2, uninstallCommand);
            SetPluginState(new PluginState(compID, StateOfPlugin.ProcessUninstall, ++Step, "Delete command has been sent!", null, stateParams));

            //2. waiting for the result; a command that has not ended within the 5 minutes counts as failed
            CommandInfo result = new CommandInfo() { Status = CommandStatus.WaitingToSend };
            // Polls back to back with no pause; the WaitingToSend start value only serves to enter
            // the loop.
            while (result.Status != CommandStatus.Success && result.Status != CommandStatus.Error && isTimerExpire != true)
            {
                result = repo.GetCommandStatusAndOutPut(operationID);
            }
            if (result.Status != CommandStatus.Success)
            {
                SetPluginState(new PluginState(compID, StateOfPlugin.DeleteIsComplete, ++Step, null, "Delete command has failed! Try again later!", stateParams));
                timer.Dispose();
                return;
            }
            //3. the command has been successfully executed
            SetPluginState(new PluginState(compID, StateOfPlugin.ProcessUninstall, ++Step, "Delete command has been executed!", null, stateParams));

            //4. waiting until the backup service is gone

            int servID = 0;
            // servID starts at 0, so the loop runs at least once; it ends when the lookup returns
            // a negative value or the timer fires. Quotes are stripped from the uninstaller path
            // before the lookup.
            while (servID >= 0 && isTimerExpire != true)
            {
                servID = repo.GetServiceIdByFullName(compID, build.UninstPath.Replace("\"",""));
            }

            if (isTimerExpire)
            {
                SetPluginState(new PluginState(compID, StateOfPlugin.DeleteIsComplete, ++Step, null, "Uninstalling took more than 5 minutes! Please check later!", stateParams));
                timer.Dispose();
                return;
            }
            
            //5. Deleting build information (build = novalue).
            buildTypes delbuild = new buildTypes(buildTypes.buildTypeEnum.novalue);
            repo.SetBuildForComputer(compID, delbuild);

            SetPluginState(new PluginState(compID, StateOfPlugin.DeleteIsComplete, ++Step, "Backup agent has been successfully uninstalled", null, stateParams));
            timer.Dispose();
        }
    }
}
