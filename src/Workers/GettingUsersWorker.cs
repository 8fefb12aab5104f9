/*
 * Fetches the backup service's user list for one computer and saves it to the repository. Steps go
 * 1 after login, 2 after fetching and 3 after saving, when the state becomes UsersGot. Any failure
 * stays in ProcessGetUsers at the current step with an error text. AvailableUsersArgs holds either
 * a user list or a problem text.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using CysaVex.RESTApi;
using System.ComponentModel;
using CysaVex.Models;

namespace CysaVex.Workers
{
    public class GettingUsersWorker : Worker
    {
        int Step = 0;
        public GettingUsersWorker(int compID, MBSClient client, OwnerInfo ownerInfo, Repository repo) :
            base(compID, repo, client: client, ownerInfo: ownerInfo)
        {
        }
        public override void StartWork()
        {
            try
            {
                bool entryIsSuccessful = client.connectToHost(ownerInfo.Login, ownerInfo.Password);
                // Step is raised before the login result is checked, so even a failed login
                // reports step 1.
                ++Step;

                if (entryIsSuccessful == false)
                {
                    SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetUsers, Step, null, "Cannot connect to the server.", null));
                    return;
                }
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetUsers, Step, "Connected to the server.", null, null));
                var users = client.getUsers();

                ++Step;
                // getUsers returns null for an empty token or for any request or parse failure.
                if (users == null)
                {
                    SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetUsers, Step, null, "Cannot fetch the list of users from the server.", null));
                    return;
                }
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetUsers, Step, "The list of users has been fetched from the server.", null, null));
                // An exception from SetAvailableUsers goes to the catch with Step still at 2, so
                // the error reports step 2.
                repo.SetAvailableUsers(users.ToList());

                ++Step;
                SetPluginState(new PluginState(compID, StateOfPlugin.UsersGot, Step, "The list of users has been saved to the database!", null, null));
            }
            catch (Exception exp)
            {
                // a server or database failure is shown in the users box with its error
                SetPluginState(new PluginState(compID, StateOfPlugin.ProcessGetUsers, Step, null, exp.Message, null));
            }
        }
    }

    public class AvailableUsersArgs : EventArgs
    {
        public AvailableUsersArgs(BindingList<User> users)
        {
            Users = users;
        }

        public AvailableUsersArgs(string problem)
        {
            Problem = problem;
        }
        public string Problem { get; set; }
        public BindingList<User> Users { get; set; }
    }
}
