/*
 * Checks the Repository against a real database: a state row is updated in place, log entries get
 * operation numbers, owner info is written once with an encrypted password, builds are kept per
 * edition and per computer, and quotes and backslashes survive storage. xUnit creates a new
 * instance of the class for each test and disposes it afterwards, so every test starts from a
 * fresh Database with the plug-in tables just created by the constructor and leaves nothing
 * behind.
 */
using System.Collections.Generic;
using System.Linq;
using CysaVex.Models;
using Xunit;

namespace CysaVex.Tests
{
    /// <summary>The repository's rules over the host stand-in and MariaDB.</summary>
    public class RepositoryTests : System.IDisposable
    {
        /// <summary>
        /// Created per test instance; Dispose releases it after each test.
        /// </summary>
        private readonly Database db = new Database();
        private Repository Repo => db.Repo;

        public RepositoryTests()
        {
            // Every Repo call in the tests needs the tables, so they are created before any test
            // body runs.
            Repo.CreateTablesInDB();
        }

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void PluginStateIsInsertedThenUpdatedInTheSameRow()
        {
            // With no row for computer 1 the getter returns null rather than an empty state.
            Assert.Null(Repo.GetPluginState(1));
            // Arguments are computer 1, the state, step 2, status "sent", no error, and params
            // "a=1".
            Repo.SetPluginState(new PluginState(1, StateOfPlugin.ProcessInstalled, 2, "sent", null, "a=1"));
            PluginState first = Repo.GetPluginState(1);
            // The expected value is built with the four-argument constructor, without error,
            // params or row id, and must still compare equal to the stored row.
            Assert.Equal(new PluginState(1, StateOfPlugin.ProcessInstalled, 2, "sent"), first);

            // A second set for the same computer must update the existing row: idDB is unchanged,
            // the error and params are replaced, and only one row exists.
            Repo.SetPluginState(new PluginState(1, StateOfPlugin.Install, 0, null, "failed", "b=2"));
            PluginState second = Repo.GetPluginState(1);
            Assert.Equal(first.idDB, second.idDB);
            Assert.Equal(StateOfPlugin.Install, second.state);
            Assert.Equal("failed", second.error);
            Assert.Equal("b=2", second.stateParams);
            Assert.Single(Repo.GetAllPluginState());
        }

        [Fact]
        public void BeginOperationOpensTheNextNumberAndOtherLogsJoinTheLatest()
        {
            // Builds a log entry for computer 1 with the given code; the operation type defaults
            // to ProcessInstall.
            Log Entry(LogCode code, StateOfPlugin type = StateOfPlugin.ProcessInstall) =>
                new Log { CompID = 1, OperationType = type, OperCode = code, Message = code.ToString() };

            // Before any BeginOperation there is no operation to join, so SetLog returns this
            // value instead of a number.
            Assert.Equal(-9999, Repo.SetLog(Entry(LogCode.Intermediate)));
            // Trace: BeginOperation opens 1, Intermediate joins 1, BeginOperation opens 2, and
            // SuccessEnd joins 2.
            Assert.Equal(1, Repo.SetLog(Entry(LogCode.BeginOperation)));
            Assert.Equal(1, Repo.SetLog(Entry(LogCode.Intermediate)));
            Assert.Equal(2, Repo.SetLog(Entry(LogCode.BeginOperation)));
            Assert.Equal(2, Repo.SetLog(Entry(LogCode.SuccessEnd)));
            // Each operation type has numbers of its own.
            Assert.Equal(1, Repo.SetLog(Entry(LogCode.BeginOperation, StateOfPlugin.ProcessUninstall)));

            // Reads operation 2 of ProcessInstall for computer 1: its two entries in the order
            // they were written.
            List<Log> second = Repo.GetLogsByOperID(1, StateOfPlugin.ProcessInstall, 2);
            Assert.Equal(new[] { LogCode.BeginOperation, LogCode.SuccessEnd }, second.Select(l => l.OperCode).ToArray());
        }

        [Fact]
        public void OwnerInfoIsWrittenOnceWithThePasswordEncrypted()
        {
            // On empty tables the plug-in counts as not initialised and there is no owner.
            Assert.False(Repo.IsPluginInit());
            Assert.Null(Repo.GetOwnerInfo());

            Repo.InsertOwnerInfo(new OwnerInfo { Login = "a@b.example", Password = "pass#1", OwnerId = "owner-1", Company = "C1", Product = "P1" });
            // This second insert must not replace the first owner; every field read back below
            // belongs to the first.
            Repo.InsertOwnerInfo(new OwnerInfo { Login = "x@y.example", Password = "other", OwnerId = "owner-2", Company = "C2", Product = "P2" });

            Assert.True(Repo.IsPluginInit());
            // The raw column differs from the plain password, while GetOwnerInfo returns the plain
            // text, so the value is encrypted on write and decrypted on read.
            Assert.NotEqual("pass#1", db.Host.GetSQL("SELECT init_password FROM plugin_torbero_managedbackup_init"));
            OwnerInfo owner = Repo.GetOwnerInfo();
            Assert.Equal(new[] { "a@b.example", "pass#1", "owner-1", "C1", "P1" }, new[] { owner.Login, owner.Password, owner.OwnerId, owner.Company, owner.Product });
            // Inserting the owner also sets the general state to Registered.
            Assert.Equal(GeneralStateOfPlugin.Registered, Repo.GetGeneralPluginState().state);
        }

