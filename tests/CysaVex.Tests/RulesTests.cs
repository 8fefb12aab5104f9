/*
 * Checks the rules the jobs depend on: buildTypes edition names, version text and agent paths,
 * Utility parsers for state and command parameter strings, and WorkerReader polling a computer's
 * plugin state row. All tests but the last are pure in-memory checks; the last creates a Database
 * and tables for the reader to poll.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CysaVex.Models;
using CysaVex.Workers;
using Xunit;

namespace CysaVex.Tests
{
    /// <summary>The rules of editions, state parameters and the state reader that the jobs rest on.</summary>
    public class RulesTests
    {
        [Fact]
        public void EditionNamesOfTheServiceMapBothWays()
        {
            // Every enum value, including novalue, must survive a round trip through StringFromCL.
            foreach (buildTypes.buildTypeEnum edition in Enum.GetValues(typeof(buildTypes.buildTypeEnum)))
            {
                var build = new buildTypes(edition);
                Assert.Equal(edition, new buildTypes { StringFromCL = build.StringFromCL }.innerType);
            }
            // StringFromCL rejects "ultimate" even though StringForCL produces it, so the names
            // the service sends and the names sent to it are separate sets.
            Assert.Throws<ArgumentException>(() => new buildTypes { StringFromCL = "ultimate" });
            Assert.Equal("ultimate", new buildTypes(buildTypes.buildTypeEnum.ultimate).StringForCL);
            Assert.Null(new buildTypes(buildTypes.buildTypeEnum.novalue).StringForCL);
            Assert.Equal("Ultimate Edition 7.1", new buildTypes(buildTypes.buildTypeEnum.ultimate) { Version = "7.1" }.StringForViewing);
            // Without an edition, Version reads as this fixed text whatever value was set.
            Assert.Equal("older then 5.4.x.xx", new buildTypes { Version = "7.1" }.Version);
            Assert.Equal("no value", new buildTypes(buildTypes.buildTypeEnum.novalue).StringForViewing);
        }

        [Fact]
        public void AgentPathsAreQuotedAndReadBack()
        {
            // CbbPath and UninstPath append the file name to Path and wrap the result in double
            // quotes. Setting UninstPath strips the quotes and file name back into Path, so
            // assigning CbbPath its own value leaves Path as it is.
            var build = new buildTypes { Path = "C:\\Program Files\\Agent" };
            Assert.Equal("\"C:\\Program Files\\Agent\\cbb.exe\"", build.CbbPath);
            Assert.Equal("\"C:\\Program Files\\Agent\\uninst.exe\"", build.UninstPath);
            build.UninstPath = "\"D:\\Agent\\uninst.exe\"";
            Assert.Equal("D:\\Agent", build.Path);
            build.CbbPath = build.CbbPath;
            Assert.Equal("D:\\Agent", build.Path);
            // Service derives the path from FullName by swapping the scheduler executable for
            // cbb.exe in the same folder, without quotes.
            Assert.Equal("C:\\Agent\\cbb.exe", new Service { FullName = "C:\\Agent\\Cloud.Backup.Scheduler.exe" }.CbbPath);
        }

        [Fact]
        public void StateParametersOfAnInstallAreParsed()
        {
            // Pairs are separated by spaces, but the startedTime value contains a space itself, so
            // it cannot be split on spaces alone; buildEdition=7 reads as vmware.
            const string stateParams = "buildEdition=7 version=7.1.0.12 startedTime=2026-12-01 10:20:30 operID=4 numSavedLogsFromDB=6";
            buildTypes build = Utility.ParseBuildFromParams(stateParams);
            Assert.Equal(buildTypes.buildTypeEnum.vmware, build.innerType);
            Assert.Equal("7.1.0.12", build.Version);
            Assert.Equal("2026-12-01 10:20:30", Utility.ParseStartedTimeFromParams(stateParams));
            Assert.Equal(4, Utility.ParseOperIDFromParams(stateParams));
            Assert.Equal(6, Utility.ParseNumSavedLogsFromStateParams(stateParams));
            // Before anything is saved the count is missing and reads as none.
            Assert.Equal(0, Utility.ParseNumSavedLogsFromStateParams("buildEdition=1 version=1 startedTime=2026-12-01 10:20:30 operID=-1"));
        }

        [Fact]
        public void CommandParametersAreParsedOrRefused()
        {
            Assert.Equal(12, Utility.ParseCommandIdFromStateParams("commID=12"));
            // A non-numeric command id yields -1 rather than an exception.
            Assert.Equal(-1, Utility.ParseCommandIdFromStateParams("commID=x"));
            // Entries are separated by commas, each written as commID<number> path<folder>; a
            // single entry without a path makes the whole result null.
            Assert.Equal(new Dictionary<int, string> { { 3, "C:\\A" }, { 5, "C:\\B" } }, Utility.ParseCommandIDsAndPath("commID3 pathC:\\A,commID5 pathC:\\B"));
            Assert.Null(Utility.ParseCommandIDsAndPath("commID3"));
        }

        [Fact]
        public async Task StateReaderReportsChangesAndStopsAtTheLastStepOrAnotherState()
        {
            using (var db = new Database())
            {
                db.Repo.CreateTablesInDB();
                var seen = new List<PluginState>();
                // Starts a reader for computer 1 that watches ProcessUninstall up to lastStep.
                // Reports arrive on the worker thread, so they are added under a lock, and the
                // token cancels after 20 seconds so a reader that never stops still ends.
                Task Read(int lastStep)
                {
                    var reader = new WorkerReader(1, db.Repo, lastStep, StateOfPlugin.ProcessUninstall);
                    reader.WorkerDone += (s, e) => { lock (seen) seen.Add(e.PluginState); };
                    return Task.Run(() => reader.StartWork(new CancellationTokenSource(TimeSpan.FromSeconds(20)).Token));
                }

                db.Repo.SetPluginState(new PluginState(1, StateOfPlugin.ProcessUninstall, 1, "one"));
                Task reading = Read(3);
                // Waits for step 1 to be reported before writing step 3, so both steps are seen
                // before the reader stops.
                Ui.WaitFor(() => { lock (seen) return seen.Count == 1; }, "the first step");
                db.Repo.SetPluginState(new PluginState(1, StateOfPlugin.ProcessUninstall, 3, "three"));
                // The reader must end on its own within 10 seconds once step 3, its last step, is
                // reported.
                Assert.Same(reading, await Task.WhenAny(reading, Task.Delay(10000)));
                Assert.Equal(new[] { 1, 3 }, seen.ConvertAll(s => s.step));

                // With last step 9, the state switches to DeleteIsComplete at step 2; the reader
                // must stop because the state changed, and report that state last.
                reading = Read(9);
                db.Repo.SetPluginState(new PluginState(1, StateOfPlugin.DeleteIsComplete, 2, "done"));
                Assert.Same(reading, await Task.WhenAny(reading, Task.Delay(10000)));
                Assert.Equal(StateOfPlugin.DeleteIsComplete, seen[seen.Count - 1].state);
            }
        }
    }
}
