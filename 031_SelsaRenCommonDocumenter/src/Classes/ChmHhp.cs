/*
 * Builds three help-project files from templates and a list of page paths. AddDb, AddSsasDb and
 * AddFile append paths, one per line, to an internal buffer. Prepare then loads the apexdoc.hhp,
 * apexdoc.HxC and apexdocNamedURL.HxK templates, fills their placeholders through PrepareMulti and
 * writes them to the result folder through DocFiles. The buffer is read only during Prepare, so
 * every Add call must come before it. Prepare also writes a freshly built title back into the
 * shared options object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    public class ChmHhp
    {
        #region Fields

        /// <summary>
        /// GetDbUrl builds the entries that AddDb and AddSsasDb add, and WriteResultFile writes the
        /// three finished files.
        /// </summary>
        private readonly DocFiles m_files;

        /// <summary>
        /// Holds the file list, one entry per line ending in LF. It is read only once, when
        /// PrepareMulti puts it in place of &lt;!--FILES--&gt;, so entries added after Prepare
        /// reach no written file.
        /// </summary>
        private readonly StringBuilder m_filesSection;
        /// <summary>
        /// This options object is shared: AddDb reads which object types are enabled, and
        /// PrepareMulti stores the built title in its Title property, so other holders of the same
        /// instance see the new title after Prepare.
        /// </summary>
        private readonly DocOptions m_options;

        /// <summary>
        /// Supplies the first and last server and database names that PrepareMulti passes to
        /// BuildDocTitle.
        /// </summary>
        private readonly DocProject m_project;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The file list starts empty. The three references are stored as given, with no null
        /// checks, so a null argument fails only later, when a method uses it.
        /// </summary>
        public ChmHhp(DocFiles files, DocOptions options, DocProject project)
        {
            m_filesSection = new StringBuilder(string.Empty);
            m_files = files;
            m_options = options;
            m_project = project;
        }        

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Appends the database overview page when DbOptions.Info is set, then one listing page for
        /// each enabled object type, in the fixed order of the checks below. For example, with Info
        /// off and only Table and View enabled, the list gains two lines: the URLs for tables.htm
        /// and views.htm. Nothing checks for duplicates, so calling this twice lists each page
        /// twice.
        /// </summary>
        public void AddDb()
        {
            if (m_options.DbOptions.Info)
            {
                m_filesSection.Append(m_files.GetDbUrl("dboverview.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Table))
            {
                m_filesSection.Append(m_files.GetDbUrl("tables.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.View))
            {
                m_filesSection.Append(m_files.GetDbUrl("views.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Trigger))
            {
                m_filesSection.Append(m_files.GetDbUrl("triggers.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Procedure))
            {
                m_filesSection.Append(m_files.GetDbUrl("procedures.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Default))
            {
                m_filesSection.Append(m_files.GetDbUrl("defaults.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Rule))
            {
                m_filesSection.Append(m_files.GetDbUrl("rules.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Datatype))
            {
                m_filesSection.Append(m_files.GetDbUrl("datatypes.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Function))
            {
                m_filesSection.Append(m_files.GetDbUrl("functions.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.User))
            {
                m_filesSection.Append(m_files.GetDbUrl("users.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Role))
            {
                m_filesSection.Append(m_files.GetDbUrl("roles.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Assembly))
            {
                m_filesSection.Append(m_files.GetDbUrl("assemblies.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.PartitionFunction))
            {
                m_filesSection.Append(m_files.GetDbUrl("partitionfunctions.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.PartitionScheme))
            {
                m_filesSection.Append(m_files.GetDbUrl("partitionschemes.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Synonym))
            {
                m_filesSection.Append(m_files.GetDbUrl("synonyms.htm"));
                m_filesSection.Append("\n");
            }            

            if (m_options.IsObjectTypesOptionSet(ObjectType.FullTextCatalog))
            {
                m_filesSection.Append(m_files.GetDbUrl("FullTextCatalogs.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.FullTextStopList))
            {
                m_filesSection.Append(m_files.GetDbUrl("FullTextStoplists.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Schema))
            {
                m_filesSection.Append(m_files.GetDbUrl("Schemas.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.XMLSchemaCollection))
            {
                m_filesSection.Append(m_files.GetDbUrl("XmlSchemaCollections.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.DDLTrigger))
            {
                m_filesSection.Append(m_files.GetDbUrl("DDLTriggers.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.MessageType))
            {
                m_filesSection.Append(m_files.GetDbUrl("MessageTypes.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Contract))
            {
                m_filesSection.Append(m_files.GetDbUrl("Contracts.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Queue))
            {
                m_filesSection.Append(m_files.GetDbUrl("Queues.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Service))
            {
                m_filesSection.Append(m_files.GetDbUrl("Services.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.Route))
            {
                m_filesSection.Append(m_files.GetDbUrl("Routes.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.RemoteServiceBinding))
            {
                m_filesSection.Append(m_files.GetDbUrl("RemoteServiceBindings.htm"));
                m_filesSection.Append("\n");
            }

            if (m_options.IsObjectTypesOptionSet(ObjectType.EventNotification))
            {
                m_filesSection.Append(m_files.GetDbUrl("EventNotifications.htm"));
                m_filesSection.Append("\n");
            }
        }

        /// <summary>
        /// Appends the given path as it is, followed by LF. There is no check for duplicates, and a
        /// null or empty string just adds an empty line.
        /// </summary>
        public void AddFile(string file)
        {
            m_filesSection.Append(file);
            m_filesSection.Append("\n");
        }

        /// <summary>
        /// Adds only the database overview page, and always adds it. It does not look at the Info
        /// or object-type options that AddDb checks.
        /// </summary>
        public void AddSsasDb()
        {
            m_filesSection.Append(m_files.GetDbUrl("dboverview.htm"));
            m_filesSection.Append("\n");
        }

        /// <summary>
        /// Loads the three templates, fills them through PrepareMulti and writes each one under the
        /// name it was loaded by. Only the apexdoc.hhp write passes Encoding.Default explicitly,
        /// which matches the code-page check PrepareMulti uses for the language line; the other two
        /// writes use the overload without an encoding argument. Call this after every Add method,
        /// because the file list is captured during this call.
        /// </summary>
        public void Prepare(SourceType service)
        {
            var content = new StringBuilder(Templates.Instance["apexdoc.hhp"]);
            var contentH2 = new StringBuilder(Templates.Instance["apexdoc.HxC"]);
            var contentUrl = new StringBuilder(Templates.Instance["apexdocNamedURL.HxK"]);
            PrepareMulti(content, contentH2, contentUrl, service);
            m_files.WriteResultFile("apexdoc.hhp", content.ToString(),
                                     new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
                                     Encoding.Default);
            m_files.WriteResultFile("apexdoc.HxC", contentH2.ToString(),
                                    new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
            m_files.WriteResultFile("apexdocNamedURL.HxK", contentUrl.ToString(),
                                    new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Chooses the default page from the source type, then replaces placeholders.
        /// StringBuilder.Replace changes every occurrence, so a marker repeated in a template is
        /// filled each time. Only the apexdoc.hhp content gets the language line and the file list;
        /// the HxC content gets just the title, and the HxK content just the home and default page.
        /// </summary>
        private void PrepareMulti(StringBuilder content, StringBuilder contentH2, StringBuilder contentUrl, SourceType service)
        {
            // This is the value for any SourceType not listed below; the Package case sets the
            // same value explicitly.
            var index = "package_index.htm";

            switch (service)
            {
                case SourceType.DbEngine:
                    index = "srv_index.htm";
                    break;
                case SourceType.DbSnapshot:
                    index = "snp_index.htm";
                    break;
                case SourceType.Package:
                    index = "package_index.htm";
                    break;
                case SourceType.SSIS:
                    index = "ssis_index.htm";
                    break;
                case SourceType.SQLServerPackage:
                    index = "sqlstorage_index.htm";
                    break;
                case SourceType.SSISDBCatalog:
                    index = "ssisdb_catalog_index.htm";
                    break;
                case SourceType.Ssas:
                    index = "ssas_index.htm";
                    break;
                case SourceType.Ssrs:
                    index = "ssrs_index.htm";
                    break;
                case SourceType.Tableau:
                    index = "tableau_index.htm";
                    break;
                case SourceType.ServerEngine:
                    index = "server_index.htm";
                    break;
            }

            // Example: for SourceType.Ssrs, index is ssrs_index.htm. It becomes the default topic
            // of the project file and both the home page and the default page of the named-URL
            // file.
            content.Replace("<!--DEFAULT_TOPIC-->", index);
            contentUrl.Replace("<!--HOMEPAGE-->", index);
            contentUrl.Replace("<!--DEFAULTPAGE-->", index);
            // The title is rebuilt on every call from the project's first and last server and
            // database names. It is stored back into the options before being substituted.
            m_options.Title = m_options.BuildDocTitle(m_project.FirstLastServerNames, m_project.FirstLastDbNames);
            content.Replace("<!--TITLE-->", m_options.Title);
            contentH2.Replace("<!--TITLE-->", m_options.Title);
            // When Encoding.Default reports code page 1252, the project declares US English
            // (0x409). On any other code page the marker is replaced with an empty string and no
            // language line is written.
            content.Replace("<!--LANGUAGE-->", Encoding.Default.CodePage == 1252 ? "Language=0x409 English (United States)" : string.Empty);
            // The file list is substituted last, so any placeholder-like text inside a file path
            // is left untouched by the replacements above.
            content.Replace("<!--FILES-->", m_filesSection.ToString());
        }

        #endregion Methods
    }
}