        [Fact]
        public void AvailableBuildsKeepOneRowPerEdition()
        {
            // Each call builds the edition list from two version/link pairs. The second call
            // replaces rather than adds, so there are 7 rows, vmware has 2.1 with the v21 link,
            // and desktop has 1.1.
            Assert.True(Repo.SetAvailableBuilds(buildTypes.getBuildTypesForVersion("1.0", "https://d.example/w1", "2.0", "https://d.example/v2").ToList()));
            Assert.True(Repo.SetAvailableBuilds(buildTypes.getBuildTypesForVersion("1.1", "https://d.example/w11", "2.1", "https://d.example/v21").ToList()));

            List<buildTypes> builds = Repo.GetAvailableBuilds();
            Assert.Equal(7, builds.Count);
            buildTypes vmware = builds.Find(b => b.innerType == buildTypes.buildTypeEnum.vmware);
            Assert.Equal("2.1", vmware.Version);
            Assert.Equal("https://d.example/v21", vmware.Link);
            Assert.Equal("1.1", builds.Find(b => b.innerType == buildTypes.buildTypeEnum.desktop).Version);
        }

        [Fact]
        public void BuildForComputerIsInsertedUpdatedAndResetForThatComputerOnly()
        {
            // Registers a second computer with the host before a build is stored for it.
            db.Host.AddComputer(2);
            Assert.Null(Repo.GetBuildForComputer(1));
            Assert.True(Repo.SetBuildForComputer(1, new buildTypes(buildTypes.buildTypeEnum.desktop) { Version = "1.0", Path = "C:\\A" }));
            Assert.True(Repo.SetBuildForComputer(2, new buildTypes(buildTypes.buildTypeEnum.mssql) { Version = "3.0", Path = "C:\\B" }));
            // Overwrites computer 1's desktop build; the raw count confirms one row per computer
            // rather than a new row.
            Assert.True(Repo.SetBuildForComputer(1, new buildTypes(buildTypes.buildTypeEnum.ultimate) { Version = "2.0", Path = "C:\\U" }));

            buildTypes first = Repo.GetBuildForComputer(1);
            Assert.Equal(buildTypes.buildTypeEnum.ultimate, first.innerType);
            Assert.Equal("2.0", first.Version);
            Assert.Equal("1", db.Host.GetSQL("SELECT COUNT(*) FROM plugin_torbero_managedbackup_computers WHERE computer_id = 1"));

            // After removal the getter returns a build of novalue rather than the null seen before
            // any set, and computer 2 keeps its mssql build.
            Assert.True(Repo.RemoveBuildForComputer(1));
            Assert.Equal(buildTypes.buildTypeEnum.novalue, Repo.GetBuildForComputer(1).innerType);
            Assert.Equal(buildTypes.buildTypeEnum.mssql, Repo.GetBuildForComputer(2).innerType);
        }

        [Fact]
        public void TextWithQuotesAndBackslashesIsStoredIntact()
        {
            // Mixes single and double quotes, backslashes before quotes and a trailing backslash,
            // all of which end or change an SQL string literal unless escaped.
            const string text = "it's \"C:\\Program Files\\Agent\\\" \\' end\\";
            Repo.SetPluginState(new PluginState(1, StateOfPlugin.Install, 1, text, text, text));
            Repo.SetBuildForComputer(1, new buildTypes(buildTypes.buildTypeEnum.desktop) { Version = text, Path = text });
            Repo.SetLog(new Log { CompID = 1, OperationType = StateOfPlugin.ProcessInstall, OperCode = LogCode.BeginOperation, Message = text });
            // Read back at once because InsertOwnerInfo below sets the general state to
            // Registered, as the owner test shows.
            Repo.SetGeneralPluginState(new GeneralPluginState(GeneralStateOfPlugin.ProcessRegistering, 1, text, text));
            Assert.Equal(text, Repo.GetGeneralPluginState().error);
            // OwnerId is kept short because the owner_id column has a length limit.
            Repo.InsertOwnerInfo(new OwnerInfo { Login = text, Password = text, OwnerId = "o", Company = text, Product = text });

            PluginState state = Repo.GetPluginState(1);
            Assert.Equal(new[] { text, text, text }, new[] { state.status, state.error, state.stateParams });
            Assert.Equal(text, Repo.GetBuildForComputer(1).Path);
            Assert.Equal(text, Repo.GetLogsByOperID(1, StateOfPlugin.ProcessInstall, 1)[0].Message);
            OwnerInfo owner = Repo.GetOwnerInfo();
            Assert.Equal(new[] { text, text, text }, new[] { owner.Login, owner.Password, owner.Company });
        }
    }
}
