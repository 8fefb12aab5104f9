using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CysaVex.ADD_Tabs;
using CysaVex.Models;
using ControlCenter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CysaVex.Tests
{
    /// <summary>
    /// The backup service stand-in on a free loopback port, with the plug-in pointed at it before
    /// Globals is first read.
    /// </summary>
    public static class ServiceStandIn
    {
        public const string Login = "admin@provider.example";
        public const string Password = "Backup#2026";
        public const string OwnerId = "5e3c2a71-9d4b-4c8e-a1f0-7b6d2e9c4a18";
        public static readonly string Url;
        private static BackupService.BackupService running;

        static ServiceStandIn()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            Environment.SetEnvironmentVariable("CYSAVEX_ENDPOINT", Url);
            Start();
        }

        public static void Start()
        {
            if (running != null) return;
            running = new BackupService.BackupService(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json"), Url);
            running.Start();
        }

        public static void Stop()
        {
            running?.Stop();
            running = null;
        }
    }

    /// <summary>
    /// A database of its own for one test: the host's tables, computer 1 and the download and
    /// install script, on the MariaDB server that CONTROLCENTER_DB names, for a user that sees
    /// only the test databases.
    /// </summary>
    public sealed class Database : IDisposable
    {
        public const string ScriptGuid = "d9586a6e-c91e-11e6-bb0c-005056a23078";
        private static int count;
        private readonly string name = "cysavex_test_" + Interlocked.Increment(ref count) + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public ControlCenter.ControlCenter Host { get; }
        public Repository Repo { get; }

        public Database()
        {
            string server = Environment.GetEnvironmentVariable("CONTROLCENTER_DB")
                ?? throw new InvalidOperationException("CONTROLCENTER_DB is not set: run the tests with ./run.sh test");
            var serverHost = new ControlCenter.ControlCenter(server);
            // A run that was stopped halfway leaves its database; the plug-in would see its tables.
            foreach (System.Data.DataRow row in serverHost.GetDataSet("SHOW DATABASES LIKE 'cysavex\\_test\\_%'").Tables[0].Rows)
                serverHost.SetSQL("DROP DATABASE " + row[0]);
            serverHost.SetSQL("CREATE DATABASE " + name);
            Host = new ControlCenter.ControlCenter(server + ";Database=" + name);
            Host.CreateHostTables();
            Host.AddComputer(1);
            Host.Execute("INSERT INTO lt_scripts (ScriptId, ScriptGuid, ScriptName) VALUES (41, @guid, 'Download and install')", "@guid", ScriptGuid);
            Repo = new Repository(new ObjHostWrapper(Host));
        }

        public void Dispose()
        {
            Host.SetSQL("DROP DATABASE " + name);
        }

        /// <summary>Registers the sample account as the registering workers do.</summary>
        public void Register()
        {
            Repo.InsertOwnerInfo(new OwnerInfo { Login = ServiceStandIn.Login, Password = ServiceStandIn.Password, OwnerId = ServiceStandIn.OwnerId, Company = "Example Provider Ltd", Product = "Example Cloud Backup" });
        }

        /// <summary>Waits for the newest command whose parameters hold the text, and returns its id.</summary>
        public int WaitForCommand(int command, string parametersPart, int seconds = 30)
        {
            int id = 0;
            Ui.WaitFor(() => (id = Convert.ToInt32(Host.Scalar("SELECT COALESCE(MAX(CmdID), 0) FROM commands WHERE Command = @c AND Parameters LIKE @p",
                "@c", command, "@p", "%" + parametersPart.Replace("\\", "\\\\") + "%"))) > 0, "command " + command + " " + parametersPart, seconds);
            return id;
        }

        /// <summary>The agent's part: the command ends with its status and output.</summary>
        public void Complete(int commandId, CommandStatus status, string output)
        {
            Host.Execute("UPDATE commands SET Status = @s, Output = @o WHERE CmdID = @id", "@s", (int)status, "@o", output, "@id", commandId);
        }

        public void AddService(string pathName)
        {
            Host.Execute("INSERT INTO services (ComputerID, PathName) VALUES (1, @p)", "@p", pathName);
        }

        public void AddScriptHistory(int status, string message)
        {
            Host.Execute("INSERT INTO h_scripts (ComputerID, ScriptID, ScriptStatus, Message, HistoryDate) VALUES (1, 41, @s, @m, NOW())", "@s", status, "@m", message);
        }

        /// <summary>What "cbb.exe version -detailed" prints for an edition and version of the owner's agent.</summary>
        public static string VersionOutput(string edition, string version)
        {
            return "Backup agent\r\n" + version + "\r\nEdition:\r\n" + edition + "\r\nOwnerId=" + ServiceStandIn.OwnerId + "\r\n";
        }
    }

    /// <summary>One thread with a message loop for every window of the tests.</summary>
    public static class Ui
    {
        private static readonly Control marshal;

        static Ui()
        {
            Control created = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            marshal = created;
        }

        public static T Run<T>(Func<T> action)
        {
            return (T)marshal.Invoke(action);
        }

        public static void Run(Action action)
        {
            marshal.Invoke(action);
        }

        /// <summary>Starts the action on the UI thread without waiting, for one that opens a modal dialog.</summary>
        public static void Post(Action action)
        {
            marshal.BeginInvoke(action);
        }

        /// <summary>Polls the condition on the UI thread until it holds, failing after the given seconds.</summary>
        public static void WaitFor(Func<bool> condition, string what, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                if (DateTime.Now > end) throw new TimeoutException("Waited " + seconds + " s for " + what);
                Thread.Sleep(100);
            }
        }
    }

    /// <summary>
    /// The host stand-in's window with the plug-in loaded as the host loads it, over a test's
    /// database; the config page is shown first, as in the host.
    /// </summary>
    public sealed class HostSession : IDisposable
    {
        public Database Db { get; }
        public PluginHost Plugins { get; }
        public HostWindow Window { get; }

        public HostSession(Database db)
        {
            Db = db;
            var unused = ServiceStandIn.Url;
            Plugins = new PluginHost(db.Host, typeof(Globals).Assembly.Location);
            Assert.True(Plugins.Start());
            Window = Ui.Run(() =>
            {
                var window = new HostWindow(Plugins, 1);
                window.Show();
                return window;
            });
        }

        public uc_Config Config => (uc_Config)Window.ConfigPage.Controls[0];
        public uc_Computer Computer => (uc_Computer)Window.ComputerPage.Controls[0];

        /// <summary>Fills the registering view with the login (the sample one by default) and the password, and registers.</summary>
        public static void Register(uc_Registering registering, string password, string login = ServiceStandIn.Login)
        {
            Ui.Run(() =>
            {
                registering.txtLogin.Text = login;
                registering.txtPassword.Text = password;
                registering.btnRegister.PerformClick();
            });
        }

        public void OpenComputerPage()
        {
            Ui.Run(() => Window.Pages.SelectedTab = Window.ComputerPage);
        }

        /// <summary>Waits until the computer page shows a view of the type, and returns it.</summary>
        public T WaitForComputerView<T>(int seconds = 30) where T : Control
        {
            T view = null;
            Ui.WaitFor(() => (view = Computer.Controls.OfType<T>().FirstOrDefault()) != null, typeof(T).Name, seconds);
            return view;
        }

        public T WaitForConfigView<T>(int seconds = 30) where T : Control
        {
            T view = null;
            Ui.WaitFor(() => (view = Config.Controls.OfType<T>().FirstOrDefault()) != null, typeof(T).Name, seconds);
            return view;
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                Window.Hide();
                Window.Close();
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            });
            Db.Dispose();
        }
    }
}
