/*
 * Copies the four third-party patch server values from APIVars to the current agent's matching
 * custom fields. Each value is written only when its SET flag shows that GetOrgCustomFieldValues
 * found a value with at least one letter or digit. The "None" defaults set for missing fields are
 * never written here, and there is no machine exclusion check.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace VSAOrgCFieldToMach
{
    internal class ThirdPartyProcessor
    {
        public static void ThirdWorker()
        {
            // The four writes are independent of each other, so any subset of the fields can be
            // written in one run.
            if (APIVars.org_3rdPartyInstallServerSET)
            {
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid,
                    APIVars.cf_3rdPartyInstallServerNAME, APIVars.org_3rdPartyInstallServerVAL);
            }

            if (APIVars.org_3rdPartyUpdateServerSET)
            {
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid,
                    APIVars.cf_3rdPartyUpdateServerNAME, APIVars.org_3rdPartyUpdateServerVAL);
            }

            if (APIVars.org_3rdPartyInstallWSSET)
            {
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid,
                    APIVars.cf_3rdPartyInstallWSNAME, APIVars.org_3rdPartyInstallWSVAL);
            }

            if (APIVars.org_3rdPartyUpdateWSSET)
            {
                MachFieldProcessor.UpdateCustomFieldValue(APIVars.AgentGuid,
                    APIVars.cf_3rdPartyUpdateWSNAME, APIVars.org_3rdPartyUpdateWSVAL);
            }
        }
    }
}
