/*
 * Reads the command line into the shared ParamBuilder, checks it, and copies the values into the
 * static fields the API code uses. ParamSetOpt registers four parameters, parses the arguments,
 * stores each first value or "FAILED", then calls CheckMode. A missing required value, a help
 * switch or an exception ends the process in ParamHelp. ParamSetVars has to run afterwards, since
 * it reads the filled entries by position.
 */
using System;
using System.Reflection;

namespace VSAOrgCFieldToMach
{
    public class ParamProcessor
    {
        public static void ParamSetVars()
        {
            try
            {
                // Indices 0 to 3 follow the registration order url, user, password, monfilter; an
                // omitted monfilter arrives as "FAILED", which KaseyaAPIController replaces.
                APIAuthentVars.vsaUrl1 = ParamVars.paramBuilder.LiveData[0].returnedData;
                APIAuthentVars.vsaUser1 = ParamVars.paramBuilder.LiveData[1].returnedData;
                APIAuthentVars.vsaPassword1 = ParamVars.paramBuilder.LiveData[2].returnedData;
                APIVars.org_monFilter = ParamVars.paramBuilder.LiveData[3].returnedData;
            }
            catch (Exception E)
            {
                CoreLib.LogCOM(E.Message, "ERROR");
            }
        }

        static void addParamBuilderPrams(ParamBuilder inputPB)
        {
            // Adds to ParamVars.paramBuilder, and this order fixes the indices read elsewhere;
            // password is flagged hidden so CheckMode masks it.
            ParamVars.paramBuilder.paramAdd("url", "required. the kaseya server URL", true, false);
            ParamVars.paramBuilder.paramAdd("user", "required. username to log into the kaseya server", true, false);
            ParamVars.paramBuilder.paramAdd("password", "required. password to log into the kaseya server", true, true);
            ParamVars.paramBuilder.paramAdd("monfilter", "optional. group or org names to not monitor", false, false);
        }

        public static void ParamSetOpt(string[] args)
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            
            CMDArgParser CMDParser = new CMDArgParser();

            try
            {
                addParamBuilderPrams(ParamVars.paramBuilder);

                CMDParser.Parse(args);

                // ParamHelp ends the process, so -help or -? stops the run here with exit code 0
                // while paramGood is still true.
                if (CMDParser.Arguments.ContainsKey("help") == true)
                {
                    ParamHelp();
                }

                if (CMDParser.Arguments.ContainsKey("?") == true)
                {
                    ParamHelp();
                }

                //now run them back out to an enumerable list
                //and start to process it
                
                foreach(var entries in ParamVars.paramBuilder.LiveData)
                {
                    if (CMDParser.Arguments.ContainsKey(entries.pramName) == true)
                    {
                        // A switch given with no value counts as missing; only the first value is
                        // kept, so "-monfilter A B" stores "A".
                        if (CMDParser.Arguments[entries.pramName].Length == 0 || CMDParser.Arguments[entries.pramName][0].Trim() == null)
                        {
                            entries.returnedData = "FAILED";
                        }
                        else
                        {
                            entries.returnedData = CMDParser.Arguments[entries.pramName][0].Trim();
                        }
                    }
                    else
                    {
                        entries.returnedData = "FAILED";

                    }
                }
                

                 //this is the data-out span
                CheckMode();
            }
            catch (Exception E)
            {
                // Any exception marks the run as failed, so ParamHelp exits with code 1.
                CoreLib.LogCOM(E.Message, "ERROR");
                ParamVars.paramGood = false;
                ParamHelp();
            }
        }

        public static void CheckMode()
        {
            CoreLib.LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            foreach(var entries in ParamVars.paramBuilder.LiveData)
            {
                
                // Null, empty and "FAILED" all count as missing, so a value typed literally as
                // FAILED is rejected too.
                if (string.IsNullOrEmpty(entries.returnedData) == false && entries.returnedData != "FAILED")
                {

                    if (entries.shouldBeHidden == false)
                    {
                        CoreLib.LogCOM(entries.pramName + ": " + entries.returnedData, "SET");
                    }
                    else
                    {
                        CoreLib.LogCOM(entries.pramName + ": *************", "SET");
                    }
                    
                }
                else
                {
                    // Only required entries clear paramGood; an absent optional one is just
                    // logged.
                    if (entries.isrequired == true)
                    {
                        ParamVars.paramGood = false;
                        CoreLib.LogCOM(entries.pramName + ": FAILED TO GET ITEM", "ERROR");
                    }
                    else
                    {
                        CoreLib.LogCOM(entries.pramName + ": FAILED TO GET ITEM, not required", "SET");
                    }
                }
                
            }

            if(ParamVars.paramGood == false)
            {
                ParamHelp();
            }
        }

        public static void ParamHelp()
        {
            CoreLib.LogCOM(" ", "RESULTX");
            CoreLib.LogCOM("no parameters available for the script. Please use:", "RESULTX");
            CoreLib.LogCOM(" ", "RESULTX");
            //sample full launch
            string helpText = AppDomain.CurrentDomain.FriendlyName + ".exe ";

            foreach (var entries in ParamVars.paramBuilder.LiveData)
            {
                helpText = helpText + "-" + entries.pramName + " [] ";
            }
            
            CoreLib.LogCOM(helpText, "RESULTX");

            helpText = "";
            foreach (var entries in ParamVars.paramBuilder.LiveData)
            {
                helpText = helpText + entries.pramName + " : " + entries.pramWarning + " \n";
            }

            CoreLib.LogCOM(helpText, "RESULTX");


            // Exit code is 0 for a help request with valid parameters and 1 after a failed check
            // or exception; nothing after a ParamHelp call runs.
            Environment.Exit(ParamVars.paramGood ? 0 : 1);
        }
    }
}
