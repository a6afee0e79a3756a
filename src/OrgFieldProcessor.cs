/*
 * Loads one organisation's custom fields from the management server and turns them into the shared
 * APIVars state that the per-machine workers read. GetOrgCustomFieldValues sends an authorised GET
 * for the org and deserialises the reply. For each known field it stores the value and, where
 * FieldValidator accepts it, a SET flag. Fields that never appear get defaults afterwards, and a
 * missing monitoring field is also written back to the server through UpdateOrgFieldValue.
 * FieldValidator holds the accepted format of each field, and UpdateOrgFieldValue sends a single
 * field as a PUT.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace VSAOrgCFieldToMach
{
    internal class OrgFieldProcessor
    {
        /// <summary>
        /// Must run before the machine workers, because they only read the APIVars values and flags
        /// set here. Each call clears the SET flags and the default schedules first, so only the org
        /// being read decides them.
        /// </summary>
        public static void GetOrgCustomFieldValues(string orgId)
        {
            APIVars.org_groupsServersPatchScheduleSET = APIVars.org_groupsWSPatchScheduleSET = APIVars.org_antivirusSET = APIVars.org_monitoringSET = false;
            APIVars.org_3rdPartyInstallServerSET = APIVars.org_3rdPartyUpdateServerSET = APIVars.org_3rdPartyInstallWSSET = APIVars.org_3rdPartyUpdateWSSET = false;
            APIVars.org_serversPatchScheduleVAL = APIVars.org_wsPatchScheduleVAL = "Excluded";

            //load up to check for custom fields that are missing from the array ...

            var patchPresent = false;
            var patchWSPresent = false;
            var agtProcPresent = false;
            var monPresent = false;
            var dridServerPresent = false;
            var dridUpdateServerPresent = false;
            var dridClientPresent = false;
            var dridClientUpdatePresent = false;

            // Creates a new client for each call. TryAddWithoutValidation puts the token into the
            // Authorization header as is, without header format checks.
            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization",
                    APIAuthentVars.vsaTokenAuth1);

                // .Result blocks until the request finishes, so the method is synchronous, and a
                // transport failure surfaces here as an AggregateException.
                var vsaResponse = httpClient
                    .GetAsync(new Uri(APIAuthentVars.vsaUrl1 + "/api/v1.0/system/orgs/" + orgId)).Result;

                var apiResponse = vsaResponse.Content.ReadAsStringAsync().Result;

                // The whole reply body is mapped onto GetOrganizationRootObject, and Status and
                // Result are read from that shape.
                var jsonData = JsonConvert.DeserializeObject<APIMapping.GetOrganizationRootObject>(apiResponse);

                // Status is matched by substring, so any status text containing "OK" is accepted.
                if (jsonData.Status.Contains("OK"))
                {
                    if (jsonData.Result.OrgName != null)
                    {
                        APIVars.OrgName = jsonData.Result.OrgName;

                        // Each item is tested against every known name with Contains, so a field
                        // matches when its name includes the configured name. A later matching
                        // item overwrites the value stored by an earlier one.
                        foreach (var item in jsonData.Result.CustomFields)
                        {
                            //server patch
                            if (item.FieldName.Contains(APIVars.org_serversPatchSchedNAME))
                            {
                                // Each Present flag records only that the field appeared in the
                                // reply, valid or not, and decides which defaults are applied
                                // after the loop. The group override fields have no such flag.
                                patchPresent = true;

                                // The schedule is stored first and replaced by "Excluded" when it
                                // holds no day name. Once the field is present, downstream code
                                // therefore sees either a day-based schedule or "Excluded".
                                APIVars.org_serversPatchScheduleVAL = item.FieldValue;
                                if (!FieldValidator(APIVars.org_serversPatchSchedNAME, APIVars.org_serversPatchScheduleVAL)) //check for validity..
                                {
                                    APIVars.org_serversPatchScheduleVAL = "Excluded";
                                }
                            }

                            //ws patch
                            if (item.FieldName.Contains(APIVars.org_wsPatchSchedNAME))
                            {
                                patchWSPresent = true;

                                APIVars.org_wsPatchScheduleVAL = item.FieldValue;
                                if (!FieldValidator(APIVars.org_wsPatchSchedNAME, APIVars.org_wsPatchScheduleVAL)) //check for validity..
                                {
                                    APIVars.org_wsPatchScheduleVAL = "Excluded";
                                }

                            }

                            //server group schedule override
                            if (item.FieldName.Contains(APIVars.org_groupsServersPatchSchedNAME))
                            {
                                // The raw value is kept even when it is invalid, but only a valid
                                // value sets the SET flag, and PatchScheduleWorker ignores the
                                // override without that flag. For example, "Web, Sat 02:00" passes
                                // because it contains "Sat".
                                APIVars.org_groupsServersPatchScheduleVAL = item.FieldValue;
                                
                                if (FieldValidator(APIVars.org_groupsServersPatchSchedNAME, APIVars.org_groupsServersPatchScheduleVAL)) //check for validity..
                                {
                                    APIVars.org_groupsServersPatchScheduleSET = true;
                                }
                            }

                            //ws group schedule override
                            if (item.FieldName.Contains(APIVars.org_groupsWSPatchSchedNAME))
                            {
                                APIVars.org_groupsWSPatchScheduleVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_groupsWSPatchSchedNAME, APIVars.org_groupsWSPatchScheduleVAL)) //check for validity..
                                {
                                    APIVars.org_groupsWSPatchScheduleSET = true;
                                }
                            }

                            //antivirus
                            if (item.FieldName.Contains(APIVars.org_antivirusNAME))
                            {
                                agtProcPresent = true;

                                // An invalid antivirus value stays in org_antivirusVAL with its
                                // flag false; only a missing field falls back to "Excluded" below.
                                APIVars.org_antivirusVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_antivirusNAME, APIVars.org_antivirusVAL)) //check for validity..
                                {
                                    APIVars.org_antivirusSET = true;
                                }

                            }

                            //monitoring
                            if (item.FieldName.Contains(APIVars.org_monitoringNAME))
                            {
                                monPresent = true;

                                // The monitoring value is stored as read, and MonWorker acts on it
                                // only if the flag below is set.
                                APIVars.org_monitoringVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_monitoringNAME, APIVars.org_monitoringVAL)) //check for validity..
                                {
                                    APIVars.org_monitoringSET = true;
                                }
                            }

                            //3rd Party Patch Install DRID Server
                            if (item.FieldName.Contains(APIVars.org_3rdPartyInstallServerNAME))
                            {
                                dridServerPresent = true;

                                // A server value needs just one letter or digit to pass, and it is
                                // copied as is. ThirdWorker writes it to machines only when the
                                // flag is set.
                                APIVars.org_3rdPartyInstallServerVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_3rdPartyInstallServerNAME, APIVars.org_3rdPartyInstallServerVAL)) //check for validity..
                                {
                                    APIVars.org_3rdPartyInstallServerSET = true;
                                }
                            }

                            //3rd Party Patch Update DRID Server
                            if (item.FieldName.Contains(APIVars.org_3rdPartyUpdateServerNAME))
                            {
                                dridUpdateServerPresent = true;

                                APIVars.org_3rdPartyUpdateServerVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_3rdPartyUpdateServerNAME, APIVars.org_3rdPartyUpdateServerVAL)) //check for validity..
                                {
                                    APIVars.org_3rdPartyUpdateServerSET = true;
                                }
                            }

                            //3rd Party Patch Install DRID WS
                            if (item.FieldName.Contains(APIVars.org_3rdPartyInstallWSNAME))
                            {
                                dridClientPresent = true;

                                APIVars.org_3rdPartyInstallWSVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_3rdPartyInstallWSNAME, APIVars.org_3rdPartyInstallWSVAL)) //check for validity..
                                {
                                    APIVars.org_3rdPartyInstallWSSET = true;
                                }
                            }

                            //3rd Party Patch Update DRID WS
                            if (item.FieldName.Contains(APIVars.org_3rdPartyUpdateWSNAME))
                            {
                                dridClientUpdatePresent = true;

                                APIVars.org_3rdPartyUpdateWSVAL = item.FieldValue;

                                if (FieldValidator(APIVars.org_3rdPartyUpdateWSNAME, APIVars.org_3rdPartyUpdateWSVAL)) //check for validity..
                                {
                                    APIVars.org_3rdPartyUpdateWSSET = true;
                                }
                            }
                        }

                        // Defaults for fields absent from the reply: patch schedules and antivirus
                        // become "Excluded", and the third-party servers become "None". None of
                        // these defaults sets a SET flag, so they matter only to code that reads
                        // the values directly.
                        if (!patchPresent)
                        {
                            APIVars.org_serversPatchScheduleVAL = "Excluded";
                        }

                        if (!patchWSPresent)
                        {
                            APIVars.org_wsPatchScheduleVAL = "Excluded";
                        }

                        if (!agtProcPresent)
                        {
                            APIVars.org_antivirusVAL = "Excluded";
                        }

                        // Monitoring is the only default that is also pushed back to the
                        // organisation, so the field exists on the server after this run.
                        if (!monPresent)
                        {
                            CoreLib.LogCOM("org monitoring field is blank. setting default to monitor", "DEFAULT");

                            APIVars.org_monitoringVAL = "Managed";

                            CoreLib.LogCOM("orgId: " + orgId + " org_monitoringNAME: " + APIVars.org_monitoringNAME + " org_monitoringNAME: " + APIVars.org_monitoringVAL, "DATA");

                            // org_monitoringSET stays false on this path, so MonWorker writes
                            // nothing for this org in the same run.
                            UpdateOrgFieldValue(orgId, APIVars.org_monitoringNAME, APIVars.org_monitoringVAL);
                        }

                        if (!dridServerPresent)
                        {
                            APIVars.org_3rdPartyInstallServerVAL = "None";
                        }

                        if (!dridUpdateServerPresent)
                        {
                            APIVars.org_3rdPartyUpdateServerVAL = "None";
                        }

                        if (!dridClientPresent)
                        {
                            APIVars.org_3rdPartyInstallWSVAL = "None";
                        }

                        if (!dridClientUpdatePresent)
                        {
                            APIVars.org_3rdPartyUpdateWSVAL = "None";
                        }

                    }
                    else
                    {
                        CoreLib.LogCOM("OrgName is null", "ERROR");
                    }
                }
                else
                {
                    // A reply whose status lacks "OK" leaves the other APIVars values as they were
                    // before the call, with the SET flags cleared and the default schedules "Excluded".
                    CoreLib.LogCOM("orgId API request status not OK", "ERROR");
                }
            }
        }

        /// <summary>
        /// Returns true when fieldVAL has an accepted form for the field named by fieldName, and
        /// false when no branch accepts it. Each branch matches fieldName with Contains and tests
        /// fieldVAL by substring. A null fieldVAL, a field with no value set, is never accepted.
        /// </summary>
        public static bool FieldValidator(string fieldName, string fieldVAL)
        {
            if (fieldVAL == null)
            {
                return false;
            }

            //server workstation validator
            if (fieldName.Contains(APIVars.org_serversPatchSchedNAME) ||
                fieldName.Contains(APIVars.org_wsPatchSchedNAME))
            {
                // Any day abbreviation anywhere in the value passes, so "Sat 02:00" and "sun 3am"
                // are valid while "Excluded" and an empty string are not. Because matching is by
                // substring, "Monday" passes through "Mon".
                if (fieldVAL.Contains("Sun") || fieldVAL.Contains("Mon") || fieldVAL.Contains("Tues") ||
                    fieldVAL.Contains("Wed") || fieldVAL.Contains("Thur") || fieldVAL.Contains("Fri") ||
                    fieldVAL.Contains("Sat") || fieldVAL.Contains("sun") || fieldVAL.Contains("mon") ||
                    fieldVAL.Contains("tues") || fieldVAL.Contains("wed") || fieldVAL.Contains("thur") ||
                    fieldVAL.Contains("fri") || fieldVAL.Contains("sat"))
                {
                    return true;
                }
            }

            //server group validator
            if (fieldName.Contains(APIVars.org_groupsServersPatchSchedNAME) ||
                fieldName.Contains(APIVars.org_groupsWSPatchSchedNAME))
            {
                // Group overrides accept the same day names plus "None" or "none". A list made
                // only of excluded groups, such as "Lab, None", is therefore still valid.
                if (fieldVAL.Contains("Sun") || fieldVAL.Contains("Mon") || fieldVAL.Contains("Tues") ||
                    fieldVAL.Contains("Wed") || fieldVAL.Contains("Thur") || fieldVAL.Contains("Fri") ||
                    fieldVAL.Contains("Sat") || fieldVAL.Contains("sun") || fieldVAL.Contains("mon") ||
                    fieldVAL.Contains("tues") || fieldVAL.Contains("wed") || fieldVAL.Contains("thur") ||
                    fieldVAL.Contains("fri") || fieldVAL.Contains("sat") || fieldVAL.Contains("None") || fieldVAL.Contains("none"))
                {
                    return true;
                }
            }

            //agent proc validator
            if (fieldName.Contains(APIVars.org_antivirusNAME))
            {
                // Antivirus and monitoring share one rule: the value must contain Managed,
                // Excluded or None, starting with either an upper-case or a lower-case letter.
                if (fieldVAL.Contains("Managed") || fieldVAL.Contains("managed") || fieldVAL.Contains("Excluded") ||
                    fieldVAL.Contains("excluded") || fieldVAL.Contains("None") || fieldVAL.Contains("none"))
                {
                    return true;
                }
            }

            //monitoring validator
            if (fieldName.Contains(APIVars.org_monitoringNAME))
            {
                if (fieldVAL.Contains("Managed") || fieldVAL.Contains("managed") || fieldVAL.Contains("Excluded") ||
                    fieldVAL.Contains("excluded") || fieldVAL.Contains("None") || fieldVAL.Contains("none"))
                {
                    return true;
                }
            }

            //3rd Party Patch primary Patch Server
            if (fieldName.Contains(APIVars.org_3rdPartyInstallServerNAME))
            {
                // A third-party server value passes when it is non-empty and holds at least one
                // letter or digit, so " - " fails and "srv01" passes.
                if (!string.IsNullOrEmpty(fieldVAL))
                {
                    if (fieldVAL.Any(char.IsLetterOrDigit))
                    {
                        return true;
                    }
                }
            }

            //3rd Party Patch secondary Patch Server
            if (fieldName.Contains(APIVars.org_3rdPartyUpdateServerNAME))
            {
                if (!string.IsNullOrEmpty(fieldVAL))
                {
                    if (fieldVAL.Any(char.IsLetterOrDigit))
                    {
                        return true;
                    }
                }
            }

            //3rd Party Patch primary Patch Server ws
            if (fieldName.Contains(APIVars.org_3rdPartyInstallWSNAME))
            {
                if (!string.IsNullOrEmpty(fieldVAL))
                {
                    if (fieldVAL.Any(char.IsLetterOrDigit))
                    {
                        return true;
                    }
                }
            }

            //3rd Party Patch secondary Patch Server ws
            if (fieldName.Contains(APIVars.org_3rdPartyUpdateWSNAME))
            {
                if (!string.IsNullOrEmpty(fieldVAL))
                {
                    if (fieldVAL.Any(char.IsLetterOrDigit))
                    {
                        return true;
                    }
                }
            }

            // Reached when no branch accepted the value, including a fieldName that matches no
            // known name.
            return false;
        }

        /// <summary>
        /// Sends one custom field for the organisation as a PUT to the same org path used for
        /// reading. The log line is written before the request, so it appears whether or not the
        /// update succeeds; a refused update adds an ERROR line.
        /// </summary>
        public static void UpdateOrgFieldValue(string orgID, string fieldName, string fieldValue)
        {
            CoreLib.LogCOM("=> ORG custom field: '" + fieldName + "' value: '" + fieldValue + "'", "ORGCF");

            using (var httpClient = new HttpClient())
            {
                // The body always carries a one-element CustomFields list together with the org
                // id, so only the named field is sent.
                var cfList = new System.Collections.Generic.List<APIMapping.OrgCustomFieldContent.UpdateOrganizationCustomField>()
                {
                    new APIMapping.OrgCustomFieldContent.UpdateOrganizationCustomField()
                    {
                        FieldName = fieldName,
                        FieldValue = fieldValue,
                    }
                };

                var valJson = new APIMapping.OrgCustomFieldContent()
                {
                    OrgId = orgID,
                    CustomFields = cfList,
                };

                // Newtonsoft serialises the whole object, and StringContent then encodes the text
                // as UTF-8.
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(valJson);

                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                // Replacing the header drops the charset parameter that StringContent added,
                // leaving plain application/json.
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", APIAuthentVars.vsaTokenAuth1);
                
                var vsaUpdateUri = new Uri(APIAuthentVars.vsaUrl1 + "/api/v1.0/system/orgs/" + orgID);
                // .Result blocks until the PUT completes. An HTTP error status does not throw
                // here, only transport failures do; it is logged as an error.
                var vsaResponse = httpClient.PutAsync(vsaUpdateUri, content).Result;

                var vsaResponsePostJob = vsaResponse.Content.ReadAsStringAsync().Result;
                if (!vsaResponse.IsSuccessStatusCode)
                {
                    CoreLib.LogCOM("org custom field update failed: " + (int)vsaResponse.StatusCode + " " + vsaResponsePostJob, "ERROR");
                }

            }

        }
    }
}
