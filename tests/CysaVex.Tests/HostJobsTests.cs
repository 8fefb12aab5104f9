/*
 * Drives the plug-in through a PluginHost over a Database and checks five things: its tables are
 * created and dropped, its permission sets are logged, the View menu opens a single window, the
 * registration pages work, and registration errors are handled. Each test owns its Database, or a
 * HostSession built on one, inside a using block, so the database is disposed when the test ends.
 * Reads and clicks on controls go through Ui.Run. Steps that depend on a later page or label wait
 * with WaitForConfigView or Ui.WaitFor instead of reading at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CysaVex.ADD_Tabs;
using CysaVex.Models;
using ControlCenter;
using Xunit;

namespace CysaVex.Tests
{
    /// <summary>The host stand-in loads the plug-in as the host does.</summary>
    public class HostJobsTests
    {
        /// <summary>
        /// Number of tables matching the plug-in prefix after a start; the install test compares
        /// PluginTableCount against it.
        /// </summary>
        private const int PluginTables = 7;

        /// <summary>
        /// GetSQL returns the count as text, so int.Parse turns it into a number and throws
        /// FormatException if the result is not numeric.
        /// </summary>
        private static int PluginTableCount(Database db) =>
            int.Parse(db.Host.GetSQL("SELECT COUNT(*) FROM information_schema.tables WHERE table_name LIKE 'plugin_torbero_managedbackup%'"));

        [Fact]
        public void InstallCreatesTheTablesOnceAndRemoveDropsThem()
        {
            using (var db = new Database())
            {
                // The plug-in is loaded from the assembly that contains Globals, so the host runs
                // the code under test.
                var plugins = new PluginHost(db.Host, typeof(Globals).Assembly.Location);
                Assert.True(plugins.Start());
                Assert.Equal(PluginTables, PluginTableCount(db));
                // The script id that the first start stores must read back as this fixed value.
                Assert.Equal(41, db.Repo.GetScriptIDDownloadAndInstall());

                // A second load into the same database keeps what the plug-in stored.
                db.Register();
                // A new PluginHost is started on the same database while the first one stays alive
                // for the Remove call below.
                Assert.True(new PluginHost(db.Host, typeof(Globals).Assembly.Location).Start());
                // Checked after the second start, so this fails if that start cleared the stored
                // init data.
                Assert.True(db.Repo.IsPluginInit());

                // Remove is called on the first host and must drop every prefixed table, which
                // brings the count to 0.
                Assert.True(plugins.Remove());
                Assert.Equal(0, PluginTableCount(db));
            }
        }

        [Fact]
        public void EachPermissionSetIsLogged()
        {
            using (var db = new Database())
            {
                // Console output is redirected only around Start and restored in finally, so a
                // failing Start does not leave later code writing into this StringWriter.
                TextWriter console = Console.Out;
                var log = new StringWriter();
                Console.SetOut(log);
                try { Assert.True(new PluginHost(db.Host, typeof(Globals).Assembly.Location).Start()); }
                finally { Console.SetOut(console); }
                string text = log.ToString();
                // Only the prefix of the first set is matched because its permissions follow on
                // the same line; the next assertion checks that one of them is the pluginstate
                // table with All.
                Assert.Contains("Permission set of Managed Backup: ", text);
                Assert.Contains("plugin_torbero_managedbackup_pluginstate=All", text);
                Assert.Contains("Permission set of Managed Backup Permissions v1: empty", text);
            }
        }

        [Fact]
        public void HelloWorldOpensOnceAndComesToTheFront()
        {
            using (var session = new HostSession(new Database()))
            {
                // A lambda, so each call reads Application.OpenForms as it is at that moment.
                Func<Form[]> helloWindows = () => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Hello World").ToArray();
                // Single also asserts the menu shape: it throws if there is no item named View or
                // more than one.
                MenuItem view = Ui.Run(() => session.Window.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "View"));
                MenuItem hello = Ui.Run(() => view.MenuItems.Cast<MenuItem>().Single(m => m.Text == "HELLO WORLD"));
                Ui.Run(() => hello.PerformClick());
                // Fails if the first click opened no window, or more than one.
                Form first = Ui.Run(() => helloWindows().Single());
                // The main window is activated so the Hello World form is no longer in front; the
                // second click must then reuse the same form instance, which Assert.Same checks by
                // reference.
                Ui.Run(() => session.Window.Activate());
                Ui.Run(() => hello.PerformClick());
                Assert.Same(first, Ui.Run(() => helloWindows().Single()));
            }
        }

        [Fact]
        public void RegisteringInTheConfigPageShowsTheOwnerAndStoresTheForcedUpdate()
        {
            using (var session = new HostSession(new Database()))
            {
                uc_Registering registering = session.WaitForConfigView<uc_Registering>();
                // Submits the page with ServiceStandIn.Password; on success the config view moves
                // on to uc_RegisteredConfig.
                HostSession.Register(registering, ServiceStandIn.Password);
                uc_RegisteredConfig registered = session.WaitForConfigView<uc_RegisteredConfig>();
                Assert.Equal("Company: Example Provider Ltd", Ui.Run(() => registered.lblCompany.Text));
                Assert.Equal("Product: Example Cloud Backup", Ui.Run(() => registered.lblProduct.Text));
                Assert.Equal("Login: " + ServiceStandIn.Login, Ui.Run(() => registered.lblLogin.Text));
                // The owner id returned by the service must also be stored in the repository, not
                // only shown.
                Assert.Equal(ServiceStandIn.OwnerId, session.Db.Repo.GetOwnerInfo().OwnerId);

                // The box starts checked. Each toggle is written to the repository at once, with
                // no save step, and is read back through IsForcedUpdateServices.
                Assert.True(Ui.Run(() => registered.checkBoxForcedUpdate.Checked));
                Ui.Run(() => registered.checkBoxForcedUpdate.Checked = false);
                Assert.False(session.Db.Repo.IsForcedUpdateServices());
                Ui.Run(() => registered.checkBoxForcedUpdate.Checked = true);
                Assert.True(session.Db.Repo.IsForcedUpdateServices());
            }
        }

        [Fact]
        public void APasswordWithNonAsciiLettersRegisters()
        {
            using (var session = new HostSession(new Database()))
            {
                // A different login with a password containing non-ASCII letters; the stored
                // password must read back character for character after the round trip.
                HostSession.Register(session.WaitForConfigView<uc_Registering>(), "Sicherung#Größe", "brandt@provider.example");
                uc_RegisteredConfig registered = session.WaitForConfigView<uc_RegisteredConfig>();
                Assert.Equal("Company: Brandt Systeme GmbH", Ui.Run(() => registered.lblCompany.Text));
                Assert.Equal("Sicherung#Größe", session.Db.Repo.GetOwnerInfo().Password);
            }
        }

        [Fact]
        public void AnOwnerThatCannotBeStoredEndsTheRegistrationWithItsError()
        {
            using (var session = new HostSession(new Database()))
            {
                // This login's owner id is too long for the owner_id column. The database error
                // appears in the status label after "Error: ", so StartsWith is used because the
                // message continues.
                HostSession.Register(session.WaitForConfigView<uc_Registering>(), ServiceStandIn.Password, "reseller@provider.example");
                uc_ProcessRegistering progress = session.WaitForConfigView<uc_ProcessRegistering>();
                Ui.WaitFor(() => progress.lblStatusInitProcess.Text.StartsWith("Error: Data too long for column 'owner_id'"), "the error");
                // Back returns to the registration page, and IsPluginInit stays false, so a failed
                // registration leaves nothing recorded as initialised.
                Ui.Run(() => progress.btnBack.PerformClick());
                session.WaitForConfigView<uc_Registering>();
                Assert.False(session.Db.Repo.IsPluginInit());
            }
        }

        [Fact]
        public void AWrongPasswordShowsTheErrorWithAWayBack()
        {
            using (var session = new HostSession(new Database()))
            {
                uc_Registering registering = session.WaitForConfigView<uc_Registering>();
                HostSession.Register(registering, "wrong");
                uc_ProcessRegistering progress = session.WaitForConfigView<uc_ProcessRegistering>();
                // A rejected login gives this exact text, unlike the storage error above, which is
                // matched only by its start.
                Ui.WaitFor(() => progress.lblStatusInitProcess.Text == "Error: Incorrect login or password!", "the error");
                Ui.Run(() => progress.btnBack.PerformClick());
                session.WaitForConfigView<uc_Registering>();
                Assert.False(session.Db.Repo.IsPluginInit());
            }
        }
    }
}
