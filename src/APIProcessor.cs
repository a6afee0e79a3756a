using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

//VSA API process:
//1 - get tokens
//2 - get how many agents exist
//3 - how many pages is this amounting to?
//4 - ok start iteration through the pages to get data


namespace VSAOrgCFieldToMach
{
    public class APIProcessor
    {
        public static void KaseyaAPIController()
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            if(APIVars.org_monFilter.Contains("FAILED") == true)
            {
                APIVars.org_monFilter = "**********";
            }

            CoreLib.LogCOM("unassigned\\no-monitoring override: " + APIVars.org_monFilter, "NO-MON");

            APIAuthent.VSAServerConnect();
            GetVSA1AgentList();
        }

        //agent list scrape
        public static void GetVSA1AgentList()
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            CoreLib.LogCOM("getting agents from VSA1...", "VSA-API");

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", APIAuthentVars.vsaTokenAuth1);

                GetAgentCounts();

                //here will be the pagination logic brick!!!
                APIVars.skipNum = 0;
                int LoopNum = 1;

                //init the count result
                APIVars.ResultNumber = 1;

                while (LoopNum <= APIVars.numTotalPagesNeeded)
                {
                    var response = client.GetAsync(new Uri(string.Format("{0}/api/v1.0/assetmgmt/agents?$skip={1}&$top={2}&$orderby=MachineGroup", APIAuthentVars.vsaUrl1, APIVars.skipNum, APIVars.agentPageCapacity))).Result;
                    var responseContent = response.Content.ReadAsStringAsync().Result;

                    //take the response - deserialize it and prepare to capture the result
                    APIMapping.GetAgentsRootObject rootObject = Newtonsoft.Json.JsonConvert.DeserializeObject<APIMapping.GetAgentsRootObject>(responseContent);

                    //decision gate if there is a result 
                    if (rootObject?.Result != null && rootObject.TotalRecords != "0")
                    {
                        //pass the results onto the entries!!!!
                        foreach (var agent in rootObject.Result)
                        {
                            try
                            {
                                //the loop entry names
                                APIVars.DisplayName = agent.AgentName;
                                APIVars.AgentGuid = agent.AgentId;
                                APIVars.MachineGroup = agent.MachineGroup;
                                APIVars.MachineGroupId = agent.MachineGroupId;
                                APIVars.OrgId = agent.OrgId;
                                APIVars.FirstCheckIn = agent.FirstCheckIn;
                                APIVars.OSType = agent.OSType;
                                APIVars.OSInfo = agent.OSInfo;

                                CoreLib.LogCOM("--" + APIVars.DisplayName + "--", "SYSTEM");

                                //if the first check-in is set will fire all the logic
                                //if kaseya data hasn't been set on this agent it will not
                                //be filtered and will error out.
                                if (APIVars.FirstCheckIn != null)
                                {
                                    OrgFieldProcessor.GetOrgCustomFieldValues(APIVars.OrgId);
                                    //worker functions for processing 3rd party and patchscheudle

                                    PatchProcessor.PatchScheduleWorker(APIVars.DisplayName, APIVars.MachineGroup, APIVars.OSType);

                                    //uses an API function to call and update the machine level AV
                                    //is only done if the org has the AV value. or it is set custom on the agent
                                    AntivirusProcessor.AVWorker();

                                    //validate the machines monitoring status
                                    MonitoringProcessor.MonWorker();

                                    ThirdPartyProcessor.ThirdWorker();
                                }
                                //increment the result and then....
                                APIVars.ResultNumber = APIVars.ResultNumber + 1;

                                //internal pace-maker!
                                CoreLib.CycleHOLD(CoreVars.waitTIME);
                            }
                            catch(Exception ex)
                            {
                                CoreLib.LogCOM("agnent API result failure:" + ex, "ERROR");
                            }
                        }// end of organizational API loop
                    }//end of detection of results
                    else
                    {
                        CoreLib.LogCOM("no results detected", "ERROR");
                    }

                    //increment the loop and skip NUM
                    LoopNum = LoopNum + 1;
                    APIVars.skipNum += APIVars.agentPageCapacity;
                }//end of overall multipage loop
                CoreLib.LogCOM("end of API pagination loop", "INFO");
            }// end of client handler - dispose
        } //end of the pagination logic


        public static void GetAgentCounts()
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            CoreLib.LogCOM("getting number of results and pages needed...", "RESULT");

            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", APIAuthentVars.vsaTokenAuth1);

                var response = client.GetAsync(new Uri(APIAuthentVars.vsaUrl1 + "/api/v1.0/assetmgmt/agents")).Result;
                var responseContent = response.Content.ReadAsStringAsync().Result;

                //take the response - deserialize it and prepare to capture the result
                APIMapping.GetAgentsRootObject rootObject = Newtonsoft.Json.JsonConvert.DeserializeObject<APIMapping.GetAgentsRootObject>(responseContent);

                CoreLib.LogCOM("number of results detected in string: " + rootObject?.TotalRecords, "RESULT");

                if (int.TryParse(rootObject?.TotalRecords, out APIVars.agentCountInt) == true)
                {
                    CoreLib.LogCOM("parsing of result count to integer successful", "INFO");
                    CoreLib.LogCOM("number of results detected in integer: " + APIVars.agentCountInt.ToString(), "RESULT");
                }
                else
                {
                    CoreLib.LogCOM("parsing of result count to integer failed. aborting process", "INFO");
                    CoreLib.ExitAPP();
                }

                if (APIVars.agentCountInt > APIVars.agentPageCapacity)
                {
                    CoreLib.LogCOM("more than 100 results. requires pagination factor", "INFO");

                    //if it is equal or less than 100 those get the one page run. 
                    //if above it gets the pagination logic added. 
                    APIVars.numFullPages = APIVars.agentCountInt / APIVars.agentPageCapacity;
                    APIVars.numRemainderEntries = APIVars.agentCountInt % APIVars.agentPageCapacity;
                    CoreLib.LogCOM("numFullPages: " + APIVars.numFullPages.ToString(), "RESULT");
                    CoreLib.LogCOM("numRemainderEntries: " + APIVars.numRemainderEntries.ToString(), "RESULT");

                    if (APIVars.numRemainderEntries >= 1)
                    {
                        APIVars.numTotalPagesNeeded = APIVars.numFullPages + 1;
                        CoreLib.LogCOM("numTotalPagesNeeded: " + APIVars.numTotalPagesNeeded.ToString(), "RESULT");
                    }
                    //if the remainders over the modulus comes to 0
                    else
                    {
                        APIVars.numTotalPagesNeeded = APIVars.numFullPages;
                        CoreLib.LogCOM("numTotalPagesNeeded: " + APIVars.numTotalPagesNeeded.ToString(), "RESULT");
                    }
                }
                else
                {
                    CoreLib.LogCOM("less than 100 results. does not requires pagination factor", "INFO");
                    APIVars.numTotalPagesNeeded = 1;
                }
            }// end of the closure of the httpclient
        } ///end of the result delivery
    }
}
