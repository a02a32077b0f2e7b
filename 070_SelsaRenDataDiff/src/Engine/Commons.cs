/*
 * Collects shared engine helpers: folder and file locations under the per-user application data
 * folder, checks on the two compared databases, and small string, path and file utilities. The
 * folder properties derive from ProductInfo's application data folder. The Log folder getter
 * creates that directory on demand, and two settable log file paths are computed from it at class
 * initialization, so the data folder must be resolvable when the class is first used.
 * ApplicationKind is a process-wide setting, and CheckDboRights reads it to choose between its GUI
 * and command-line messages.
 */
using SelsaRen.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Properties;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;


namespace SelsaRen.DataDiff.Engine
{
    public static class Commons
    {

        public const string COMPANY_NAME = "SelsaRen";
        public const string CONTACT_US = "http://www.vendor.example/comp_contact.aspx";
        public const string LOGS_RECIPIENT = "bugs@vendor.example";
        public const string SUPPORT_CENTER = "http://www.vendor.example/support/";
        public static string HELP_URL = "http://knowledgebase.vendor.example/category/data-diff/";
        private static string m_defaultConsoleLoggingOutputFileName = "Output.txt";
        public static string PRODUCT_PAGE = "http://www.vendor.example/sql_tools_datadiff.aspx";

        private static int[] freeSpaceCheckAmounts = new int[]
        {
            100,
            50,
            25,
            10,
            0
        };

        internal static bool AdvancedOptionsExpanded { get; set; } = false;

        public static ApplicationKind ApplicationKind { get; set; }

        internal static bool InComparisonWizard { get; set; } = false;

        /// <summary>
        /// Goes through LocalAppLogDirectory, so reading this path also creates the Log folder if
        /// it is missing.
        /// </summary>
        public static string DefaultConsoleLoggingOutputFile => Path.Combine(LocalAppLogDirectory, Commons.m_defaultConsoleLoggingOutputFileName);

        public static string LocalAppDataPath => SelsaRen.Common.Misc.ProductInfo.Instance.ApplicationAppDataFolder;

        public static string LocalAppDataTempPath => Path.Combine(LocalAppDataPath, "temp");

        public static string LocalAppLogDirectory
        {
            // Creates the folder on each access where it is missing, so callers can write into the
            // returned path at once; a failure to create it propagates to the caller.
            get
            {
                string path = Path.Combine(LocalAppDataPath, "Log");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Evaluated once at type initialization, which creates the Log folder then; it keeps that
        /// path until something assigns a new one.
        /// </summary>
        public static string LocalAppWarningsLogFileName { get; set; } = Path.Combine(Commons.LocalAppLogDirectory, "Warnings.log");

        /// <summary>
        /// Relative to the current directory and named after the calling assembly; version 3.2.15
        /// gives "3" + "02" + "0015", so the name reads like Name_3020015_ followed by a 14-digit
        /// local timestamp and ".log".
        /// </summary>
        public static string LogFilePath => string.Format(".\\{0}_{1}{2}{3}_{4}.log", Assembly.GetCallingAssembly().GetName().Name, Commons.ProductVersion.Major, Commons.ProductVersion.Minor.ToString("00"), Commons.ProductVersion.Build.ToString("0000"), DateTime.Now.ToString("yyyyMMddHHmmss"));

        public static string MyDocumentsExportPath
        {
            // Tries to create the Export folder under the documents path; if creation throws for
            // any reason, it falls back to the process's current directory rather than failing.
            get
            {
                string path = Path.Combine(Commons.MyDocumentsPath, "Export");
                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        return Environment.CurrentDirectory;
                    }
                }
                return path;
            }
        }

        public static string MyDocumentsPath => SelsaRen.Common.Misc.ProductInfo.Instance.DefaultDirectory;

        public static string OptionsFilename => Path.Combine(LocalAppDataPath, "Options.xml");

        public static Version ProductVersion => Assembly.GetExecutingAssembly().GetName().Version;

        public static string SyncChangesLogFileName { get; set; } = Path.Combine(LocalAppLogDirectory, "Changes.log");

