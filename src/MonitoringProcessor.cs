/*
 * Copies the organisation's monitoring setting onto the current agent's monitoring custom field,
 * and the machine's own exclusion field takes precedence. MonWorker reads org_monitoringVAL and
 * org_monitoringSET from APIVars, which GetOrgCustomFieldValues fills, so that call has to come
 * first. It then reads the machine's exclusion field and writes the result through
 * MachFieldProcessor.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace VSAOrgCFieldToMach
{
    internal class MonitoringProcessor
    {
        public static void MonWorker()
        {
            var cfValue = "";

            // Only GetOrgCustomFieldValues sets this flag, and only after FieldValidator accepted
            // the value; when it is false no machine field is written.
            if (APIVars.org_monitoringSET)
            {
                // The match is by substring, so any org value containing "Managed" or "managed"
                // counts. A machine with its own exclusion flag still gets "Excluded" here.
                if (APIVars.org_monitoringVAL.Contains("Managed") || APIVars.org_monitoringVAL.Contains("managed"))
                {
                    cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid,
                        APIVars.cf_monitoringExcludeNAME);
                    // The exclusion field counts as set when it contains "1", "Yes" or "yes"
                    // anywhere, so "1", "Yes" and "10" all count while an empty string does not.
                    // A failed lookup ("error") writes nothing.
                    if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                    {
                        CoreLib.LogCOM("manual monitoring exclusion set: " + cfValue, "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_monitoringNAME,
                            "Excluded");
                    }
                    else if (cfValue != "error")
                    {
                        CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_monitoringNAME, "Managed");
                    }
                }

                // For an excluded org, a machine that is itself flagged keeps its current field
                // and is only logged; any other machine is written as "Excluded".
                if (APIVars.org_monitoringVAL.Contains("Excluded") || APIVars.org_monitoringVAL.Contains("excluded") ||
                    APIVars.org_monitoringVAL.Contains("None") || APIVars.org_monitoringVAL.Contains("none"))
                {
                    cfValue = MachFieldProcessor.GetCustomFieldValue(APIVars.AgentGuid,
                        APIVars.cf_monitoringExcludeNAME);
                    if (cfValue.Contains("1") || cfValue.Contains("Yes") || cfValue.Contains("yes"))
                    {
                        CoreLib.LogCOM("manual monitoring exclusion set: " + cfValue, "INFO");
                    }
                    else
                    {
                        CoreLib.LogCOM("no manual monitoring exclusion detected. setting...", "INFO");
                        MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid, APIVars.cf_monitoringNAME, "Excluded");

                    }

                }
            }
            else
            {
                CoreLib.LogCOM("org monitoring field not set. setting default to monitor", "DEFAULT");
            }
        }
    }
}
