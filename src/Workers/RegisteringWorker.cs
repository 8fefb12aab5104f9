/*
 * Registers the owner: it logs in to the server with the API login and password, fetches the
 * owner's info, attaches the credentials and stores the result in the repository. Progress goes to
 * the computer's plugin state, or to the general plugin state when isGeneral is set. The step
 * counts 1 after connecting, 2 after fetching and 3 when stored. A failed login, missing owner
 * info or an exception leaves the state at ProcessRegistering with an error.
 */
using CysaVex.Models;
using CysaVex.RESTApi;
using System;

namespace CysaVex.Workers
{
    public class RegisteringWorker : Worker
    {
        private string ApiLogin;
        private string ApiPassword;
        /// <summary>
        /// Starts at 0 and only grows, so an error reports how many stages had passed.
        /// </summary>
        private int Step;
        public RegisteringWorker(string apiLogin, string apiPassword, int compID, Repository repo, MBSClient client, bool isGeneral = false) :
            base(compID, repo, client: client, isGeneral: isGeneral)
        {
            this.ApiLogin = apiLogin;
            this.ApiPassword = apiPassword;
        }
        public override void StartWork()
        {
            try
            {
                if (!client.connectToHost(ApiLogin, ApiPassword))
                {
                    // The general state is written here in both modes, so a failed login is also
                    // reported globally when working for one computer.
                    if (!isGeneral) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessRegistering, Step, null, "Incorrect login or password!")); }
                    SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, Step, null, "Incorrect login or password!"));
                    return;
                }
                Step++;
                if (!isGeneral) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessRegistering, Step, "Connected to the server.")); }
                else SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, Step, "Connected to the server."));
                
                OwnerInfo ownInfo = client.getProductInfo();
                Step++;
                if (ownInfo == null)
                {
                    if (!isGeneral) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessRegistering, Step, null, "Problem on the server. Please try registration later.")); }
                    else { SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, Step, null, "Problem on the server. Please try registration later.")); }
                    return;
                }
                if (!isGeneral) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessRegistering, Step, "The owner's info has been received.")); }
                else { SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, Step, "The owner's info has been received.")); }
                
                // The stored owner record takes the login and password given to this worker, not
                // values returned by the server.
                ownInfo.Login = this.ApiLogin;
                ownInfo.Password = this.ApiPassword;
                repo.InsertOwnerInfo(ownInfo);
                Step++;
                // Success moves a computer on to AfterRegisteringGetFullInstalledBuilds, while the
                // general flow ends as Registered.
                if (!isGeneral) { SetPluginState(new PluginState(compID, StateOfPlugin.AfterRegisteringGetFullInstalledBuilds, Step, "Registration is completed.")); }
                else { SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.Registered, Step, "Registration is completed.")); }
            }
            catch (Exception exp)
            {
                // An exception at any stage is reported as ProcessRegistering at the step reached,
                // with the exception message as the error.
                if (!isGeneral) { SetPluginState(new PluginState(compID, StateOfPlugin.ProcessRegistering, Step, null, exp.Message)); }
                else { SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, Step, null, exp.Message)); }
            }
        }
    }
}
