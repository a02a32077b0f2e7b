/*
 * Builds, from text templates embedded in this assembly, a Visual Studio solution, a C# project
 * and its source, resource, script (.dat), manifest and .com files for a package that runs a SQL
 * script, and can then compile them into a Windows executable. Save writes everything either under
 * Path (project mode) or under the per-user TempPath, filling the templates' "{%#...%}"
 * placeholders from the project's package options. In non-project mode it also records the
 * generated sources and converted resources in two lists. Compile then hands those lists to
 * CompileAssembly, so Save must run first. TestForOverwrite lists which output files already
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Reflection;
using SelsaRen.DataDiff.Common;
using SelsaRen.Common.Db;

namespace SelsaRen.DataDiff.Engine.Package
{
    /// <summary>
    /// Class for solution(exe,project,dat...)
    /// </summary>
    public class Solution
    {
        #region Const

        /// <summary>
        /// Format strings for the ApplicationException messages thrown by the extract helpers and
        /// SaveFile; {0} receives the resource or file name.
        /// </summary>
        private const string ErrorExtractResources = "Error extracting resource: {0}";
        private const string ErrorSavingResources = "Error on saving resource: {0}";

        /// <summary>
        /// Passed to the compiler as the entry point class, so the generated Startup source must
        /// define this type.
        /// </summary>
        private const string MAIN_CLASS = "SelsaRen.Package.Startup";

        /// <summary>
        /// Resource names follow "&lt;base&gt;_&lt;ext&gt;". ExtractFromResources looks them up as
        /// RS_NAMESPACE + "." + name, and the file written replaces the underscore with a dot, e.g.
        /// "Main_resx" becomes "Main.resx".
        /// </summary>
        private const string MAIN_FORM_RESX_FILE = "Main_resx";
        private const string MAIN_FORM_FILE = "Main_cs";

        private const string METRO_MESSAGE_BOX_RESX_FILE = "MetroMessages_resx";
        private const string METRO_MESSAGE_BOX_FILE = "MetroMessages_cs";

        // Additional UI file + design.cs, design.resx
        private const string METRO_PROGRESS_BAR_RESX = "MetroProgressBar_resx";
        private const string METRO_PROGRESS_BAR = "MetroProgressBar_cs";

        //Resource path
        private const string RS_NAMESPACE = "SelsaRen.DataDiff.Resources.Package";

        //Resource file names
        private const string RS_SOLUTION = "solution_sln";
        /// <summary>
        /// Template for the .csproj file, which Save writes into the "&lt;Name&gt;" subfolder.
        /// </summary>
        private const string RS_PROJECT = "project_csproj";
        /// <summary>
        /// Binary resource; ExtractCom copies it byte by byte to "&lt;Name&gt;.com" instead of
        /// treating it as a text template.
        /// </summary>
        private const string RSCLI = "cli_com";
        private const string RSDAT = "script_dat";

        /// <summary>
        /// Manifest template whose {%#NAME%} receives the executable's base name.
        /// </summary>
        private const string RS_MANIFEST = "app_exe_manifest";

        /// <summary>
        /// Source templates written by CreateSourceFile. TestForOverwrite rebuilds their file names
        /// with the same underscore-to-dot rule.
        /// </summary>
        private const string RSFILE1 = "AssemblyInfo_cs";
        private const string RSFILE2 = "DatabaseInfo_cs";
        private const string RSFILE4 = "PackageOptions_cs";
        private const string RSFILE5 = "PackageOptions_resx";
        private const string RSFILE8 = "About_cs";
        private const string RSFILE9 = "About_resx";
        private const string RSFILE12 = "OutputHelper_cs";
        private const string RSFILE13 = "ProgressDialog_cs";
        private const string RSFILE14 = "ProgressDialog_resx";
        private const string RSFILE15 = "ProgressEventArgs_cs";
        /// <summary>
        /// Only one of these two is written, depending on m_isExe. Both become "ScriptExecutor.cs"
        /// once their variant part is removed, e.g. "ScriptExecutorNetExe_cs" becomes
        /// "ScriptExecutor.cs".
        /// </summary>
        private const string RSFILE17a = "ScriptExecutorCsProject_cs";
        private const string RSFILE17b = "ScriptExecutorNetExe_cs";
        private const string RSFILE18 = "Startup_cs";
        private const string RSFILE19 = "SqlBatchParserEx_cs";
        private const string RSFILE20 = "ErrorList_cs";
        private const string RSFILE21 = "ErrorList_resx";
        /// <summary>
        /// Inserted at {%#ISZIPUSING%} only when NetCompression is on, alongside the
        /// compressed-script code placed at {%#ISZIPSOURCE%}.
        /// </summary>
        private const string ZIPUSING = "using System.IO.Compression;\r\nusing System.Windows.Forms;";
        private const string RSFILE22 = "Logger_cs";

        /// <summary>
        /// Written out as "Options.cs".
        /// </summary>
        private const string RSRESOURCEHELPER = "Options_cs";
        #endregion

        #region Private Fields

        private readonly List<string> m_resourceFiles = new List<string>();

        /// <summary>
        /// Full paths of the generated .cs files that are handed to the compiler; they are added
        /// only in non-project mode.
        /// </summary>
        private readonly List<string> m_sourceFiles = new List<string>();

        /// <summary>
        /// Set by Save. Until then the value is empty, so File.Exists fails in Compile and no copy
        /// is made.
        /// </summary>
        private string m_comFile = string.Empty;

        private string m_datFile = string.Empty;

        /// <summary>
        /// Also passed to CompileAssembly, which adds a "/win32manifest:" switch when the value is
        /// non-empty.
        /// </summary>
        private string m_manifestFile = string.Empty;

        /// <summary>
        /// Selects the ScriptExecutor template variant; this choice is independent of IsProject.
        /// </summary>
        private bool m_isExe;
        private DataDiffProject m_proj;

        #endregion

        #region Constructors

        /// <summary>
        /// pathSql names the script that becomes the .dat file. proj supplies the package options
        /// and destination database used by every template. Path is not set here, so it keeps the
        /// current-directory default.
        /// </summary>
        public Solution(string name, string pathSql, bool isProject, DataDiffProject proj, bool isExe)
        {
            Name = name;
            PathSql = pathSql;
            IsProject = isProject;
            m_proj = proj;
            m_isExe = isExe;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True writes files under Path for the user to build. False writes them to TempPath and
        /// registers them for Compile.
        /// </summary>
        internal bool IsProject { get; set; } = true;

        internal string Name { get; set; } = "SQLPackage";

        /// <summary>
        /// Captured once, when the instance is created.
        /// </summary>
        internal string Path { get; set; } = Environment.CurrentDirectory;

        internal string PathSql { get; set; } = string.Empty;

        /// <summary>
        /// Recomputed on every access as
        /// "&lt;LocalApplicationData&gt;\SelsaRen\&lt;ProductName&gt;\solution_temp_directory". It
        /// is the working folder in non-project mode and is deleted by Compile when isRemoveSource
        /// is set.
        /// </summary>
        private static string TempPath
        {
            get
            {
                string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string appName = $@"SelsaRen\{SelsaRen.Common.Misc.ProductInfo.Instance.ProductName}";
                string path = System.IO.Path.Combine(root,appName);
                path = System.IO.Path.Combine(path, "solution_temp_directory");

                return path;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Compiles what Save produced with IsProject false into netExeName. It depends on
        /// m_sourceFiles, m_resourceFiles and the recorded .dat, .com and manifest paths.
        /// </summary>
        public void Compile(bool isRemoveSource, string netExeName)
        {
            LogHelper.ExtendedLoggingInfo("Compile package");
            string[] a = m_sourceFiles.ToArray();
            string[] r = m_resourceFiles.ToArray();
            // Fixed framework references for the generated code.
            string[] u = new string[]{
                "System.dll",
                "System.Data.dll",
                "System.Drawing.dll",
                "System.Windows.Forms.dll",
                "System.XML.dll"
            };

            // net dat file
            {
                // Files copied beside the executable go to its folder. A bare name such as
                // "Pkg.exe" has no directory, so the current directory is used.
                string path = System.IO.Path.GetDirectoryName(netExeName);

                if (string.IsNullOrEmpty(path))
                {
                    path = Environment.CurrentDirectory;
                }

                // With CopyDatFile on, the script ships beside the executable and an empty dat
                // path is passed to CompileAssembly below. Otherwise the dat path is passed on for
                // embedding.
                if (m_proj.Options.Package.CopyDatFile && File.Exists(m_datFile))
                {
                    LogHelper.ExtendedLoggingInfo( "Copy file from {0} to {1}", m_datFile, path + "\\" + System.IO.Path.GetFileName(m_datFile));
                    File.Copy(m_datFile, path + "\\" + System.IO.Path.GetFileName(m_datFile), true);
                }

                // Each optional copy overwrites an existing file of the same name.
                if (m_proj.Options.Package.CopyComFile && File.Exists(m_comFile))
                {
                    LogHelper.ExtendedLoggingInfo("Copy file from {0} to {1}", m_comFile, path + "\\" + System.IO.Path.GetFileName(m_comFile));
                    File.Copy(m_comFile, path + "\\" + System.IO.Path.GetFileName(m_comFile), true);
                }

                if (m_proj.Options.Package.CopyManifestFile && File.Exists(m_manifestFile))
                {
                    LogHelper.ExtendedLoggingInfo("Copy file from {0} to {1}", m_manifestFile, path + "\\" + System.IO.Path.GetFileName(m_manifestFile));
                    File.Copy(m_manifestFile, path + "\\" + System.IO.Path.GetFileName(m_manifestFile), true);
                }
            }


            // The application icon is written to a file because the compiler's /win32icon switch
            // takes a path. TempPath must already exist, which Save ensures in non-project mode.
            Icon appIcon = new Icon(SelsaRen.Common.Misc.EmbeddedResources.GetEmbeddedResource("SelsaRen.DataDiff.UI.Images.SelsaRenDataDiff.ico"));
            using(FileStream ms = File.OpenWrite(TempPath + "\\SelsaRen_DataDiff.ico"))
            {
                appIcon.Save(ms);
            }

            LogHelper.ExtendedLoggingInfo("Compile assembly");
            // CompileAssembly throws CompileException when the compiler reports errors. In that
            // case the temporary folder below is left in place.
            SelsaRen.DataDiff.Engine.Package.Compile.CompileAssembly(a, r, u, MAIN_CLASS, netExeName, m_manifestFile
                , m_proj.Options.Package.CopyDatFile ? string.Empty : m_datFile, true, "/target:winexe" + " -win32icon:\"" + @TempPath + "\\SelsaRen_DataDiff.ico\"");
            LogHelper.ExtendedLoggingInfo("Compile assembly finished");
            // Removes the whole TempPath, including the icon and every generated file.
            if (isRemoveSource)
            {
                LogHelper.ExtendedLoggingInfo("Remove dir:{0}", TempPath);
                RmDir(@TempPath);
                LogHelper.ExtendedLoggingInfo("Remove dir finished");
            }

            LogHelper.ExtendedLoggingInfo("Compile package finished");
        }

        /// <summary>
        /// Steps run in dependency order. Folders are created before files are saved into them, and
        /// the .dat, .com and manifest paths are recorded for Compile. Sources are listed before
        /// resources, and resources are converted after their .resx is written.
        /// </summary>
        public void Save()
        {
            LogHelper.ExtendedLoggingInfo("Save package");
            LogHelper.ExtendedLoggingInfo("Is net excecutable:{0}", (!IsProject).ToString());
            LogHelper.ExtendedLoggingInfo("Package options");
            LogHelper.ExtendedLoggingInfo(m_proj.Options.Package.AsXml);
            LogHelper.ExtendedLoggingInfo("Package options");

            // An empty Path becomes "." so the string concatenations below yield relative paths.
            if (string.IsNullOrEmpty(Path))
            {
                Path = ".";
            }

            StringBuilder sb = new StringBuilder();

            // Cleared so that repeated calls do not hand duplicate files to the compiler.
            m_sourceFiles.Clear();
            m_resourceFiles.Clear();

            string tempPath = Path;
            if (!IsProject)
            {
                tempPath = TempPath;
            }

            // Guards against the Windows 260-character path limit. The length is computed without
            // the backslash that SaveFile inserts between folder and name.
            if ((tempPath + Name + ".sln").Length >= 260)
            {
                throw new PathTooLongException();
            }

            LogHelper.ExtendedLoggingInfo("Path:{0}", tempPath);

            // sln file
            sb.Append(ExtractFromResources(RS_NAMESPACE, RS_SOLUTION));
            // Name fills both the folder and the project placeholders, matching the "<Name>"
            // subfolder created below.
            sb.Replace("{%#SOLUTION_FORMAT_VERSION%}", m_proj.Options.Package.SolutionFormatVersion);
            sb.Replace("{%#SOLUTION_VS_VERSION%}", m_proj.Options.Package.SolutionVSVersion);
            sb.Replace("{%#FOLDER%}", Name);
            sb.Replace("{%#NAME%}", Name);

            // SaveFile cannot create folders, so the directory has to exist first.
            if (!Directory.Exists(tempPath))
            {
                LogHelper.ExtendedLoggingInfo("Create directory:{0}", tempPath);
                Directory.CreateDirectory(tempPath);
                LogHelper.ExtendedLoggingInfo("Create directory finished");
            }

            SaveFile(tempPath, Name + ".sln", sb.ToString());

            // Empties the builder so it can be reused for the project template.
            sb.Length = 0;

            // Project files live in "<tempPath>\<Name>". Trailing dots are trimmed, so Name "Pkg."
            // gives folder "...\Pkg".
            tempPath = tempPath + "\\" + Name;
            tempPath = tempPath.TrimEnd('.');

            if (!Directory.Exists(tempPath))
            {
                LogHelper.ExtendedLoggingInfo("Create directory:{0}", tempPath);
                Directory.CreateDirectory(tempPath);
                LogHelper.ExtendedLoggingInfo("Create directory finished");
            }

            //CsProject file
            sb.Append(ExtractFromResources(RS_NAMESPACE, RS_PROJECT));
            // Replaces the whole attribute text, so the ToolsVersion option value stands in for
            // the attribute name and quotes as well.
            sb.Replace("ToolsVersion=\"{%#TOOLS_VERSION%}\"", m_proj.Options.Package.ToolsVersion);
            sb.Replace("{%#NAME%}", Name);
            sb.Replace("{%#NMSPACE%}", "SelsaRen.Package");
            SaveFile(tempPath, Name + ".csproj", sb.ToString());

            sb.Length = 0;
            //Client lib

            ExtractCom(RS_NAMESPACE, RSCLI, tempPath + "\\" + Name + ".com");

            // Recorded only after the files are written; Compile reads these paths.
            m_comFile = tempPath + "\\" + Name + ".com";
            m_datFile = tempPath + "\\" + Name + ".dat";
            // SaveScript appends in the compressed mode, after first removing a dat left by an
            // earlier run.
            SaveScript(tempPath + "\\" + Name + ".dat");

            //Exe manifest

            CreateAppManifestFile(RS_MANIFEST, Name + ".exe.manifest", tempPath);
            // Compile passes this path to the compiler and may also copy the file beside the
            // executable.
            m_manifestFile = tempPath + "\\" + Name + ".exe.manifest";

            // Sources written for both ScriptExecutor variants.
            CreateSourceFile(RSFILE1, tempPath);
            CreateSourceFile(RSFILE2, tempPath);
            CreateSourceFile(RSFILE4, tempPath);
            CreateSourceFile(RSFILE8, tempPath);
            CreateSourceFile(RSFILE12, tempPath);
            CreateSourceFile(RSFILE13, tempPath);
            CreateSourceFile(RSFILE15, tempPath);

            if (m_isExe)
            {
                CreateSourceFile(RSFILE17b, tempPath);
            }
            else
            {
                CreateSourceFile(RSFILE17a, tempPath);
            }

            CreateSourceFile(RSFILE18, tempPath);
            CreateSourceFile(RSFILE19, tempPath);
            CreateSourceFile(RSFILE20, tempPath);
            CreateSourceFile(RSFILE22, tempPath);

            // Form and dialog sources, each with a resource file written below.
            CreateSourceFile(MAIN_FORM_FILE, tempPath);
            CreateSourceFile(METRO_MESSAGE_BOX_FILE, tempPath);
            CreateSourceFile(METRO_PROGRESS_BAR, tempPath);
            CreateSourceFile(RSRESOURCEHELPER, tempPath);

            // Embeds the script under "SelsaRen.Package.<Name>.dat" unless it ships beside the
            // exe. This must be added before the .resources entries only for order of the /res
            // switches.
            if (!IsProject && !m_proj.Options.Package.CopyDatFile)
            {
                string res = tempPath + "\\" + Name + ".dat,SelsaRen.Package." + Name + ".dat";
                m_resourceFiles.Add(res);
            }

            // Each .resx is written as-is. In non-project mode it is also converted to .resources
            // and registered for embedding.
            CreateResourceFile(RSFILE5, tempPath);
            CreateResourceFile(RSFILE9, tempPath);
            CreateResourceFile(RSFILE21, tempPath);
            CreateResourceFile(MAIN_FORM_RESX_FILE, tempPath);
            CreateResourceFile(METRO_MESSAGE_BOX_RESX_FILE, tempPath);
            CreateResourceFile(RSFILE14, tempPath);
            CreateResourceFile(METRO_PROGRESS_BAR_RESX, tempPath);

            LogHelper.ExtendedLoggingInfo("Save package finished");
        }

        /// <summary>
        /// Check if file already exist
        /// </summary>
        /// <returns></returns>
        public bool TestForOverwrite(out string fileList, string netName)
        {
            // Stays true unless at least one listed file already exists.
            bool result = true;
            List<string> fileStringList = new List<string>();

            // Rebuilds the paths Save would create when Name is netName's file name without
            // extension. For example, "C:\out\Pkg.exe" gives "C:\out\Pkg.exe",
            // "C:\out\Pkg\Pkg.csproj", "C:\out\Pkg\Pkg.com" and so on.
            string path = System.IO.Path.GetDirectoryName(netName);
            string file = netName;

            fileStringList.Add(file);

            if (string.IsNullOrEmpty(path))
            {
                path = ".";
            }
            // With no folder in netName, "." is used, giving ".\Pkg\...".
            path = path + "\\" + System.IO.Path.GetFileNameWithoutExtension(netName) + "\\";
            file = path + System.IO.Path.GetFileNameWithoutExtension(netName) + ".csproj";
            fileStringList.Add(file);

            file = path + System.IO.Path.GetFileNameWithoutExtension(netName) + ".com";
            fileStringList.Add(file);

            file = path + System.IO.Path.GetFileNameWithoutExtension(netName) + ".dat";
            fileStringList.Add(file);

            file = path + System.IO.Path.GetFileNameWithoutExtension(netName) + ".exe.manifest";
            fileStringList.Add(file);

            // Uses the same underscore-to-dot naming that CreateSourceFile and CreateResourceFile
            // apply when saving.
            file = path + RSFILE1.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE2.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE4.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE5.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE8.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE9.Replace("_", ".");
            fileStringList.Add(file);

            file = path + MAIN_FORM_FILE.Replace("_", ".");
            fileStringList.Add(file);

            file = path + MAIN_FORM_RESX_FILE.Replace("_", ".");
            fileStringList.Add(file);

            file = path + METRO_MESSAGE_BOX_FILE.Replace("_", ".");
            fileStringList.Add(file);

            file = path + METRO_MESSAGE_BOX_RESX_FILE.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE12.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE13.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE14.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSFILE15.Replace("_", ".");
            fileStringList.Add(file);

            file = path + RSRESOURCEHELPER.Replace("_", ".");
            fileStringList.Add(file);

            // Mirrors the variant choice in Save and strips the variant part, so both branches
            // name "ScriptExecutor.cs".
            if (m_isExe)
            {
                file = path + RSFILE17b.Replace("_", ".").Replace("NetExe", "");
            }
            else
            {
                file = path + RSFILE17a.Replace("_", ".").Replace("CsProject", "");
            }
            fileStringList.Add(file);

            file = path + RSFILE18.Replace("_", ".");
            fileStringList.Add(file);

            {
                // Every existing path goes on its own line. fileList is empty when none exist.
                StringBuilder list = new StringBuilder();

                foreach (string f in fileStringList)
                {
                    if (File.Exists(f))
                    {
                        result = false;
                        list.AppendLine(f);
                    }
                }

                fileList = list.ToString();
            }

            return result;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Turns a saved .resx into a binary .resources file beside it, named by replacing ".resx".
        /// Entries are copied key by key, and the output is produced when the writer is closed.
        /// </summary>
        private static void ConvertResource(string file)
        {
            LogHelper.ExtendedLoggingInfo("Convert resource:{0}", file);
            ResXResourceReader reader = new ResXResourceReader(file);

            IResourceWriter writer = new ResourceWriter(file.Replace(".resx", ".resources"));

            foreach (System.Collections.DictionaryEntry entry in reader)
            {
                writer.AddResource(entry.Key.ToString(), entry.Value);
            }

            writer.Close();
            reader.Close();
            LogHelper.ExtendedLoggingInfo("Convert resource finished");
        }

        //Creating app manifest file
        private void CreateAppManifestFile(string resname, string filename, string path)
        {
            LogHelper.ExtendedLoggingInfo("Create app manifest file:{0}", filename);
            // {%#NAME%} receives the file name without ".exe.manifest", which is Name.
            StringBuilder sb = new StringBuilder(ExtractFromResources(RS_NAMESPACE, resname));

            sb.Replace("{%#NAME%}", filename.Replace(".exe.manifest", ""));

            SaveFile(path, filename, sb.ToString());

            sb.Length = 0;
            LogHelper.ExtendedLoggingInfo("Create app manifest file finished");
        }
        //Creating resource file
        private void CreateResourceFile(string resname, string path)
        {
            LogHelper.ExtendedLoggingInfo("Create resource file:{0}", resname);
            StringBuilder sb = new StringBuilder(ExtractFromResources(RS_NAMESPACE, resname));

            // Resource templates are saved without any placeholder substitution.
            SaveFile(path, resname.Replace("_", "."), sb.ToString());
            sb.Length = 0;

            if (!IsProject)
            {
                // The logical name is "SelsaRen.Package.<base>.resources". For example,
                // "About_resx" becomes "SelsaRen.Package.About.resources".
                string res = path + "\\" + resname.Replace("_resx", ".resources") + ",SelsaRen.Package." + resname.Replace("_resx", ".resources");
                m_resourceFiles.Add(res);

                // Must follow SaveFile, since the converter reads the .resx just written. Its
                // output path matches the entry registered above.
                ConvertResource(path + "\\" + resname.Replace("_", "."));
            }

            LogHelper.ExtendedLoggingInfo("Create resource file finished");
        }

        //Creating source files
        private void CreateSourceFile(string resname, string path)
        {
            // Fills every placeholder the templates may contain; tokens missing from a given
            // template leave it unchanged. The file name has its variant part removed before
            // saving.
            LogHelper.ExtendedLoggingInfo("Create source file:{0}", resname);
            string storageName = resname;

            StringBuilder sb = new StringBuilder(ExtractFromResources(RS_NAMESPACE, storageName));
            sb.Replace("{%#NAME%}", Name);
            sb.Replace("{%#NAMESPACE%}", "SelsaRen.Package");
            sb.Replace("{%#APP_NAME%}", SelsaRen.Common.Misc.ProductInfo.Instance.ProductName);
            sb.Replace("{%#APP_VERSION%}", SelsaRen.Common.Misc.ProductInfo.Instance.FormatVersion);
            // The generation time is formatted with the current culture.
            sb.Replace("{%#GENERATE_DATE%}", DateTime.Now.ToString());

            // The dat-check snippet is inserted only for a compiled executable whose script ships
            // beside it. Its {%DATNAME%} becomes "<Name>.dat".
            if (!IsProject && m_proj.Options.Package.CopyDatFile)
            {
                sb.Replace("{%DATCHECK%}", ExtractFromResources(RS_NAMESPACE, "CheckForDatFile")
                    .Replace("{%DATNAME%}", Name + ".dat"));
            }
            else
            {
                sb.Replace("{%DATCHECK%}", string.Empty);
            }


            // Three cases pick the compressed-reading code. With CopyDatFile off it is
            // "...Implementation2". With CopyDatFile on and not a project it is
            // "...Implementation3". With CopyDatFile on in project mode it keeps the first one
            // read.
            if (m_proj.Options.Package.NetCompression)
            {
                string code = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation");

                if (m_proj.Options.Package.CopyDatFile)
                {
                    if (!IsProject)
                    {
                        code = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation3");
                    }
                }
                else
                {
                    code = ExtractFromResources(RS_NAMESPACE, "ScriptNameCompessedImplementation2");
                }

                sb.Replace("{%#ISZIPSOURCE%}", code);
                sb.Replace("{%#ISZIPUSING%}", ZIPUSING);
            }
            else
            {	
                sb.Replace("{%#ISZIPSOURCE%}", string.Empty);
                sb.Replace("{%#ISZIPUSING%}", string.Empty);
            }
            sb.Replace("{%#DEFAULTDB%}", m_proj.Options.Package.PackDefaultDb);
            sb.Replace("{%#ISDEFAULTDB%}", (m_proj.Options.Package.PackIsDefaultDb ? "true" : "false"));

            #region Properties
            // TagsHelper is a shared instance, so its Template, Server and Database must be set
            // before GetName builds the application name. The casts throw if DatabaseInfo is not a
            // BaseConnectionInfo.
            TagsHelper.Instance.Template = m_proj.Options.Package.PackageAppName;
            
            TagsHelper.Instance.Server = ((BaseConnectionInfo)m_proj.DestinationDatabase.DatabaseInfo).ServerName;
            TagsHelper.Instance.Database = ((BaseConnectionInfo)m_proj.DestinationDatabase.DatabaseInfo).DatabaseName;
            sb.Replace("{%#APPNAME%}", TagsHelper.Instance.GetName());
            sb.Replace("{%#AUTHOR%}", m_proj.Options.Package.Author);
            sb.Replace("{%#COPYRIGHT%}", m_proj.Options.Package.Company);
            sb.Replace("{%#LEGAL%}", m_proj.Options.Package.Legal);
            sb.Replace("{%#COMMENTS%}", m_proj.Options.Package.Comments);

            sb.Replace("{%#ISAPPNAME%}", (m_proj.Options.Package.UsePackageAppName ? "true" : "false"));
            sb.Replace("{%#ISAUTHOR%}", (m_proj.Options.Package.UseAuthor ? "true" : "false"));
            sb.Replace("{%#ISCOPYRIGHT%}", (m_proj.Options.Package.UseCompany ? "true" : "false"));
            sb.Replace("{%#ISLEGAL%}", (m_proj.Options.Package.UseLegal ? "true" : "false"));
            sb.Replace("{%#ISCOMMENTS%}", (m_proj.Options.Package.UseComments ? "true" : "false"));
            sb.Replace("{%#COMPRESSION%}", (m_proj.Options.Package.NetCompression ? "true" : "false"));

            // Maps the option to an ErrorHandling member: 1 gives Abort, 2 gives Ignore and 3
            // gives Ask. Any other value, or a failed conversion, keeps the initial
            // "ErrorHandling.Ask", e.g. 0 yields Ask.
            int transaction = 3;
            string transValue = "ErrorHandling.Ask";
            try
            {
                transaction = (int)m_proj.Options.Package.PackTransaction;
            }
            catch
            {
            }

            if (transaction == 1)
            {
                transValue = "ErrorHandling.Abort";
            }
            else if (transaction == 2)
            {
                transValue = "ErrorHandling.Ignore";
            }
            else if (transaction == 3)
            {
                transValue = "ErrorHandling.Ask";
            }

            sb.Replace("{%#TRANSACTION%}", transValue);

            // The variant part is removed only from the output file name; the template was already
            // read using the full resource name.
            if (resname.Contains("CsProject"))
            {
                resname = resname.Replace("CsProject", "");
            }
            else if (resname.Contains("NetExe"))
            {
                resname = resname.Replace("NetExe", "");
            }

            sb.Replace("{%#LOGGING_LEVEL%}", m_proj.Options.Package.UseLogging ? "LoggingLevel.All" : "LoggingLevel.NoLogging");
            // The directory is placed inside a C# verbatim string literal, so its backslashes need
            // no escaping in the generated code.
            sb.Replace("{%#LOGGING_DIR%}", "@\"" + m_proj.Options.Package.LoggingDirectory + "\"");


            #endregion
            // In non-project mode the saved path is also queued for compilation.
            SaveFile(path, resname.Replace("_", "."), sb.ToString());
            if (!IsProject)
            {
                m_sourceFiles.Add(path + "\\" + resname.Replace("_", "."));
            }

            sb = null;

            LogHelper.ExtendedLoggingInfo("Create source file finished");
        }

        /// <summary>
        /// Copies the binary resource one byte at a time for the stream's full length. A missing
        /// resource gives a null stream, whose failure is logged and rethrown as
        /// ApplicationException. A PathTooLongException ends the method without writing the file
        /// and without error.
        /// </summary>
        private static void ExtractCom(string nameSpace, string resourceName, string filename)
        {

            try
            {
                LogHelper.ExtendedLoggingInfo("Extract com file:{0}", nameSpace + "." + resourceName);
                Assembly oAssembly = Assembly.GetExecutingAssembly();
                using (Stream oInStream = oAssembly.GetManifestResourceStream(nameSpace + "." + resourceName))
                {
                    using (BinaryReader oInFile = new BinaryReader(oInStream))
                    {
                        using (FileStream oOutStream = File.Create(filename))
                        {
                            using (BinaryWriter oOutFile = new BinaryWriter(oOutStream))
                            {
                                // Write the data:
                                for (int i = 0; i < oInStream.Length; i++)
                                {
                                    byte byteT = oInFile.ReadByte();
                                    oOutFile.Write(byteT);
                                }

                                oOutFile.Close();
                            }
                        }
                    }
                }
                LogHelper.ExtendedLoggingInfo("Extract com file finished");
            }
            catch (PathTooLongException)
            {
            }
            catch (Exception ex)
            {
                LogHelper.ExtendedLoggingException(ex);
                throw new ApplicationException(string.Format(ErrorExtractResources, resourceName), ex);
            }
        }

        /// <summary>
        /// Reads the whole resource as text. A missing resource name gives a null stream, which
        /// fails in StreamReader and is rethrown as ApplicationException naming the resource.
        /// </summary>
        private static string ExtractFromResources(string nameSpace, string resourceName)
        {
            string ret;

            try
            {
                LogHelper.ExtendedLoggingInfo("Extract file from resources:{0}", nameSpace + "." + resourceName);
                Assembly oAssembly = Assembly.GetExecutingAssembly();
                using (Stream oStream = oAssembly.GetManifestResourceStream(nameSpace + "." + resourceName))
                {
                    using (StreamReader oSRead = new StreamReader(oStream))
                    {
                        ret = oSRead.ReadToEnd();
                    }
                }
                LogHelper.ExtendedLoggingInfo("Extract file from resources finidhed");
            }
            catch (Exception ex)
            {
                LogHelper.ExtendedLoggingException(ex);
                throw new ApplicationException(string.Format(ErrorExtractResources, resourceName), ex);
            }

            return ret;
        }

        /// <summary>
        /// Deletes recursively: files first, then subfolders, then the folder itself. Failures on
        /// single files and on the final delete are ignored, so locked files leave the folder in
        /// place without an exception.
        /// </summary>
        private static void RmDir(string path)
        {
            foreach (string d in Directory.GetFiles(path))
            {
                try
                {
                    File.Delete(d);
                }
                catch
                {
                }
            }

            foreach (string d in Directory.GetDirectories(path))
            {
                RmDir(d);
            }

            try
            {
                Directory.Delete(path);
            }
            catch
            {
            }
        }

        //Saving file
        private static void SaveFile(string path, string name, string body)
        {
            // Creates or overwrites "<path>\<name>" and writes the body followed by a line
            // terminator. A PathTooLongException leaves the file unwritten without error; other
            // failures are rethrown with the file name.
            try
            {
                LogHelper.ExtendedLoggingInfo("Save file:{0}", path + "\\" + name);
                using (StreamWriter streamWriter = new StreamWriter(path + "\\" + name))
                {
                    streamWriter.WriteLine(body);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
                LogHelper.ExtendedLoggingInfo("Save file finished");
            }
            catch (PathTooLongException)
            {

            }
            catch (Exception ex)
            {
                LogHelper.ExtendedLoggingException(ex);
                throw new ApplicationException(string.Format(ErrorSavingResources, name), ex);
            }
        }

        /// <summary>
        /// Writes nothing when PathSql is empty. With compression on, the script is read in
        /// 32768-character blocks, and each block is UTF-8 encoded, gzipped on its own and appended
        /// as one base64 line. For example, a 70000-character script yields three lines from blocks
        /// of 32768, 32768 and 4464 characters.
        /// </summary>
        private void SaveScript(string pathToScript)
        {
            LogHelper.ExtendedLoggingInfo("Save script:{0}", pathToScript);
            if (!string.IsNullOrEmpty(PathSql))
            {
                if (m_proj.Options.Package.NetCompression)
                {
                    LogHelper.ExtendedLoggingInfo("Extract file");
                    File.Delete(pathToScript);
                    using (StreamReader reader = new StreamReader(PathSql))
                    {
                        while (!reader.EndOfStream)
                        {
                            char[] buffer = new char[32768];
                            int icountBlock = reader.ReadBlock(buffer, 0, 32768);
                            LogHelper.ExtendedLoggingInfo("Read block:{0}", icountBlock);

                            byte[] bData = Encoding.UTF8.GetBytes(buffer, 0, icountBlock);
                            MemoryStream oMemStream = new System.IO.MemoryStream();
                            GZipStream oZipStream = new System.IO.Compression.GZipStream(oMemStream, CompressionMode.Compress);
                            oZipStream.Write(bData, 0, bData.Length);
                            // The gzip stream must be closed before ToArray so its trailer is
                            // written into the memory stream.
                            oZipStream.Flush();
                            oZipStream.Close();
                            LogHelper.ExtendedLoggingInfo("Unpack block");
                            byte[] bCompData = oMemStream.ToArray();

                            string s = Convert.ToBase64String(bCompData);

                            // Opened in append mode for each block, so lines accumulate in the
                            // order the blocks were read.
                            using (StreamWriter writer = new StreamWriter(pathToScript, true))
                            {
                                writer.WriteLine(s);
                            }
                            LogHelper.ExtendedLoggingInfo("Write block");
                        }
                    }
                }
                else
                {
                    try
                    {
                        LogHelper.ExtendedLoggingInfo("Copy file from {0} to {1}", PathSql, pathToScript);
                        // Without compression the script is copied unchanged, overwriting any
                        // earlier .dat. Failures other than path-too-long are rethrown.
                        File.Copy(PathSql, pathToScript, true);
                        LogHelper.ExtendedLoggingInfo("Copy file from finished");
                    }
                    catch (PathTooLongException)
                    {
                    }
                    catch (Exception ex)
                    {
                        LogHelper.ExtendedLoggingException(ex);
                        throw new ApplicationException(ex.Message, ex);
                    }
                }
            }

            LogHelper.ExtendedLoggingInfo("Save script finished");
        }

        #endregion
    }
}
