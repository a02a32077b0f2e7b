/*
 * Holds the shared state for generating trigger scripts: the current AATemplate, include lists, an
 * output text buffer and the paths of generated script files. One instance is reachable through
 * the static Audit property and is created on first access. The template is built lazily by the
 * TriggerTemplate getter, or replaced through TemplatePath, LoadTemplateFile or NewTemplate, and
 * the last two raise TemplateChanged. The header properties read and write through that template.
 * CreateTriggerFilePath and ScriptFilePath pick unused file names under AppMyDocuments and append
 * each chosen path to temporaryFiles.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// AutoDual with ComVisible exposes the public members to COM clients through a dual interface,
    /// so scripting hosts can call them by name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class TriggerInfo
    {
        /// <summary>
        /// Handle will be called when template will be changed
        /// </summary>
        public event TemplateChangedEventHandler TemplateChanged;

        #region Members
        /// <summary>
        /// Backing store for Audit; a static field, so every caller of Audit shares the same
        /// object.
        /// </summary>
        private static TriggerInfo auditObject = null;
        /// <summary>
        /// Stays null until TriggerTemplate is first read, a template is loaded, or NewTemplate
        /// runs.
        /// </summary>
        private AATemplate auditTemplate = null;
        private bool cancelled = false;
        private StringCollection m_additionalIncludes = new StringCollection();
        private StringCollection m_includes = new StringCollection();
        private string m_repositoryName = string.Empty;
        private StringBuilder output = new StringBuilder();
        /// <summary>
        /// Every path chosen by CreateTriggerFilePath or ScriptFilePath is appended here.
        /// </summary>
        private List<string> temporaryFiles = new List<string>();
        /// <summary>
        /// Path of the current trigger script; it stays empty until CreateTriggerFilePath picks
        /// one.
        /// </summary>
        private string triggers = string.Empty;
        private string includeFilePath = null;
        /// <summary>
        /// Null before any load and after NewTemplate, empty after initialising with no path, and
        /// set to the path only once LoadFile succeeds.
        /// </summary>
        private string m_templatePath = null;

        public TriggerInfo()
        { }

        ~TriggerInfo()
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// AdditionalIncludes collection from Options
        /// </summary>
        public StringCollection AdditionalIncludes
        {
            get
            {
                return m_additionalIncludes;
            }
        }

        /// <summary>
        /// Audit (type of TriggerInfo, this class)
        /// </summary>
        public static TriggerInfo Audit
        {
            get
            {
                // Created on first read; later reads return the same instance.
                if (auditObject == null)
                {
                    auditObject = new TriggerInfo();
                }
                return auditObject;
            }
        }


        /// <summary>
        /// get the value from the current template file
        /// </summary>
        [Intellisence]
        public string Author
        {
            get
            {
                return TriggerTemplate.HeaderAuthor;
            }
        }

        /// <summary>
        /// Indicates whether trigger creation or dropping has been cancelled
        /// </summary>
        [Intellisence]
        public bool Cancelled
        {
            get
            {
                return this.cancelled;
            }
            set
            {
                this.cancelled = value;
            }
        }

        /// <summary>
        /// Current selected database
        /// </summary>
        [Intellisence]
        public Database Database
        {
            get
            {
                return SQLServer.Server.Database;
            }
        }

        /// <summary>
        /// get and set the Description property for the current template.
        /// </summary>
        public string Desc
        {
            get
            {
                return TriggerTemplate.HeaderDesc;
            }
            set { TriggerTemplate.HeaderDesc = value; }
        }

        /// <summary>
        /// Fullpath to include file being parsed
        /// </summary>
        public string IncludeFilePath
        {
            get
            {
                return includeFilePath;
            }
            set
            {
                includeFilePath = value;
            }
        }

        /// <summary>
        /// Includes collection from Options
        /// </summary>
        public StringCollection Includes
        {
            get
            {
                return m_includes;
            }
        }

        /// <summary>
        /// This is a holder for the number of included files
        /// </summary>
        public string IncludeText
        {
            get
            {
                // For example, three includes give "(3) include(s) exist".
                return "(" + Includes.Count + ") include(s) exist";
            }
        }




        /// <summary>
        /// get the value from the current template file
        /// </summary>
        [Intellisence]
        public string Legal
        {
            get
            {
                return TriggerTemplate.HeaderLegal;
            }
        }

        /// <summary>
        /// Name property of the header in the template
        /// </summary>
        public string Name
        {
            get
            {
                return TriggerTemplate.HeaderName;
            }
            set { TriggerTemplate.HeaderName = value; }
        }

        /// <summary>
        /// Internal options and debugging information for scripting
        /// </summary>
        public string Output
        {
            get { return this.output.ToString(); }
        }

        /// <summary>
        /// Audit repository name
        /// </summary>
        public string RepositoryName
        {
            get { return m_repositoryName; }
            set { m_repositoryName = value; }
        }

        public bool ServerIsAzure
        {
            get
            {
                return SQLServer.Server.IsSqlAzure;
            }
        }

        // template name for triggers
        public string TemplatePath
        {
            get
            {
                return m_templatePath;
            }
            set
            {
                // Reloads only when the path differs, so setting the same path again neither
                // reloads nor raises TemplateChanged. The field itself is updated inside
                // InitializeAuditTemplate, and only if loading succeeds.
                if (m_templatePath != value)
                {
                    LoadTemplateFile(value);
                }
            }
        }

        public string TriggerFilePath
        {
            get { return this.triggers; }
        }

        /// <summary>
        /// Gets or sets the TriggerTemplate
        /// </summary>
        public AATemplate TriggerTemplate
        {
            get
            {
                if (auditTemplate == null)
                {
                    // if template is null, new template is made
                    try
                    {
                        // Builds the template from the current TemplatePath. Any exception is
                        // swallowed, which leaves auditTemplate unchanged, so a later read tries
                        // again.
                        InitializeAuditTemplate(TemplatePath);
                    }
                    catch { }
                }
                return auditTemplate;
            }
            set { auditTemplate = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Cancels any routine
        /// </summary>
        /// <returns>If the operation is successful</returns>
        [Intellisence]
        public bool Cancel()
        {
            // Only sets the flag; stopping the work is left to code that checks Cancelled.
            Cancelled = true;
            return true;
        }

        /// <summary>
        /// Clearing of output string buffer
        /// </summary>
        public void ClearOutput()
        {
            // Replaces the buffer rather than clearing it; strings already returned by Output are
            // unaffected.
            output = new StringBuilder();

        }

        public void CreateTriggerFilePath()
        {
            bool ready = true;

            // Reuses an existing path: if its file is gone, or is deleted successfully, ready
            // stays false and the same name is kept. A new name is chosen only when no path exists
            // yet or the old file cannot be deleted.
            if (triggers.HasLength())
            {
                ready = false;
                if (File.Exists(triggers))
                {
                    if (!CommonFunction.DeleteFile(triggers))
                        ready = true;
                }
            }

            if (ready)
            {
                string path;
                string filename = "";
                // The default name is Triggers_<server>_<database>.sql, with backslashes turned
                // into dots, so the server "srv\inst" gives "Triggers_srv.inst_Sales.sql".
                filename = string.Format("Triggers_{0}_{1}.sql", SQLServer.Server.ServerName, this.Database.Name).Replace("\\", ".");

                // A configured OutputFileName replaces the default, giving
                // <DatabaseName>_<OutputFileName>.sql.
                if (TriggerOptions.RootOptions.OutputFileName != string.Empty)
                {
                    filename = SQLServer.Server.DatabaseName + "_" + TriggerOptions.RootOptions.OutputFileName + ".sql";
                }

                path = Path.Combine(FileSystem.Instance.AppMyDocuments, filename);
                int i = 1;

                // Loops until it finds a path with no file. i is advanced inside the comparison as
                // well as when building the name. With OutputFileName "run" and database "Sales",
                // if Sales_run.sql exists it tries Sales_run2.sql, then Sales_run4.sql. With no
                // OutputFileName and the default taken, the first retry is Sales_2.sql.
                while (true)
                {
                    if (!File.Exists(path))
                    {
                        triggers = path;
                        break;
                    }
                    else if (TriggerOptions.RootOptions.OutputFileName == string.Format("Triggers_{0}_{1}_{2}.sql", SQLServer.Server.ServerName, this.Database.Name, i++).Replace("\\", "."))
                    {
                        filename = string.Format("Triggers_{0}_{1}_{2}.sql", SQLServer.Server.ServerName, this.Database.Name, i++).Replace("\\", ".");
                    }
                    else
                    {
                        filename = SQLServer.Server.DatabaseName + "_" + TriggerOptions.RootOptions.OutputFileName + string.Format("{0}.sql", i++);
                    }
                    path = Path.Combine(FileSystem.Instance.AppMyDocuments, filename);
                }
                // Only newly chosen paths are recorded; a reused path is not added again.
                temporaryFiles.Add(path);
            }
        }

        public string Include(string filename)
        {
            try
            {
                // Returns the whole file as text. A missing file or any read error yields an empty
                // string, the same result as an empty file.
                if (File.Exists(filename))
                {
                    StreamReader reader = File.OpenText(filename);
                    string data = reader.ReadToEnd();
                    reader.Close();
                    return data;
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        public void LoadTemplateFile(string filename)
        {
            try
            {
                InitializeAuditTemplate(filename);
            }
            finally
            {
                // Runs in finally, so handlers are told of the change even when loading fails; the
                // exception still reaches the caller after they run.
                if (TemplateChanged != null)
                {
                    TemplateChanged();
                }
            }
        }

        /// <summary>
        /// Creates a new AATemplate
        /// </summary>
        public void NewTemplate()
        {
            // Assigns through the setter so the lazy load in the getter is skipped. NewFile is
            // then called on the fresh template.
            TriggerTemplate = new AATemplate();
            TriggerTemplate.NewFile();

            // Clears Includes and the path but leaves AdditionalIncludes as they are. With the
            // path now null, setting TemplatePath to any non-null value triggers a reload.
            m_includes = new StringCollection();
            m_templatePath = null;

            if (TemplateChanged != null)
            {
                TemplateChanged();
            }
        }

        /// <summary>
        /// This methods prints ANY overload
        /// If printing a table of any sort, print the string.
        /// </summary>
        [Intellisence]
        public void Print(object obj)
        {
            if (obj != null)
            {
                // Null is ignored, and no separator is added, so successive calls run together in
                // Output.
                output.Append(obj.ToString());
            }
        }

        public string ScriptFilePath()
        {
            // Tries sqlscript.sql, then sqlscript_1.sql, sqlscript_2.sql and so on, returning the
            // first name with no existing file.
            string filename = Path.Combine(FileSystem.Instance.AppMyDocuments, "sqlscript.sql");
            int count = 1;
            while (true)
            {
                if (!File.Exists(filename))
                    break;
                filename = string.Format("{0}\\sqlscript_{1}.sql", FileSystem.Instance.AppMyDocuments, count++);
            }
            temporaryFiles.Add(filename);
            return filename;
        }

        /// <summary>
        /// Sets AdditionalIncludes Collection
        /// </summary>
        public void SetAdditionalIncludes(StringCollection includes)
        {
            // Null becomes an empty collection, so AdditionalIncludes never returns null. A
            // non-null collection is stored by reference, so later changes by the caller show
            // through.
            if (includes == null)
            {
                m_additionalIncludes = new StringCollection();
                return;
            }
            m_additionalIncludes = includes;
        }

        public void SetAuthor(string author)
        {
            // Goes through TriggerTemplate, so the first call may build the template.
            TriggerTemplate.HeaderAuthor = author;
        }

        /// <summary>
        /// Sets Includes Collection
        /// </summary>
        public void SetIncludes(StringCollection includes)
        {
            // Same null handling as SetAdditionalIncludes; the caller's collection is kept by
            // reference.
            if (includes == null)
            {
                m_includes = new StringCollection();
                return;
            }
            m_includes = includes;
        }

        public void SetLegal(string legal)
        {
            TriggerTemplate.HeaderLegal = legal;
        }

        #endregion

        private void InitializeAuditTemplate(string templatePath)
        {
            // Snapshots the current path and includes so a failed load can restore them.
            string lastLoaded = m_templatePath;
            StringCollection lastIncludes = m_includes;
            try
            {
                AATemplate newTemplate = new AATemplate();
                // Both are reset before loading, so every template load starts with an empty
                // Includes. An empty path leaves a blank template and an empty, not null, path.
                m_templatePath = string.Empty;
                m_includes = new StringCollection();

                if (templatePath.HasLength())
                {
                    newTemplate.LoadFile(templatePath);
                    m_templatePath = templatePath;
                }
                // The new template is published only after LoadFile succeeds, so a failed load
                // keeps the previous one.
                auditTemplate = newTemplate;
            }
            catch
            {
                // Restores the earlier path and includes, then rethrows, leaving the object as it
                // was before the call.
                m_templatePath = lastLoaded;
                m_includes = lastIncludes;
                throw;
            }
        }
    }
}
