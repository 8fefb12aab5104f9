/*
 * Fetches the list of installable builds from the backup service for one computer and saves it to
 * the repository. It logs in with the owner's credentials, reads the builds, and keeps the
 * last-listed Windows and Virtual entries. It stores these through
 * buildTypes.getBuildTypesForVersion. Progress goes out through SetPluginState, and every exit
 * returns the computer to the Install state, with an error text when something failed.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using CysaVex.RESTApi;
using CysaVex.Models;
using System.Windows;

namespace CysaVex.Workers
{
    public class GettingBuildsWorker : Worker
    {
        int Step = 0;
        public GettingBuildsWorker(int compID, MBSClient client, OwnerInfo ownerInfo, Repository repo) :
            base(compID, repo, client: client, ownerInfo: ownerInfo)
        {
        }
        public override void StartWork()
        {
            try
            {
                Step++;
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetAvailableBuilds, Step, "Connecting to the server...", null, null));
                bool entryIsSuccessful = this.client.connectToHost(ownerInfo.Login, ownerInfo.Password);
                if (entryIsSuccessful == false)
                {
                    // A failed login goes straight back to Install at step 0 with the reason.
                    SetPluginState(new PluginState(compID, StateOfPlugin.Install, 0, null, "Server is not available. Please try fetching available builds later.", null));
                    return;
                }
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetAvailableBuilds, Step, "Connected to the server.", null, null));
                // A null list from the client is treated like an empty one below, leaving every
                // version and link empty.
                var builds = this.client.getBuilds();
                Step++;
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetAvailableBuilds, Step, "Builds have been fetched.", null, null));

                string winURL = "";
                string vmwindowsURL = "";
                string winVersion = "";
                string vmVersion = "";
                if (builds != null)
                {
                    foreach (var el in builds)
                    {
                        // A name containing both words lands in the Windows branch, and a later
                        // matching entry overwrites an earlier one.
                        if (el.Name.Contains("Windows"))
                        {
                            string[] tmp = el.Name.Split(' ');
                            // The version is the last space-separated token, so "Windows 5.8"
                            // gives "5.8".
                            winVersion = tmp[tmp.Length - 1];
                            winURL = el.Link;
                        }
                        else if (el.Name.Contains("Virtual"))
                        {
                            string[] tmp = el.Name.Split(' ');
                            vmVersion = tmp[tmp.Length - 1];
                            vmwindowsURL = el.Link;
                        }
                    }
                }

                bool workResult = repo.SetAvailableBuilds
                (
                    buildTypes.getBuildTypesForVersion(winVersion, winURL, vmVersion, vmwindowsURL)
                    .ToList()
                );
                Step++;
                // Step counts 1 for connecting and connected, 2 after fetching and 3 here. Success
                // resets to step 0 with no messages, while a failed save keeps step 3 with its
                // error.
                if (workResult)
                {
                    SetPluginState(new PluginState(compID, StateOfPlugin.Install, 0, null, null, null));
                } else {
                    SetPluginState(new PluginState(compID, StateOfPlugin.Install, Step, null, "Cannot save the list of available builds to the database, please try again later.", null));
                }
            }
            catch (Exception exp)
            {
                // a server or database failure is shown in the Install view with its error
                SetPluginState(new PluginState(compID, StateOfPlugin.Install, 0, null, exp.Message, null));
            }

        }
    }

    public class AvailableBuildsArgs : EventArgs
    {
        public AvailableBuildsArgs(string VerWin, string LinkWin, string VerWM, string LinkWM)
        {
            this.VerWin = VerWin;
            this.VerWM = VerWM;
            this.LinkWin = LinkWin;
            this.LinkWM = LinkWM;
        }

        /// <summary>
        /// Each constructor leaves the other group of properties null.
        /// </summary>
        public AvailableBuildsArgs(string problem)
        {
            Problem = problem;
        }
        public string Problem { get; set; }
        public string LinkWin { get; set; }
        public string LinkWM { get; set; }
        public string VerWin { get; set; }
        public string VerWM { get; set; }
    }
}
