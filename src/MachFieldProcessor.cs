/*
 * Reads and writes per-machine custom fields through the asset API, making one blocking HttpClient
 * request per call with the shared token from APIAuthentVars. Before a write, the value may be
 * replaced by "Excluded" based on the machine group name in the static APIVars.MachineGroup, so
 * that static must describe the same agent as agentGUID.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Text;
using Newtonsoft.Json.Serialization;

namespace VSAOrgCFieldToMach
{
    class MachFieldProcessor
    {
        /// <summary>
        /// Example: with MachineGroup "lab.no_patching" and fieldName "xPVAL Patch Schedule", a
        /// passed value of "Tuesday" is replaced by "Excluded" before it is sent.
        /// </summary>
        public static void UpdateCustomFieldValue(string agentGUID, string fieldName, string fieldValue)
        {
            if (fieldName.Contains(APIVars.cf_patchSchedNAME))
            {
                if (APIVars.MachineGroup.Contains("no-patching") || APIVars.MachineGroup.Contains("no_patching"))
                {
                    CoreLib.LogCOM("no-patching or no_patching mg detected. applying override", "NOPATCH");
                    fieldValue = "Excluded";
                }
            }
            if (fieldName.Contains(APIVars.cf_monitoringNAME))
            {
                if (APIVars.MachineGroup.Contains(APIVars.org_monFilter))
                {
                    CoreLib.LogCOM("unassigned\\no-monitoring override: " + APIVars.org_monFilter, "NO-MON");
                    fieldValue = "Excluded";
                }
            }
            CoreLib.LogCOM("=> custom field: '" + fieldName + "' value: '" + fieldValue + "'", "CFIELD");

            using (HttpClient client = new HttpClient())
            {
                var cfVal = new APIMapping.CustomFieldContent
                {
                    key = "FieldValue",
                    value = fieldValue
                };
                // The body is a JSON array with one key/value element whose key is FieldValue.
                var cfVals = new List<APIMapping.CustomFieldContent> { };
                cfVals.Add(cfVal);
                string inputJson = JsonConvert.SerializeObject(cfVals, Formatting.Indented);
                var content = new StringContent(inputJson, Encoding.UTF8, "application/json");
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                // The header value is passed as-is with no scheme added, so the token string must
                // already carry any prefix the server expects.
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", APIAuthentVars.vsaTokenAuth1);
                //updates a custom field for a given machine

                Uri targetUri = new Uri(APIAuthentVars.vsaUrl1 + "/api/v1.0/assetmgmt/assets/" + agentGUID + "/customfields/" + fieldName);
                // Result blocks until the reply arrives. Network failures surface as
                // AggregateException, while HTTP error codes are only logged below and the method
                // returns normally.
                HttpResponseMessage response = client.PutAsync(targetUri, content).Result;
                string responseData = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    CoreLib.LogCOM("custom field update failed: " + (int)response.StatusCode + " " + responseData, "ERROR");
                }
            }
        }
        /// <summary>
        /// Returns the value of the last field whose name contains fieldName, "" when that value is
        /// null, and "unassigned" when no field matches. It returns "error" when Status is missing
        /// or lacks "OK"; an empty body also gives "error", since DeserializeObject then returns
        /// null.
        /// </summary>
        public static string GetCustomFieldValue(string agentGUID, string fieldName)
        {
            string outstring = "unassigned";
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", APIAuthentVars.vsaTokenAuth1);
                HttpResponseMessage response = client.GetAsync(new Uri(APIAuthentVars.vsaUrl1 + "/api/v1.0/assetmgmt/assets/" + agentGUID + "/customfields")).Result;
                string responseData = response.Content.ReadAsStringAsync().Result;
                APIMapping.GetCustomFieldRootObject JSON_RESULTS = JsonConvert.DeserializeObject<APIMapping.GetCustomFieldRootObject>(responseData);
                if (JSON_RESULTS?.Status != null && JSON_RESULTS.Status.Contains("OK"))
                {
                    foreach (var cfd in JSON_RESULTS.Result)
                    {
                        // Substring match with no break, so a later matching field overwrites the
                        // value of an earlier one.
                        if (cfd.FieldName.Contains(fieldName))
                        {
                            outstring = cfd.FieldValue ?? "";
                        }
                    }
                }
                else
                {
                    CoreLib.LogCOM("orgId API request status not OK", "ERROR");
                    outstring = "error";
                }
            }
            return outstring;
        }
    }
}
