/*
 * Builds the add-in's file and folder paths and derives a default file title from a SQL script.
 * Each path property computes its value on first read and caches it in a static field, so later
 * reads return the same string even if the environment changes. CombineTitle is the entry point
 * for titles. It calls CreateTitle, which finds the earliest statement keyword and uses
 * GetNextWord to pull the object name, then appends a counter until the title no longer clashes
 * with another open query.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;

namespace SelsaRen.Complete.Helpers
{
    public class FileHelper
    {
        #region Consts & Statics

        private const string ACTIVATION_DLL_NAME = "SelsaRenCompleteSsmsAddIn2012Activation.dll";
        private const string TAB_NAVIGATION_FILE_NAME = "TabsManager.xml";
        /// <summary>
        /// The folder-name constants start with a backslash, so they suit plain string
        /// concatenation; Path.Combine treats a second argument that starts with a backslash as
        /// rooted and drops the first part.
        /// </summary>
        private const string TAB_NAVIGATION_FOLDER_NAME = "\\TabNavigation";
        private const string TAB_NAVIGATION_MARKER_FILE_FORMAT = "_mark.xml";
        private const string EXECUTED_QUERIES_NAME = "\\ExecutedQueries";
        private const string EXECUTED_QUERIES_FILE_NAME = "ExecutedQueries.xml";
        private static string s_myDocumentsPath;
        private static string s_configPath;
        private static string s_optionsFilePath;
        private static string s_myOptionsFilePath;
        private static string s_replacementsFilePath;
        private static string s_helpFilePath;
        private static string s_activationAssemblyPath;
        public static string DocumentsFolderName => "SelsaRenComplete";
        /// <summary>
        /// Unlike SettingsFolder, this only builds and caches the path under the user's Personal
        /// folder; it does not create the directory.
        /// </summary>
        public static string DocumentsFolder => s_myDocumentsPath ?? (s_myDocumentsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen\\" + DocumentsFolderName));

        public static string SettingsFolder
        {
            get
            {
                // The folder is created only on the first read, when the path gets cached; if it
                // is deleted afterwards, later reads return the path without recreating it.
                if (s_configPath == null)
                {
                    s_configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen\\" + DocumentsFolderName);
                    if (!Directory.Exists(s_configPath))
                    {
                        Directory.CreateDirectory(s_configPath);
                    }
                }

                return s_configPath;
            }
        }
        /// <summary>
        /// A first read of any of these three paths goes through SettingsFolder, so it may create
        /// that folder as a side effect.
        /// </summary>
        public static string OptionsFilePath => s_optionsFilePath ?? (s_optionsFilePath = Path.Combine(SettingsFolder, "Options.xml"));
        public static string MyOptionsFilePath => s_myOptionsFilePath ?? (s_myOptionsFilePath = Path.Combine(SettingsFolder, "MyOptions.xml"));
        public static string ReplacementFilePath => s_replacementsFilePath ?? (s_replacementsFilePath = Path.Combine(SettingsFolder, "Replacements.xml"));
        public static string HelpFilePath
        {
            get
            {
                if (s_helpFilePath != null) return s_helpFilePath;

                // Resolves the help file next to the executing assembly; if that directory cannot
                // be determined, the bare file name is returned as a relative path.
                s_helpFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
                    Properties.GuiStrings.HELP_FILE_NAME);
                return s_helpFilePath;
            }
        }
        public static string ActivationAssemblyPath
        {
            get
            {
                if (s_activationAssemblyPath != null) return s_activationAssemblyPath;

                // Same lookup as HelpFilePath: the activation assembly is looked up beside the
                // executing assembly.
                s_activationAssemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty,
                    ACTIVATION_DLL_NAME);
                return s_activationAssemblyPath;
            }
        }

        public static string ExecutedQueriesFolderName => EXECUTED_QUERIES_NAME;

        public static string ExecutedQueriesFileName => EXECUTED_QUERIES_FILE_NAME;
        public static string TabNavigationFolderName => TAB_NAVIGATION_FOLDER_NAME;
        public static string TabNavigationFileName => TAB_NAVIGATION_FILE_NAME;
        public static string TabNavigationMarkerFileFormat => TAB_NAVIGATION_MARKER_FILE_FORMAT;
        #endregion
               
        #region Methods

        /// <summary>
        /// Returns a title for fileName built from sql and made unique against queryNames, or null
        /// when no title can be derived or any step throws. Example: sql "CREATE PROCEDURE
        /// dbo.MyProc AS ..." gives "CREATE MyProc". If another entry in queryNames is CREATE
        /// MyProc.sql in the queries folder, i = 0 clashes and i = 1 returns "CREATE MyProc1".
        /// </summary>
        public static string CombineTitle(string fileName, string sql, List<string> queryNames)
        {
            try
            {
                var title = CreateTitle(sql);
                var fullFileName = Path.GetFullPath(fileName);
                // Candidates are checked against two places: the default queries folder under the
                // Personal folder, and the directory of fileName itself.
                var untitledFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    @"SQL Server Management Studio\Queries");
                // Cuts off the last backslash and everything after it to get the containing
                // directory. A name with no backslash makes Remove throw, and the catch turns that
                // into null.
                var currentFileDir = fullFileName.Remove(fullFileName.LastIndexOf("\\"),
                    fullFileName.Length - fullFileName.LastIndexOf("\\"));

                if (title == null)
                {
                    return null;
                }

                // Tries the bare title first (i = 0), then the title with the counter appended
                // directly, with no separator. The first candidate that no other query name
                // matches is returned.
                for (int i = 0; i < int.MaxValue; i++)
                {
                    bool bfound = false;
                    string nameToTest = title + ((i == 0) ? string.Empty : i.ToString());

                    foreach (string name in queryNames)
                    {
                        // The entry equal to fileName is skipped so that a file never clashes with
                        // its own name. The path comparisons below ignore case by upper-casing
                        // both sides.
                        if (0 != string.CompareOrdinal(name, fileName))
                        {
                            if (string.CompareOrdinal(name.ToUpper(), Path.Combine(untitledFolder, nameToTest + ".sql").ToUpper()) == 0 ||
                                string.CompareOrdinal(name.ToUpper(), Path.Combine(currentFileDir, nameToTest + ".sql").ToUpper()) == 0)
                            {
                                bfound = true;
                                break;
                            }
                        }
                    }
                    if (!bfound)
                    {
                        return nameToTest;
                    }
                }

            }
            catch (Exception e)
            {
                CompleteLogger.Instance.Exception(e);
            }

            return null;
        }

        /// <summary>
        /// Returns a keyword plus an object name for the earliest matching keyword in sql. It
        /// returns null when no keyword matches, or when the SELECT or DELETE branch finds no FROM.
        /// </summary>
        private static string CreateTitle(string sql)
        {
            bool bWasInsideComment = false;
            string cmtText = "";

            // Blanks out -- line comments so that keywords inside them are ignored. The characters
            // after -- are collected until a newline, then every occurrence of that text is
            // replaced by the same number of spaces, which keeps indexes valid while the loop
            // continues over the reassigned sql. A comment on the last line with no trailing
            // newline stays in place.
            for (int i = 0; i < sql.Length; i++)
            {
                if (i > 0)
                {
                    if (sql[i] == '-' && sql[i - 1] == '-')
                    {
                        bWasInsideComment = true;
                        cmtText = "--";
                    }
                    else if (bWasInsideComment && sql[i] == '\n')
                    {
                        bWasInsideComment = false;
                        sql = sql.Replace(cmtText, new string(' ', cmtText.Length));
                    }
                    else if (bWasInsideComment)
                    {
                        cmtText += sql[i].ToString();
                    }
                }
            }

            // newSql keeps the original case for the names that end up in the title, while sql is
            // the upper-cased copy searched for keywords; positions found in sql are then used to
            // read from newSql.
            string newSql = sql.Replace("\t", " ").Replace("\n", " ").Replace("\r", " ");
            sql = newSql.ToUpper();
            int posCreate = sql.IndexOf("CREATE ");
            int posAlter = sql.IndexOf("ALTER ");
            int posInsert = sql.IndexOf("INSERT ");
            int posSelect = sql.IndexOf("SELECT ");
            int posUpdate = sql.IndexOf("UPDATE ");
            int posExec = sql.IndexOf("EXEC ");
            int posDelete = sql.IndexOf("DELETE ");
            int posTruncate = sql.IndexOf("TRUNCATE ");

            // A missing keyword becomes Int32.MaxValue so that Min picks the earliest keyword
            // actually present.
            if(-1 == posCreate)
            {
                posCreate = Int32.MaxValue;
            }

            if(-1 == posAlter)
            {
                posAlter = Int32.MaxValue;
            }

            if(-1 == posInsert)
            {
                posInsert = Int32.MaxValue;
            }

            if(-1 == posSelect)
            {
                posSelect = Int32.MaxValue;
            }

            if(-1 == posUpdate)
            {
                posUpdate = Int32.MaxValue;
            }

            if(-1 == posExec)
            {
                posExec = Int32.MaxValue;
            }

            if(-1 == posDelete)
            {
                posDelete = Int32.MaxValue;
            }

            if(-1 == posTruncate)
            {
                posTruncate = Int32.MaxValue;
            }

            // SELECT wins only when no other keyword appears anywhere. For "SELECT * FROM a;
            // UPDATE b SET x=1", posSelect is dropped, UPDATE becomes the minimum and the title is
            // "UPDATE b".
            if(Int32.MaxValue != posCreate || Int32.MaxValue != posAlter || Int32.MaxValue != posInsert  || Int32.MaxValue != posUpdate || Int32.MaxValue != posExec
                || Int32.MaxValue != posDelete || Int32.MaxValue != posTruncate)
            {
                posSelect = Int32.MaxValue;
            }

            int pos = Min(posCreate, posAlter, posInsert, posSelect, posUpdate, posExec, posDelete, posTruncate);
            int nNextWord;

            // For CREATE and ALTER, the object-type word is read from the upper-cased text.
            // PROCEDURE, TABLE, FUNCTION and DATABASE are left out of the title, while other types
            // are kept, and the name is read from newSql so it keeps its case. Example: "create
            // view dbo.Sales" gives "CREATE VIEW Sales".
            if(Int32.MaxValue != posCreate && posCreate == pos)
            {
                string s = GetNextWord(sql, posCreate, out nNextWord);

                if(s == "PROCEDURE" || s == "TABLE" || s == "FUNCTION" || s == "DATABASE")
                {
                    return "CREATE " + GetNextWord(newSql, nNextWord, out nNextWord);
                }
                else
                {
                    return "CREATE " + s + " " + GetNextWord(newSql, nNextWord, out nNextWord);
                }
            }
            else if(Int32.MaxValue != posAlter && posAlter == pos)
            {
                string s = GetNextWord(sql, posAlter, out nNextWord);

                if(s == "PROCEDURE" || s == "TABLE" || s == "FUNCTION" || s == "DATABASE")
                {
                    return "ALTER " + GetNextWord(newSql, nNextWord, out nNextWord);
                }
                else
                {
                    return "ALTER " + s + " " + GetNextWord(newSql, nNextWord, out nNextWord);
                }
            }
            else if(Int32.MaxValue != posInsert && posInsert == pos)
            {
                string s = GetNextWord(newSql, posInsert, out nNextWord);

                // INTO is optional: "INSERT INTO [dbo].[Orders]" and "INSERT Orders" both give
                // "INSERT Orders".
                if(String.Compare(s, "INTO", true) == 0)
                {
                    return "INSERT " + GetNextWord(newSql, nNextWord, out nNextWord);
                }
                else
                {
                    return "INSERT " + s;
                }
            }
            else if(Int32.MaxValue != posSelect && posSelect == pos)
            {
                // For SELECT and DELETE, the name is the word after FROM. Starting at fromPos + 1
                // puts the scan on FROM itself, which GetNextWord skips first.
                int fromPos = sql.IndexOf(" FROM ", posSelect);

                if(-1 == fromPos)
                {
                    return null;
                }

                string word = GetNextWord(newSql, fromPos + 1, out nNextWord);

                return "SELECT " + word;
            }
            else if(Int32.MaxValue != posUpdate && posUpdate == pos)
            {
                string s = GetNextWord(newSql, posUpdate, out nNextWord);

                return "UPDATE " + s;
            }
            else if(Int32.MaxValue != posExec && posExec == pos)
            {
                string s = GetNextWord(newSql, posExec, out nNextWord);

                return "EXEC " + s;
            }
            else if(Int32.MaxValue != posDelete && posDelete == pos)
            {
                int fromPos = sql.IndexOf(" FROM ", posDelete);

                if(-1 == fromPos)
                {
                    return null;
                }

                string word = GetNextWord(newSql, fromPos + 1, out nNextWord);

                return "DELETE " + word;
            }
            else if(Int32.MaxValue != posTruncate && posTruncate == pos)
            {
                string s = GetNextWord(newSql, posTruncate, out nNextWord);

                return "TRUNC " + s;
            }

            return null;
        }

        private static string GetNextWord(string str, int currIdx, out int pos)
        {
            while (currIdx < str.Length && !char.IsWhiteSpace(str[currIdx]))
            {
                currIdx++;
            }

            while (currIdx < str.Length && char.IsWhiteSpace(str[currIdx]))
            {
                currIdx++;
            }

            string word = "";
            pos = currIdx;

            for (; currIdx < str.Length && !char.IsWhiteSpace(str[currIdx]); currIdx++)
            {
                if (str[currIdx] == '.')
                {
                    word = "";
                    continue;
                }
                else if (str[currIdx] == '[' || str[currIdx] == ']')
                {
                    continue;
                }

                word += str[currIdx].ToString();
            }

            return word;
        }

        /// <summary>
        /// Smallest of eight values; CreateTitle uses it to find the earliest keyword position.
        /// </summary>
        public static int Min(int i1, int i2, int i3, int i4, int i5, int i6, int i7, int i8)
        {
            return Math.Min(Math.Min(Math.Min(i1, i2), Math.Min(i3, i4)), Math.Min(Math.Min(i5, i6), Math.Min(i7, i8)));
        }
        #endregion
    }
}
