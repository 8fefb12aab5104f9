/*
 * Lets the user pick a build edition, and optionally a user and password, then queues an install
 * script for the parent's computer and switches the parent into the install-process view. The
 * constructor takes the repository, host wrapper, client and owner info from the parent
 * uc_Computer and fills the builds combo right away. Checking the user box starts a users worker
 * on a background task and moves the parent to its get-users state; SetUsers later binds the
 * result. Errors passed to setState swap the selection controls for a message and a retry button,
 * which sends the parent back to fetching available builds.
 */
using System;
using System.Collections.Generic;
using CysaVex.Models;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CysaVex.RESTApi;
using LabTech.Scripting;
using LabTech.Interfaces;
using CysaVex.Workers;
using System.Threading.Tasks;

namespace CysaVex.ADD_Tabs
{
    /// <summary>
    /// uc_Install is a  user control which is shown on the tab "plagin information" only if Backup Agent is not installed.
    /// Enables to choose user, chosen version and install these.
    /// </summary>
    public partial class uc_Install : UserControl
    {
        private Repository repo = null;
        private ObjHostWrapper objHost = null;
        private GettingUsersWorker gettingUsersWorker = null;
        private MBSClient client = null;
        private OwnerInfo ownerInfo = null;
        private uc_Computer parent = null;
        /// <summary>
        /// Set only by SetUsers, so until it has run, every check of the box starts a new users
        /// fetch.
        /// </summary>
        private bool isUsersGot = false;

        /// <summary>
        /// Constructing the user control.
        /// </summary>
        /// <param name="uc_backup">parent</param>
        public uc_Install(uc_Computer uc_backup)
        {
            try
            {
                InitializeComponent();
                repo = uc_backup.repo;
                objHost = uc_backup.mobjHost;
                client = uc_backup.client;
                ownerInfo = uc_backup.ownerInfo;
                parent = uc_backup;
                // Moves the builds label right from its designer x of 12; setState puts it back at
                // 12 when it reuses the label for an error text.
                lblBuilds.Location = new Point(29, 81);
                // Runs after the shared fields are copied because it reads repo; an exception here
                // leaves the control partly filled.
                SetBuilds();
            }
            catch (Exception ex)
            {
                // Failures from setup end up in the heading text rather than reaching the caller.
                lblName.Text = "Exception: " + ex.Message;
            }
        }

        /// <summary>
        /// Actions that should do when check box state changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSpecifyUser_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxSpecifyUser.Checked)
            {
                cmbUsers.Enabled = true;
                txtClientPass.Enabled = true;
                if (!isUsersGot)
                {
                    getAvailableUsers();
                }
            }
            else
            {
                // Unchecking puts the selection back on the first user and clears the password, so
                // downloadAndInstall sends its "<nouser>" and "<nopassword>" placeholders.
                if (cmbUsers.Items.Count > 0)
                {
                    cmbUsers.SelectedIndex = 0;
                }
                cmbUsers.Enabled = false;
                txtClientPass.Text = "";
                txtClientPass.Enabled = false;
            }
        }

