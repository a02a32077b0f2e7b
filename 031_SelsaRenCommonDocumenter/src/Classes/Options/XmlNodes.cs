/*
 * Gives names to the fixed strings used as keys for documenter settings, so code can refer to a
 * constant instead of retyping its text. The class has no state and no instances, only public
 * const strings. Some values are also written as literals elsewhere: PROFILE_SECTION_SSRS_OPTIONS
 * and PROFILE_SECTION_TABLEAU_OPTIONS equal the ids written by SsrsOptions and TableauOptions in
 * ExportToXml. A constant's name and its value do not always match word for word, so search by
 * value when tracing a key string back to its constant.
 */
namespace SelsaRen.Common.Documenter.Classes.Options
{
    /// <summary>
    /// Sealed, with only a private constructor, so the constants are reached as XmlNodes.NAME and
    /// the class can neither be instantiated nor extended.
    /// </summary>
    public sealed class XmlNodes
    {
        #region Private contructor

        /// <summary>
        /// Stops the compiler from adding a public default constructor; nothing in this class calls
        /// it.
        /// </summary>
        private XmlNodes()
        {
        }

        #endregion

        #region Public constants

        /// <summary>
        /// A const string is a compile-time constant, so it can serve as a case label in a string
        /// switch or as an attribute argument. Each assembly that references it embeds its own
        /// copy, so a changed value is only seen after those assemblies are rebuilt.
        /// </summary>
        public const string DB_OBJECT_OPTIONS = "DbObjectOptions";
        public const string PROFILE_BOOKMARKS = "Bookmarks";
        public const string PROFILE_BOTTOM_CONTENT = "BottomContent";
        public const string PROFILE_COPYRIGHT_AUTHOR = "CopyrightAuthor";
        public const string PROFILE_COPYRIGHT_COMMENTS = "CopyrightComments";
        public const string PROFILE_COPYRIGHT_LINK = "CopyrightLink";
        public const string PROFILE_COPYRIGHT_TEXT = "CopyrightText";
        public const string PROFILE_COVER_IMAGE = "CoverImage";
        /// <summary>
        /// Names and values can differ, for example PROFILE_FILENAME_TEMPLATE is
        /// "DocFilenameTemplate". Callers receive the value, not the constant's name.
        /// </summary>
        public const string PROFILE_CUSTOM_FOOTER_TEXT = "CustomFooterText";
        public const string PROFILE_CUSTOM_HEADER_TEXT = "CustomHeaderText";
        public const string PROFILE_CUSTOM_TEXT_IMAGE_PATH = "CustomTextImagePath";
        public const string PROFILE_DATA_MODELS = "DataModels";
        public const string PROFILE_DATABASE_DETAILS_OPTIONS = "DatabaseDetailsOptions";
        public const string PROFILE_DDL = "DDL";
        public const string PROFILE_DEPENDENCY_USE_SHORT_NAME = "DependencyUseShortName";
        public const string PROFILE_DOCUMENT_SERVER_ENGINE_OBJECTS = "DocumentServerEngineObjects";
        public const string PROFILE_DOCUMENT_SERVER_ENGINE_PROPERTIES = "DocumentServerEngineProperties";
        public const string PROFILE_DOCUMENT_SERVER_OBJECTS = "DocumentServerObjects";
        public const string PROFILE_DOCUMENT_SERVERP_ROPERTIES = "DocumentServerProperties";
        public const string PROFILE_EXT_PROP_NAME = "ExtPropName";
        public const string PROFILE_EXT_PROPERTIES = "ExtProperties";
        public const string PROFILE_FILENAME_TEMPLATE = "DocFilenameTemplate";
        /// <summary>
        /// Header and footer settings come in pairs whose values differ only in their last word,
        /// for example "CustomTextSizeHeader" and "CustomTextSizeFooter". The two sides are
        /// separate keys, so a change to one never reaches the other.
        /// </summary>
        public const string PROFILE_FONT_FAMILY_FOOTER = "CustomTextFontFamilyFooter";
        public const string PROFILE_FONT_FAMILY_HEADER = "CustomTextFontFamilyHeader";
        public const string PROFILE_FOOTER_TEXT_COLOR = "FooterTextColor";
        public const string PROFILE_FOOTER_TEXT_SIZE = "CustomTextSizeFooter";
        /// <summary>
        /// The GD_ in these names is spelled out as "Graphical" in the values.
        /// </summary>
        public const string PROFILE_GD_DEPENDENCY_LAYOUT = "GraphicalDependencyLayout";
        public const string PROFILE_GD_DEPENDENCY_TYPE = "GraphicalDependencyType";
        public const string PROFILE_GD_SCALE = "GraphicalScale";
        public const string PROFILE_GLOSSARY = "Glossary";
        public const string PROFILE_GROUP_FILE_GROUP = "GroupFilegroup";
        public const string PROFILE_GROUP_OWNER = "GroupOwner";
        public const string PROFILE_GROUP_PARTITION_SCHEME = "GroupPartitionScheme";
        public const string PROFILE_HEADER_TEXT_COLOR = "HeaderTextColor";
        public const string PROFILE_HEADER_TEXT_SIZE = "CustomTextSizeHeader";
        public const string PROFILE_IMAGE_POSITION = "ImagePosition";
        public const string PROFILE_INCLUDE_SYSTEM_OBJECTS = "IncludeSystemObjects";
        public const string PROFILE_MAX_CHILDREN_DEPTH_LEVEL = "MaxChildrenDepthLevel";
        public const string PROFILE_NEW_OBJECT_EXT_PROP_NAME = "NewObjectExtPropName";
        public const string PROFILE_OPTIONS_NAME = "SelsaRenDocOptions";
        public const string PROFILE_OUTPUT_FORMAT = "OutputFormat";
        public const string PROFILE_PAGE_ORIENTATION = "PageOrientation";
        public const string PROFILE_PAGE_SIZE = "PageSize";
        public const string PROFILE_PATTERNS = "Patterns";
        public const string PROFILE_PERFORMANCE_INTENSIVE = "PerformanceIntensive";
        public const string PROFILE_RESULT_SET = "ResultSet";
        public const string PROFILE_RUN_NOW = "RunNowMode";
        /// <summary>
        /// Most SECTION constants carry short single-word values such as "Table" or "Index". A few,
        /// like this one, keep a longer value ending in "Options", so the suffix in the name says
        /// nothing about the value.
        /// </summary>
        public const string PROFILE_SECTION_ADDITIONAL_GROUPINGS_OPTIONS = "SectionAdditionalGroupingsOptions";
        public const string PROFILE_SECTION_ASSEMBLY_OPTIONS = "Assembly";
        public const string PROFILE_SECTION_ASYMMETRIC_KEY_OPTIONS = "AsymmetricKey";
        public const string PROFILE_SECTION_CERTIFICATE_OPTIONS = "Certificate";
        public const string PROFILE_SECTION_CONTRACT_OPTIONS = "Contract";
        public const string PROFILE_SECTION_DATA_TYPE_OPTIONS = "Datatype";
        public const string PROFILE_SECTION_DB_NAMES = "DbNames";
        /// <summary>
        /// The value is "Db", not "DB"; string comparisons such as a C# switch are case-sensitive,
        /// so the exact spelling matters.
        /// </summary>
        public const string PROFILE_SECTION_DB_OPTIONS = "Db";
        public const string PROFILE_SECTION_DDL_TRIGGER_OPTIONS = "DDLTrigger";
        public const string PROFILE_SECTION_DEFAULT_OPTIONS = "Default";
        public const string PROFILE_SECTION_EVENT_NOTIFICATION_OPTIONS = "EventNotification";
        public const string PROFILE_SECTION_FULL_TEXT_CATALOG_OPTIONS = "FullTextCatalog";
        public const string PROFILE_SECTION_FULL_TEXT_STOP_LIST_OPTIONS = "FullTextStoplist";
        public const string PROFILE_SECTION_FUNCTION_OPTIONS = "Function";
        public const string PROFILE_SECTION_INDEX_OPTIONS = "Index";
        public const string PROFILE_SECTION_MESSAGE_TYPE_OPTIONS = "MessageType";
        public const string PROFILE_SECTION_OPTIONAL_ITEMS_OPTIONS = "SectionOptionalItemsOptions";
        public const string PROFILE_SECTION_PARTITION_FUNCTION_OPTIONS = "PartitionFunction";
        public const string PROFILE_SECTION_PARTITION_SCHEME_OPTIONS = "PartitionScheme";
        /// <summary>
        /// The value is the exact text callers get: "SectionPerfomanceIntensiveOptions", spelled
        /// differently from the constant's name.
        /// </summary>
        public const string PROFILE_SECTION_PERFORMANCE_INTENSIVE_OPTIONS = "SectionPerfomanceIntensiveOptions";
        public const string PROFILE_SECTION_PROCEDURE_OPTIONS = "Procedure";
        public const string PROFILE_SECTION_QUEUE_OPTIONS = "Queue";
        public const string PROFILE_SECTION_RELATIONSHIP_OPTIONS = "Relationship";
        public const string PROFILE_SECTION_REMOTE_SERVICE_BINDING_OPTIONS = "RemoteServiceBinding";
        public const string PROFILE_SECTION_ROLE_OPTIONS = "Role";
        public const string PROFILE_SECTION_ROUTE_OPTIONS = "Route";
        public const string PROFILE_SECTION_RULE_OPTIONS = "Rule";
        public const string PROFILE_SECTION_SCHEMA_OPTIONS = "Schema";
        public const string PROFILE_SECTION_SEARCH_PROPERTY_OPTIONS = "SearchPropertyList";
        public const string PROFILE_SECTION_SELECTED_OBJECTS = "SelectedObjects";
        public const string PROFILE_SECTION_SELECTED_SERVER_ENGINE_LEVEL_OBJECTS = "SelectedServerEngineLevelObjects";
        public const string PROFILE_SECTION_SELECTED_SERVER_LEVEL_OBJECTS = "SelectedServerLevelObjects";
        public const string PROFILE_SECTION_SEQUENCE_OPTIONS = "Sequence";
        public const string PROFILE_SECTION_SERVER_ENGINE_OPTIONS = "SqlServer";
        public const string PROFILE_SECTION_SERVER_OPTIONS = "Server";
        public const string PROFILE_SECTION_SERVICE_OPTIONS = "Service";
        public const string PROFILE_SECTION_SHAREPOINT_OBJECTS = "SharePointObjects";
        public const string PROFILE_SECTION_SHAREPOINT_OPTIONS = "SharePoint";
        public const string PROFILE_SECTION_SSAS_OPTIONS = "SSAS";
        public const string PROFILE_SECTION_SSIS_OPTIONS = "SSIS";
        /// <summary>
        /// Equal to the literal id written by SsrsOptions.ExportToXml; changing either one alone
        /// makes them differ.
        /// </summary>
        public const string PROFILE_SECTION_SSRS_OPTIONS = "SSRS";
        public const string PROFILE_SECTION_SYMMETRIC_KEY_OPTIONS = "SymmetricKey";
        public const string PROFILE_SECTION_SYNONYM_OPTIONS = "Synonym";
        public const string PROFILE_SECTION_TABLE_OPTIONS = "Table";
        /// <summary>
        /// Equal to the literal id written by TableauOptions.ExportToXml; keep the two identical.
        /// </summary>
        public const string PROFILE_SECTION_TABLEAU_OPTIONS = "Tableau";
        public const string PROFILE_SECTION_TRIGGER_OPTIONS = "Trigger";
        public const string PROFILE_SECTION_TSQL_FILE_NAMES = "TSQLFilenames";
        public const string PROFILE_SECTION_USER_OPTIONS = "User";
        public const string PROFILE_SECTION_VIEW_OPTIONS = "View";
        public const string PROFILE_SECTION_XML_SCHEMA_COLLECTION_OPTIONS = "XMLSchemaCollection";
        public const string PROFILE_SEE_ALSO_EXT_PROP_NAME = "SeeAlsoExtPropName";
        /// <summary>
        /// The Show keys are each a separate value; nothing in this class links them to one
        /// another.
        /// </summary>
        public const string PROFILE_SHOW_DEFAULT_OWNER = "ShowDefaultOwner";
        public const string PROFILE_SHOW_EMPTY_NODES = "ShowEmptyNodes";
        public const string PROFILE_SHOW_EMPTY_SECTIONS = "ShowEmptySections";
        public const string PROFILE_SHOW_SRV_NODE = "ShowSrvNode";
        public const string PROFILE_SHOW_SYSTEM_DBS = "ShowSystemDbs";
        /// <summary>
        /// Eight text-style keys, one each for align, bold, italic and underline on the header and
        /// on the footer.
        /// </summary>
        public const string PROFILE_TEXT_ALIGN_FOOTER = "CustomTextAlignFooter";
        public const string PROFILE_TEXT_ALIGN_HEADER = "CustomTextAlignHeader";
        public const string PROFILE_TEXT_BOLD_FOOTER = "CustomTextBoldFooter";
        public const string PROFILE_TEXT_BOLD_HEADER = "CustomTextBoldHeader";
        public const string PROFILE_TEXT_ITALIC_FOOTER = "CustomTextItalicFooter";
        public const string PROFILE_TEXT_ITALIC_HEADER = "CustomTextItalicHeader";
        public const string PROFILE_TEXT_UNDERLINE_FOOTER = "CustomTextUnderlineFooter";
        public const string PROFILE_TEXT_UNDERLINE_HEADER = "CustomTextUnderlineHeader";
        public const string PROFILE_TITLE_TEMPLATE = "DocTitleTemplate";
        public const string PROFILE_TOP_CONTENT = "TopContent";
        public const string PROFILE_USER_DEFINED_STYLE_SHEET = "UserDefinedStyleSheet";
        public const string PROFILE_WORD_TOC = "ShowWordToc";
        /// <summary>
        /// Unlike the constant names, these values carry no REGISTRY prefix; for example,
        /// REGISTRY_STYLE_FORMAT is just "StyleFormat".
        /// </summary>
        public const string REGISTRY_HELP2_NAMESPACE_TEMPLATE = "Help2NamespaceTemplate";
        public const string REGISTRY_HELP2_TITLE_ID_TEMPLATE = "Help2TitleIdTemplate";
        public const string REGISTRY_IS_COLLAPSIBLE_SECTIONS = "MakeCollapsibleSections";
        public const string REGISTRY_IS_SECTIONS_COLLAPSED = "MakeSectionsCollapsed";
        public const string REGISTRY_IS_VS2005_STYLE = "VS2005Style";
        public const string REGISTRY_STYLE_FORMAT = "StyleFormat";
        /// <summary>
        /// "SelectionProfile" appears inside the other two values, so match these three with
        /// equality rather than a substring or suffix test.
        /// </summary>
        public const string SELECTION_PROFILE_NAME = "SelectionProfile";
        public const string SERVER_ENGINE_SELECTION_PROFILE_NAME = "ServerEngineSelectionProfile";
        public const string SERVER_SELECTION_PROFILE_NAME = "ServerSelectionProfile";

        #endregion
    }
}
