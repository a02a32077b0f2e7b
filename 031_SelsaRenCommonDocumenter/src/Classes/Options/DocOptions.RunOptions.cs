using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// The options of a documentation run: the per-source option sets (database, server,
    /// SSIS, SSAS, SSRS, SharePoint, Tableau), the object types chosen at database, server-engine and server level,
    /// the output format and its paths, the page style, the custom header and footer text, and the names of the
    /// output built from the title and file-name templates.
    /// </summary>
    public class DocOptions : PropertyChangedBase
    {
        private readonly DumpEmptySections m_emptySections = new DumpEmptySections();

        private readonly List<string> m_patterns = new List<string>();

        public DatabaseOptions DbOptions { get; set; } = new DatabaseOptions();

        public DumpServerOptions SvrOptions { get; set; } = new DumpServerOptions();

        public SharePointOptions SharePointOptions { get; set; } = new SharePointOptions();

        public DumpSharePointObjects SharePointObjects { get; set; } = new DumpSharePointObjects();

        public SsisOptions SsisOptions { get; set; } = new SsisOptions();

        public SsasOptions SsasOptions { get; set; } = new SsasOptions();

        public SsrsOptions SsrsOptions { get; set; } = new SsrsOptions();

        public TableauOptions TableauOptions { get; set; } = new TableauOptions();

        public DumpOutputFormat OutputOptions { get; set; } = new DumpOutputFormat();

        public ObjectTypeSelection DbObjectTypeSelection { get; set; } = new ObjectTypeSelection(SqlObjectUtil.AllObjectTypes);

        public ObjectTypeSelection SrvEngineObjectTypeSelection { get; set; } = new ObjectTypeSelection((ObjectType[])Enum.GetValues(typeof(ObjectType)));

        public ObjectTypeSelection SrvObjectTypeSelection { get; set; } = new ObjectTypeSelection((ObjectType[])Enum.GetValues(typeof(ObjectType)));

        public OptionPresets OptionPresets { get; set; }

        public DumpEmptySections EmptySections => m_emptySections;

        public bool ShowEmptySections
        {
            get { return m_emptySections.ShowEmptySections; }
            set { m_emptySections.ShowEmptySections = value; }
        }

        public bool ShowEmptyNodes
        {
            get { return m_emptySections.ShowEmptyNodes; }
            set { m_emptySections.ShowEmptyNodes = value; }
        }

        public bool ShowSrvNode
        {
            get { return m_emptySections.ShowSrvNode; }
            set { m_emptySections.ShowSrvNode = value; }
        }

        public bool DocumentServerObjects { get; set; }

        public bool DocumentServerProperties { get; set; }

        public bool DocumentServerEngineObjects { get; set; }

        public bool DocumentServerEngineProperties { get; set; }

        public string Title { get; set; } = string.Empty;

        public string DocTitleTemplate { get; set; } = string.Empty;

        public string DocFileNameTemplate { get; set; } = string.Empty;

        public string Help2NamespaceTemplate { get; set; } = string.Empty;

        public string Help2TitleIdTemplate { get; set; } = string.Empty;

        public string Help2Namespace { get; set; } = string.Empty;

        public string Help2TitleId { get; set; } = string.Empty;

        public string DocFilePath { get; set; } = string.Empty;

        public string HtmlPath { get; set; } = string.Empty;

        public string ChmFilePath { get; set; } = string.Empty;

        public string CopyrightAuthor { get; set; } = string.Empty;

        public string CopyrightComments { get; set; } = string.Empty;

        public string CopyrightLink { get; set; } = string.Empty;

        public string CopyrightText { get; set; } = string.Empty;

        public string TopContent { get; set; } = string.Empty;

        public string BottomContent { get; set; } = string.Empty;

        public string UserDefinedStyleSheet { get; set; } = string.Empty;

        public StyleOptionType StyleFormat { get; set; }

        public bool IsCollapsibleSections { get; set; }

        public bool IsSectionsCollapsed { get; set; }

        public PageSize PageSize { get; set; }

        public PageOrientation PageOrientation { get; set; }

        public string CustomHeaderText { get; set; } = string.Empty;

        public string CustomFooterText { get; set; } = string.Empty;

        public CustomTextFont CustomTextFontFamilyHeader { get; set; }

        public CustomTextFont CustomTextFontFamilyFooter { get; set; }

        public Color HeaderTextColor { get; set; } = Color.Black;

        public Color FooterTextColor { get; set; } = Color.Black;

        public bool CustomTextBoldHeader { get; set; }

        public bool CustomTextBoldFooter { get; set; }

        public bool CustomTextItalicHeader { get; set; }

        public bool CustomTextItalicFooter { get; set; }

        public bool CustomTextUnderlineHeader { get; set; }

        public bool CustomTextUnderlineFooter { get; set; }

        public int CustomTextSizeHeader { get; set; }

        public int CustomTextSizeFooter { get; set; }

        public HorizontalAlignment CustomTextAlignHeader { get; set; }

        public HorizontalAlignment CustomTextAlignFooter { get; set; }

        public string CustomTextImagePath { get; set; } = string.Empty;

        public CustomTextPosition ImagePosition { get; set; }

        /// <summary>
        /// The object-name patterns of the selection profile, as read from its Patterns section.
        /// </summary>
        public IList<string> Patterns => m_patterns;

        /// <summary>
        /// Whether the database-level object type is chosen.
        /// </summary>
        public bool IsObjectTypesOptionSet(ObjectType type)
        {
            return DbObjectTypeSelection.IsAnalyzableType.ContainsKey(type) && DbObjectTypeSelection.IsAnalyzableType[type];
        }

        /// <summary>
        /// Whether the server-level object type is chosen.
        /// </summary>
        public bool IsServerObjectTypeOptionSet(ObjectType type)
        {
            return SrvObjectTypeSelection.IsAnalyzableType.ContainsKey(type) && SrvObjectTypeSelection.IsAnalyzableType[type];
        }

        /// <summary>
        /// Whether the server-engine-level object type is chosen.
        /// </summary>
        public bool IsAnalyzableType(ObjectType type)
        {
            return SrvEngineObjectTypeSelection.IsAnalyzableType.ContainsKey(type) && SrvEngineObjectTypeSelection.IsAnalyzableType[type];
        }

        /// <summary>
        /// Reads the patterns of a selection profile (its Option elements' values); a full load replaces those held.
        /// </summary>
        public void ImportFromXmlPatterns(XmlNode node, bool replace, ObjectType ot)
        {
            if (replace)
                m_patterns.Clear();
            foreach (XmlNode option in node.SelectNodes("Option"))
            {
                XmlAttribute val = option.Attributes["val"];
                if (val != null)
                    m_patterns.Add(val.Value);
            }
        }

        /// <summary>
        /// The documentation title: the title template with %server% and %database% replaced.
        /// </summary>
        public string BuildDocTitle(string serverNames, string databaseNames)
        {
            return BuildNamespaceString(DocTitleTemplate, serverNames, databaseNames);
        }

        /// <summary>
        /// The output file name of the given format: the file-name template (the title when there is none) with
        /// %server% replaced, made a valid file name, with the format's extension.
        /// </summary>
        public string BuildDocFileName(string serverNames, OutputFormatEnum format)
        {
            string name = string.IsNullOrEmpty(DocFileNameTemplate) ? BuildDocTitle(serverNames, string.Empty) : DocFileNameTemplate;
            name = DocFiles.EncodeFileName(BuildNamespaceString(name, serverNames, string.Empty));
            return name + "." + format.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// The folder of an HTML documentation: the file name without extension.
        /// </summary>
        public string BuildDocHtmlDirectory(string serverNames)
        {
            string name = string.IsNullOrEmpty(DocFileNameTemplate) ? BuildDocTitle(serverNames, string.Empty) : DocFileNameTemplate;
            return DocFiles.EncodeFileName(BuildNamespaceString(name, serverNames, string.Empty));
        }

        /// <summary>
        /// Replaces %server% and %database% (any case) in a template with the given names.
        /// </summary>
        public static string BuildNamespaceString(string template, string serverNames, string databaseNames)
        {
            if (string.IsNullOrEmpty(template))
                return string.Empty;
            string result = Regex.Replace(template, "%server%", (serverNames ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
            return Regex.Replace(result, "%database%", (databaseNames ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
        }
    }
}