        /// <summary>
        /// Returns true only when Connect succeeds; any exception from Connect reaches the caller,
        /// and the finally block closes the connection on both paths.
        /// </summary>
        public static bool CheckConnection(MsSQLConnectionInfo dbInfo)
        {
            MsSQLConnection baseConnection = new MsSQLConnection(dbInfo);
            try
            {
                baseConnection.Connect();
            }
            catch (UnsupportedSqlServerException ex)
            {
                throw ex;
            }
            finally
            {
                baseConnection.CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string when both sides are dbo; otherwise it names the databases
        /// lacking rights, e.g. only Database2 failing gives " 'Db2'", and both failing gives
        /// "'Db1', 'Db2'". The resource message for GUI or add-in mode is chosen over the CLI one.
        /// </summary>
        public static string CheckDboRights(ICoreProject proj)
        {
            bool isDbo1 = proj.Database1.IsDbo;
            bool isDbo2 = proj.Database2.IsDbo;
            if (isDbo1 & isDbo2)
                return string.Empty;
            string dbName1 = proj.Database1.DatabaseInfo.DatabaseName;
            string dbName2 = proj.Database2.DatabaseInfo.DatabaseName;
            string dbs;
            if (!isDbo1 && !isDbo2)
                dbs = string.Format(CultureInfo.InvariantCulture, "'{0}', '{1}'", dbName1, dbName2);
            else
                dbs = string.Format(CultureInfo.InvariantCulture, " '{0}'", isDbo1 ? dbName2 : dbName1);
            return string.Format(CultureInfo.InvariantCulture, ProjectCoordinator.IsGuiMode || Commons.ApplicationKind == ApplicationKind.Addin ? strings.NoDboRightsGui : strings.NoDboRightsCli, dbs);
        }

        public static string EncloseInQuotes(string text) => "\"" + text + "\"";

        internal static bool ConnectToDatabase(DatabaseMetadataCatalog db) => db.Connect();

        /// <summary>
        /// Drops the owner when it is null, empty or equal to "dbo" by StrUtilsEx, and brackets
        /// parts containing a space: ("sales team", "T") gives "[sales team].T", and ("dbo", "my
        /// table") gives "[my table]".
        /// </summary>
        public static string GetQualifiedName(string owner, string name)
        {
            string ownerPart = (owner != null && Commons.IllegalName(owner) ? "[" + owner + "]" : owner) + ".";
            string ownerPrefix = string.IsNullOrEmpty(owner) || SelsaRen.DataDiff.Common.StrUtilsEx.AreEqual(owner, "dbo") ? string.Empty : ownerPart;
            return ownerPrefix + (Commons.IllegalName(name) ? "[" + name + "]" : name);
        }

        internal static string GetCompanyNameAsFolderName() => "SelsaRen";

        /// <summary>
        /// True only when the input is a bare name with no directory part, compared ignoring case:
        /// "Reports" passes, while "C:\Reports" fails because Name is "Reports". The caught
        /// exceptions also yield false.
        /// </summary>
        public static bool IsCorrectDirectoryName(string fileName)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(fileName);
                return string.Compare(directoryInfo.Name, fileName, StringComparison.OrdinalIgnoreCase) == 0;
            }
            catch (ArgumentException ex)
            {
            }
            catch (PathTooLongException ex)
            {
            }
            catch (NotSupportedException ex)
            {
            }
            return false;
        }

        public static bool IsCorrectFileName(string fileName)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(fileName);
                return string.Compare(fileInfo.Name, fileName, StringComparison.OrdinalIgnoreCase) == 0;
            }
            catch (ArgumentException ex)
            {
            }
            catch (PathTooLongException ex)
            {
            }
            catch (NotSupportedException ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Only a space triggers bracketing; other characters pass through GetQualifiedName
        /// unbracketed.
        /// </summary>
        private static bool IllegalName(string name) => name.Contains(" ");

        /// <summary>
        /// Replaces %date% with yyyyMMdd digits and %time% with HH-mm-ss, in any letter case; "%"
        /// is not special in a regex, so the keys match literally. DateTime.Now is read separately
        /// for each tag.
        /// </summary>
        public static string ReplaceTagsAsCaseInsensitive(string input)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>()
            {
        {
            "%date%",
            DateTime.Now.ToString("yyyyMMdd")
        },
        {
          "%time%",
          DateTime.Now.ToString("HH-mm-ss")
        }
      };
            foreach (KeyValuePair<string, string> keyValuePair in dictionary)
                input = Regex.Replace(input, keyValuePair.Key, keyValuePair.Value, RegexOptions.IgnoreCase);
            return input;
        }

        /// <summary>
        /// Clears the read-only flag on every file in the tree first, so that the recursive
        /// Directory.Delete is not blocked by such files. The outer catch swallows every failure,
        /// so the folder may be left partly deleted without any signal to the caller.
        /// </summary>
        public static void SafeDeleteDir(string folder)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(folder);
                foreach (FileInfo file in directoryInfo.GetFiles("*", SearchOption.AllDirectories))
                {
                    try
                    {
                        file.IsReadOnly = false;
                        file.Delete();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                Directory.Delete(folder, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the folder of filePath when the path is non-empty and that folder exists;
        /// otherwise, or when the path cannot be parsed (the exception is logged), it returns the
        /// Log folder.
        /// </summary>
        internal static string SuggestedDefaultOutputPath(string filePath)
        {
            try
            {
                string directoryName = Path.GetDirectoryName(filePath);
                return !string.IsNullOrEmpty(filePath) && Directory.Exists(directoryName) ? directoryName : Commons.LocalAppLogDirectory;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return Commons.LocalAppLogDirectory;
            }
        }

        /// <summary>
        /// Null becomes empty, and strings of length 0 or 1 come back unchanged, so "a" stays "a";
        /// longer strings get their first char upper-cased with the current culture.
        /// </summary>
        public static string UpperCaseFirstLetter(string text)
        {
            if (text == null)
                return string.Empty;
            return text.Length <= 1 ? text : char.ToUpper(text[0]).ToString() + text.Substring(1);
        }

        /// <summary>
        /// Overwrites any existing file and writes UTF-16 little-endian text through
        /// Encoding.Unicode.
        /// </summary>
        public static void WriteFileUnicodeString(string fileName, string str)
        {
            using (StreamWriter streamWriter = new StreamWriter(fileName, false, Encoding.Unicode))
                streamWriter.Write(str);
        }
    }
}
