/*
 * Holds the program's shared settings and file paths as static fields that other code reads and
 * overwrites. The paths are built once, when the class is first used, from the folder of the entry
 * assembly. Most paths come in two forms: one with forward slashes and a "CMD" variant with
 * backslashes. Field initializers run top to bottom, so each derived path relies on fields
 * declared above it.
 */
using System;
using System.IO;
using System.Net.Http;

namespace VSAOrgCFieldToMach {
    public static class CoreVars {
        public static string[] cmdArgs;

        public static string appTitle = "VSAOrgCFieldToMach";
        public static string appVersion = "v4.0.1.0";
        public static string logtoScreen = "yes";

        public static string colorScreen = "no";

        /// <summary>
        /// Copies appTitle's value at initialization, so assigning appTitle later leaves this
        /// prefix and every path built from it unchanged.
        /// </summary>
        public static string appFilePrefix = appTitle;

        public static string appRunPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

        public static string userName;
        public static string desktopPath;
        public static string myDocPath;
        public static string singleSlashLiteral;
        public static string doubleSlashLiteral;
        public static int appBitness;
        public static string osBitness;
        public static string sysName;
        public static string osBuild;
        public static string osCaption;
        public static string osFull;
        public static string osWin10Name;
        public static string osVersion;
        public static string sysType;

        public static string appDirCMD = appRunPath;
        /// <summary>
        /// Only the separators change here: a run folder of C:\Tools\App becomes C:/Tools/App.
        /// </summary>
        public static string appDir = appDirCMD.Replace("\\", "/");

        public static string ArchiveDirCMD = appDirCMD + "\\archive";
        public static string ArchiveDir = appDir + "/archive";

        public static string logPathCMD = appDirCMD;
        public static string logPath = appDir;
        /// <summary>
        /// With appDir C:/Tools this gives C:/Tools/VSAOrgCFieldToMach-log.txt, while logFileCMD
        /// gives the same path with backslashes.
        /// </summary>
        public static string logFile = appDir + "/" + appFilePrefix + "-log.txt";
        public static string logFileCMD = appDirCMD + "\\" + appFilePrefix + "-log.txt";
        public static string tempFile = appDir + "/" + appFilePrefix + "-temp.txt";

        public static string appData = appDir + "/" + appFilePrefix + "-data.txt";
        public static string appDataCMD = appDirCMD + "\\" + appFilePrefix + "-data.txt";
        /// <summary>
        /// The "2" suffix on appField2 and appFieldCMD2 marks a second file, named -cField2.txt,
        /// alongside -cField.txt.
        /// </summary>
        public static string appField = appDir + "/" + appFilePrefix + "-cField.txt";
        public static string appFieldCMD = appDirCMD + "\\" + appFilePrefix + "-cField.txt";
        public static string appField2 = appDir + "/" + appFilePrefix + "-cField2.txt";
        public static string appFieldCMD2 = appDirCMD + "\\" + appFilePrefix + "-cField2.txt";
        public static string appError = appDir + "/" + appFilePrefix + "-errors.txt";
        public static string appErrorCMD = appDirCMD + "\\" + appFilePrefix + "-errors.txt";

        public static string osInceptDate;
        public static string convertUTC;
        /// <summary>
        /// Starts as "onetime" until other code replaces it.
        /// </summary>
        public static string opParam = "onetime";
        public static string cmdString;
        public static string fileName;
        public static string filePath;
        public static string regSubKey;
        public static string regGUID;
        public static string fileVersion;
        public static string psReadOutput;
        public static string assimalatedText;

        public static string singleQuoteLiteral;
        public static string doubleQuoteLiteral;

        public static int waitTIME = 100;

        /// <summary>
        /// These start as empty strings, unlike the unset string fields above, which start as null.
        /// </summary>
        public static string cmdReadOutput = "";
        public static string cmdReadExit = "";
    }
}
