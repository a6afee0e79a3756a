/*
 * Holds process-wide settings and state as public static fields shared by every class, so any
 * method may overwrite a value and it persists between calls. Fields with an initializer get it
 * when the type is initialized; the rest start as null, 0 or false.
 */
using System.Linq;

namespace VSAOrgCFieldToMach
{
    class APIVars
    {
        /// <summary>
        /// Page sizes for the agent, organization and audit listings; the page-count and skip
        /// fields beside them have no initializer and start at 0.
        /// </summary>
        public static int agentPageCapacity = 100;
        public static int numFullPages, numRemainderEntries, numTotalPagesNeeded;
        public static int skipNum, ResultNumber;
        public static string systemType;
        public static int agentCountInt;
        /// <summary>
        /// MachineGroup must be set before UpdateCustomFieldValue runs, because that method calls
        /// MachineGroup.Contains and a null value throws NullReferenceException.
        /// </summary>
        public static string MachineGroup, MachineGroupId, FirstCheckIn, OSType, OSInfo, OrgName, OrgId, AgentGuid, DisplayName;
        public static string DefaultDepartmentName = "root", DefaultMachineGroupName = "root", OrgType = "SaaS";
        public static string lastOrgRef = "atlantis", lastNewOrgId = "atlantis";
        public static int orgPageCapacity = 100;
        public static int auditPageCapacity = 100;

        /// <summary>
        /// Each org_ group pairs a field-name string with a bool flag starting false and a value
        /// string starting null; the cf_ strings name per-machine custom fields.
        /// </summary>
        public static string org_serversPatchSchedNAME = "Servers - Patch Schedule";
        public static bool org_serversPatchScheduleSET = false;
        public static string org_serversPatchScheduleVAL;
        public static string org_wsPatchSchedNAME = "Workstations - Patch Schedule";
        public static bool org_wsPatchScheduleSET = false;
        public static string org_wsPatchScheduleVAL;

        public static string org_groupsServersPatchSchedNAME = "Groups - Servers Patch Schedule";
        public static bool org_groupsServersPatchScheduleSET = false;
        public static string org_groupsServersPatchScheduleVAL;

        public static string org_groupsWSPatchSchedNAME = "Groups - Workstations Patch Schedule";
        public static bool org_groupsWSPatchScheduleSET = false;
        public static string org_groupsWSPatchScheduleVAL;

        /// <summary>
        /// UpdateCustomFieldValue matches these names with Contains, so any field name that
        /// includes "xPVAL Patch Schedule" gets the no-patching override.
        /// </summary>
        public static string cf_patchSchedNAME = "xPVAL Patch Schedule";
        public static string cf_patchExcludeNAME = "xPVAL Exclude from Patching";

        public static string org_antivirusNAME = "Antivirus";
        public static bool org_antivirusSET = false;
        public static string org_antivirusVAL;

        public static string cf_antivirusNAME = "xPVAL Antivirus Managed";
        public static string cf_antivirusExcludeNAME = "xPVAL Exclude from Antivirus";

        public static string org_monitoringNAME = "Monitoring";
        public static bool org_monitoringSET = false;
        /// <summary>
        /// org_monFilter is the substring UpdateCustomFieldValue looks for in MachineGroup. It
        /// starts null, and Contains(null) throws ArgumentNullException, so it must be set before a
        /// monitoring field is written.
        /// </summary>
        public static string org_monitoringVAL, org_monFilter;

        public static string cf_monitoringNAME = "xPVAL Monitoring Managed";
        public static string cf_monitoringExcludeNAME = "xPVAL Exclude from Monitoring";

        public static string org_3rdPartyInstallServerNAME = "3rd Party Install Server";
        public static bool org_3rdPartyInstallServerSET = false;
        public static string org_3rdPartyInstallServerVAL;

        public static string org_3rdPartyUpdateServerNAME = "3rd Party Update Server";
        public static bool org_3rdPartyUpdateServerSET = false;
        public static string org_3rdPartyUpdateServerVAL;

        public static string cf_3rdPartyInstallServerNAME = "xPVAL 3rd Party Install Server";
        public static string cf_3rdPartyUpdateServerNAME = "xPVAL 3rd Party Update Server";

        public static string org_3rdPartyInstallWSNAME = "3rd Party Install WS";
        public static bool org_3rdPartyInstallWSSET = false;
        public static string org_3rdPartyInstallWSVAL;

        public static string org_3rdPartyUpdateWSNAME = "3rd Party Update WS";
        public static bool org_3rdPartyUpdateWSSET = false;
        public static string org_3rdPartyUpdateWSVAL;

        public static string cf_3rdPartyInstallWSNAME = "xPVAL 3rd Party Install WS";
        public static string cf_3rdPartyUpdateWSNAME = "xPVAL 3rd Party Update WS";
    }
}
