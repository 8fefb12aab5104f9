using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CysaVex.ADD_Tabs;
using CysaVex.Models;
using CysaVex.Workers;
using Xunit;

namespace CysaVex.Tests
{
    /// <summary>The jobs of the computer page, with the agent's part played by rows in the host's tables.</summary>
    public class ComputerJobsTests
    {
        /// <summary>
        /// Opens the page and answers its first command 28 (empty parameters) with Success and
        /// empty output. With registration seeded and no service rows, that answer leads to
        /// uc_Install.
        /// </summary>
        private static uc_Install OpenToInstallView(HostSession session)
        {
            session.OpenComputerPage();
            session.Db.Complete(session.Db.WaitForCommand(28, ""), CommandStatus.Success, "");
            return session.WaitForComputerView<uc_Install>();
        }

        /// <summary>
        /// Checking the box makes the view fetch the account's users. The wait ends only when both
        /// of the account's two users are listed, so a later read of cmbUsers sees the whole list.
        /// </summary>
        private static void ShowUsers(uc_Install install)
        {
            Ui.Run(() => install.checkBoxSpecifyUser.Checked = true);
            Ui.WaitFor(() => install.cmbUsers.Items.Count == 2, "the users");
        }

        /// <summary>
        /// Controls.Find with true also searches nested children. Indexing [0] throws if no control
        /// has that name.
        /// </summary>
        private static string Status(Control view, string labelName) => Ui.Run(() => view.Controls.Find(labelName, true)[0].Text);

        /// <summary>
        /// Uses the same lookup as Status. The cast throws if the named control is not a Button.
        /// </summary>
        private static void Click(Control view, string buttonName) => Ui.Run(() => ((Button)view.Controls.Find(buttonName, true)[0]).PerformClick());

        private static void SeedInstalled(HostSession session, StateOfPlugin state)
        {
            session.Db.Register();
            session.Db.Repo.SetBuildForComputer(1, new buildTypes(buildTypes.buildTypeEnum.ultimate) { Version = "7.0.2.18", Path = "C:\\Agent\\" });
            session.Db.Repo.SetPluginState(new PluginState(1, state, 0));
        }

        [Fact]
        public void UnregisteredComputerPageRegistersAndGoesOnToTheInstalledBuild()
        {
            using (var session = new HostSession(new Database()))
            {
                session.OpenComputerPage();
                uc_Registering registering = session.WaitForComputerView<uc_Registering>();
                HostSession.Register(registering, ServiceStandIn.Password);
                // The registering view is checked right after the click returns, before waiting
                // for the next view.
                Assert.NotNull(Ui.Run(() => session.Computer.Controls.OfType<uc_ProcessRegistering>().FirstOrDefault()));
                session.WaitForComputerView<uc_ProcessFetchInstalledBuilds>();
                // The first command 28 shows the page has moved past registration into checking
                // the installed build.
                session.Db.WaitForCommand(28, "");
                Assert.Equal("Example Cloud Backup", session.Db.Repo.GetOwnerInfo().Product);
            }
        }

        [Fact]
        public void TheComputerPageCanBeTakenOffItsTabAndPutBack()
        {
            using (var session = new HostSession(new Database()))
            {
                uc_Computer computer = session.Computer;
                // The control is taken off its tab and put back before the page is opened. It must
                // still reach the registration view that an unregistered database leads to.
                Ui.Run(() => session.Window.ComputerPage.Controls.Remove(computer));
                Ui.Run(() => session.Window.ComputerPage.Controls.Add(computer));
                session.OpenComputerPage();
                session.WaitForComputerView<uc_Registering>();
            }
        }

