/*
 * Entry point: prepares logs, data and environment, reads command-line options into shared
 * variables, runs the API controller, then exits.
 */
using System;

namespace VSAOrgCFieldToMach
{
    class Program
    {
        static void Main(string[] args)
        {
            CoreLib.ArchiveLog();
            CoreLib.PurgeLOG();
            CoreLib.PurgeDATA();
            CoreLib.SetENVIRON();

            CoreVars.cmdArgs = Environment.GetCommandLineArgs();
            ParamProcessor.ParamSetOpt(CoreVars.cmdArgs);
            ParamProcessor.ParamSetVars();

            APIProcessor.KaseyaAPIController();

            CoreLib.ExitAPP();
        }
    }
    public class AppFunctions
    {

    }
}
