/*
 * Runs the program once over a set of orgs and agents built to hit each of its rules, then checks
 * the fields it wrote to the in-memory Server. SyncRun builds the data and runs the program in its
 * constructor. Through IClassFixture, xUnit makes one SyncRun and shares it among all tests of
 * SyncTests, so every test reads the same finished run and none changes the data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using VsaServer;
using Xunit;

namespace VSAOrgCFieldToMach.Tests
{
    // One run of the program over three orgs and more than a page of agents, shared by the job tests.
    public class SyncRun
    {
        /// <summary>
        /// The same password is later passed on the command line, so the sign-in succeeds.
        /// </summary>
        public VsaData Data = new VsaData { User = "apiadmin", Password = "Pa55word" };
        public string Output;

        public SyncRun()
        {
            Data.Orgs.Add(Org("101", "Acme",
                "Servers - Patch Schedule", "Sat 02:00", "Workstations - Patch Schedule", "Sun 03:00",
                "Groups - Servers Patch Schedule", "acme.web, Fri 22:00|acme.lab, None",
                "Groups - Workstations Patch Schedule", "acme.sales, Wed 20:00",
                "Antivirus", "Managed", "Monitoring", "Managed",
                "3rd Party Install Server", "srv-a", "3rd Party Update Server", "srv-b",
                "3rd Party Install WS", "ws-a", "3rd Party Update WS", "ws-b"));
            // Beta has no Monitoring field, and its Antivirus field holds null.
            Data.Orgs.Add(Org("102", "Beta", "Workstations - Patch Schedule", "Thur 01:00", "Antivirus", null));
            Data.Orgs.Add(Org("103", "Gamma", "Antivirus", "Excluded", "Monitoring", "None"));
            Add("acme-dc", "Server 2016", "101", "acme.servers");
            Add("acme-web", "Server 2019", "101", "acme.web");
            Add("acme-lab", "Server 2012", "101", "acme.lab");
            Add("acme-sales", "10", "101", "acme.sales");
            // acme-pc has the antivirus exclusion field, but it holds null, so the agent is still
            // given Managed.
            Add("acme-pc", "10", "101", "acme.ws", "xPVAL Exclude from Antivirus", null);
            Add("acme-root-srv", "Server 2016", "101", "acme");
            Add("acme-root-pc", "10", "101", "acme");
            Add("acme-excl", "10", "101", "acme.ws", "xPVAL Exclude from Patching", "Yes",
                "xPVAL Exclude from Antivirus", "1", "xPVAL Exclude from Monitoring", "yes");
            Add("acme-nopatch", "Server 2016", "101", "acme.no-patching");
            Add("acme-unmon", "10", "101", "acme.unmonitored");
            Add("acme-mac", "Mac OS X", "101", "acme.mac");
            Add("acme-linux", "Linux", "101", "acme.linux");
            // Clearing FirstCheckIn marks an agent that never checked in; its one existing field
            // must keep the value "old".
            Add("acme-new", "10", "101", "acme.ws", "xPVAL Patch Schedule", "old").FirstCheckIn = null;
            // 95 filler agents bring the total to 111, more than one page of the agent list.
            for (var i = 0; i < 95; i++)
                Add("acme-fill" + i, "10", "101", "acme.fill");
            Add("beta-pc", "10", "102", "beta.ws");
            // Org 199 has no entry in Orgs.
            Add("old-pc", "10", "199", "archive");
            Add("gamma-pc", "10", "103", "gamma.ws");
            // The monfilter "unmonitored" matches group acme.unmonitored, whose agent must be
            // excluded from monitoring.
            Output = ProgramRun.Sync(Data, Data.Password, "-monfilter", "unmonitored");
        }

        static Org Org(string id, string name, params string[] fields) =>
            new Org { OrgId = id, OrgName = name, CustomFields = Fields(fields) };

        /// <summary>
        /// Turns a flat list of name and value pairs into fields; an odd last name is dropped by
        /// the division.
        /// </summary>
        static List<Field> Fields(string[] pairs) =>
            Enumerable.Range(0, pairs.Length / 2).Select(i => new Field { FieldName = pairs[2 * i], FieldValue = pairs[2 * i + 1] }).ToList();

        Agent Add(string name, string os, string orgId, string group, params string[] fields)
        {
            // Ids run from 1 upward in the order agents are added; OSType and OSInfo get the same
            // text.
            var agent = new Agent { AgentId = (Data.Agents.Count + 1).ToString(), AgentName = name, OSType = os, OSInfo = os,
                OrgId = orgId, MachineGroup = group, FirstCheckIn = "2024-01-01T00:00:00", CustomFields = Fields(fields) };
            Data.Agents.Add(agent);
            return agent;
        }

        /// <summary>
        /// Single throws if no agent, or more than one, has the name.
        /// </summary>
        public Agent Agent(string name) => Data.Agents.Single(a => a.AgentName == name);
    }

    public class SyncTests : IClassFixture<SyncRun>
    {
        readonly SyncRun run;

        public SyncTests(SyncRun run)
        {
            this.run = run;
        }

        string Value(string agent, string field) => run.Agent(agent).Value(field);

        [Fact]
        public void Agents_EveryPageIsHandledOnce_AndANeverCheckedInAgentIsSkipped()
        {
            Assert.True(run.Data.Agents.Count > 100);
            foreach (var agent in run.Data.Agents)
                Assert.Single(Regex.Matches(run.Output, "--" + agent.AgentName + "--").Cast<Match>());
            // Every agent that has checked in must end up with a patch schedule.
            Assert.All(run.Data.Agents.Where(a => a.FirstCheckIn != null), a => Assert.NotNull(a.Value("xPVAL Patch Schedule")));
            Assert.Equal("old", Value("acme-new", "xPVAL Patch Schedule"));
            Assert.Single(run.Agent("acme-new").CustomFields);
        }

        [Fact]
        public void OrgWithoutMonitoring_GetsItWrittenAsManaged()
        {
            // Orgs[1] is Beta, which had no Monitoring field and gets one written as Managed;
            // Acme's Managed and Gamma's None are left as they were.
            Assert.Equal("Managed", run.Data.Orgs[1].CustomFields.Single(f => f.FieldName == "Monitoring").FieldValue);
            Assert.Equal(new[] { "Managed", "None" }, new[] { run.Data.Orgs[0], run.Data.Orgs[2] }
                .Select(o => o.CustomFields.Single(f => f.FieldName == "Monitoring").FieldValue));
        }

        [Fact]
        public void PatchSchedule_FollowsTheOsTheOrgTheGroupsAndTheExclusions()
        {
            // Servers take the org's server schedule and workstations its workstation schedule;
            // group entries such as acme.web or acme.sales replace them, and a group entry of None
            // gives Excluded; agents in the bare "acme" group keep the schedule for their OS; the
            // exclusion field, the acme.no-patching group and an org with no schedule give
            // Excluded; Mac and Linux get NA values.
            Assert.Equal("Sat 02:00", Value("acme-dc", "xPVAL Patch Schedule"));
            Assert.Equal("Sun 03:00", Value("acme-pc", "xPVAL Patch Schedule"));
            Assert.Equal("Fri 22:00", Value("acme-web", "xPVAL Patch Schedule"));
            Assert.Equal("Excluded", Value("acme-lab", "xPVAL Patch Schedule"));
            Assert.Equal("Wed 20:00", Value("acme-sales", "xPVAL Patch Schedule"));
            Assert.Equal("Sat 02:00", Value("acme-root-srv", "xPVAL Patch Schedule"));
            Assert.Equal("Sun 03:00", Value("acme-root-pc", "xPVAL Patch Schedule"));
            Assert.Equal("Excluded", Value("acme-excl", "xPVAL Patch Schedule"));
            Assert.Equal("Excluded", Value("acme-nopatch", "xPVAL Patch Schedule"));
            Assert.Equal("NA-Mac", Value("acme-mac", "xPVAL Patch Schedule"));
            Assert.Equal("NA-Linux", Value("acme-linux", "xPVAL Patch Schedule"));
            Assert.Equal("Excluded", Value("gamma-pc", "xPVAL Patch Schedule"));
        }

        [Fact]
        public void Antivirus_FollowsTheOrgAndTheMachineExclusion()
        {
            Assert.Equal("Managed", Value("acme-pc", "xPVAL Antivirus Managed"));
            Assert.Equal("Excluded", Value("acme-excl", "xPVAL Antivirus Managed"));
            Assert.Equal("Excluded", Value("gamma-pc", "xPVAL Antivirus Managed"));
        }

        [Fact]
        public void Monitoring_FollowsTheOrgTheMachineExclusionAndTheMonFilter()
        {
            // acme-pc is Managed, while acme-unmon is Excluded through the monfilter alone.
            Assert.Equal("Managed", Value("acme-pc", "xPVAL Monitoring Managed"));
            Assert.Equal("Excluded", Value("acme-excl", "xPVAL Monitoring Managed"));
            Assert.Equal("Excluded", Value("acme-unmon", "xPVAL Monitoring Managed"));
            Assert.Equal("Excluded", Value("gamma-pc", "xPVAL Monitoring Managed"));
        }

        [Fact]
        public void AnOrgHandledAfterAnother_GetsNoneOfItsValues()
        {
            // Beta sets only a workstation schedule, so beta-pc gets that field and none of Acme's
            // values; old-pc, whose org is missing, gets a single field set to Excluded.
            Assert.Equal(new[] { "xPVAL Patch Schedule" }, run.Agent("beta-pc").CustomFields.Select(f => f.FieldName));
            Assert.Equal("Thur 01:00", Value("beta-pc", "xPVAL Patch Schedule"));
            Assert.Equal(new[] { "Excluded" }, run.Agent("old-pc").CustomFields.Select(f => f.FieldValue));
        }

        [Fact]
        public void ThirdPartyServers_AreCopiedFromTheOrg()
        {
            // acme-dc receives each of Acme's four 3rd Party values under its own xPVAL field.
            Assert.Equal(new[] { "srv-a", "srv-b", "ws-a", "ws-b" },
                new[] { "Install Server", "Update Server", "Install WS", "Update WS" }
                    .Select(f => Value("acme-dc", "xPVAL 3rd Party " + f)));
        }
    }
}