        [Fact]
        public void TwoServicesAnsweringAtDifferentTimesAreBothAwaited()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                // Each of the two scheduler services gets its own version command, built from the
                // folder of its exe: C:\Agent\ gives C:\Agent\cbb.exe.
                session.Db.AddService("C:\\Agent\\Cloud.Backup.Scheduler.exe");
                session.Db.AddService("D:\\Old\\Cloud.Backup.Scheduler.exe");
                session.OpenComputerPage();
                session.Db.Complete(session.Db.WaitForCommand(28, ""), CommandStatus.Success, "");
                int first = session.Db.WaitForCommand(2, "C:\\Agent\\cbb.exe\" version -detailed");
                int second = session.Db.WaitForCommand(2, "D:\\Old\\cbb.exe\" version -detailed");

                session.Db.Complete(first, CommandStatus.Success, Database.VersionOutput("Ultimate", "7.0.2.18"));
                // Only the first service has answered. After two seconds the page must still be
                // fetching at step 4, so the worker waits for the second answer rather than
                // finishing on the first.
                Thread.Sleep(2000);
                uc_ProcessFetchInstalledBuilds fetching = session.WaitForComputerView<uc_ProcessFetchInstalledBuilds>();
                Assert.Equal(4, session.Db.Repo.GetPluginState(1).step);

