/*
 * Turns a set of selected SQL servers or saved snapshots, plus a set of boolean section filters,
 * into a generated documentation file. Each public Generate method creates its own Documenter,
 * calls Prepare to register every server, apply the filters and resolve the output folder, then
 * sets the format and page options, builds the file name from a template and runs the documenter.
 * Prepare must run first because it records the session server name in the singleton's shared
 * field, which CreateDocumentationFilename reads next. Callers get back an output path, null when
 * the documenter reports failure, or a resource message string for the other outcomes.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Discovery.Utils;
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MsSQLConnection = Microsoft.Data.SqlClient.SqlConnection;
using DocConnectionInfo = SelsaRen.Common.Documenter.Classes.DocConnectionInfo;

namespace SelsaRen.Manage.Shared.Info.Utils
{
    /// <summary>
    /// Set of on/off switches, one per documentation section, that Prepare forwards to the
    /// documenter and GetFiltersList turns into names.
    /// </summary>
    public class DocumentationFilters
    {
        public bool Server { get; set; }            
        public bool Information { get; set; }       
        public bool Settings { get; set; }          
        public bool Configuration { get; set; }     
        public bool UserOptions { get; set; }
        public bool SqlAgent { get; set; }              
        public bool Database { get; set; }              
        public bool DatabaseMail { get; set; }          
        public bool AvailabilityGroup { get; set; }     
        public bool SystemDataType { get; set; }        
        public bool SystemMessage { get; set; }         
        public bool UserDefinedMessage { get; set; }    
        public bool ServiceMasterKey { get; set; }      
        public bool EndPoint { get; set; }          
        public bool Collation { get; set; }         
        public bool Audit { get; set; }              
        public bool ServerAuditSpecification { get; set; }  
        public bool CryptographicProvider { get; set; }     
        public bool Language { get; set; }              
        public bool FullTextService { get; set; }       
        public bool ServerTrigger { get; set; }         
        public bool SqlServerEngineServerRole { get; set; }   
        public bool SqlServerEngineBackupDevice { get; set; }  
        public bool SqlServerEngineCredential { get; set; }      
        public bool SqlServerEngineLinkedServer { get; set; }   
        public bool SqlServerEngineLogin { get; set; } 

        /// <summary>
        /// Builds the names of the enabled sections, each name equal to its property name, in the
        /// fixed order written below; with no flag set the list is empty, and the Server flag has
        /// no entry here.
        /// </summary>
        public List<string> GetFiltersList()
        {
            var filtersList = new List<string>();

            if (Information)
            {
                filtersList.Add("Information");
            }
            if (Settings)
            {
                filtersList.Add("Settings");
            }
            if (Configuration)
            {
                filtersList.Add("Configuration");
            }
            if (UserOptions)
            {
                filtersList.Add("UserOptions");
            }
            if (SqlAgent)
            {
                filtersList.Add("SqlAgent");
            }
            if (Database)
            {
                filtersList.Add("Database");
            }
            if (DatabaseMail)
            {
                filtersList.Add("DatabaseMail");
            }
            if (AvailabilityGroup)
            {
                filtersList.Add("AvailabilityGroup");
            }
            if (SystemDataType)
            {
                filtersList.Add("SystemDataType");
            }
            if (SystemMessage)
            {
                filtersList.Add("SystemMessage");
            }
            if (UserDefinedMessage)
            {
                filtersList.Add("UserDefinedMessage");
            }
            if (ServiceMasterKey)
            {
                filtersList.Add("ServiceMasterKey");
            }
            if (EndPoint)
            {
                filtersList.Add("EndPoint");
            }
            if (Collation)
            {
                filtersList.Add("Collation");
            }
            if (Audit)
            {
                filtersList.Add("Audit");
            }
            if (ServerAuditSpecification)
            {
                filtersList.Add("ServerAuditSpecification");
            }
            if (CryptographicProvider)
            {
                filtersList.Add("CryptographicProvider");
            }
            if (Language)
            {
                filtersList.Add("Language");
            }
            if (FullTextService)
            {
                filtersList.Add("FullTextService");
            }
            if (ServerTrigger)
            {
                filtersList.Add("ServerTrigger");
            }
            if (SqlServerEngineServerRole)
            {
                filtersList.Add("SqlServerEngineServerRole");
            }
            if (SqlServerEngineBackupDevice)
            {
                filtersList.Add("SqlServerEngineBackupDevice");
            }
            if (SqlServerEngineCredential)
            {
                filtersList.Add("SqlServerEngineCredential");
            }
            if (SqlServerEngineLinkedServer)
            {
                filtersList.Add("SqlServerEngineLinkedServer");
            }
            if (SqlServerEngineLogin)
            {
                filtersList.Add("SqlServerEngineLogin");
            }

            return filtersList;
        }
    }

    /// <summary>
    /// Singleton that drives the Documenter for the five output formats; one instance is shared by
    /// all callers, so its session server name persists from one generation to the next.
    /// </summary>
    public class DocumentationUtils
    {
        /// <summary>
        /// Lazy creates the single instance on first access to Instance; with its default mode only
        /// one instance is built even under concurrent first access.
        /// </summary>
        private static readonly Lazy<DocumentationUtils> m_instance = new Lazy<DocumentationUtils>(() => new DocumentationUtils());
        public static DocumentationUtils Instance => m_instance.Value;
        /// <summary>
        /// Display name of the last server handled by Prepare, a snapshot name or a full address;
        /// CreateDocumentationFilename substitutes it for %Server%.
        /// </summary>
        private string m_sessionServerName;

        /// <summary>
        /// Generate .chm type documentation
        /// </summary>
        /// <param name="checkedServers">List of selected SQL servers</param>
        /// <param name="checkedFilters">List of selected documentation filters</param>
        /// <param name="outputSettings">List of selected documentation outputs</param>
        /// <param name="parentForm">Parent window</param>
        public string GenerateDocumentationChm(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, DocumentationOutputViewModel outputSettings, Form parentForm)
        {
            // Created outside the try so that the catch block can still dispose it.
            Documenter documenter = new Documenter();
            try
            {
                // Prepare registers the servers and filters and sets m_sessionServerName, which
                // the filename step below depends on.
                string folder = Prepare(documenter, checkedServers, checkedFilters, outputSettings.btnEditFolder);
                // A null folder is reported as the ServerNotConnected resource text rather than as
                // a path.
                if (folder == null)
                {
                    return Properties.Resources.ServerNotConnected;
                }
                documenter.OutputFormat = OutputFormatEnum.Chm;
                documenter.Options.CustomHeaderText = outputSettings.txtTextHeader;
                documenter.Options.CustomFooterText = outputSettings.txtTextFooter;
                documenter.Options.PageOrientation = outputSettings.PageOrientation;
                documenter.Options.PageSize = outputSettings.PageSize;
                // The template's placeholders are replaced using the server name recorded by
                // Prepare; the extension is appended separately below.
                string file = CreateDocumentationFilename(m_sessionServerName, outputSettings.axVariablesFilename);
                documenter.OutputFile = folder + "\\" + file + ".chm";
                // Document receives the parent window and returns false on an unsuccessful run,
                // which this method passes on to the caller as null.
                bool op = documenter.Document(parentForm);
                if (!op)
                {
                    // Null here is distinct from the two resource strings, so callers can tell a
                    // documenter failure apart from a disconnected server or an exception.
                    return null;
                }
                // OutputFile is still read after Dispose for the log entry and the return value.
                documenter.Dispose();
                Common.Logging.Logger.Info(Properties.Resources.DocumentationSuccess + documenter.OutputFile);
                return documenter.OutputFile;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                documenter.Dispose();
                // Any exception from preparation, filename building or generation ends here and
                // becomes the generic failure text after being logged.
                return Properties.Resources.DocumentationFailed;
            }
        }

        /// <summary>
        /// Generate .doc type documentation
        /// </summary>
        /// <param name="checkedServers">List of selected SQL servers</param>
        /// <param name="checkedFilters">List of selected documentation filters</param>
        /// <param name="outputSettings">List of selected documentation outputs</param>
        /// <param name="parentForm">Parent window</param>
        public string GenerateDocumentationDoc(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, DocumentationOutputViewModel outputSettings, Form parentForm)
        {
            Documenter documenter = new Documenter();
            try
            {
                // Same sequence as the CHM variant: Prepare first so the session server name is
                // available to the filename step.
                string folder = Prepare(documenter, checkedServers, checkedFilters, outputSettings.btnEditFolder);

                if (folder == null)
                {
                    return Properties.Resources.ServerNotConnected;
                }
                documenter.OutputFormat = OutputFormatEnum.Doc;

                documenter.Options.CustomHeaderText = outputSettings.txtTextHeader;
                documenter.Options.CustomFooterText = outputSettings.txtTextFooter;
                documenter.Options.PageOrientation = outputSettings.PageOrientation;
                documenter.Options.PageSize = outputSettings.PageSize;
                // Produces the base name only; the ".doc" extension is added on the next
                // statement.
                string file = CreateDocumentationFilename(m_sessionServerName, outputSettings.axVariablesFilename);

                documenter.OutputFile = folder + "\\" + file + ".doc";
                bool op = documenter.Document(parentForm);
                if (!op)
                {
                    // A false result from Document yields null, not an error message.
                    return null;
                }
                documenter.Dispose();
                Common.Logging.Logger.Info(Properties.Resources.DocumentationSuccess + documenter.OutputFile);
                return documenter.OutputFile;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                documenter.Dispose();
                return Properties.Resources.DocumentationFailed;
            }
        }

        /// <summary>
        /// Generate .docx type documentation
        /// </summary>
        /// <param name="checkedServers">List of selected SQL servers</param>
        /// <param name="checkedFilters">List of selected documentation filters</param>
        /// <param name="outputSettings">List of selected documentation outputs</param>
        /// <param name="parentForm">Parent window</param>
        public string GenerateDocumentationDocx(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, DocumentationOutputViewModel outputSettings, Form parentForm)
        {
            Documenter documenter = new Documenter();
            try
            {
                // Registers servers and filters and resolves the output folder before any output
                // option is set.
                string folder = Prepare(documenter, checkedServers, checkedFilters, outputSettings.btnEditFolder);

                if (folder == null)
                {
                    return Properties.Resources.ServerNotConnected;
                }
                documenter.OutputFormat = OutputFormatEnum.Docx;

                documenter.Options.CustomHeaderText = outputSettings.txtTextHeader;
                documenter.Options.CustomFooterText = outputSettings.txtTextFooter;
                documenter.Options.PageOrientation = outputSettings.PageOrientation;
                documenter.Options.PageSize = outputSettings.PageSize;
                // Uses the server name stored by the Prepare call above.
                string file = CreateDocumentationFilename(m_sessionServerName, outputSettings.axVariablesFilename);
                // The output path is folder, backslash, expanded template name and ".docx".
                documenter.OutputFile = folder + "\\" + file + ".docx";
                bool op = documenter.Document(parentForm);
                if (!op)
                {
                    return null;
                }
                documenter.Dispose();
                Common.Logging.Logger.Info(Properties.Resources.DocumentationSuccess + documenter.OutputFile);
                return documenter.OutputFile;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                documenter.Dispose();
                return Properties.Resources.DocumentationFailed;
            }
        }

        /// <summary>
        /// Generate .html type documentation
        /// </summary>
        /// <param name="checkedServers">List of selected SQL servers</param>
        /// <param name="checkedFilters">List of selected documentation filters</param>
        /// <param name="outputSettings">List of selected documentation outputs</param>
        /// <param name="parentForm">Parent window</param>
        public string GenerateDocumentationHtml(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, DocumentationOutputViewModel outputSettings, Form parentForm)
        {
            Documenter documenter = new Documenter();
            try
            {
                // Registers servers and filters; the returned folder becomes the parent of the
                // HTML output.
                string folder = Prepare(documenter, checkedServers, checkedFilters, outputSettings.btnEditFolder);

                if (folder == null)
                {
                    return Properties.Resources.ServerNotConnected;
                }
                documenter.OutputFormat = OutputFormatEnum.Html;

                documenter.Options.CustomHeaderText = outputSettings.txtTextHeader;
                documenter.Options.CustomFooterText = outputSettings.txtTextFooter;
                documenter.Options.PageOrientation = outputSettings.PageOrientation;
                documenter.Options.PageSize = outputSettings.PageSize;
                string file = CreateDocumentationFilename(m_sessionServerName, outputSettings.axVariablesFilename);
                // The ".html" path built here is what gets logged, while the return value below
                // extends it.
                documenter.OutputFile = folder + "\\" + file + ".html";
                bool op = documenter.Document(parentForm);
                if (!op)
                {
                    return null;
                }
                documenter.Dispose();
                Common.Logging.Logger.Info(Properties.Resources.DocumentationSuccess + documenter.OutputFile);
                // Callers receive the path of index.htm placed under the output path, e.g.
                // "C:\Out\srv.html" becomes "C:\Out\srv.html\index.htm", while the log line above
                // records the path without it.
                return documenter.OutputFile + "\\index.htm";
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                documenter.Dispose();
                return Properties.Resources.DocumentationFailed;
            }
        }

        /// <summary>
        /// Generate .pdf type documentation
        /// </summary>
        /// <param name="checkedServers">List of selected SQL servers</param>
        /// <param name="checkedFilters">List of selected documentation filters</param>
        /// <param name="outputSettings">List of selected documentation outputs</param>
        /// <param name="parentForm">Parent window</param>
        public string GenerateDocumentationPdf(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, DocumentationOutputViewModel outputSettings = null, Form parentForm = null)
        {
            // Unlike the other formats, this one checks whether an existing output file is held
            // open before generating.
            Documenter documenter = new Documenter();

            try
            {
                string folder = Prepare(documenter, checkedServers, checkedFilters, outputSettings.btnEditFolder);

                if (folder == null)
                {
                    return Properties.Resources.ServerNotConnected;
                }
                documenter.OutputFormat = OutputFormatEnum.Pdf;

                // The file name is computed before the page options here, but the outcome is the
                // same because neither step reads the other.
                string file = CreateDocumentationFilename(m_sessionServerName, outputSettings.axVariablesFilename);
                documenter.OutputFile = folder + "\\" + file + ".pdf";
                documenter.Options.CustomHeaderText = outputSettings.txtTextHeader;
                documenter.Options.CustomFooterText = outputSettings.txtTextFooter;
                documenter.Options.PageOrientation = outputSettings.PageOrientation;
                documenter.Options.PageSize = outputSettings.PageSize;

                // If a previous PDF with the same name cannot be opened, generation is abandoned
                // and the DocumentInUse message is returned instead of overwriting it.
                if (IsFileLocked(documenter.OutputFile))
                {
                    documenter.Dispose();
                    return Properties.Resources.DocumentInUse;
                }
                // Only reached when the target file is absent or could be opened.
                bool op = documenter.Document(parentForm);
                if (!op)
                {
                    return null;
                }
                documenter.Dispose();
                Common.Logging.Logger.Info(Properties.Resources.DocumentationSuccess + documenter.OutputFile);
                return documenter.OutputFile;
            }
            catch (Exception ex)
            {
                Common.Logging.Logger.Exception(ex);
                documenter.Dispose();
                return Properties.Resources.DocumentationFailed;
            }
        }

        /// <summary>
        /// Check if output documentation file is used
        /// </summary>
        /// <param name="file">Output file path</param>
        protected virtual bool IsFileLocked(string file)
        {
            // Reports whether the file exists but cannot be opened; a missing file counts as not
            // locked.
            try
            {
                if (!File.Exists(file))
                {
                    return false;
                }
                // FileStream with only a mode requests read/write access, so a file held open by
                // another process raises IOException here.
                using (Stream stream = new FileStream(file, FileMode.Open))
                {
                    stream.Close();
                }
            }
            catch (IOException)
            {
                // Only IOException is treated as locked; other exceptions, such as a denied
                // access, propagate to the caller's catch block.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create documentation filename
        /// </summary>
        /// <param name="sessionServerName">Server name</param>
        /// <param name="nameTemplate">Template</param>
        private string CreateDocumentationFilename(string sessionServerName, string nameTemplate)
        {
            // Expands the placeholders %Server%, %Date%, %Time12% and %Time24% in the template;
            // text outside the placeholders is kept as written.
            string fileName = nameTemplate;
            string server = sessionServerName;
            // A named instance is rewritten so the backslash does not become a path separator:
            // "HOST\INST" becomes "HOST(INST)"; with more parts only the first two are used, so
            // "A\B\C" becomes "A(B)".
            if (server.Split('\\').Length > 1)
            {
                server = server.Split('\\')[0] + "(" + server.Split('\\')[1] + ")";
            }
            string T2 = "%Time12%";
            string T1 = "%Time24%";
            string D1 = "%Date%";
            string S1 = "%Server%";

            fileName = fileName.Replace(S1, server);
            // The date is written as eight digits, year then month then day, with no separators.
            fileName = fileName.Replace(D1, DateTime.Now.Date.ToString("yyyyMMdd"));
            // Twelve-hour time with the AM/PM designator, e.g. 2:30 in the afternoon gives
            // "0230PM".
            fileName = fileName.Replace(T2, DateTime.Now.ToString("hhmmtt"));
            // Twenty-four-hour time, e.g. 2:30 in the afternoon gives "1430"; the two time tokens
            // are distinct, so the replacement order does not change the result.
            fileName = fileName.Replace(T1, DateTime.Now.ToString("HHmm"));
            return fileName;
        }

        /// <summary>
        /// Preparation for documentation making
        /// </summary>
        /// <param name="d">Documenter</param>
        /// <param name="checkedServers">List of selected SQL servers</param>
        /// <param name="checkedFilters">List of selected documentation filters</param>
        /// <param name="folderName">Folder, where output will be saved</param>
        private string Prepare(Documenter d, List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, string folderName = null)
        {
            // Each selected server is added to the documenter; m_sessionServerName ends up holding
            // the name of the last one in the list, and an empty list leaves the value from an
            // earlier call in place.
            foreach (SqlServerInfo server in checkedServers)
            {
                DocConnectionInfo conn = new DocConnectionInfo();
                // Snapshots are documented from a saved XML file rather than from a live
                // connection.
                if (server.IsSnapshot)
                {
                    m_sessionServerName = server.SnapshotName;
                    conn.ServerName = server.SnapshotName;
                    conn.TrustedConnection = true;
                    Loader s = null;
                    // The snapshot is expected at SnapshotsFolder\<SnapshotName>.xml; that path is
                    // also stored on the connection info.
                    string filePath = Classes.Utils.SnapshotsFolder + "\\" + server.SnapshotName + ".xml";
                    conn.SnapshotFilename = filePath;
                    // When the file is absent, the loader stays null and the server is still added
                    // with a null loader.
                    if (File.Exists(filePath))
                    {
                        SnapOptions opt = SnapOptions.OptionsTemplateDefault;
                        // ForceLoad is set on the options obtained from OptionsTemplateDefault
                        // before the loader is built from the file.
                        opt.ForceLoad = true;
                        s = new Loader(filePath, opt);
                    }
                    d.AddServer(conn, s, true);
                }
                else
                {
                    // Windows authentication selects an integrated connection; any other type uses
                    // the login and password that follow.
                    bool integrated = server.DiscoveryParams.ServerInstance.Authentication == Common.Discovery.Enums.AuthenticationType.Windows;
                    conn = new DocConnectionInfo(server.DiscoveryParams.ServerInstance.ServerName, "master",
                   integrated, server.DiscoveryParams.ServerInstance.Login, server.DiscoveryParams.ServerInstance.Password, false, Microsoft.Data.SqlClient.SqlAuthenticationMethod.NotSpecified);
                    // This connection is built only to read its DataSource, which is parsed below.
                    MsSQLConnection conn2 = new MsSQLConnection(ConnectionHelper.GetSqlConnectionString(server.DiscoveryParams.ServerInstance));
                    // Sets the server name on the connection info to the instance name as entered,
                    // regardless of how the constructor stored it.
                    conn.ServerName = server.DiscoveryParams.ServerInstance.ServerName;

                    // The loader connects with the service-instance credentials, which are kept
                    // separately from the instance login used for the documenter connection above.
                    Loader s = new Loader(new MsSQLConnectionInfo
                    {
                        ServerName = conn2.DataSource.Split(',')[0],
                        DatabaseName = "master",
                        TrustedConnection = server.DiscoveryParams.ServerInstance.ServiceInstance.IsTrustedConnection,
                        Login = server.DiscoveryParams.ServerInstance.ServiceInstance.Login,
                        Password = server.DiscoveryParams.ServerInstance.ServiceInstance.Password
                    }.ConnectionString, DefaultInitFieldsBehaviour.NoInit);
                    d.AddServer(conn, s, true);
                    // Live servers are named by their full address, whereas snapshots were named
                    // by their snapshot name.
                    m_sessionServerName = server.Address.FullAddress;
                }
                // Intermediate files go under LocalApplicationData\SelsaRen\SelsaRen Manage.
                d.IntermediaryFilesLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "SelsaRen", "SelsaRen Manage");
                // The style and the filter settings below are applied once per server in the loop,
                // each time with the same values, so the result equals a single application.
                d.Options.StyleFormat = ManageOptions.Instance.DocumentationOutput.StyleType;
                // These four flags use dedicated methods; the rest are passed as object types
                // below.
                d.IncludeServerEngineInformation(checkedFilters.Information);
                d.IncludeServerEngineSettings(checkedFilters.Settings);
                d.IncludeServerEngineConfiguration(checkedFilters.Configuration);
                d.IncludeServerEngineUserOptions(checkedFilters.UserOptions);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SqlAgent, checkedFilters.SqlAgent);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.DatabaseMail, checkedFilters.DatabaseMail);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.AvailabilityGroup, checkedFilters.AvailabilityGroup);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SystemDataType, checkedFilters.SystemDataType);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.UserDefinedMessage, checkedFilters.UserDefinedMessage);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.ServiceMasterKey, checkedFilters.ServiceMasterKey);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.EndPoint, checkedFilters.EndPoint);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.Audit, checkedFilters.Audit);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.ServerAuditSpecification, checkedFilters.ServerAuditSpecification);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.CryptographicProvider, checkedFilters.CryptographicProvider);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.Language, checkedFilters.Language);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.Database, checkedFilters.Database);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.FullTextService, checkedFilters.FullTextService);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.ServerTrigger, checkedFilters.ServerTrigger);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SqlServerEngineServerRole, checkedFilters.SqlServerEngineServerRole);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SqlServerEngineCredential, checkedFilters.SqlServerEngineCredential);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SqlServerEngineLinkedServer, checkedFilters.SqlServerEngineLinkedServer);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SqlServerEngineBackupDevice, checkedFilters.SqlServerEngineBackupDevice);
                d.IncludeServerEngineObjectType(Common.Documenter.Classes.ObjectType.SqlServerEngineLogin, checkedFilters.SqlServerEngineLogin);
            }
            // Only an empty string selects the default location; any other value is used as given.
            if (folderName == "")
            {
                // The documents folder and its "SelsaRen Manage" subfolder are created if they do
                // not exist, and the subfolder becomes the output folder.
                var myDocuments = Classes.Utils.MyDocuments;
                if (!Directory.Exists(myDocuments))
                {
                    Directory.CreateDirectory(myDocuments);
                }
                myDocuments += "\\SelsaRen Manage";
                if (!Directory.Exists(myDocuments))
                {
                    Directory.CreateDirectory(myDocuments);
                }
                folderName = myDocuments;
            }
            else
            {
                // A caller-supplied folder is created when missing, so the documenter can write
                // into it.
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
            }

            // The path is returned without a trailing separator; callers add the backslash and
            // file name themselves.
            return folderName;
        }
    }
}
