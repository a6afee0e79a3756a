using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;

// -----------------------------------------
// --- START COREAPP CLAZ DEF // DO NOT EDIT
// ---

namespace VSAOrgCFieldToMach
    {
    public class CoreLib
        {
        // Needed for x64 CMD calls
        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64DisableWow64FsRedirection(ref IntPtr ptr);

        [System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool Wow64RevertWow64FsRedirection(IntPtr ptr);

        // -- Tools START
        // divert cmd // Returns 0 if no error and -1 or >0 if there were errors
        [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int system(string cmd);

        // -- build environ vars
        public static void SetENVIRON()
            {
            // check for colorScreen to run
            if (CoreVars.colorScreen == "yes")
                {
                Console.BackgroundColor = ConsoleColor.White;
                Console.Clear();
                Console.ForegroundColor = ConsoleColor.Blue;
                }

            // Set Console Title (if applicable)
            Console.Title = CoreVars.appTitle;

            // Get computer name (works)
            CmdREAD("ECHO %COMPUTERNAME%", "no");
            CoreVars.sysName = CoreVars.cmdReadOutput;

            // Get username
            CmdREAD("ECHO %USERNAME%", "no");
            string userName = CoreVars.cmdReadOutput;

            // Get system bit value
            GetOSBitness();

            // Get app bit value
            CoreVars.appBitness = FindAppBitness();

            // log init
            string initInfo = CoreVars.appTitle + " " + CoreVars.appVersion + " system: " + CoreVars.sysName;
            string initInfo2 = "user: " + userName + " osBit: " + CoreVars.osBitness + " appBit: " + CoreVars.appBitness;
            LogCOM("-----------------------------------------------", "INIT    ");
            LogCOM(initInfo, "INIT    ");
            LogCOM(initInfo2, "INIT    ");
            LogCOM("-----------------------------------------------", "INIT    ");
            }

        private static int FindAppBitness()
            {
            string tempEnv = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITECTURE");

            if (String.IsNullOrEmpty(tempEnv) || String.Compare(tempEnv, 0, "x86", 0, 3, true) == 0)
                {
                return 32;
                }
            else
                {
                return 64;
                }
            }

        // -- open utilities
        public static void GetOSFull()
            {
            // Detect System Bitness
            GetOSBitness();

            // Detect OS Version
            CmdREAD("VER", "no");

            // if CMD VER shows XP new win detect breaks
            if (CoreVars.cmdReadOutput.Contains("XP"))
                {
                LegacyOS("Windows XP");
                }
            else
                {
                // verify that winmgmt service is started on affected machine, if not start it.
                // WINMGMT is required for WMIC calls.
                CmdREAD("SC QUERY Winmgmt", "no");
                if (!CoreVars.cmdReadOutput.Contains("RUNNING"))
                    {
                    CmdREAD("SC CONFIG Winmgmt start= auto", "yes"); // make sure Winmgmt is enabled
                    CmdREAD("NET START Winmgmt", "yes"); // start winmgmt
                    }

                // now that winmgmt is confirmed as started, notable OS details can be discovered
                GetOSCaption();
                GetOSBuild();
                GetSysType();

                // cleaning up caption to something less redundant and error prone
                CoreVars.osCaption = CoreVars.osCaption.Replace("Microsoft ", string.Empty);
                CoreVars.osCaption = CoreVars.osCaption.Replace("Microsoftr ", string.Empty);
                CoreVars.osCaption = CoreVars.osCaption.Replace("Windows ", string.Empty);
                CoreVars.osCaption = CoreVars.osCaption.Replace("Windowsr ", string.Empty);

                // final result multiuse var adjustments
                CoreVars.osFull = CoreVars.osCaption + " x" + CoreVars.osBitness + " " + CoreVars.osBuild;
                LogCOM("OS Full: " + CoreVars.osFull, "INFO");
                }
            }

        public static void GetOSBitness()
            {
            if (Environment.Is64BitOperatingSystem)
                {
                CoreVars.osBitness = "64";
                }
            else
                {
                CoreVars.osBitness = "32";
                }
            }

        public static void LegacyOS(string osCaption)
            {
            CoreVars.osCaption = osCaption;
            string xpVer = CoreVars.cmdReadOutput.Split('[').Last();
            string xpclean = xpVer.Split(' ').Last();
            string xpBuild = xpclean.Split(']').First();

            if (xpBuild != null)
                {
                // if there are numbers in build use them.
                if (xpBuild.Any(char.IsDigit))
                    {
                    CoreVars.osBuild = xpBuild;
                    }
                }
            else
                {
                CoreVars.osBuild = "undefined";
                }
            }

        public static void GetOSBuild()
            {
            // detect difference via wmic for >=WIN7
            CmdREAD("WMIC os get Version /value 2>NUL", "no");
            CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.Split('=').Last();

            if (CoreVars.cmdReadOutput != null)
                {
                // if there are numbers in build use them.
                if (CoreVars.cmdReadOutput.Any(char.IsDigit))
                    {
                    CoreVars.osBuild = CoreVars.cmdReadOutput; //eg "7600"

                    // if win 10, more specifics
                    if(CoreVars.osCaption.Contains("Microsoft Windows 10"))
                        {
                        Win10BuildMatrix();
                        }
                    }
                else
                    {
                    LogCOM("OS version result has no digits", "ERROR");
                    CoreVars.osBuild = "undefined";
                    }
                }
            else
                {
                CoreVars.osBuild = "undefined";
                }
            }

        public static void GetOSCaption()
            {
            // detect difference via wmic for >=WIN7
            CmdREAD("WMIC os get Caption /value 2>NUL", "no");
            CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.Split('=').Last();

            if (CoreVars.cmdReadOutput != null)
                {
                // if there are letters in caption use them.
                if (CoreVars.cmdReadOutput.Any(char.IsLetter))
                    {
                    CoreVars.osCaption = CoreVars.cmdReadOutput;
                    }
                else
                    {
                    LogCOM("OS caption result has no digits", "ERROR");
                    CoreVars.osCaption = "undefined";
                    }
                }
            else
                {
                CoreVars.osCaption = "undefined";
                }
            }

        public static void GetSysType()
            {
            if (CoreVars.osCaption.Contains("XP"))
                {
                // XP
                CoreVars.osVersion = "winXP";
                CoreVars.sysType = "workstation";
                }
            else if (CoreVars.osCaption.Contains("Microsoft Windows 7"))
                {
                // WIN7
                CoreVars.osVersion = "win7";
                CoreVars.sysType = "workstation";
                }
            else if (CoreVars.osCaption.Contains("Microsoft Windows 8"))
                {
                // WIN 8/8.1
                CoreVars.osVersion = "win8";
                CoreVars.sysType = "workstation";
                if (CoreVars.osCaption.Contains("Microsoft Windows 8.1"))
                    {
                    CoreVars.osVersion = "win81";
                    }
                }
            else if (CoreVars.osCaption.Contains("Microsoft Windows 10"))
                {
                // WIN10 - TRUE DETECTED OS WORKS HERE
                CoreVars.osVersion = "win10";
                CoreVars.sysType = "workstation";
                }
            else if (CoreVars.osCaption.Contains("Server 2003"))
                {
                CoreVars.osVersion = "2003";
                CoreVars.sysType = "server";
                }
            else if (CoreVars.osCaption.Contains("Microsoftr Windows Serverr 2008 Standard"))
                {
                CoreVars.osVersion = "2008";
                CoreVars.sysType = "server";
                if (CoreVars.osCaption.Contains("Microsoftr Windows Serverr 2008 Standard FE"))
                    {
                    CoreVars.osVersion = "SBS2008";
                    }
                }
            else if (CoreVars.osCaption.Contains("Server 2008 R2 Standard"))
                {
                CoreVars.osVersion = "2008R2";
                CoreVars.sysType = "server";
                }
            else if (CoreVars.osCaption.Contains("Microsoft Windowsr Small Business Server 2011"))
                {
                CoreVars.osVersion = "SBS2011";
                CoreVars.sysType = "server";
                }
            else if (CoreVars.osCaption.Contains("Server 2012"))
                {
                CoreVars.osVersion = "2012";
                CoreVars.sysType = "server";
                if (CoreVars.osCaption.Contains("Server 2012 R2"))
                    {
                    CoreVars.osVersion = "2012R2";
                    }
                }
            else if (CoreVars.osCaption.Contains("Server 2016"))
                {
                CoreVars.osVersion = "2016";
                CoreVars.sysType = "server";
                }
            else
                {
                // unknown
                CoreVars.osVersion = "undefined";
                CoreVars.sysType = "undefined";
                }
            }

        public static void Win10BuildMatrix()
            {
            // if OS is WIN10 convert OS Build number into marketing build number
            // using known OS builds that appear as MAJOR.MINOR.REVISION

            if(CoreVars.osBuild.Contains("10240"))
                {
                CoreVars.osBuild = "1507";
                CoreVars.osWin10Name = "Threshold 1";
                }
            else if (CoreVars.osBuild.Contains("10586"))
                {
                CoreVars.osBuild = "1511";
                CoreVars.osWin10Name = "November Update";
                }
            else if(CoreVars.osBuild.Contains("14393"))
                {
                CoreVars.osBuild = "1607";
                CoreVars.osWin10Name = "Anniversary Update";
                }
            else if (CoreVars.osBuild.Contains("15063"))
                {
                CoreVars.osBuild = "1703";
                CoreVars.osWin10Name = "Creators Update";
                }
            else if (CoreVars.osBuild.Contains("16299"))
                {
                CoreVars.osBuild = "1709";
                CoreVars.osWin10Name = "Fall Creators Update";
                }
            else if (CoreVars.osBuild.Contains("17134"))
                {
                CoreVars.osBuild = "1803";
                CoreVars.osWin10Name = "April 2018 Update";
                }
            else if (CoreVars.osBuild.Contains("17763"))
                {
                CoreVars.osBuild = "1809";
                CoreVars.osWin10Name = "October 2018 Update";
                }
            else if (CoreVars.osBuild.Contains("18362"))
                {
                CoreVars.osBuild = "1903";
                CoreVars.osWin10Name = "19H1";
                }

            else
                {
                CoreVars.osBuild = "undefined";
                CoreVars.osWin10Name = "undefined";
                }

            }

        public static void GetIncept()
            {
            // detect difference via wmic for >=WIN7
            // detected value needs to be formatted
            LogCOM("getting OS incept date...", "INFO");
            CmdREAD("WMIC os get InstallDate /value 2>NUL", "no"); //20180923082946.000000-420
            CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.Split('=').Last();

            if (CoreVars.cmdReadOutput != null)
                {
                // if there are numbers in build use them.
                if (CoreVars.cmdReadOutput.Any(char.IsDigit))
                    {
                    CoreVars.osInceptDate = CoreVars.cmdReadOutput;
                    ConvertUTC(CoreVars.osInceptDate);
                    }
                else
                    {
                    LogCOM("OS incept result has no digits", "ERROR");
                    CoreVars.osInceptDate = "undefined";
                    }
                }
            else
                {
                CoreVars.osCaption = "undefined";
                }
            }

        public static void ConvertUTC(string utcTime)
            {
            // convert incept UTC date to human readable date

            LogCOM("utcTime: " + utcTime, "RESULT");
            string parsedOSYear = utcTime.Substring(0, 4);
            string parsedOSMonth = utcTime.Substring(4, 2);
            string parsedOSDay = utcTime.Substring(6, 2);
            string parsedOSDate = parsedOSYear + "-" + parsedOSMonth + "-" + parsedOSDay;
            LogCOM("parsed date from UTC: " + parsedOSDate, "RESULT");
            }

        public static void ColorRESET()
            {
            // reset color before exit
            if (CoreVars.colorScreen == "yes")
                {
                Console.BackgroundColor = ConsoleColor.White;
                Console.ForegroundColor = ConsoleColor.Blue;
                }
            }

        public static void ExitAPP()
            {
            // use tool exit procedure
            LogCOM("operation completed successfully", "INFO");
            Environment.Exit(0);
            }

        public static void CmdPAUSE()
            {
            // show everything in cases done!
            LogCOM(string.Empty, "SPACE");
            LogCOM("press any key to continue", "PAUSE");
            Console.ReadKey(true);
            }

        public static void CycleHOLD(int holdTime)
            {
            // puts app in cycle hold. default.json > coreWaitTime (nix'd for now)
            System.Threading.Thread.Sleep(holdTime);
            }

        public static string TrimBeforeChar(string baseString, string deLimeter)
            {
            // chops a string from a delimeter on
            baseString = baseString.Substring(baseString.IndexOf(deLimeter) + deLimeter.Length);
            return baseString;
            }

        public static string TrimAfterChar(string baseString, string deLimeter)
            {
            // chops a string at the last delimeter
            baseString = baseString.Substring(0, baseString.LastIndexOf(deLimeter) + 1);
            return baseString;
            }

        public static string TrimLastLine(string baseString)
            {
            // chops last line of string, maintianing file integrity for last file line
            baseString = baseString.Remove(baseString.LastIndexOf(Environment.NewLine));

            return baseString;
            }

        // -- SQLTools START

        public static void RunSQL(string sqlQuery, string sqlServer, string sqlServerUser, string sqlServerPassword)
            {
            //v3
            // sqlQuery is the SQL Command
            // sqlServer is the server w/ optional instance name

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            CoreVars.singleSlashLiteral = "\\";
            LogCOM("sending SQL command...", "INFO");
            string sqlCmdString;
            if (sqlServer.Contains(CoreVars.singleSlashLiteral))
                {
                // instace is known
                try
                    {
                    sqlCmdString = "SQLCMD -S " + sqlServer + " -U " + sqlServerUser + " -P " + sqlServerPassword + " -I -Q \"" + sqlQuery + "\" >>\"" + CoreVars.logFileCMD + "\"";
                    CmdREADX(sqlCmdString, false, true);
                    }
                catch (Exception ex)
                    {
                    LogCOM("SQLCMD failure:" + ex, "ERROR");
                    }

                }
            else
                {
                // use standard instance
                try
                    {
                    sqlCmdString = "SQLCMD -S " + sqlServer + "\\ -U " + sqlServerUser + " -P " + sqlServerPassword + " -I -Q \"" + sqlQuery + "\" >>\"" + CoreVars.logFileCMD + "\"";
                    CmdREADX(sqlCmdString, false, true);
                    }
                catch (Exception ex)
                    {
                    LogCOM("SQLCMD failure:" + ex, "ERROR");
                    }

                }
            }

        public static void RunSQLNT(string sqlQuery, string sqlServer)
            {
            //v 3
            // sqlQuery is the SQL Command
            // sqlServer is the server w/ optional instance name

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            CoreVars.singleSlashLiteral = "\\";
            LogCOM("sending SQL command...", "INFO");
            string sqlCmdString;
            if (sqlServer.Contains(CoreVars.singleSlashLiteral))
                {
                // instace is known
                try
                    {
                    sqlCmdString = "SQLCMD -S " + sqlServer + " -E  -I -Q \"" + sqlQuery + "\" >>\"" + CoreVars.logFileCMD + "\"";
                    CmdREADX(sqlCmdString, false, true);
                    }
                catch (Exception ex)
                    {
                    LogCOM("SQLCMD failure:" + ex, "ERROR");
                    }

                }
            else
                {
                // use standard instance
                try
                    {
                    sqlCmdString = "SQLCMD -S " + sqlServer + "\\ -E -I -Q \"" + sqlQuery + "\" >>\"" + CoreVars.logFileCMD + "\"";
                    CmdREADX(sqlCmdString, false, true);
                    }
                catch (Exception ex)
                    {
                    LogCOM("SQLCMD failure:" + ex, "ERROR");
                    }

                }
            }

        // -- Reg Tool Definitions START

        public static void RegHunt(string regSearchString, string regBit)
            {
            //v3
            // regSearch - is the application that needs to be targeted
            // scannningfor reg keys instead of GUIDs

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            try
                {
                LogCOM("deleting all keys with: " + regSearchString, "INFO");

                // setup scanning target
                Microsoft.Win32.RegistryKey myKeyBase = null;

                // attempt to surgically find the app first
                if (regBit.Contains("64"))
                    {
                    // find 64
                    myKeyBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                    RegHuntX(myKeyBase, regSearchString);
                    }
                else
                    {
                    // find 32
                    myKeyBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
                    RegHuntX(myKeyBase, regSearchString);
                    }
                }
            catch (System.Security.SecurityException)
                {
                // do nothing
                }
            }

        public static void RegHuntX(Microsoft.Win32.RegistryKey regBaseKey, string regSearchString)
            {
            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            foreach (string keyName in regBaseKey.GetSubKeyNames())
                {
                LogCOM("regBaseKey: " + regBaseKey, "PROG");
                LogCOM("keyname: " + keyName, "PROG");

                // rebuild the registryKey + subKey name for matching the parent key for removal calls
                string collatedKey = regBaseKey + "\\" + keyName;
                LogCOM("collatedKey: " + collatedKey, "PROG");

                // discover the keys under given reg path, read only; a protected or vanished key is passed over
                Microsoft.Win32.RegistryKey key = null;
                try
                    {
                    key = regBaseKey.OpenSubKey(keyName);
                    }
                catch (System.Security.SecurityException)
                    {
                    }
                LogCOM("key: " + key, "PROG");
                if (key == null)
                    {
                    continue;
                    }

                foreach (string subKeyName in key.GetSubKeyNames())
                    {
                    CoreVars.regSubKey = subKeyName;
                    Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(subKeyName);

                    if (subKey != null)
                        {
                        // check subkey for app name in display name, feel free to change this to something else
                        if (Convert.ToString(subKey.GetValue("DisplayName")).Contains(regSearchString))
                            {
                            LogCOM("deleting: " + key + "\\" + CoreVars.regSubKey, "CMD");
                            }
                        }
                    }
                }
            }

        public static void RegUninstall(string regSearchString, string regBit)
            {
            //v3
            // regSearch - is the application that needs to be targeted
            // then parses resulting GUIDs into an uninstall call

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            LogCOM("isolating " + regBit + "bit uninstall GUIDs for: " + regSearchString, "INFO");

            // setup target app reg hive
            Microsoft.Win32.RegistryKey myKeyBase = null;
            if (regBit.Contains("64"))
                {
                myKeyBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                }
            else
                {
                myKeyBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
                }

            Microsoft.Win32.RegistryKey key = myKeyBase.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall");

            foreach (string subKeyName in key.GetSubKeyNames())
                {
                CoreVars.regSubKey = subKeyName;
                Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(subKeyName);

                if (subKey != null)
                    {
                    if (Convert.ToString(subKey.GetValue("DisplayName")).Contains(regSearchString))
                        {
                        LogCOM("found: " + key + "\\" + CoreVars.regSubKey, "SUCCESS");
                        LogCOM("key: " + key, "INFO");
                        LogCOM("subKeyName: " + subKeyName, "INFO");

                        CoreVars.regGUID = CoreVars.regSubKey;

                        // remove another chunk in the string
                        if (CoreVars.regGUID.Contains("{"))
                            {
                            CoreVars.regGUID = TrimAfterChar(CoreVars.regGUID, "}");
                            LogCOM("guid key: " + CoreVars.regGUID, "INFO");
                            UninstallGUID(CoreVars.regGUID);
                            }
                        }
                    subKey.Close();
                    }
                }
            key.Close();
            myKeyBase.Close();
            }

        public static void UninstallGUID(string appGUID)
            {
            //v3
            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            LogCOM("uninstalling: " + appGUID, "INFO");

            if (appGUID.Contains("{"))
                {
                CmdREAD("MsiExec.exe /X" + appGUID + " /quiet /norestart", "yes");
                }
            else
                {
                CmdREAD("MsiExec.exe /X{" + appGUID + "} /quiet /norestart", "yes");
                }

            // hold for isntall to complete
            CycleHOLD(CoreVars.waitTIME);

            // kill msiexec as it has done it's job.
            CmdREAD("TASKKILL /F /IM MsiExec.exe", "yes");
            }

        public static void RegDeleteUninstallKeys(string regSearchString, string regBit)
            {
            // deletes all uninstall keys for presented search string no matter the version

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            try
                {
                LogCOM("deleting " + regBit + "uninstall keys for: " + regSearchString, "INFO");
                // setup target app reg hive
                Microsoft.Win32.RegistryKey myKeyBase = null;
                if (regBit.Contains("64"))
                    {
                    myKeyBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                    }
                else
                    {
                    myKeyBase = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
                    }

                Microsoft.Win32.RegistryKey key = myKeyBase.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true);

                foreach (string subKeyName in key.GetSubKeyNames())
                    {
                    CoreVars.regSubKey = subKeyName;
                    Microsoft.Win32.RegistryKey subKey = key.OpenSubKey(subKeyName);

                    if (subKey != null)
                        {
                        // check subkey for app name in display name, feel free to change this to something else
                        if (Convert.ToString(subKey.GetValue("DisplayName")).Contains(regSearchString))
                            {
                            LogCOM("deleting: " + key + "\\" + CoreVars.regSubKey, "CMD");
                            try
                                {
                                // ready to actually do stuff! this is dangerously cool!
                                key.DeleteSubKeyTree(CoreVars.regSubKey);
                                }
                            catch (Exception ex)
                                {
                                LogCOM("error while deleting: " + ex, "ERROR");
                                }
                            }
                        subKey.Close();
                        }
                    }
                key.Close();
                myKeyBase.Close();
                }
            catch (System.Security.SecurityException)
                {
                // do nothing
                }
            }

        // -- Onsite File Functions START

        public static void NukeDirSearch(string startPath, string searchTerm)
            {
            // an attempt to remove a directory three levels deep in AppData
            // with wildcards because sometimes app folder is randomized for no gd reason

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            string[] subDirs = Directory.GetDirectories(startPath, searchTerm);

            try
                {
                // Recursive delete any directories and files of prior found directories in target
                foreach (string fName in subDirs)
                    {
                    LogCOM("test path: " + fName, "INFO");
                    NukeDir(new System.IO.DirectoryInfo(fName));
                    }
                }
            catch
                {
                // do nothing
                }
            }

        public static void NukeDir(System.IO.DirectoryInfo baseDir)
            {
            // recursive directory deletion

            //Get Directory Path
            LogCOM("deleting: " + baseDir.FullName, "INFO");

            //Validate directories still exist
            if (!baseDir.Exists)
                {
                return;
                }

            //Run recursively on subdirectories
            foreach (var dir in baseDir.EnumerateDirectories())
                {
                NukeDir(dir);
                }

            //Delete files if they exist
            FileInfo[] files = baseDir.GetFiles();

            foreach (FileInfo currentFile in files)
                {
                //File Name List
                CoreVars.fileName = currentFile.ToString();

                // Get Full Path with file
                CoreVars.filePath = currentFile.FullName;

                // if exe stop task
                if (CoreVars.fileName.Contains(".exe"))
                    {
                    LogCOM("stopping .exe: " + CoreVars.fileName, "INFO");
                    CmdREAD("TASKKILL /F /IM \"" + currentFile.Name + "\"", "yes");
                    }

                // take ownershp first
                CoreVars.cmdString = "TAKEOWN /f \"" + CoreVars.filePath + "\"";
                CmdREAD(CoreVars.cmdString, "yes");

                // give everyone perms just to get it gone and no build up in later method
                // calls to avoid "..", "__", "0", "1" numbering
                CoreVars.cmdString = "ECHO y|cacls \"" + CoreVars.filePath + "\" /p everyone:f";
                CmdREAD(CoreVars.cmdString, "no");

                // now final drum
                LogCOM("deleting: " + CoreVars.filePath, "CMD");
                currentFile.IsReadOnly = false;
                currentFile.Delete();
                }
            // finally delete the directory
            baseDir.Delete();
            }

        // -- WMI Remover

        public static void WMIRemove(string appName)
            {
            // v3
            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            LogCOM("attempting WMI uninstall of app: " + appName, "INFO");
            string safeAppName = (appName ?? string.Empty).Replace("\"", string.Empty).Replace("'", string.Empty);
            CoreVars.cmdString = "wmic product where \"Name like '%" + safeAppName + "%'\" call uninstall /nointeractive";
            CmdREAD(CoreVars.cmdString, "yes");
            }

        // -- Desktop File Remover

        public static void RemoveDesktopIcons(string searchMask)
            {
            // v3
            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            // http://forums.devshed.com/archive/t-211051/-TO-IOO-FFFFF-RetrieveDirectoryList-The-system-cannot-find-the-file-specified-put-Directory-List
            string[] subDirs = Directory.GetDirectories("C:\\Users", "*");
            string safeMask = (searchMask ?? string.Empty).Replace("\"", string.Empty);

            // run file remove from all profiles.
            try
                {
                // delete matching shortcuts of every profile found
                foreach (string fName in subDirs)
                    {
                    try
                        {
                        // delete icons from a known profile stub
                        CoreVars.cmdString = "DEL \"" + fName + "\\Desktop\\" + safeMask + "*.lnk\" /Q /F";
                        CmdREAD(CoreVars.cmdString, "yes");
                        }
                    catch
                        {
                        // do nothing
                        }
                    }
                }
            catch
                {
                // do nothing
                }
            }

        // -- EXEC FUNCTIONS START
        public static void AppRun(string exePath, string arguments)
            {
            // found here: https://stackoverflow.com/questions/9637025/how-to-call-external-command-with-arguments-in-c-sharp
            // v3

            LogCOM("launching: " + exePath, "INFO");
            LogCOM("passing arguments: " + arguments, "INFO");

            // Start the child process.
            var processInfo = new System.Diagnostics.ProcessStartInfo();
            processInfo.Arguments = arguments;
            processInfo.FileName = exePath;
            processInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            processInfo.CreateNoWindow = true;

            int exitCode;
            using (System.Diagnostics.Process proc = System.Diagnostics.Process.Start(processInfo))
                {
                // Wait for the process to end.
                proc.WaitForExit();
                // Retrieve the app's exit code.
                exitCode = proc.ExitCode;
                }
            LogCOM("Exit code: " + exitCode, "RESULTX");
            }

        public static void AppRunREADX(string exePath, string arguments, bool logCmd, bool logReturn)
            {
            // v3
            // Use ProcessStartInfo class
            if (logCmd == true)
                {
                LogCOM(exePath, "CMD");
                }

            try
                {
                ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                    Arguments = arguments,
                    FileName = exePath,
                    RedirectStandardOutput = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = false,
                    CreateNoWindow = true
                    };

                Process proc = new Process
                    {
                    StartInfo = startInfo,
                    };

                proc.Start();
                CoreVars.cmdReadOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.TrimEnd();
                CoreVars.cmdReadExit = proc.ExitCode.ToString();
                proc.Dispose();
                }
            catch (Exception ex)
                {
                LogCOM("CmdREAD failure" + ex, "ERROR");
                }
            if (logReturn == true)
                {
                LogCOM("Exit code: " + CoreVars.cmdReadExit, "RESULTX");
                LogCOM(CoreVars.cmdReadOutput, "RESULTX");
                }
            }

        public static void PS1RunX(string ps1File, string logReturn)
            {
            // This is where external.ps1 call calls terminate
            // v3

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            //psScript absolute target
            if (File.Exists(ps1File))
                {
                try
                    {
                    File.GetAttributes(ps1File);

                    string psScript = Path.Combine(Directory.GetCurrentDirectory(), ps1File);

                    Process proc = new Process();

                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.FileName = @"C:\windows\system32\windowspowershell\v1.0\powershell.exe";
                    proc.StartInfo.Arguments = "\"&'" + psScript + "'\"";

                    proc.Start();
                    CoreVars.cmdReadOutput = proc.StandardOutput.ReadToEnd();
                    proc.WaitForExit(); // Waits here for the process to exit.
                    CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.TrimEnd();
                    CoreVars.cmdReadExit = proc.ExitCode.ToString();
                    proc.Dispose();
                    }
                catch (Exception ex)
                    {
                    LogCOM("PS Run failure" + ex, "ERROR");
                    }
                if (logReturn == "yes")
                    {
                    LogCOM("Exit code: " + CoreVars.cmdReadExit, "RESULTX");
                    LogCOM(CoreVars.cmdReadOutput, "RESULTX");
                    }
                }
            }

        public static void CmdREAD64X(object command, string logReturn)
            {
            IntPtr redirectPtr = IntPtr.Zero;
            Wow64DisableWow64FsRedirection(ref redirectPtr);
            // Launch cmd with filerdirection turned off!
            if (logReturn == "yes")
                {
                LogCOM(command.ToString(), "CMD");
                }

            try
                {
                var startInfo = new ProcessStartInfo("cmd", "/c " + command)
                    {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                    };
                var proc = new Process
                    {
                    StartInfo = startInfo,
                    };
                proc.Start();
                CoreVars.cmdReadOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.TrimEnd();
                CoreVars.cmdReadExit = proc.ExitCode.ToString();
                proc.Dispose();
                }
            catch (Exception ex)
                {
                LogCOM("CmdWOW64 failure" + ex, "ERROR");
                }
            if (logReturn == "yes")
                {
                LogCOM("Exit code: " + CoreVars.cmdReadExit, "RESULTX");
                LogCOM(CoreVars.cmdReadOutput, "RESULTX");
                }

            Wow64RevertWow64FsRedirection(redirectPtr); // ...for the sake of safety
            }

        public static void CmdRUN(object command)
            {

            // Use ProcessStartInfo class
            try
                {
                var startInfo = new ProcessStartInfo("cmd", "/c " + command)
                    {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                    };
                var proc = new Process
                    {
                    StartInfo = startInfo,
                    };
                proc.Start();
                }
            catch (Exception ex)
                {
                LogCOM("CmdRUN failure" + ex, "ERROR");
                }
            }

        public static void CmdREAD(object command, string logReturn)
            {

            // Use ProcessStartInfo class
            if (logReturn == "yes")
                {
                LogCOM(command.ToString(), "CMD");
                }

            try
                {
                var startInfo = new ProcessStartInfo("cmd", "/c " + command)
                    {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                    };
                var proc = new Process
                    {
                    StartInfo = startInfo,
                    };
                proc.Start();
                CoreVars.cmdReadOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.TrimEnd();
                CoreVars.cmdReadExit = proc.ExitCode.ToString();
                proc.Dispose();
                }
            catch (Exception ex)
                {
                LogCOM("CmdREAD failure" + ex, "ERROR");
                }

            if (logReturn == "yes")
                {
                LogCOM("Exit code: " + CoreVars.cmdReadExit, "RESULTX");
                LogCOM(CoreVars.cmdReadOutput, "RESULTX");
                }
            }

        public static void CmdREADX(object command, bool logCmd, bool logReturn)
            {

            // Use ProcessStartInfo class
            if (logCmd == true)
                {
                LogCOM(command.ToString(), "CMD");
                }

            try
                {
                var startInfo = new ProcessStartInfo("cmd", "/c " + command)
                    {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                    };
                var proc = new Process
                    {
                    StartInfo = startInfo,
                    };
                proc.Start();
                CoreVars.cmdReadOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.TrimEnd();
                CoreVars.cmdReadExit = proc.ExitCode.ToString();
                proc.Dispose();
                }
            catch (Exception ex)
                {
                LogCOM("CmdREAD failure" + ex, "ERROR");
                }

            if (logReturn == true)
                {
                LogCOM("Exit code: " + CoreVars.cmdReadExit, "RESULTX");
                LogCOM(CoreVars.cmdReadOutput, "RESULTX");
                }
            }

        public static void CmdREADAsUser(object command, string logCmd, string logReturn)
            {

            // Use ProcessStartInfo class
            if (logCmd == "yes")
                {
                LogCOM(command.ToString(), "CMD");
                }

            try
                {
                var startInfo = new ProcessStartInfo("cmd", "/c " + command)
                    {
                    LoadUserProfile = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                    };
                var proc = new Process
                    {
                    StartInfo = startInfo,
                    };
                proc.Start();
                CoreVars.cmdReadOutput = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                CoreVars.cmdReadOutput = CoreVars.cmdReadOutput.TrimEnd();
                CoreVars.cmdReadExit = proc.ExitCode.ToString();
                proc.Dispose();
                }
            catch (Exception ex)
                {
                LogCOM("CmdREAD failure" + ex, "ERROR");
                }

            if (logReturn == "yes")
                {
                LogCOM("Exit code: " + CoreVars.cmdReadExit, "RESULTX");
                LogCOM(CoreVars.cmdReadOutput, "RESULTX");
                }
            }

        // -- AppEXIT Codes returned to StudioManager
        public static int Exit()
            {
            try
                {
                // Cascade does not confirm paddings, only existance
                return 1;
                }
            catch
                {
                return -1;
                }
            }

        // -- Generate Custom Event
        public static void GenEVENT(int geID, string geSummary, string geDescription, string gePriority)
            {
            // source - https://www.dotnetperls.com/eventlog
            LogCOM("GenEVENT module", "PROG");
            LogCOM("creating event " + geID, "EVENT");

            // Create an event log source.
            string eventSourceName = CoreVars.appTitle;
            string logName = "Application";
            if (!EventLog.SourceExists(eventSourceName))
                {
                EventLog.CreateEventSource(eventSourceName, logName);
                }

            // Combine the Summary and Desc fields
            string combinedText = geSummary + "\r" + geDescription;

            // correct GDLite identified P1 types for Windows Events
            if (gePriority == "WARNING")
                {
                EventLog.WriteEntry(eventSourceName, combinedText, EventLogEntryType.Warning, geID);
                }
            if (gePriority == "ERROR")
                {
                EventLog.WriteEntry(eventSourceName, combinedText, EventLogEntryType.Error, geID);
                }
            }

        public static void GenEVENTFILE(int geID, string geSummary, string srcFile, string gePriority)
            {
            // source - https://www.dotnetperls.com/eventlog
            LogCOM("GenEVENTFILE module", "PROG");
            LogCOM("creating event " + geID + " from: " + srcFile, "EVENT");

            // Create an event log source.
            string eventSourceName = CoreVars.appTitle;
            string logName = "Application";

            if (!EventLog.SourceExists(eventSourceName))
                {
                EventLog.CreateEventSource(eventSourceName, logName);
                }

            // Combine the Summary and Desc fields
            string combinedText;
            string rawFileText = File.ReadAllText(srcFile);

            combinedText = geSummary + "\r" + rawFileText;

            // correct GDLite identified P1 types for Windows Events
            if (gePriority == "WARNING")
                {
                EventLog.WriteEntry(eventSourceName, combinedText, EventLogEntryType.Warning, geID);
                }
            if (gePriority == "ERROR")
                {
                EventLog.WriteEntry(eventSourceName, combinedText, EventLogEntryType.Error, geID);
                }
            }

        public static void GetEnvironmentVars()
            {
            // this is a brutal way to get localappdata in a desired format.... but works
            LogCOM("Getting user's environment variables..", "INFO");
            CoreVars.singleSlashLiteral = "\\";
            CoreVars.doubleSlashLiteral = "\\\\";

            // get username
            CoreVars.userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            if (CoreVars.userName.Contains(CoreVars.singleSlashLiteral))
                {
                LogCOM("Username contains " + CoreVars.singleSlashLiteral + ". Parsing for just username.", "INFO");
                CoreVars.userName = System.Text.RegularExpressions.Regex.Replace(CoreVars.userName, @".*\\(.*)", "$1"); //Strip domain name
                }

            // get user's desktop path
            CoreVars.desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

            // assign myDocument path variable
            CoreVars.myDocPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }

        // -- KILL PROCESSES
        public static void KillProcs(string instanceName)
            {
            LogCOM("killing processes w name: " + instanceName, "INFO");
            try
                {
                foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcesses())
                    {
                    if (process.ProcessName.Equals(instanceName))
                        {
                        process.Kill();
                        }
                    }
                }
            catch (Exception ex)
                {
                // no processes found
                }

            }

        public static void CloseProcs(string instanceName)
            {

            LogCOM("closing processes w name: " + instanceName, "INFO");
            try
                {
                foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcesses())
                    {
                    if (process.ProcessName.Equals(instanceName))
                        {
                        process.CloseMainWindow();
                        process.WaitForExit(10000); // one that ignores the close request is left running
                        }
                    }
                }
            catch (Exception ex)
                {
                // no processes found
                }

            }

        // -- REGISTRU DIRECT INPUT
        public static void AddRegValueDWord(string subKey, string valueName, string valueData)
            {
            LogCOM("adding subkey: " + subKey + " value: " + valueName + " data: " + valueData, "CMD");

            try
                {
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey, true);
                key.SetValue(valueName, valueData, Microsoft.Win32.RegistryValueKind.DWord);
                key.Close();
                }
            catch (Exception ex)
                {
                LogCOM("error trying to add reg value: " + ex, "ERROR");
                }
            }

        public static void DeleteRegValue(string subKey, string valueName)
            {
            LogCOM("deleting subkey: " + subKey + " value: " + valueName, "CMD");

            try
                {
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey, true);
                key.DeleteValue(valueName);
                key.Close();
                }
            catch (Exception ex)
                {
                LogCOM("error trying to add reg value: " + ex, "ERROR");
                }
            }

        // -- BEGIN COPY ALL PROFILE FILES
        public static void FileTraverseSearchExtensionAge(string baseDir, string searchTerm, int numDays, string timeDirection)
            {

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            LogCOM($"searching {baseDir} for {searchTerm} {timeDirection} than {numDays} days", "INFO");

            var stack = new Stack<string>(20);

            if (!Directory.Exists(baseDir))
                {
                throw new ArgumentException();
                }

            stack.Push(baseDir);

            while (stack.Count > 0)
                {
                var dir = stack.Pop();

                string[] subDirs;

                try
                    {
                    subDirs = System.IO.Directory.GetDirectories(dir);
                    }
                catch
                    {
                    continue;
                    }

                string[] files = null;

                try
                    {
                    files = Directory.GetFiles(dir);
                    }
                catch
                    {
                    continue;
                    }

                foreach (var file in files)
                    {
                    // Perform whatever action is needed, in this case we are looking for log files with creation dates greater/less than X days old
                    if (file.Length < 248)
                        {
                        // this check is needed for AutoCAD which stacks past 248, disqualifying the result
                        // (666 chars in some cases way past 248)

                        // From easy example
                        try
                            {
                            FileInfo fi = new System.IO.FileInfo(file);

                            // match file name ending
                            if (fi.Name.EndsWith(searchTerm))
                                {
                                if (timeDirection.Contains("older"))
                                    {
                                    if (fi.CreationTime <= DateTime.Now.AddDays(-numDays))
                                        {
                                        LogCOM($"{file}", "FILE");
                                        LogCOM($"Creation Time: {fi.CreationTime} Size: {fi.Length} bytes", "PROP");
                                        }
                                    }

                                else
                                    {
                                    if (fi.CreationTime >= DateTime.Now.AddDays(-numDays))
                                        {
                                        LogCOM($"{file}", "FILE");
                                        LogCOM($"Creation Time: {fi.CreationTime} Size: {fi.Length} bytes", "PROP");
                                        }
                                    }
                                }

                            }
                        catch (FileNotFoundException ex)
                            {
                            //If file was deleted by a separate application or thread since the call to TraverseTree()// then just continue.
                            LogCOM(ex.Message, "ERROR");
                            }
                        }
                    }

                foreach (var str in subDirs)
                    stack.Push(str);

                }
            }

        public static void FileTraverse(string baseDir, string searchTerm)
            {
            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            LogCOM("searching " + baseDir + " for " + searchTerm, "INFO");

            var stack = new Stack<string>(20);

            if (!Directory.Exists(baseDir))
                {
                throw new ArgumentException();
                }

            stack.Push(baseDir);

            while (stack.Count > 0)
                {
                var dir = stack.Pop();

                string[] subDirs;

                try
                    {
                    subDirs = System.IO.Directory.GetDirectories(dir);
                    }
                catch (UnauthorizedAccessException ex)
                    {
                    LogCOM(ex.Message, "ERROR");
                    continue;
                    }
                catch (System.IO.DirectoryNotFoundException ex)
                    {
                    LogCOM(ex.Message, "ERROR");
                    continue;
                    }

                string[] files = null;

                try
                    {
                    files = Directory.GetFiles(dir);
                    }
                catch (UnauthorizedAccessException ex)
                    {
                    LogCOM(ex.Message, "ERROR");
                    continue;
                    }
                catch (System.IO.DirectoryNotFoundException ex)
                    {
                    LogCOM(ex.Message, "ERROR");
                    continue;
                    }

                foreach (var file in files)
                    {
                    // Perform whatever action is needed, in this case we are looking for files matching the search term
                    if (file.Length < 248)
                        {
                        // this check is needed for AutoCAD which stacks past 248, disqualifying the result
                        // (666 chars in some cases way past 248)

                        // From easy example
                        try
                            {
                            FileInfo fi = new System.IO.FileInfo(file);

                            // match file name
                            if (!(searchTerm.Contains("all")))
                                {
                                if (fi.Name.Contains(searchTerm))
                                    {
                                    LogCOM($"{file}", "FILE");
                                    }
                                }
                            else
                                {
                                LogCOM($"{file}", "FILE");
                                }

                            }
                        catch (FileNotFoundException ex)
                            {
                            //If file was deleted by a separate application or thread since the call to TraverseTree()// then just continue.
                            LogCOM(ex.Message, "ERROR");
                            }
                        }
                    else
                        {
                        // this file is over 248, DANGER
                        LogCOM("over 248 char limit. skipping: " + file, "ERROR");
                        }
                    }

                foreach (var str in subDirs)
                    stack.Push(str);

                }
            }

        // -- BEGIN SINGLE USER PROFILE FILE COPY
        // from in place update

        public static void CopyFiletoDest(string srcPath, string destFolder)
            {
            string fileName = Path.GetFileName(srcPath); // this works for test.txt and dir\estfile.txt
            string destPath = Path.Combine(destFolder, fileName);
            try
                {
                LogCOM("copying: " + srcPath + "\r\nto: " + destFolder, "INFO");
                File.Copy(srcPath, destPath, true);
                }
            catch (Exception ex)
                {
                LogCOM("error while copying: " + ex, "ERROR");
                }
            }

        public static void CopyUserProfileFolders(string sourcePath, string destPath)
            {
            // THE MAIN EVENT

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            // http://forums.devshed.com/archive/t-211051/-TO-IOO-FFFFF-RetrieveDirectoryList-The-system-cannot-find-the-file-specified-put-Directory-List
            string[] subDirs = Directory.GetDirectories(sourcePath, "*"); // look for all folders
            try
                {
                foreach (string oldPath in subDirs)
                    {
                    try
                        {
                        if (oldPath.Contains("Desktop")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Desktop"); }
                        if (oldPath.Contains("Documents")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Documents"); }
                        if (oldPath.Contains("Favorites")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Favorites"); }
                        if (oldPath.Contains("Pictures")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Pictures"); }
                        if (oldPath.Contains("Videos")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Videos"); }
                        if (oldPath.Contains("Music")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Music"); }
                        if (oldPath.Contains("Contacts")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Contacts"); }
                        if (oldPath.Contains("Downloads")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Downloads"); }
                        if (oldPath.Contains("Links")) { LogCOM("oldPath: " + oldPath, "INFO"); CopyFolder(oldPath, destPath + "\\Links"); }

                        }
                    catch
                        {
                        // do nothing
                        }
                    }
                }
            catch
                {
                // do nothing
                }
            }

        // -- BEGIN ALL USER PROFILE FILE COPY
        // from migrate items brought over.

        public static void BackupProfileFolders(string destPath)
            {
            // copys all c:\users profiles to destPath of denoted folders.

            // 2016.0216 UPDATED to correctly parse profile names from seruptemp

            // http://forums.devshed.com/archive/t-211051/-TO-IOO-FFFFF-RetrieveDirectoryList-The-system-cannot-find-the-file-specified-put-Directory-List
            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");
            LogCOM("backing up user profiles to: " + destPath, "INFO");

            string[] subDirs = Directory.GetDirectories("C:\\Users", "*");
            string userName = string.Empty;

            // run file backup from all profiles containing target
            try
                {
                foreach (string fName in subDirs)
                    {
                    try
                        {
                        LogCOM("copying from: " + fName, "INFO");

                        // Get directory name only to proceed
                        userName = TrimBeforeChar(fName, "\\");
                        userName = TrimBeforeChar(userName, "\\");
                        LogCOM("userName: " + userName, "INFO");

                        LogCOM("copying to: " + destPath + "\\" + userName + "\\Desktop", "INFO");
                        CopyFolder(fName + "\\Desktop", destPath + "\\" + userName + "\\Desktop");

                        LogCOM("copying to: " + destPath + "\\" + userName + "\\Favorites", "INFO");
                        CopyFolder(fName + "\\Favorites", destPath + "\\" + userName + "\\Favorites");

                        LogCOM("copying to: " + destPath + "\\" + userName + "\\Documents", "INFO");
                        CopyFolder(fName + "\\Documents", destPath + "\\" + userName + "\\Documents");
                        }
                    catch
                        {
                        // do nothing
                        }
                    }
                }
            catch
                {
                // do nothing
                }
            }

        public static void CopyFolder(string sourceDirectory, string targetDirectory)
            {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            try
                {
                CopyAllFiles(diSource, diTarget);
                }
            catch (Exception ex)
                {
                LogCOM("error while copying folder: " + ex, "ERROR");
                }
            }

        public static void CopyAllFiles(DirectoryInfo source, DirectoryInfo target)
            {
            // source http://stackoverflow.com/questions/3822047/how-to-recursively-copy-an-entire-folder-into-another-folder
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
                {
                string results = "copying: " + source.FullName + "\\" + fi.Name + " to " + target.FullName + "\\" + fi.Name;
                LogCOM(results, "RESULTX");
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
                }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
                {
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAllFiles(diSourceSubDir, nextTargetSubDir);
                }
            }

        // -- move files
        public static void MoveFiletoDest(string srcPath, string destPath)
            {
            try
                {
                //create file if it does not exist and nothing is at the destination (to avoid catch error)
                if (!System.IO.File.Exists(srcPath) && !File.Exists(destPath))
                    {
                    using (File.Create(srcPath))
                        {
                        }
                    }

                // delete if it exists - set stage for move action failing without delete; a missing source keeps it
                if (File.Exists(destPath) && File.Exists(srcPath))
                    {
                    File.Delete(destPath);
                    }

                // move the new file
                File.Move(srcPath, destPath);
                LogCOM("moved: " + srcPath + "\r\nto: " + destPath, "INFO");

                // Check if the original file still exists after the move operation
                if (File.Exists(srcPath))
                    {
                    LogCOM("The original file still exists, which is unexpected.", "ERROR");
                    }
                }
            catch (Exception ex)
                {
                LogCOM("error while moving file: " + ex, "ERROR");
                }
            }

        // -- move files
        public static void RenameFilePath(string oldPathName, string newPathName)
            {
            if (!File.Exists(newPathName))
                {
                try
                    {
                    LogCOM("renaming: " + oldPathName + "\r\nto: " + newPathName, "INFO");
                    File.Move(oldPathName, newPathName);
                    }
                catch (Exception ex)
                    {
                    LogCOM("error while path renaming: " + ex, "ERROR");
                    }
                }
            else
                {
                LogCOM("destination file already exists. overwriting: " + newPathName, "INFO");

                // delete if it exists - set stage for move action failing without delete
                try
                    {
                    File.Delete(newPathName);
                    }
                catch
                    {
                    // do nothing like a ghost
                    }

                try
                    {
                    LogCOM("renaming: " + oldPathName + "\r\nto: " + newPathName, "INFO");
                    File.Move(oldPathName, newPathName);
                    }
                catch (Exception ex)
                    {
                    LogCOM("error while path renaming: " + ex, "ERROR");
                    }
                }
            }

        // -- get file version information
        public static void GetFileVersion(string filePath)
            {
            //gets version info for a specific file in full or _8.3 format

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            LogCOM("checking file:", "INFO");
            LogCOM(filePath, "RESULTX");

            if (File.Exists(filePath))
                {
                try
                    {
                    LogCOM("file exists. getting file version info...", "INFO");
                    System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(filePath);
                    LogCOM("description: " + myFileVersionInfo.FileDescription, "RESULT");
                    LogCOM("version: " + myFileVersionInfo.FileVersion, "RESULT");
                    CoreVars.fileVersion = myFileVersionInfo.FileVersion;
                    }
                catch
                    {
                    // do nothing for now, but this is where location errors occur.
                    }
                }
            else
                {
                // file does not exist
                LogCOM("file does not exist", "INFO");
                CoreVars.fileVersion = "not installed";
                }

            }

        public static void AssimilateLog(string logPath, bool deleteLog)
            {
            // used to grab an external log and append it to the current log

            LogCOM("method: " + System.Reflection.MethodBase.GetCurrentMethod().Name, "PROG");

            CoreVars.assimalatedText = "";

            if (File.Exists(logPath))
                {
                try
                    {
                    CoreVars.assimalatedText = File.ReadAllText(logPath);
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(CoreVars.assimalatedText);
                    logText.Close();
                    Console.WriteLine(CoreVars.assimalatedText);
                    }
                catch (Exception ex)
                    {
                    LogCOM($"log assimilation error: {ex}", "ERROR");
                    deleteLog = false; // keep the external log when it was not taken in
                    }
                if (deleteLog)
                    {
                    try
                        {
                        File.Delete(logPath);
                        }
                    catch (Exception ex)
                        {
                        LogCOM($"cannot delete assimilated log: {ex}", "ERROR");
                        }
                    }
                }
            }

        public static void PurgeLOG()
            {
            // remove existing log
            if (File.Exists(CoreVars.logFile))
                {
                File.Delete(CoreVars.logFile);
                }
            }

        public static void PurgeDATA()
            {
            // remove existing data
            if (File.Exists(CoreVars.appData))
                {
                File.Delete(CoreVars.appData);
                }

            if (File.Exists(CoreVars.appField))
                {
                File.Delete(CoreVars.appField);
                }

            if (File.Exists(CoreVars.appField2))
                {
                File.Delete(CoreVars.appField2);
                }

            // remove existing error
            if (File.Exists(CoreVars.appError))
                {
                File.Delete(CoreVars.appError);
                }
            }

        public static void DataExport(string text)
            {
            // wacky but works for passing data back to GD

            try
                {
                StreamWriter data = new StreamWriter(CoreVars.appData, true);
                data.WriteLine(text);
                data.Close();
                }
            catch (Exception ex)
                {
                //there are many reaosns why a log cant write in the background
                }
            }

        public static void FieldExport(string text)
            {
            // wacky but works for passing data back to GD

            try
                {
                StreamWriter field = new StreamWriter(CoreVars.appField, true);
                field.WriteLine(text);
                field.Close();
                }
            catch (Exception ex)
                {
                }
            }

        public static void FieldExport2(string text)
            {
            // wacky but works for passing data back to GD

            try
                {
                StreamWriter field = new StreamWriter(CoreVars.appField2, true);
                field.WriteLine(text);
                field.Close();
                }
            catch (Exception ex)
                {
                }
            }

        public static void ArchiveLog()
            {
            // archives log to \logs & clears logPATH for next run.
            VerifyDir(CoreVars.ArchiveDir);
            string timeStampValue = DateTime.Now.ToString("yyyy-MM-dd-HH-m-ss"); // no clock required due to archiving single run logs
            string newLogArchive = CoreVars.ArchiveDirCMD + "\\" + timeStampValue + "-log.txt";
            LogCOM("Dest Path: " + newLogArchive, "INFO");

            // Move logFileCMD file to log archive to keep thing way clean
            try
                {
                if (!System.IO.File.Exists(CoreVars.logFileCMD))
                    {
                    using (File.Create(CoreVars.logFileCMD)) { }
                    }

                if (System.IO.File.Exists(newLogArchive)) System.IO.File.Delete(newLogArchive);

                // no logging available here into logCMD
                File.Move(CoreVars.logFileCMD, newLogArchive);
                LogCOM("MOVED " + CoreVars.logFileCMD + " to " + newLogArchive, "ARCHIVE");
                }
            catch (Exception ex)
                {
                LogCOM("Moving log to working folder failed", "ERROR");
                }
            }

        public static void ArchiveLogAge(int logAge)
            {

            // archive current log, if older than LogAge, delete / move and restart
            // it is possible that one of the clock variables is incorrect
            // simply wait a day and regenerate the timestamp before attempting to parse into a date

            LogCOM("Getting log file age", "INFO");
            DateTime currentLogCreateTime = System.IO.File.GetCreationTime(CoreVars.logFile);
            LogCOM("Log file creation date: " + currentLogCreateTime.ToString("yyyy-MM-dd-HH:mm:ss"), "INFO");
            double totalDays = (DateTime.Now - currentLogCreateTime).TotalDays;
            double totalHours = (DateTime.Now - currentLogCreateTime).TotalHours;

            // create file move string
            string timeStampValue = DateTime.Now.ToString("yyyy-MM-dd-HH-m-ss");

            // create dest folder comstring
            string newLogArchive = CoreVars.ArchiveDirCMD + "\\" + timeStampValue + "-log.txt";
            LogCOM("Dest Path: " + newLogArchive, "INFO");

            if (totalDays > logAge)
                {
                LogCOM("Log File Over Age Limit. Archiving.", "ARCHIVE");

                // Move logFileCMD file to log archive to keep thing way clean
                try
                    {
                    if (!System.IO.File.Exists(CoreVars.logFileCMD))
                        {
                        using (File.Create(CoreVars.logFileCMD)) { }
                        }

                    if (System.IO.File.Exists(newLogArchive)) System.IO.File.Delete(newLogArchive);
                    File.Move(CoreVars.logFileCMD, newLogArchive);
                    LogCOM("MOVED " + CoreVars.logFileCMD + " to " + newLogArchive, "ARCHIVE");
                    }
                catch (Exception ex)
                    {
                    LogCOM("Moving log to working folder failed", "ERROR");
                    }

                // Verify current log file is gone so that new one can be created
                if (System.IO.File.Exists(CoreVars.logFileCMD))
                    {
                    File.Delete(CoreVars.logFileCMD);
                    LogCOM("Deleted previous log to get new creation time", "ARCHIVE");
                    }
                else
                    {
                    LogCOM("Unable to delete log file for new creation date", "ARCHIVE");
                    }
                }
            }

        // -- CORE FUNCTIONS START HERE
        // COLORED REPORTING. Sweeet!
        // -- cleaned up, shows state? event date/time, reference: http://stackoverflow.com/questions/11609718/c-sharp-write-text-colors-to-the-same-line

        public static void LogCOM(string text, string type)
            {
            // find absolute logPATH
            VerifyDir(CoreVars.logPath);

            if (type == "LOG")
                {
                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "DRAW")
                {
                // draw BRO
                Console.WriteLine(text);
                }
            else if (type == "SPACE")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    System.Console.WriteLine(" "); //when end space is authorized
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(" ");
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "PAUSE")
                {
                // don't touch this case. it works well.
                if (CoreVars.colorScreen == "yes")
                    {
                    Console.BackgroundColor = ConsoleColor.DarkYellow;
                    Console.ForegroundColor = ConsoleColor.Yellow;
                    }

                Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                ColorRESET();
                }
            else if (type == "ERROR")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkRed;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }

                // write to custom error log.
                try
                    {
                    StreamWriter errorLog = new StreamWriter(CoreVars.appError, true);
                    errorLog.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    errorLog.Close();
                    }
                catch (Exception ex)
                    {
                    // do nothing
                    }
                }
            else if (type == "SUCCESS")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkGreen;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "FAIL")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkYellow;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "FIXED")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkYellow;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "NEW")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.Blue;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "REPROC")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkCyan;
                        Console.ForegroundColor = ConsoleColor.Cyan;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "CMD")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.Blue;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "DATA")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkGreen;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else if (type == "RESULT")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkGreen;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }

            else if (type == "RESULTX")
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    if (CoreVars.colorScreen == "yes")
                        {
                        Console.BackgroundColor = ConsoleColor.DarkBlue;
                        Console.ForegroundColor = ConsoleColor.White;
                        }

                    Console.WriteLine(text);
                    ColorRESET();
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            else
                {
                if (CoreVars.logtoScreen == "yes")
                    {
                    Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    }

                try
                    {
                    StreamWriter logText = new StreamWriter(CoreVars.logFile, true);
                    logText.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "  " + type.PadRight(8) + " " + text);
                    logText.Close();
                    }
                catch (Exception ex)
                    {
                    }
                }
            }

        public static void VerifyDir(string path)
            {
            try
                {
                DirectoryInfo workingPath = new DirectoryInfo(path);
                // verify path availability and make if required.
                if (!workingPath.Exists)
                    {
                    workingPath.Create();
                    }
                }
            catch
                {
                // do nothing
                }
            }
        }
    }