                session.Db.Complete(second, CommandStatus.Success, Database.VersionOutput("Desktop", "6.9.0.3"));
                uc_Installed installed = session.WaitForComputerView<uc_Installed>();
                Assert.Equal("Installed build: Ultimate Edition", Ui.Run(() => installed.lblInstalledEdition.Text));
                Assert.Equal("Version: 7.0.2.18", Ui.Run(() => installed.lblInstalledVersion.Text));
                Assert.Equal("C:\\Agent\\", session.Db.Repo.GetBuildForComputer(1).Path);
            }
        }

        [Fact]
        public void WithNoServiceTheInstallViewListsTheAvailableEditions()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                uc_Install install = OpenToInstallView(session);
                string[] editions = Ui.Run(() => install.cmbBuilds.Items.Cast<buildTypes>().Select(b => b.StringForViewing).ToArray());
                Assert.Equal(7, editions.Length);
                Assert.Contains("Desktop/Server (File Backup) Edition 7.2.1.55", editions);
                Assert.Contains("Virtual Machine Edition 7.1.0.12", editions);
                Assert.Equal(buildTypes.buildTypeEnum.novalue, session.Db.Repo.GetBuildForComputer(1).innerType);
            }
        }

        [Fact]
        public void AnUnreachableServiceShowsTheErrorAndTryAgainWorksOnceItRuns()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                // With the service stopped, the builds request fails, and the view shows the error
                // with btnTryAgain visible.
                ServiceStandIn.Stop();
                try
                {
                    uc_Install install = OpenToInstallView(session);
                    Ui.WaitFor(() => install.lblBuilds.Text.StartsWith("Server is not available"), "the error");
                    Assert.True(Ui.Run(() => install.Controls.Find("btnTryAgain", true)[0].Visible));
                    ServiceStandIn.Start();
                    Click(install, "btnTryAgain");
                    // The wait skips the old view, so the retry must produce a new uc_Install with
                    // the seven editions, not refill the first one.
                    Ui.WaitFor(() => session.Computer.Controls.OfType<uc_Install>().Any(v => v != install && v.cmbBuilds.Items.Count == 7), "the editions");
                }
                finally { ServiceStandIn.Start(); }
            }
        }

        [Fact]
        public void TheOneMinuteTimerLeavesAnInstallStartedAfterTheBuildsCame()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                // The time is taken before the page opens, so the sleep lasts until 63 seconds
                // after the builds fetch began. That is past a one-minute timer started with the
                // fetch.
                DateTime fetchStarted = DateTime.Now;
                uc_Install install = OpenToInstallView(session);
                Ui.Run(() => install.btnDownload.PerformClick());
                uc_ProcessInstall progress = session.WaitForComputerView<uc_ProcessInstall>();
                Thread.Sleep(fetchStarted.AddSeconds(63) - DateTime.Now);

                // The install clicked after the builds came must survive the timer: the state is
                // still ProcessInstall, and the next script message still reaches the status
                // label.
                Assert.Equal(StateOfPlugin.ProcessInstall, session.Db.Repo.GetPluginState(1).state);
                session.Db.AddScriptHistory(0, "Script is running...");
                Ui.WaitFor(() => progress.lblStatusInstall.Text == "Status: Script is running...", "the install's next step");
            }
        }

        [Fact]
        public void SpecifyingUserCredentialsListsTheAccountsUsers()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                uc_Install install = OpenToInstallView(session);
                ShowUsers(install);
                // The users must come in the account's order, alice then bob.
                Assert.Equal(new[] { "alice@customer.example", "bob@customer.example" },
                    Ui.Run(() => install.cmbUsers.Items.Cast<User>().Select(u => u.Email).ToArray()));
            }
        }

        [Fact]
        public void AnAccountWithNoUsersIsFetchedOnce()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Repo.InsertOwnerInfo(new OwnerInfo { Login = "reseller@provider.example", Password = ServiceStandIn.Password, OwnerId = ServiceStandIn.OwnerId, Company = "Example Reseller", Product = "Example Cloud Backup" });
                uc_Install install = OpenToInstallView(session);
                Ui.Run(() => install.checkBoxSpecifyUser.Checked = true);
                // The wait is on DataSource rather than Items.Count, because a count of zero is
                // also the count before the fetch finishes.
                Ui.WaitFor(() => install.cmbUsers.DataSource != null, "the users");
                Assert.Equal(0, Ui.Run(() => install.cmbUsers.Items.Count));
                Ui.Run(() => install.checkBoxSpecifyUser.Checked = false);
                Ui.Run(() => install.checkBoxSpecifyUser.Checked = true);
                // Unchecking and checking again must leave the state at UsersGot rather than a new
                // fetch's state.
                Assert.Equal(StateOfPlugin.UsersGot, session.Db.Repo.GetPluginState(1).state);
            }
        }

        [Fact]
        public void InstallingForAUserBeforeTheUsersCameShowsTheError()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                uc_Install install = OpenToInstallView(session);
                // The service is stopped only after the builds came, so the users request is the
                // one that fails.
                ServiceStandIn.Stop();
                try
                {
                    Ui.Run(() => install.checkBoxSpecifyUser.Checked = true);
                    Ui.WaitFor(() => install.cmbUsers.Text == "Cannot connect to the server.", "the users' error");
                    Ui.Run(() => install.btnDownload.PerformClick());
                    // Clicking download with the users' error shown puts an exception text in
                    // lblName and queues no script.
                    Assert.StartsWith("Exception: ", Ui.Run(() => install.lblName.Text));
                    Assert.Equal("0", session.Db.Host.GetSQL("SELECT COUNT(*) FROM scheduledscripts"));
                }
                finally { ServiceStandIn.Start(); }
            }
        }

        [Fact]
        public void DownloadAndInstallFollowsTheScriptToTheInstalledView()
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                uc_Install install = OpenToInstallView(session);
                ShowUsers(install);
                Ui.Run(() =>
                {
                    install.txtClientPass.Text = "secret1";
                    install.btnDownload.PerformClick();
                });
                uc_ProcessInstall progress = session.WaitForComputerView<uc_ProcessInstall>();
                // Script 41 gets pipe-separated key=value pairs: the desktop edition, company and
                // product from the owner info, the chosen user with secret1, and the download url
                // with its file name for build 7.2.1.55.
                Assert.Equal("buildEdition=desktop|companyProduct=Example Provider Ltd,Example Cloud Backup|login=alice@customer.example|password=secret1" +
                    "|fileUrlfileName=https://downloads.example/agent/setup-7.2.1.55.exe,setup-7.2.1.55.exe",
                    session.Db.Host.GetSQL("SELECT Parameters FROM scheduledscripts WHERE ComputerID = 1 AND ScriptID = 41"));
                // The bar reaches 2 before any history row is added.
                Ui.WaitFor(() => progress.pBarInstall.Value == 2, "step 2");

                string[] messages = { "Script is running...", "Script is downloading...", "Installation file has been downloaded.",
                    "InstallDir=C:\\Program Files\\Agent", "Result of changing: Interface started Settings saved. Options are set",
                    "Result of adding: account\r\nUser has been added" };
                // Each history row moves the bar by exactly one, so the six messages take it from
                // 3 to 8. Waiting for i + 3 each time shows that no message is skipped or counted
                // twice.
                for (int i = 0; i < messages.Length; i++)
                {
                    session.Db.AddScriptHistory(0, messages[i]);
                    Ui.WaitFor(() => progress.pBarInstall.Value == i + 3, "step " + (i + 3));
                }
                // The value after InstallDir= becomes the build's stored path.
                Assert.Equal("C:\\Program Files\\Agent", session.Db.Repo.GetBuildForComputer(1).Path);
                // The multi-line message "Result of adding: account\r\nUser has been added" shows
                // only its last line as the status.
                Assert.Equal("Status: User has been added", Ui.Run(() => progress.lblStatusInstall.Text));
                // A history row with status 3 ends the script. The status then switches to the
                // success text, and btnContinue is shown.
                session.Db.AddScriptHistory(3, "Script has completed");
                Ui.WaitFor(() => progress.btnContinue.Visible, "the end");
                Assert.Equal("Status: The build has been successfully installed and configured!", Ui.Run(() => progress.lblStatusInstall.Text));

                // The click is posted, not run, and the dialog is then found among the open forms.
                // Eight log rows are expected for this run.
                Ui.Post(() => progress.btnLogs.PerformClick());
                LogsDialog logs = null;
                Ui.WaitFor(() => (logs = Application.OpenForms.OfType<LogsDialog>().FirstOrDefault()) != null, "the logs");
                Assert.Equal(8, Ui.Run(() => ((DataGridView)logs.Controls.Find("gridLogs", true)[0]).Rows.Count));
                Ui.Run(() => logs.Close());

                Ui.Run(() => progress.btnContinue.PerformClick());
                uc_Installed installed = session.WaitForComputerView<uc_Installed>();
                Assert.Equal("Installed build: Desktop/Server (File Backup) Edition", Ui.Run(() => installed.lblInstalledEdition.Text));
                Assert.Equal("Version: 7.2.1.55", Ui.Run(() => installed.lblInstalledVersion.Text));
            }
        }

        // A running script's message too long for the state's status column cannot be stored,
        // and ends the install as a failed script does.
        [Theory]
        [InlineData(0, "Error: Data too long for column 'Step_status'")]
        [InlineData(1, "Error: The script for downloading and installing has failed at")]
        public void AFailedInstallLeadsBackToTheInstallView(int scriptStatus, string error)
        {
            using (var session = new HostSession(new Database()))
            {
                session.Db.Register();
                uc_Install install = OpenToInstallView(session);
                Ui.Run(() => install.btnDownload.PerformClick());
                uc_ProcessInstall progress = session.WaitForComputerView<uc_ProcessInstall>();
                Ui.WaitFor(() => progress.pBarInstall.Value == 2, "step 2");
                // The message is 19 characters of prefix plus twelve 27-character phrases and 11
                // spaces: 19 + 324 + 11 = 354 characters. Both cases carry that same text, and
                // only the row's status differs.
                session.Db.AddScriptHistory(scriptStatus, "Script is running: " + string.Join(" ", Enumerable.Repeat("checking the prerequisites;", 12)));
                Ui.WaitFor(() => progress.btnContinue.Visible, "the end");
                Assert.StartsWith(error, Ui.Run(() => progress.lblStatusInstall.Text));
                Ui.Run(() => progress.btnContinue.PerformClick());
                // Either failure returns to the install view, which lists the seven builds again.
                Assert.Equal(7, Ui.Run(() => session.WaitForComputerView<uc_Install>().cmbBuilds.Items.Count));
            }
        }

        [Fact]
        public void UninstallShowsEachStepAndResetsTheBuild()
        {
            using (var session = new HostSession(new Database()))
            {
                SeedInstalled(session, StateOfPlugin.Installed);
                session.OpenComputerPage();
                uc_Installed installed = session.WaitForComputerView<uc_Installed>();
                Ui.Run(() => installed.btnUninstall.PerformClick());
                uc_ProcessUninstall progress = session.WaitForComputerView<uc_ProcessUninstall>();
                // The command runs the build's uninst.exe with /S through cmd.exe. The stored path
                // C:\Agent\ already ends in a backslash and another one is added, giving the
                // doubled backslash matched here.
                int command = session.Db.WaitForCommand(2, "cmd.exe!!!/c \"C:\\Agent\\\\uninst.exe\" /S");
                // Until the command completes, the status says it was sent, and btnContinue stays
                // hidden.
                Ui.WaitFor(() => progress.lblStatusUninstall.Text == "Status: Delete command has been sent!", "step 1");
                Assert.False(Ui.Run(() => progress.btnContinue.Visible));

                // A successful command ends the uninstall and resets the stored build to novalue.
                // Continue then leads to the install view.
                session.Db.Complete(command, CommandStatus.Success, "");
                Ui.WaitFor(() => progress.btnContinue.Visible, "the end");
                Assert.Equal("Status: Backup agent has been successfully uninstalled", Status(progress, "lblStatusUninstall"));
                Assert.Equal(buildTypes.buildTypeEnum.novalue, session.Db.Repo.GetBuildForComputer(1).innerType);
                Ui.Run(() => progress.btnContinue.PerformClick());
                session.WaitForComputerView<uc_Install>();
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AFailedUninstallShowsItsErrorAndKeepsTheBuild(bool offline)
        {
            using (var session = new HostSession(new Database()))
            {
                SeedInstalled(session, StateOfPlugin.Installed);
                session.OpenComputerPage();
                Ui.Run(() => session.WaitForComputerView<uc_Installed>().btnUninstall.PerformClick());
                uc_ProcessUninstall progress = session.WaitForComputerView<uc_ProcessUninstall>();
                int command = session.Db.WaitForCommand(2, "uninst.exe");
                // An offline computer leaves the command waiting until the worker's five minutes are up.
                if (offline)
                    typeof(Worker).GetField("isTimerExpire", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(session.Computer.deletingBuildWorker, true);
                else
                    session.Db.Complete(command, CommandStatus.Error, "Access is denied.");
                Ui.WaitFor(() => progress.btnContinue.Visible, "the end");
                Assert.Equal("Error: Delete command has failed! Try again later!", Status(progress, "lblStatusUninstall"));
                Ui.Run(() => progress.btnContinue.PerformClick());
                Assert.Equal("Version: 7.0.2.18", Ui.Run(() => session.WaitForComputerView<uc_Installed>().lblInstalledVersion.Text));
            }
        }

        [Fact]
        public void AFinishedUninstallIsResumedWhenThePageOpens()
        {
            using (var session = new HostSession(new Database()))
            {
                SeedInstalled(session, StateOfPlugin.Installed);
                // A stored DeleteIsComplete state at step 3 with its message sends the opening
                // page straight to the finished uninstall view. The test completes no command
                // here.
                session.Db.Repo.SetPluginState(new PluginState(1, StateOfPlugin.DeleteIsComplete, 3, "Backup agent has been successfully uninstalled"));
                session.OpenComputerPage();
                uc_ProcessUninstall progress = session.WaitForComputerView<uc_ProcessUninstall>();
                Assert.True(Ui.Run(() => progress.btnContinue.Visible));
                Assert.Equal("Status: Backup agent has been successfully uninstalled", Status(progress, "lblStatusUninstall"));
            }
        }
    }
}
