/*
 * Sets the current agent's antivirus custom field from the org's antivirus setting, letting a
 * per-machine exclusion field override it. It relies on AgentGuid, org_antivirusSET and
 * org_antivirusVAL already being in APIVars for this agent, and reads and writes machine fields
 * through MachFieldProcessor.
 */
using System;
using System.Linq;

namespace VSAOrgCFieldToMach
{
    class AntivirusProcessor
    {
        public static void AVWorker()
        {
            string avMachField = "";
            //if org has an antivirus field set - e.g. it has AV to set
            if (APIVars.org_antivirusSET == true)
            {
                // Matching uses Contains, so a value such as "Unmanaged" also takes this branch;
                // because the next test is a separate if, a value holding both kinds of word runs
                // both branches.
                if ((APIVars.org_antivirusVAL.Contains("Managed") == true) || (APIVars.org_antivirusVAL.Contains("managed") == true))
                {
                    avMachField = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_antivirusExcludeNAME);
                    // Exclusion counts as set when the machine field contains "1", "Yes" or "yes",
                    // so "10" qualifies too; a result of "error" writes nothing.
                    if ((avMachField.Contains("1") == true) || (avMachField.Contains("Yes") == true) || (avMachField.Contains("yes") == true))
                    {
                        //manual exclusion is set true
                        CoreLib.LogCOM("manual AV exclusion set: " + avMachField, "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_antivirusNAME, "Excluded");
                    }
                    else if (avMachField != "error")
                    {
                        //nothing to be seen here. flush the exclusions for safety
                        CoreLib.LogCOM("no manual AV exclusion detected. setting...", "INFO");

                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_antivirusNAME, "Managed");
                    }
                }
                if ((APIVars.org_antivirusVAL.Contains("Excluded") == true) || (APIVars.org_antivirusVAL.Contains("excluded") == true) || (APIVars.org_antivirusVAL.Contains("None") == true) || (APIVars.org_antivirusVAL.Contains("none") == true))
                {
                    avMachField = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid, APIVars.cf_antivirusExcludeNAME);
                    // In this branch an existing exclusion leaves the field untouched, and any
                    // other value, "error" included, sets "Excluded".
                    if ((avMachField.Contains("1") == true) || (avMachField.Contains("Yes") == true) || (avMachField.Contains("yes") == true))
                    {
                        //manual exclusion is set true
                        CoreLib.LogCOM("manual AV exclusion set: " + avMachField, "INFO");
                    }
                    else
                    {
                        CoreLib.LogCOM("no manual AV exclusion detected. setting...", "INFO");

                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_antivirusNAME, "Excluded");
                    }

                }
            }
        }
    }  //end of AVWorker
}  // end of AV
