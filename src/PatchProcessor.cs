/*
 * Chooses and writes the patch schedule custom field for the current agent. PatchScheduleWorker
 * classifies the machine from its OS text. For servers and workstations it uses the group override
 * when one is set and names the machine's group, and otherwise the org default schedule; Mac and
 * Linux machines get fixed NA markers. GroupsValueParser reads the override list and applies the
 * schedule for an exactly matching group. In every path that writes a real schedule, a machine
 * whose exclusion field holds "1", "Yes" or "yes" gets "Excluded" instead, one whose exclusion
 * field could not be read ("error") gets nothing, and all schedules and flags come from APIVars as
 * filled by GetOrgCustomFieldValues.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace VSAOrgCFieldToMach
{
    public class PatchProcessor
    {
        /// <summary>
        /// Classifies by substring of osType and stores the result in APIVars.systemType, so other
        /// code reading it sees this machine's class after the call.
        /// </summary>
        public static void PatchScheduleWorker(string DisplayName, string MachineGroup, string osType)
        {

            var cfValue = "";

            //determine system type
            if ((osType.Contains("2019")) ||
                (osType.Contains("2016")) ||
                (osType.Contains("2012")) ||
                (osType.Contains("2008")) ||
                (osType.Contains("2003")))
            {
                // Reached when the OS text contains one of the listed years, for example "Windows
                // Server 2016 Standard". Text with none of those years and no Mac or Linux falls
                // through to workstation, so "Windows 10" is a workstation.
                CoreLib.LogCOM("system = server", "INFO");
                APIVars.systemType = "server";
            }
            else if (osType.Contains("Mac"))
            {
                CoreLib.LogCOM("system = mac", "INFO");
                APIVars.systemType = "mac";
            }
            else if (osType.Contains("Linux"))
            {
                CoreLib.LogCOM("system = linux", "INFO");
                APIVars.systemType = "linux";
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, "NA-Linux");
            }
            else
            {
                CoreLib.LogCOM("system = workstation", "INFO");
                APIVars.systemType = "workstation";
            }

            if (APIVars.systemType.Contains("server"))
            {
                if (APIVars.org_groupsServersPatchScheduleSET)
                {
                    // This gate passes only when a pair of the override text names the group
                    // exactly, as the parser matches it, so group "Web" is found in "Web, Sat
                    // 02:00|Db, None" and group "Db" gets the default from "DbFarm, None".
                    if (APIVars.org_groupsServersPatchScheduleVAL.Split('|').Any(pair => pair.Split(',').First().Trim() == MachineGroup))
                    {
                        CoreLib.LogCOM("flagged in server machine group override", "FLAG");
                        GroupsValueParser(APIVars.org_groupsServersPatchScheduleVAL, MachineGroup, "server");
                    }
                    else
                    {
                        CoreLib.LogCOM("machine has no flags. setting server default", "INFO");

                        // The machine's own exclusion field outranks the org default: any value
                        // containing "1", "Yes" or "yes" writes "Excluded".
                        cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchExcludeNAME);
                        if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                        {
                            CoreLib.LogCOM("manual patching exclusion set: " + cfValue, "INFO");
                            MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME,
                                "Excluded");
                        }
                        else if (cfValue != "error")
                        {
                            CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                            // The org default was already replaced by "Excluded" when it was
                            // missing or had no day name, so this writes either a day-based
                            // schedule or "Excluded".
                            MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, APIVars.org_serversPatchScheduleVAL);
                        }

                    }
                }
                else
                {
                    // Without a valid server override, every server gets the same exclusion check
                    // and the org default.
                    CoreLib.LogCOM("machine has no flags. setting server default", "INFO");
                    cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchExcludeNAME);
                    if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                    {
                        CoreLib.LogCOM("manual patching exclusion set: " + cfValue, "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME,
                            "Excluded");
                    }
                    else if (cfValue != "error")
                    {
                        CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, APIVars.org_serversPatchScheduleVAL);
                    }
                }
            }
            else if (APIVars.systemType.Contains("workstation"))
            {
                // Workstations follow the same path, using the workstation override list and the
                // workstation default.
                if (APIVars.org_groupsWSPatchScheduleSET)
                { 
                    if (APIVars.org_groupsWSPatchScheduleVAL.Split('|').Any(pair => pair.Split(',').First().Trim() == MachineGroup))
                    {
                        CoreLib.LogCOM("flagged in WS machine group override", "FLAG");
                        GroupsValueParser(APIVars.org_groupsWSPatchScheduleVAL, MachineGroup, "workstation");
                    }
                    else
                    {
                        CoreLib.LogCOM("machine has no flags. setting WS default", "INFO");

                        cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchExcludeNAME);
                        if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                        {
                            CoreLib.LogCOM("manual patching exclusion set: " + cfValue, "INFO");
                            MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME,
                                "Excluded");
                        }
                        else if (cfValue != "error")
                        {
                            CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                            MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, APIVars.org_wsPatchScheduleVAL);
                        }
                    }
                }
                else
                {
                    CoreLib.LogCOM("machine has no flags. setting WS default", "INFO");

                    cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchExcludeNAME);
                    if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                    {
                        CoreLib.LogCOM("manual patching exclusion set: " + cfValue, "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME,
                            "Excluded");
                    }
                    else if (cfValue != "error")
                    {
                        CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, APIVars.org_wsPatchScheduleVAL);
                    }
                }
            }
            else if (APIVars.systemType.Contains("mac"))
            {
                // Mac and Linux machines get fixed markers, with no exclusion check.
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, "NA-Mac");
            }
            else if (APIVars.systemType.Contains("linux"))
            {
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, "NA-Linux");
            }
            else
            {
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, "NA-Unknown");
            }
        }

        /// <summary>
        /// fieldValue is either a list of "group, schedule" pairs separated by '|' or a single pair
        /// without '|'. Every pair is checked, so if a group appears twice, each match writes the
        /// field and the last one wins.
        /// </summary>
        public static void GroupsValueParser(string fieldValue, string sysMachineGroup, string sysType)
        {

            var osGroupName = "";
            var osGroupSchedule = "";
            var cfValue = "";

            if (fieldValue.Contains("|"))
            {
                var groupsArray = fieldValue.Split('|'); // split at byte 0x7C 'pipe'
                foreach (var _fullItem in groupsArray)
                {
                    // First and Last of the comma split give the name and the schedule, so " Web ,
                    // Sat 02:00 " yields "Web" and "Sat 02:00". A pair with no comma gives the
                    // same text for both, and extra commas drop the middle parts.
                    var pairArray = _fullItem.Split(',');
                    osGroupName = pairArray.First().Trim();
                    osGroupSchedule = pairArray.Last().Trim();
                    // A schedule containing None becomes "Excluded", so "Lab, None" writes
                    // "Excluded" for group Lab.
                    if (osGroupSchedule.Contains("None") || osGroupSchedule.Contains("none"))
                    {
                        osGroupSchedule = "Excluded";
                    }
                    // This is an exact, case-sensitive comparison after trimming, as in the gate
                    // that led here.
                    if (osGroupName == sysMachineGroup)
                    {
                        CoreLib.LogCOM("machine group matched. applying override schedule: " + osGroupSchedule, "MATCH");

                        // A manual exclusion on the machine still overrides the group schedule.
                        cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchExcludeNAME);
                        if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                        {
                            CoreLib.LogCOM("manual patching exclusion set: " + cfValue, "INFO");
                            MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME,
                                "Excluded");
                        }
                        else if (cfValue != "error")
                        {
                            CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                            MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, osGroupSchedule);
                        }
                    }
                }

            }
            else
            {
                // The single-pair case uses the same parsing and checks as one entry of the list.
                string[] pairString;
                pairString = fieldValue.Split(',');

                osGroupName = pairString.First().Trim();
                osGroupSchedule = pairString.Last().Trim();
                if (osGroupSchedule.Contains("None") || osGroupSchedule.Contains("none"))
                {
                    osGroupSchedule = "Excluded";
                }

                if (osGroupName == sysMachineGroup)
                {
                    CoreLib.LogCOM("machine group matched. applying override schedule: " + osGroupSchedule, "MATCH");

                    cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchExcludeNAME);
                    if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                    {
                        CoreLib.LogCOM("manual patching exclusion set: " + cfValue, "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, "Excluded");
                    }
                    else if (cfValue != "error")
                    {
                        CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_patchSchedNAME, osGroupSchedule);
                    }
                }
            }
        }

    }

}
