using System.IO;
using System.Linq;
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
            var output = ProgramRun.Run(dir);
            Assert.Contains("ERROR    url: FAILED TO GET ITEM", output);
            Assert.Contains("ERROR    user: FAILED TO GET ITEM", output);
            Assert.Contains("ERROR    password: FAILED TO GET ITEM", output);
            Assert.Contains(Usage, output);
            Assert.Contains("password: FAILED TO GET ITEM", File.ReadAllText(Path.Combine(dir, "VSAOrgCFieldToMach-errors.txt")));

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
            Assert.DoesNotContain("CmdREAD", firstLog);

            ProgramRun.Run(dir, "-?");
            Assert.Contains(Directory.GetFiles(Path.Combine(dir, "archive"), "*-log.txt"), f => File.ReadAllText(f).StartsWith(firstLog));
            Assert.DoesNotContain(Directory.GetFileSystemEntries(dir, "*", SearchOption.AllDirectories), f => f.Contains("\\"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WrongPassword_HaltsWithNothingWritten()
        {
            var data = new VsaData { User = "admin", Password = "right" };
            data.Orgs.Add(new Org { OrgId = "1", OrgName = "Acme" });
            data.Agents.Add(new Agent { AgentId = "7", AgentName = "pc", OSType = "10", OrgId = "1", MachineGroup = "ws.acme", FirstCheckIn = "2024-01-01" });

            var output = ProgramRun.Sync(data, "wrong");

            Assert.Contains("bad authent request to http://127.0.0.1:", output);
            Assert.Contains("halting process", output);
            Assert.Empty(data.Orgs[0].CustomFields);
            Assert.Empty(data.Agents[0].CustomFields);
        }
    }
}