        /// <summary>
        /// Starts the worker which get available users.
        /// </summary>
        private void getAvailableUsers()
        {
            // Placeholder shown in the combo until SetUsers binds the real list.
            cmbUsers.Text = "Please, wait until info about users will be fetched";
            gettingUsersWorker = new GettingUsersWorker(parent.mComputerID, client, ownerInfo, repo);
            // The worker runs on a thread-pool task that is not awaited, so the state switch below
            // happens at once.
            Task.Factory.StartNew(() =>
            {
                gettingUsersWorker.StartWork();
            });
            parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.ProcessGetUsers, 0, "");
            parent.switchModOfPlugin();
        }

        /// <summary>
        /// Acts only when the state carries an error; a state with no error changes nothing on this
        /// control.
        /// </summary>
        public void setState(PluginState pluginState) {
            if (!String.IsNullOrEmpty(pluginState.error)) {
                lblBuilds.Font = new Font(lblBuilds.Font.FontFamily, 9.75f, lblBuilds.Font.Style);
                lblBuilds.Location = new Point(12, 81);
                lblBuilds.Text = pluginState.error;
                hideControls();
                // Size and text are reset because cmbBuilds_SelectedIndexChanged may have widened
                // the button to 103 and renamed it.
                btnTryAgain.Size = new Size(73, 23);
                btnTryAgain.Text = "Try again";
                // The button's x depends on the error prefix: 280 for "Server is not available",
                // 267 for "Can not save list"; any other error keeps its current location.
                if (pluginState.error.StartsWith("Server is not available"))
                {
                    btnTryAgain.Location = new Point(280, 122);
                }
                else if(pluginState.error.StartsWith("Can not save list"))
                {
                    btnTryAgain.Location = new Point(267, 122);
                }   
                btnTryAgain.Show();
            }
        }

        /// <summary>
        /// Starts installing process with chosen arguments.
        /// </summary>
        private void downloadAndInstall() {
            // SelectedValue is the selected build's Link, through the ValueMember set in
            // SetBuilds.
            if ((String)this.cmbBuilds.SelectedValue != "NoLink")
            {
                try
                {
                    String user = "<nouser>";
                    if (checkBoxSpecifyUser.Checked)
                    {
                        user = ((User)cmbUsers.SelectedItem).Email;
                    }
                    // An empty password box is sent as "<nopassword>".
                    String password = (txtClientPass.Text == "") ? "<nopassword>" : txtClientPass.Text;
                    String urlPath = (String)this.cmbBuilds.SelectedValue;
                    String edition = ((buildTypes)this.cmbBuilds.SelectedItem).StringForCL;
                    // The file name is the last '/' segment of the link, e.g. "a/b/setup.msi"
                    // gives "setup.msi"; a link ending in '/' gives an empty name.
                    String[] splitRes = urlPath.Split('/');
                    String fileName = splitRes[splitRes.Length - 1];
                    // Parameters form one string of key=value pairs split by '|', with ',' joining
                    // paired values; values are inserted as they are, without escaping.
                    objHost.QueueScript(parent.mComputerID, scriptResultReturn.noResultNeeded, parent.scriptID,
                        String.Format("buildEdition={0}|companyProduct={1},{2}|login={3}|password={4}|fileUrlfileName={5},{6}", 
                        edition, ownerInfo.Company, ownerInfo.Product, user, password, urlPath, fileName), DateTime.Now, true);
                    // Stored after the script is queued: step 1, status "Script is pending.", and
                    // a detail with the edition's enum number, version, server start time from
                    // ToMySqlString and operID=-1.
                    parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.ProcessInstall, 1, "Script is pending.", null, 
                        String.Format("buildEdition={0} version={1} startedTime={2} operID=-1", 
                        (int)((buildTypes)this.cmbBuilds.SelectedItem).innerType, 
                        ((buildTypes)this.cmbBuilds.SelectedItem).Version, 
                        ExtendedMethodsClass.ToMySqlString(repo.GetServerTime())));
                    parent.switchModOfPlugin();
                }
                catch (Exception ex)
                {
                    lblName.Text = "Exception: " + ex.Message;
                }
            }
            else
            {
                lblBuilds.Text = "in else";
            }
        }
        private void btnDownload_Click(object sender, EventArgs e)
        {
            this.downloadAndInstall();
        }

        private void btnDownload_KeyDown(object sender, KeyEventArgs e)
        {
            // Return on the focused button runs the same install as a click.
            if (e.KeyCode == Keys.Return)
            {
                downloadAndInstall();
            }
        }

        /// <summary>
        /// Sets available builds in combo box.
        /// </summary>
        private void SetBuilds()
        {
            List<buildTypes> builds = repo.GetAvailableBuilds();
            // A null list means nothing can be installed: the combo shows a message and the
            // download button is disabled.
            if (builds == null)
            {
                this.cmbBuilds.Text = "Have no available builds! Please request builds.";
                this.btnDownload.Enabled = false;
                return;
            }
            // An empty list is not guarded: setting SelectedIndex to 0 throws, and the constructor
            // shows the exception in the heading.
            BindingList<buildTypes> btypes = new BindingList<buildTypes>(builds);
            cmbBuilds.DataSource = btypes;
            cmbBuilds.DisplayMember = "StringForViewing";
            cmbBuilds.ValueMember = "Link";
            // Selecting the first build fires cmbBuilds_SelectedIndexChanged, which shows or hides
            // the install controls for that build.
            cmbBuilds.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets available users in combo box.
        /// </summary>
        public void SetUsers()
        {
            // Touches controls, so callers must run it on the UI thread.
            BindingList<User> users = new BindingList<User>(repo.GetAvailableUsers());
            cmbUsers.DataSource = users;
            cmbUsers.DisplayMember = "Email";
            cmbUsers.ValueMember = "Email";
            if (users.Count > 0)
            {
                cmbUsers.SelectedIndex = 0;
            }
            // From now on, checking the box only enables the controls and does not fetch users
            // again.
            isUsersGot = true;
        }

        private void btnTryAgain_Click(object sender, EventArgs e)
        {
            // Restarts from fetching available builds at step 0; the key handler below does the
            // same on Return.
            parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.ProcessGetAvailableBuilds, 0);
            parent.switchModOfPlugin();
        }

        private void linkToSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the portal page through the system shell's default handler.
            System.Diagnostics.Process.Start("https://portal.example/Admin/Rebranding.aspx");
        }

        /// <summary>
        /// Hides controls when all builds are not requested.
        /// </summary>
        private void hideControls()
        {
            // The heading, the builds label and the retry button stay visible, so setState's error
            // text and retry button remain on screen.
            cmbBuilds.Hide();
            lblClientLogin.Hide();
            cmbUsers.Hide();
            lblClientPass.Hide();
            txtClientPass.Hide();
            btnDownload.Hide();
            checkBoxSpecifyUser.Hide();
            lblNotRequested.Hide();
            lblAfterRequest.Hide();
            linkToSite.Hide();
        }

        /// <summary>
        /// Hides the controls when cmbBuilds only is not hide.
        /// </summary>
        private void hideControlsWithoutCmbBuilds()
        {
            lblClientLogin.Hide();
            cmbUsers.Hide();
            lblClientPass.Hide();
            txtClientPass.Hide();
            btnDownload.Hide();
            checkBoxSpecifyUser.Hide();
        }

        /// <summary>
        /// Shows all controls except cmbBuilds.
        /// </summary>
        private void showControlsWithoutCmbBuilds()
        {
            lblClientLogin.Show();
            cmbUsers.Show();
            lblClientPass.Show();
            txtClientPass.Show();
            btnDownload.Show();
            checkBoxSpecifyUser.Show();
        }

        /// <summary>
        /// Moves elements below cmbBuilds to the bottom side.
        /// </summary>
        private void moveControls()
        {
            // Shifts each control below the builds combo down by 63 pixels, e.g. checkbox y 116
            // becomes 179 and download button y 212 becomes 275; calls add up.
            checkBoxSpecifyUser.Location = new Point(checkBoxSpecifyUser.Location.X, (checkBoxSpecifyUser.Location.Y + 63));
            lblClientLogin.Location = new Point(lblClientLogin.Location.X, (lblClientLogin.Location.Y + 63));
            cmbUsers.Location = new Point(cmbUsers.Location.X, (cmbUsers.Location.Y + 63));
            lblClientPass.Location = new Point(lblClientPass.Location.X, (lblClientPass.Location.Y + 63));
            txtClientPass.Location = new Point(txtClientPass.Location.X, (txtClientPass.Location.Y + 63));
            btnDownload.Location = new Point(btnDownload.Location.X, (btnDownload.Location.Y + 63));
        }

        private void btnTryAgain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                parent.PluginState = new PluginState(parent.mComputerID, StateOfPlugin.ProcessGetAvailableBuilds, 0);
                parent.switchModOfPlugin();
            }
        }

        private void cmbBuilds_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty or null Link marks an edition whose build has not been requested: install
            // controls are hidden, the notice and link are shown, and the retry button is widened
            // to 103 and renamed.
            if (String.IsNullOrEmpty(((buildTypes)cmbBuilds.SelectedItem).Link))
            {
                hideControlsWithoutCmbBuilds();
                btnTryAgain.Text = "Get builds again";
                btnTryAgain.Size = new Size(103, this.btnTryAgain.Size.Height);
                btnTryAgain.Visible = true;
                lblNotRequested.Visible = true;
                lblAfterRequest.Visible = true;
                linkToSite.Visible = true;
            }
            else
            {
                // A build with a link brings back the install controls and hides the not-requested
                // notice.
                showControlsWithoutCmbBuilds();
                btnTryAgain.Visible = false;
                lblNotRequested.Hide();
                lblAfterRequest.Hide();
                linkToSite.Hide();
            }
            
        }
    }
}
