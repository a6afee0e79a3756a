/*
 * Tests of how the program starts and stops, each run as a child process in its own folder:
 * missing or help parameters, moving the previous log into an archive folder, a wrong password,
 * and API calls that a hand-made listener refuses. Only the wrong-password test uses the in-memory
 * Server, to check that nothing was written to it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using VsaServer;
using Xunit;

namespace VSAOrgCFieldToMach.Tests
{
    public class StartTests
    {
        const string Usage = "-url [] -user [] -password [] -monfilter []";

        [Fact]
        public void MissingParameters_GiveErrorsAndUsage_HelpGivesUsage()
        {
            var dir = ProgramRun.NewFolder();
            // With no arguments each required parameter is reported with ERROR and also written to
            // VSAOrgCFieldToMach-errors.txt in the working folder.
            var output = ProgramRun.Run(dir);
            Assert.Contains("ERROR    url: FAILED TO GET ITEM", output);
            Assert.Contains("ERROR    user: FAILED TO GET ITEM", output);
            Assert.Contains("ERROR    password: FAILED TO GET ITEM", output);
            Assert.Contains(Usage, output);
            Assert.Contains("password: FAILED TO GET ITEM", File.ReadAllText(Path.Combine(dir, "VSAOrgCFieldToMach-errors.txt")));

            // The same folder is used again; "-help" prints the usage line without any error.
            output = ProgramRun.Run(dir, "-help");
            Assert.Contains(Usage, output);
            Assert.DoesNotContain("ERROR", output);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EachStart_ArchivesThePreviousLog()
        {
            var dir = ProgramRun.NewFolder();
            ProgramRun.Run(dir);
            var firstLog = File.ReadAllText(Path.Combine(dir, "VSAOrgCFieldToMach-log.txt"));
            Assert.Contains("system: TESTBOX", firstLog);
            Assert.Contains("user: tester", firstLog);
            // The first run stops at the parameters, before any CmdREAD line reaches the log.
            Assert.DoesNotContain("CmdREAD", firstLog);

            // The second start moves the previous log into the archive subfolder, whose copy must
            // begin with the first log's text.
            ProgramRun.Run(dir, "-?");
            Assert.Contains(Directory.GetFiles(Path.Combine(dir, "archive"), "*-log.txt"), f => File.ReadAllText(f).StartsWith(firstLog));
            // No file or folder name may contain a backslash, which shows that paths written with
            // backslashes became real subfolders under Mono.
            Assert.DoesNotContain(Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories), f => f.Contains("\\"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WrongPassword_HaltsWithNothingWritten()
        {
            var data = new VsaData { User = "admin", Password = "right" };
            data.Orgs.Add(new Org { OrgId = "1", OrgName = "Acme" });
            // One org and one agent give a wrong sign-in something it could write to.
            data.Agents.Add(new Agent { AgentId = "7", AgentName = "pc", OSType = "10", OrgId = "1", MachineGroup = "ws.acme", FirstCheckIn = "2024-01-01" });

            var output = ProgramRun.Sync(data, "wrong");

            Assert.Contains("bad authent request to http://127.0.0.1:", output);
            Assert.Contains("halting process", output);
            // After the failed sign-in, no custom field has been written to the org or the agent.
            Assert.Empty(data.Orgs[0].CustomFields);
            Assert.Empty(data.Agents[0].CustomFields);
        }

        // A server that signs in, counts 150 agents and lists none, but refuses with 401 and no
        // body the calls that `refused` picks; the program runs against it.
        static string RunRefusing(Func<string, bool> refused)
        {
            var url = ProgramRun.FreeUrl();
            var listener = new HttpListener();
            listener.Prefixes.Add(url + "/");
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        // PathAndQuery keeps the query string, so a predicate can pick out the
                        // paged calls by "$skip".
                        var call = context.Request.Url.PathAndQuery;
                        var refuse = refused(call);
                        // A sign-in call gets token t1; any other call gets a count of 150 with an
                        // empty Result; a refused call gets an empty body with status 401.
                        var body = refuse ? "" : call.EndsWith("/auth")
                            ? "{\"Result\":{\"Token\":\"t1\"},\"Status\":\"OK\"}" : "{\"TotalRecords\":\"150\",\"Result\":[],\"Status\":\"OK\"}";
                        context.Response.StatusCode = refuse ? 401 : 200;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            var dir = ProgramRun.NewFolder();
            try
            {
                return ProgramRun.Run(dir, "-url", url, "-user", "admin", "-password", "pw");
            }
            finally
            {
                listener.Close();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RefusedSignInCountOrPages_EndTheRunCleanly()
        {
            // Refusing every call, sign-in included, prints the 401 status and halts the run.
            var output = RunRefusing(call => true);
            Assert.Contains("StatusCode : 401 Unauthorized", output);
            Assert.Contains("halting process", output);

            // Only the call whose path ends in /agents, with no query, is refused; that is the
            // count call, so its empty body cannot be parsed as a number.
            output = RunRefusing(call => call.EndsWith("/agents"));
            Assert.Contains("parsing of result count to integer failed. aborting process", output);

            // The count of 150 is read, but every paged call is refused; the test expects two
            // pages, each reported as empty, before the paging loop ends.
            output = RunRefusing(call => call.Contains("$skip"));
            Assert.Equal(2, Regex.Matches(output, "no results detected").Count);
            Assert.Contains("end of API pagination loop", output);
        }
    }
}
