/*
 * Builds the command-line switch set for the documentation tool and copies the parsed values of
 * some of those switches onto a DocOptions instance. The constructor creates six named categories
 * and fills them with string, integer, boolean, enum and multi-value switches. It then calls
 * CreateSwitches, which turns the m_objectOptions table into one enum switch per object type and
 * adds five detail switches. After parsing, UpdateDocOptions reads only the switches that were
 * applied and writes their values into DocOptions, using reflection to reach the per-object-type
 * option objects under DbOptions. Most switches are exposed as internal properties; the
 * object-type and detail switches stay private and reach the options only through
 * UpdateDocOptions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Console {
    /// <summary>
    /// Extends CliSwitchCollection, whose AddCategory groups the switches. Each switch is added to
    /// exactly one category right after it is created. The categories are protected fields, so a
    /// subclass overriding CreateSwitches can add further switches to them.
    /// </summary>
    public class DocCliSwitches: CliSwitchCollection {
        /// <summary>
        /// Each category field is readonly and assigned once at the top of the constructor, before
        /// any switch is added. CreateSwitches relies on m_specificSwitches and
        /// m_objectTypeSwitches being set, which holds because it is called last in the
        /// constructor.
        /// </summary>
        protected readonly SelsaRen.Common.Cli.CliCategory m_connectionSwitches;
        protected readonly SelsaRen.Common.Cli.CliCategory m_exportSwitches;
        protected readonly SelsaRen.Common.Cli.CliCategory m_graphicalDepsSwitches;
        protected readonly SelsaRen.Common.Cli.CliCategory m_hiddenSwitches;
        /// <summary>
        /// The only switch in the HiddenSwitches category. Its description is empty and its Hidden
        /// flag is set in the constructor.
        /// </summary>
        private readonly CliBooleanSwitch m_nocheck;
        /// <summary>
        /// Receives the 31 enum switches that CreateSwitches builds from m_objectOptions, one per
        /// object type.
        /// </summary>
        private readonly SelsaRen.Common.Cli.CliCategory m_objectTypeSwitches;

        /// <summary>
        /// Table of the 31 object types that get their own option switch. Each row pairs an
        /// ObjectType with the flags enum its switch parses, the DbOptions member type it writes
        /// into, the long and short switch names, the help text and a default of 0L. As a field
        /// initializer it is filled before the constructor body runs, so CreateSwitches can read
        /// it. Each ObjectType may appear only once, because a repeated key throws
        /// ArgumentException in the SortedList. Each DumpType must also be the type of a DbOptions
        /// property, or UpdateDocOptions throws when that switch is applied.
        /// </summary>
        private readonly ObjectTypeInfo[] m_objectOptions = {
                         new ObjectTypeInfo(ObjectType.Datatype, typeof(DataTypeOptionTypes), typeof(DumpDataTypeOptions), "datatype_options", "dto", CliStrings.DatatypeHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Default, typeof(DefaultOptionTypes), typeof(DumpDefaultOptions), "default_options", "dfo", CliStrings.DefaultHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Function, typeof(FunctionOptionTypes), typeof(DumpFunctionOptions), "function_options", "fno", CliStrings.FunctionHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Procedure, typeof(ProcedureOptionTypes), typeof(DumpProcedureOptions), "procedure_options", "pro", CliStrings.ProcedureHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Role, typeof(RoleOptionTypes), typeof(DumpRoleOptions), "role_options", "roo", CliStrings.RoleHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Rule, typeof(RuleOptionTypes), typeof(DumpRuleOptions), "rule_options", "ruo", CliStrings.RuleHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Table, typeof(TableOptionTypes), typeof(DumpTableOptions), "table_options", "tbo", CliStrings.TableHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Trigger, typeof(TriggerOptionTypes), typeof(DumpTriggerOptions), "trigger_options", "tro", CliStrings.TriggerHelp, 0L),
                         new ObjectTypeInfo(ObjectType.User, typeof(UserOptionTypes), typeof(DumpUserOptions), "user_options", "uso", CliStrings.UserHelp, 0L),
                         new ObjectTypeInfo(ObjectType.View, typeof(ViewOptionTypes), typeof(DumpViewOptions), "view_options", "vio", CliStrings.ViewHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Assembly, typeof(AssemblyOptionTypes), typeof(DumpAssemblyOptions), "assembly_options", "aso", CliStrings.AssemblyHelp, 0L),
                         new ObjectTypeInfo(ObjectType.AsymmetricKey, typeof(AsymmetricKeyOptionTypes), typeof(DumpAsymmetricKeyOptions), "asymmetric_key_options", "ako", CliStrings.AsymmetricKeyHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Certificate, typeof(CertificateOptionTypes), typeof(DumpCertificateOptions), "certificate_options", "cko", CliStrings.CertificateHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Contract, typeof(ContractOptionTypes), typeof(DumpContractOptions), "contract_options", "cto", CliStrings.ContractHelp, 0L),
                         new ObjectTypeInfo(ObjectType.DDLTrigger, typeof(DdlTriggerOptionTypes), typeof(DumpDdlTriggerOptions), "ddltrigger_options", "ddo", CliStrings.DDLTriggerHelp, 0L),
                         new ObjectTypeInfo(ObjectType.EventNotification, typeof(EventNotificationOptionTypes), typeof(DumpEventNotificationOptions), "event_notify_options", "eno", CliStrings.ENHelp, 0L),
                         new ObjectTypeInfo(ObjectType.FullTextCatalog, typeof(FullTextCatalogOptionTypes), typeof(DumpFullTextCatalogOptions), "ft_catalog_options", "fco", CliStrings.FCHelp, 0L),
                         new ObjectTypeInfo(ObjectType.FullTextStopList, typeof(FullTextStoplistOptionTypes), typeof(DumpFullTextStoplistOptions), "ft_stoplist_options", "fso", CliStrings.FSHelp, 0L),
                         new ObjectTypeInfo(ObjectType.MessageType, typeof(MessageTypeOptionTypes), typeof(DumpMessageTypeOptions), "message_type_options", "mto", CliStrings.MTHelp, 0L),
                         new ObjectTypeInfo(ObjectType.PartitionFunction, typeof(PartitionFunctionOptionTypes), typeof(DumpPartitionFunctionOptions), "pfunction_options", "pfo", CliStrings.PFHelp, 0L),
                         new ObjectTypeInfo(ObjectType.PartitionScheme, typeof(PartitionSchemeOptionTypes), typeof(DumpPartitionSchemeOptions), "pscheme_options", "pso", CliStrings.PSHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Queue, typeof(QueueOptionTypes), typeof(DumpQueueOptions), "queue_options", "quo", CliStrings.QueueHelp, 0L),
                         new ObjectTypeInfo(ObjectType.RemoteServiceBinding, typeof(RemoteServiceBindingOptionTypes), typeof(DumpRemoteServiceBindingOptions), "remote_service_options", "rso", CliStrings.RSBHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Route, typeof(RouteOptionTypes), typeof(DumpRouteOptions), "route_options", "rto", CliStrings.RouteHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Schema, typeof(SchemaOptionTypes), typeof(DumpSchemaOptions), "schema_options", "sho", CliStrings.SchemaHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Service, typeof(ServiceOptionTypes), typeof(DumpServiceOptions), "service_options", "sro", CliStrings.ServiceHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Sequence, typeof(SequenceOptionTypes), typeof(DumpSequenceOptions), "sequence_options", "seo", CliStrings.SequenceHelp, 0L),
                         new ObjectTypeInfo(ObjectType.SearchPropertyList, typeof(SearchPropertyOptionTypes), typeof(DumpSearchPropertyOptions), "search_property_list_options", "splo", CliStrings.SearchPropertyListHelp, 0L),
                         new ObjectTypeInfo(ObjectType.SymmetricKey, typeof(SymmetricKeyOptionTypes), typeof(DumpSymmetricKeyOptions), "symmetric_key_options", "sko", CliStrings.SymmetricKeyHelp, 0L),
                         new ObjectTypeInfo(ObjectType.Synonym, typeof(SynonymOptionTypes), typeof(DumpSynonymOptions), "synonym_options", "sno", CliStrings.SynonymHelp, 0L),
                         new ObjectTypeInfo(ObjectType.XMLSchemaCollection, typeof(XmlSchemaCollectionOptionTypes), typeof(DumpXmlSchemaCollectionOptions), "xml_schema_options", "xco", CliStrings.XSCHelp, 0L)
                     };

        /// <summary>
        /// Holds most output-content switches. After CreateSwitches runs, it also holds the five
        /// detail switches for databases, servers, Tableau and SharePoint.
        /// </summary>
        protected readonly SelsaRen.Common.Cli.CliCategory m_specificSwitches;
        /// <summary>
        /// Boolean ed / exclude_databases switch. Unlike the other Connection switches it has no
        /// internal property, so only this class holds a reference to it.
        /// </summary>
        private readonly CliBooleanSwitch m_swExcludeDatabases;
        /// <summary>
        /// Maps each ObjectType to its enum switch. Being a SortedList, it is walked by
        /// UpdateDocOptions in ascending ObjectType order rather than in table order. Each row
        /// names a different DumpType, so that order does not change the result.
        /// </summary>
        private readonly SortedList<ObjectType, CliEnumSwitch> m_swObjectOptionsSwitches = new SortedList<ObjectType, CliEnumSwitch>();
        /// <summary>
        /// These five fields are not readonly because CreateSwitches assigns them rather than the
        /// constructor. They stay null until CreateSwitches runs, and UpdateDocOptions dereferences
        /// all five directly. An override of CreateSwitches must therefore call the base method.
        /// </summary>
        private CliEnumSwitch m_switchDatabaseDetails;
        private CliEnumSwitch m_switchServerDetails;
        private CliEnumSwitch m_switchSharePointObjectDetails;
        private CliEnumSwitch m_switchSharePointOptionsDetails;
        private CliEnumSwitch m_switchTableauDetails;

        /// <summary>
        /// Builds every switch in a fixed order: categories first, then the Connection, Export,
        /// Specific, GraphicalDependencies and Hidden switches, and last the table-driven switches
        /// from CreateSwitches. CreateSwitches is virtual and called from here, so a subclass
        /// override runs before that subclass's constructor body. The override can use only state
        /// set by field initializers or by this constructor.
        /// </summary>
        public DocCliSwitches() {
            // The first argument is the category identifier and the second its display text from
            // the resource strings.
            m_connectionSwitches = AddCategory("Connection", CliStrings.CategoryConnection);
            m_exportSwitches = AddCategory("Export", CliStrings.CategoryExport);
            m_specificSwitches = AddCategory("Specific", CliStrings.CategorySpecific);
            m_objectTypeSwitches = AddCategory("ObjectOptions", CliStrings.CategoryObjectType);
            m_graphicalDepsSwitches = AddCategory("GraphicalDependencies", CliStrings.CategoryGrDeps);
            // This category ends up holding only the nocheck switch created near the end of this
            // constructor.
            m_hiddenSwitches = AddCategory("HiddenSwitches", CliStrings.CategoryHidden);

            //connection switches
            m_swExcludeDatabases = new CliBooleanSwitch("ed", "exclude_databases", CliStrings.ExcludeDbDescr);
            // Registered first in the Connection category, before the engine, package, Tableau and
            // SharePoint lists.
            m_connectionSwitches.Add(m_swExcludeDatabases);
            // The include and exclude lists for database engines are separate multi-value
            // switches. This class only registers them and never compares an include list with its
            // exclude counterpart.
            SwitchIncludeDbEngineDatabases = new CliMultiStringSwitch("dbes", "database_engines", CliStrings.DBEIncludeDescr);
            m_connectionSwitches.Add(SwitchIncludeDbEngineDatabases);
            SwitchIncludeFilePackages = new CliMultiStringSwitch("pfs", "package_files", CliStrings.PFIncludeDescr);
            m_connectionSwitches.Add(SwitchIncludeFilePackages);
            SwitchExcludeDbEngineDatabases = new CliMultiStringSwitch("edbes", "exclude_database_engines", CliStrings.DBEExcludeDescr);
            m_connectionSwitches.Add(SwitchExcludeDbEngineDatabases);

            // Tableau Server sites have both include and exclude switches. Tableau Online sites
            // (tos) and the SharePoint farm (sp) have only an include switch.
            SwitchIncludeTableauServerSites = new CliMultiStringSwitch("tss", "tableau_server_sites", CliStrings.TSSIncludeDescr);
            m_connectionSwitches.Add(SwitchIncludeTableauServerSites);
            SwitchExcludeTableauServerSites = new CliMultiStringSwitch("etss", "exclude_tableau_server_sites", CliStrings.TSSExcludeDescr);
            m_connectionSwitches.Add(SwitchExcludeTableauServerSites);
            SwitchIncludeTableauOnlineSites = new CliMultiStringSwitch("tos", "tableau_online_sites", CliStrings.TOSIncludeDescr);
            m_connectionSwitches.Add(SwitchIncludeTableauOnlineSites);

            SwitchIncludeSharePointFarm = new CliMultiStringSwitch("sp", "sharepoint_farm", CliStrings.SharePointIncludeDescr);
            m_connectionSwitches.Add(SwitchIncludeSharePointFarm);

            //export switches
            SwitchCreateDatabaseSnapshot = new CliStringSwitch("cdbsnp", "create_database_snapshot"
                            , "Specify the database to snapshot. Format: /cdbsnp:server.database[:user[.password]]");
            // The help text gives the value format as server.database followed by an optional
            // :user part with an optional .password suffix. The three snapshot switches take
            // literal English help strings instead of CliStrings resources.
            m_exportSwitches.Add(SwitchCreateDatabaseSnapshot);
            SwitchDatabaseSnapshotLocation = new CliStringSwitch("dbsnpod", "database_snapshot_output_directory"
                            , "Folder in which to save the snapshot");
            m_exportSwitches.Add(SwitchDatabaseSnapshotLocation);
            SwitchDatabaseSnapshotName = new CliStringSwitch("dbsnpfn", "database_snapshot_file_name"
                            , "File name for the database snapshot");
            m_exportSwitches.Add(SwitchDatabaseSnapshotName);

            // Output directory and output name are single-string switches with no default passed
            // here.
            SwitchOutputDirectory = new CliStringSwitch("od", "output_directory", CliStrings.OutputDirDescr);
            m_exportSwitches.Add(SwitchOutputDirectory);
            SwitchOutputName = new CliStringSwitch("on", "output_name", CliStrings.OutputNameDescr);
            m_exportSwitches.Add(SwitchOutputName);
            // Defaults to OutputFormatEnum.Chm. Every enum switch in this class uses the same
            // constructor shape: short name, long name, help, enum type, default.
            SwitchOutputFormat = new CliEnumSwitch("ot", "output_type", CliStrings.OutputFormatDescr, typeof(OutputFormatEnum), OutputFormatEnum.Chm);
            m_exportSwitches.Add(SwitchOutputFormat);
            SwitchIntermediaryFilesLocation = new CliStringSwitch("ifl", "intermediary_files_location", CliStrings.IntermediaryFilesLocationDescr);
            m_exportSwitches.Add(SwitchIntermediaryFilesLocation);
            // Keeping intermediary files is a boolean switch separate from their location switch,
            // ifl.
            SwitchIntermediaryFilesKeep = new CliBooleanSwitch("ifk", "intermediary_files_keep", CliStrings.IntermediaryFilesKeepDescr);
            m_exportSwitches.Add(SwitchIntermediaryFilesKeep);
            // Integer switch with no default or range given here.
            SwitchCompileTimeout = new CliIntegerSwitch("cti", "compile_timeout", CliStrings.CompileTimeout);
            m_exportSwitches.Add(SwitchCompileTimeout);

            //specific switches
            SwitchProject = new CliStringSwitch("pr", "project", CliStrings.ProjectDescr);
            // First switch in the Specific category.
            m_specificSwitches.Add(SwitchProject);

            SwitchIncludes = new CliStringSwitch("i", "includes", CliStrings.SelProfileDescr);
            m_specificSwitches.Add(SwitchIncludes);
            SwitchBitwise = new CliStringSwitch("o", "object_types", CliStrings.BitwiseDescr);
            m_specificSwitches.Add(SwitchBitwise);
            SwitchBitwiseServer = new CliStringSwitch("so", "server_object_types", CliStrings.ServerBitwiseDescr);
            m_specificSwitches.Add(SwitchBitwiseServer);
            SwitchTreatAsExclude = new CliBooleanSwitch("te", "treat_list_as_exclude", CliStrings.TreatAsExcludeDescr);
            m_specificSwitches.Add(SwitchTreatAsExclude);

            SwitchTreatAsExcludeServerSelection = new CliBooleanSwitch("tse", "treat_server_list_as_exclude", CliStrings.TreatServerAsExcludeDescr);
            m_specificSwitches.Add(SwitchTreatAsExcludeServerSelection);
            // inc and exc, like the server and server-engine variants below, take multiple values.
            // The o and so switches above take a single string.
            SwitchIncludeObjects = new CliMultiStringSwitch("inc", "include", CliStrings.IncludeDescr);
            m_specificSwitches.Add(SwitchIncludeObjects);
            SwitchExcludeObjects = new CliMultiStringSwitch("exc", "exclude", CliStrings.ExcludeDescr);
            m_specificSwitches.Add(SwitchExcludeObjects);
            SwitchIncludeServerObjects = new CliMultiStringSwitch("sinc", "server_include", CliStrings.IncludeSeverDescr);
            m_specificSwitches.Add(SwitchIncludeServerObjects);
            SwitchExcludeServerObjects = new CliMultiStringSwitch("sexc", "server_exclude", CliStrings.ExcludeServerDescr);
            m_specificSwitches.Add(SwitchExcludeServerObjects);
            SwitchIncludeServerEngineObjects = new CliMultiStringSwitch("sei", "server_engine_include", CliStrings.IncludeSeverDescr);
            m_specificSwitches.Add(SwitchIncludeServerEngineObjects);
            SwitchExcludeServerEngineObjects = new CliMultiStringSwitch("see", "server_engine_exclude", CliStrings.ExcludeServerDescr);
            m_specificSwitches.Add(SwitchExcludeServerEngineObjects);

            SwitchTitle = new CliStringSwitch("tt", "title", CliStrings.TitleDescr);
            m_specificSwitches.Add(SwitchTitle);
            SwitchExtProp = new CliStringSwitch("ep", "extended_property", CliStrings.MainExtPropDescr);
            m_specificSwitches.Add(SwitchExtProp);
            SwitchCprLink = new CliStringSwitch("cl", "copyright_link", CliStrings.CopyrightLinkDescr);
            SwitchCprLink.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCprLink);
            SwitchCprText = new CliStringSwitch("ct", "copyright_text", CliStrings.CopyrightTextDescr);
            SwitchCprText.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCprText);
            SwitchTopText = new CliStringSwitch("ut", "top_text", CliStrings.TopCustomDescr);
            SwitchTopText.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchTopText);
            SwitchBottomText = new CliStringSwitch("bt", "bottom_text", CliStrings.BottomCustomDescr);
            SwitchBottomText.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchBottomText);
            SwitchAuthor = new CliStringSwitch("da", "author", CliStrings.DocumentAuthorDescr);
            SwitchAuthor.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchAuthor);
            SwitchComments = new CliStringSwitch("dc", "comments", CliStrings.DocumentCommentsDescr);
            SwitchComments.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchComments);
            // Page size and orientation default to A4 and Portrait.
            SwitchDocPageSize = new CliEnumSwitch("ps", "page_size", CliStrings.DocPageSize, typeof(PageSize), PageSize.A4);
            m_specificSwitches.Add(SwitchDocPageSize);
            SwitchDocPageOrientation = new CliEnumSwitch("po", "page_orientation", CliStrings.DocPageOrientation, typeof(PageOrientation), PageOrientation.Portrait);
            m_specificSwitches.Add(SwitchDocPageOrientation);
            // The custom text, font family, colour, alignment, bold, italic, underline and
            // font-size settings each come as a triple. The triple is a body switch plus header
            // and footer variants whose short names append h or f, as in cst/csth/cstf or
            // ff/ffh/fff.
            SwitchCustomText = new CliStringSwitch("cst", "custom_text", CliStrings.CustomText);
            SwitchCustomText.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomText);
            SwitchCustomTextHeader = new CliStringSwitch("csth", "custom_text_header", CliStrings.CustomTextHeader);
            SwitchCustomTextHeader.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomTextHeader);
            SwitchCustomTextFooter = new CliStringSwitch("cstf", "custom_text_footer", CliStrings.CustomTextFooter);
            SwitchCustomTextFooter.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomTextFooter);
            // All three font-family switches default to CustomTextFont.SegoeUI.
            SwitchCustomTextFontFamily = new CliEnumSwitch("ff", "font_family", CliStrings.CustomTextFontFamily, typeof(CustomTextFont),
                            CustomTextFont.SegoeUI);
            m_specificSwitches.Add(SwitchCustomTextFontFamily);
            SwitchCustomTextFontFamilyHeader = new CliEnumSwitch("ffh", "font_family_header", CliStrings.CustomTextFontFamilyHeader
                            , typeof(CustomTextFont), CustomTextFont.SegoeUI);
            m_specificSwitches.Add(SwitchCustomTextFontFamilyHeader);
            SwitchCustomTextFontFamilyFooter = new CliEnumSwitch("fff", "font_family_footer", CliStrings.CustomTextFontFamilyFooter
                            , typeof(CustomTextFont), CustomTextFont.SegoeUI);
            m_specificSwitches.Add(SwitchCustomTextFontFamilyFooter);
            SwitchCustomTextColor = new CliStringSwitch("tc", "text_color", CliStrings.CustomTextColor);
            SwitchCustomTextColor.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomTextColor);
            SwitchCustomTextColorHeader = new CliStringSwitch("tch", "text_color_header", CliStrings.CustomTextColorHeader);
            SwitchCustomTextColorHeader.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomTextColorHeader);
            SwitchCustomTextColorFooter = new CliStringSwitch("tcf", "text_color_footer", CliStrings.CustomTextColorFooter);
            SwitchCustomTextColorFooter.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomTextColorFooter);
            SwitchCustomTextImage = new CliStringSwitch("img", "image", CliStrings.CustomTextImage);
            SwitchCustomTextImage.SetAllowEmptyValues(true);
            m_specificSwitches.Add(SwitchCustomTextImage);
            // Image position defaults to CustomTextPosition.HeaderAndFooter.
            SwitchImagePosition = new CliEnumSwitch("imp", "image_position", CliStrings.ImagePosition, typeof(CustomTextPosition),
                            CustomTextPosition.HeaderAndFooter);
            m_specificSwitches.Add(SwitchImagePosition);
            // Alignment parses the Windows Forms HorizontalAlignment enum, whose members are Left,
            // Right and Center. Body, header and footer all default to Center.
            SwitchCustomTextAlign = new CliEnumSwitch("ta", "text_align", CliStrings.CustomTextAlign, typeof(System.Windows.Forms.HorizontalAlignment), System.Windows.Forms.HorizontalAlignment.Center);
            m_specificSwitches.Add(SwitchCustomTextAlign);
            SwitchCustomTextAlignHeader = new CliEnumSwitch("tah", "text_align_header", CliStrings.CustomTextAlignHeader, typeof(System.Windows.Forms.HorizontalAlignment), System.Windows.Forms.HorizontalAlignment.Center);
            m_specificSwitches.Add(SwitchCustomTextAlignHeader);
            SwitchCustomTextAlignFooter = new CliEnumSwitch("taf", "text_align_footer", CliStrings.CustomTextAlignFooter, typeof(System.Windows.Forms.HorizontalAlignment), System.Windows.Forms.HorizontalAlignment.Center);
            m_specificSwitches.Add(SwitchCustomTextAlignFooter);
            // Bold, italic and underline use plain CliBooleanSwitch, not the CliBooleanSwitch2
            // used for the collapsible-section switches below.
            SwitchTextBold = new CliBooleanSwitch("tb", "text_bold", CliStrings.TextBold);
            m_specificSwitches.Add(SwitchTextBold);
            SwitchTextBoldHeader = new CliBooleanSwitch("tbh", "text_bold_header", CliStrings.TextBoldHeader);
            m_specificSwitches.Add(SwitchTextBoldHeader);
            SwitchTextBoldFooter = new CliBooleanSwitch("tbf", "text_bold_footer", CliStrings.TextBoldFooter);
            m_specificSwitches.Add(SwitchTextBoldFooter);
            SwitchTextItalic = new CliBooleanSwitch("ti", "text_italic", CliStrings.TextItalic);
            m_specificSwitches.Add(SwitchTextItalic);
            SwitchTextItalicHeader = new CliBooleanSwitch("tih", "text_italic_header", CliStrings.TextItalicHeader);
            m_specificSwitches.Add(SwitchTextItalicHeader);
            SwitchTextItalicFooter = new CliBooleanSwitch("tif", "text_italic_footer", CliStrings.TextItalicFooter);
            m_specificSwitches.Add(SwitchTextItalicFooter);
            SwitchTextUnderline = new CliBooleanSwitch("tu", "text_underline", CliStrings.TextUnderline);
            m_specificSwitches.Add(SwitchTextUnderline);
            SwitchTextUnderlineHeader = new CliBooleanSwitch("tuh", "text_underline_header", CliStrings.TextUnderlineHeader);
            m_specificSwitches.Add(SwitchTextUnderlineHeader);
            SwitchTextUnderlineFooter = new CliBooleanSwitch("tuf", "text_underline_footer", CliStrings.TextUnderlineFooter);
            m_specificSwitches.Add(SwitchTextUnderlineFooter);
            // Font sizes are integer switches with no default or range given here.
            SwitchFontSize = new CliIntegerSwitch("fs", "font_size", CliStrings.FontSize);
            m_specificSwitches.Add(SwitchFontSize);
            SwitchFontSizeHeader = new CliIntegerSwitch("fsh", "font_size_header", CliStrings.FontSizeHeader);
            m_specificSwitches.Add(SwitchFontSizeHeader);
            SwitchFontSizeFooter = new CliIntegerSwitch("fsf", "font_size_footer", CliStrings.FontSizeFooter);
            m_specificSwitches.Add(SwitchFontSizeFooter);

            SwitchStylesheetFile = new CliStringSwitch("sf", "stylesheet", CliStrings.StylesheetDescr);
            m_specificSwitches.Add(SwitchStylesheetFile);
            SwitchDateFormat = new CliStringSwitch("df", "date_format", CliStrings.DateFormatDescr);
            m_specificSwitches.Add(SwitchDateFormat);
            SwitchConnectionTimeout = new CliIntegerSwitch("cnt", "connection_timeout", CliStrings.TimeoutDescr);
            m_specificSwitches.Add(SwitchConnectionTimeout);
            // cs and sc are CliBooleanSwitch2 instances, and their properties are typed
            // CliBooleanSwitch2 to match.
            SwitchCollabsibleRegion = new CliBooleanSwitch2("cs", "collapsible_sections", CliStrings.CollapsibleSectionDescr);
            m_specificSwitches.Add(SwitchCollabsibleRegion);
            SwitchRegionCollapsed = new CliBooleanSwitch2("sc", "sections_collapsed", CliStrings.SectionsCollapsedDescr);
            m_specificSwitches.Add(SwitchRegionCollapsed);
            // Optional items, performance-intensive items, groupings and empty items are enum
            // switches. Each defaults to the None member of its own enum.
            SwitchOptionalItems = new CliEnumSwitch("oi", "optional_items", CliStrings.OptionalItemsHelp, typeof(OptionalItemsOptions), OptionalItemsOptions.None);
            m_specificSwitches.Add(SwitchOptionalItems);
            SwitchPerfomanceIntensive = new CliEnumSwitch("pi", "performance_intensive_items", CliStrings.PerfomanceIntensiveHelp, typeof(PerfomanceIntensiveOptions), PerfomanceIntensiveOptions.None);
            m_specificSwitches.Add(SwitchPerfomanceIntensive);
            // Option presets are taken as a single string, not parsed as an enum.
            SwitchOptionPresets = new CliStringSwitch("op", "option_presets", CliStrings.OptionPresets);
            m_specificSwitches.Add(SwitchOptionPresets);
            SwitchGroupings = new CliEnumSwitch("gr", "groupings", CliStrings.AdditionalGroupingsHelp, typeof(AdditionalGroupingsOptions), AdditionalGroupingsOptions.None);
            m_specificSwitches.Add(SwitchGroupings);
            SwitchFormatting = new CliEnumSwitch("em", "empty_items", CliStrings.OptionalItemsHelp, typeof(EmptySectionsOptions), EmptySectionsOptions.None);
            m_specificSwitches.Add(SwitchFormatting);
            // Multi-value switch. The four boolean switches after it are paired all/none flags for
            // server objects and for server-engine objects.
            SwitchServerEngineOptions = new CliMultiStringSwitch("sso", "server_engine_options", CliStrings.ServerEngineOptions);
            m_specificSwitches.Add(SwitchServerEngineOptions);
            SwitchServerObjectsAll = new CliBooleanSwitch("sina", "server_objects_all", CliStrings.ServerObjectsAll);
            m_specificSwitches.Add(SwitchServerObjectsAll);
            SwitchServerObjectsNone = new CliBooleanSwitch("sinn", "server_objects_none", CliStrings.ServerObjectsNone);
            m_specificSwitches.Add(SwitchServerObjectsNone);
            SwitchServerEngineObjectsAll = new CliBooleanSwitch("seoa", "server_engine_objects_all", CliStrings.ServerEngineObjectsAll);
            m_specificSwitches.Add(SwitchServerEngineObjectsAll);
            SwitchServerEngineObjectsNone = new CliBooleanSwitch("seon", "server_engine_objects_none", CliStrings.ServerEngineObjectsNone);
            m_specificSwitches.Add(SwitchServerEngineObjectsNone);

            //switches for graphical dependencies
            SwitchGdScale = new CliIntegerSwitch("gds", "graphical_dependency_scale", CliStrings.ImageScale);
            // Scale and maximum children depth are integer switches with no default passed here,
            // unlike the layout and type enums below.
            m_graphicalDepsSwitches.Add(SwitchGdScale);
            SwitchMaxChildrenDepthLevel = new CliIntegerSwitch("mcl", "max_children_depth", CliStrings.MaxChildrenDepthLevel);
            m_graphicalDepsSwitches.Add(SwitchMaxChildrenDepthLevel);
            SwitchDependencyUseShortName = new CliBooleanSwitch("dusn", "dependency_use_short_name", CliStrings.DependencyUseShortName);
            m_graphicalDepsSwitches.Add(SwitchDependencyUseShortName);
            // Layout defaults to HierarchicalLayout and dependency type to ParentsAndDescendents.
            SwitchGdLayout = new CliEnumSwitch("gdl", "graphical_dependency_layout", CliStrings.GraphicalDependencyLayout, typeof(CliDependencyLayout), CliDependencyLayout.HierarchicalLayout);
            m_graphicalDepsSwitches.Add(SwitchGdLayout);
            SwitchGdType = new CliEnumSwitch("gdt", "graphical_dependency_type", CliStrings.GraphicalDependencyType, typeof(CliDependencyType), CliDependencyType.ParentsAndDescendents);
            m_graphicalDepsSwitches.Add(SwitchGdType);

            // Short and long names are both "nocheck", and the description is the empty string.
            m_nocheck = new CliBooleanSwitch("nocheck", "nocheck", string.Empty);
            // Hidden is set before the switch is added to its category.
            m_nocheck.Hidden = true;
            m_hiddenSwitches.Add(m_nocheck);

            // Must stay last, because CreateSwitches adds to m_objectTypeSwitches and
            // m_specificSwitches, which must already exist. Its detail switches are added after
            // every Specific switch created above.
            CreateSwitches();
        }

        /// <summary>
        /// Internal accessors for switches built in the constructor, listed alphabetically. Code in
        /// the same assembly reads parsed values through them.
        /// </summary>
        internal CliStringSwitch SwitchAuthor { get; set; }
        internal CliStringSwitch SwitchBitwise { get; set; }
        internal CliStringSwitch SwitchBitwiseServer { get; set; }
        internal CliStringSwitch SwitchBottomText { get; set; }
        internal CliBooleanSwitch2 SwitchCollabsibleRegion { get; set; }
        internal CliStringSwitch SwitchComments { get; set; }
        internal CliIntegerSwitch SwitchCompileTimeout { get; set; }
        internal CliIntegerSwitch SwitchConnectionTimeout { get; set; }
        internal CliStringSwitch SwitchCprLink { get; set; }
        internal CliStringSwitch SwitchCprText { get; set; }
        internal CliStringSwitch SwitchCreateDatabaseSnapshot { get; set; }
        internal CliStringSwitch SwitchCustomText { get; set; }
        internal CliEnumSwitch SwitchCustomTextAlign { get; set; }
        internal CliEnumSwitch SwitchCustomTextAlignFooter { get; set; }
        internal CliEnumSwitch SwitchCustomTextAlignHeader { get; set; }
        internal CliStringSwitch SwitchCustomTextColor { get; set; }
        internal CliStringSwitch SwitchCustomTextColorFooter { get; set; }
        internal CliStringSwitch SwitchCustomTextColorHeader { get; set; }
        internal CliEnumSwitch SwitchCustomTextFontFamily { get; set; }
        internal CliEnumSwitch SwitchCustomTextFontFamilyFooter { get; set; }
        internal CliEnumSwitch SwitchCustomTextFontFamilyHeader { get; set; }
        internal CliStringSwitch SwitchCustomTextFooter { get; set; }
        internal CliStringSwitch SwitchCustomTextHeader { get; set; }
        internal CliStringSwitch SwitchCustomTextImage { get; set; }
        internal CliStringSwitch SwitchDatabaseSnapshotLocation { get; set; }
        internal CliStringSwitch SwitchDatabaseSnapshotName { get; set; }
        internal CliStringSwitch SwitchDateFormat { get; set; }
        internal CliBooleanSwitch SwitchDependencyUseShortName { get; set; }
        internal CliEnumSwitch SwitchDocPageOrientation { get; set; }
        internal CliEnumSwitch SwitchDocPageSize { get; set; }
        internal CliMultiStringSwitch SwitchExcludeDbEngineDatabases { get; set; }
        internal CliMultiStringSwitch SwitchExcludeObjects { get; set; }
        internal CliMultiStringSwitch SwitchExcludeServerEngineObjects { get; set; }
        internal CliMultiStringSwitch SwitchExcludeServerObjects { get; set; }
        internal CliMultiStringSwitch SwitchExcludeTableauServerSites { get; set; }
        internal CliStringSwitch SwitchExtProp { get; set; }
        internal CliIntegerSwitch SwitchFontSize { get; set; }
        internal CliIntegerSwitch SwitchFontSizeFooter { get; set; }
        internal CliIntegerSwitch SwitchFontSizeHeader { get; set; }
        internal CliEnumSwitch SwitchFormatting { get; set; }
        internal CliEnumSwitch SwitchGdLayout { get; set; }
        internal CliIntegerSwitch SwitchGdScale { get; set; }
        internal CliEnumSwitch SwitchGdType { get; set; }
        internal CliEnumSwitch SwitchGroupings { get; set; }
        internal CliEnumSwitch SwitchImagePosition { get; set; }
        internal CliMultiStringSwitch SwitchIncludeDatabaseSnapshots { get; set; }
        internal CliMultiStringSwitch SwitchIncludeDbEngineDatabases { get; set; }
        internal CliMultiStringSwitch SwitchIncludeFilePackages { get; set; }
        internal CliMultiStringSwitch SwitchIncludeObjects { get; set; }
        internal CliStringSwitch SwitchIncludes { get; set; }
        internal CliMultiStringSwitch SwitchIncludeServerEngineObjects { get; set; }
        internal CliMultiStringSwitch SwitchIncludeServerObjects { get; set; }
        internal CliMultiStringSwitch SwitchIncludeSharePointFarm { get; set; }
        internal CliMultiStringSwitch SwitchIncludeTableauOnlineSites { get; set; }
        internal CliMultiStringSwitch SwitchIncludeTableauServerSites { get; set; }
        internal CliBooleanSwitch SwitchIntermediaryFilesKeep { get; set; }
        internal CliStringSwitch SwitchIntermediaryFilesLocation { get; set; }
        internal CliIntegerSwitch SwitchMaxChildrenDepthLevel { get; set; }
        internal CliEnumSwitch SwitchOptionalItems { get; set; }
        internal CliStringSwitch SwitchOptionPresets { get; set; }
        internal CliStringSwitch SwitchOutputDirectory { get; set; }
        internal CliEnumSwitch SwitchOutputFormat { get; set; }
        internal CliStringSwitch SwitchOutputName { get; set; }
        internal CliEnumSwitch SwitchPerfomanceIntensive { get; set; }
        internal CliStringSwitch SwitchProject { get; set; }
        internal CliBooleanSwitch2 SwitchRegionCollapsed { get; set; }
        internal CliBooleanSwitch SwitchServerEngineObjectsAll { get; set; }
        internal CliBooleanSwitch SwitchServerEngineObjectsNone { get; set; }
        internal CliMultiStringSwitch SwitchServerEngineOptions { get; set; }
        internal CliBooleanSwitch SwitchServerObjectsAll { get; set; }
        internal CliBooleanSwitch SwitchServerObjectsNone { get; set; }
        internal CliStringSwitch SwitchStylesheetFile { get; set; }
        internal CliBooleanSwitch SwitchTextBold { get; set; }
        internal CliBooleanSwitch SwitchTextBoldFooter { get; set; }
        internal CliBooleanSwitch SwitchTextBoldHeader { get; set; }
        internal CliBooleanSwitch SwitchTextItalic { get; set; }
        internal CliBooleanSwitch SwitchTextItalicFooter { get; set; }
        internal CliBooleanSwitch SwitchTextItalicHeader { get; set; }
        internal CliBooleanSwitch SwitchTextUnderline { get; set; }
        internal CliBooleanSwitch SwitchTextUnderlineFooter { get; set; }
        internal CliBooleanSwitch SwitchTextUnderlineHeader { get; set; }
        internal CliStringSwitch SwitchTitle { get; set; }
        internal CliStringSwitch SwitchTopText { get; set; }
        internal CliBooleanSwitch SwitchTreatAsExclude { get; set; }
        internal CliBooleanSwitch SwitchTreatAsExcludeServerSelection { get; set; }

        /// <summary>
        /// Copies parsed values onto options only for switches whose IsApplied is true, so values
        /// already in options survive for switches not given. Object-type switches go through
        /// reflection; the five detail switches are assigned directly. Example: with table_options
        /// given, otype is ObjectType.Table, whose row has DumpType DumpTableOptions. SetValue then
        /// finds the DbOptions property of that type and sets its Options property to the switch
        /// value.
        /// </summary>
        public virtual void UpdateDocOptions(DocOptions options) {
            // Every key was added from m_objectOptions, and a repeated ObjectType would already
            // have thrown there. So each key matches exactly one table row.
            foreach (ObjectType otype in m_swObjectOptionsSwitches.Keys) {
                CliEnumSwitch s = m_swObjectOptionsSwitches[otype];

                if (s.IsApplied) {
                    // Linear scan over the 31 rows. The loop does not stop at the match, but
                    // because ObjectType is unique in the table, only one row sets a value.
                    foreach (ObjectTypeInfo oti in m_objectOptions) {
                        if (oti.ObjectType == otype) {
                            // The value is passed on as object. PropertyInfo.SetValue throws
                            // ArgumentException if it is not assignable to the target property's
                            // type.
                            object val = s.Value;

                            // "Options" is looked up on the object held by the matching DbOptions
                            // property. Every DumpType in m_objectOptions therefore needs a public
                            // Options property.
                            SetValue(options, oti.DumpType, "Options", val);
                        }
                    }
                }
            }

            // Each detail value is cast to the enum type its switch was created with in
            // CreateSwitches. Changing a switch's enum there means changing the matching cast
            // here.
            if (m_switchDatabaseDetails.IsApplied) {
                options.DbOptions.DbDetails.Options = (DatabaseDetailsOptionTypes)m_switchDatabaseDetails.Value;
            }
            // Server details go straight to options.SvrOptions.Options, without the DbDetails
            // level used for database details.
            if (m_switchServerDetails.IsApplied) {
                options.SvrOptions.Options = (ServerOptionsInfos)m_switchServerDetails.Value;
            }
            if (m_switchTableauDetails.IsApplied) {
                options.TableauOptions.Options = (TableauOptionTypes)m_switchTableauDetails.Value;
            }
            // SharePoint object details are written to an Objects property; the other four detail
            // switches write an Options property.
            if (m_switchSharePointObjectDetails.IsApplied) {
                options.SharePointObjects.Objects = (SharePointObjectTypes)m_switchSharePointObjectDetails.Value;
            }
            if (m_switchSharePointOptionsDetails.IsApplied) {
                options.SharePointOptions.Options = (SharePointOptionTypes)m_switchSharePointOptionsDetails.Value;
            }
        }

        /// <summary>
        /// Builds one enum switch per m_objectOptions row, keyed by ObjectType in
        /// m_swObjectOptionsSwitches and added to the ObjectOptions category. It then creates the
        /// database, server, Tableau and SharePoint detail switches in the Specific category. A
        /// second call would throw on the first SortedList.Add, because the keys are already
        /// present.
        /// </summary>
        protected virtual void CreateSwitches() {
            for (int i = 0; i < m_objectOptions.Length; ++i) {
                ObjectTypeInfo info = m_objectOptions[i];

                // ShortName goes first and FullName second, matching the short-then-long order of
                // every other switch constructor here, while ObjectTypeInfo itself takes the full
                // name first.
                m_swObjectOptionsSwitches.Add(info.ObjectType, new CliEnumSwitch(info.ShortName, info.FullName, info.Help
                                , info.EnumType, info.DefaultValue));
                // Adds the very instance just stored in the map, so the category and
                // m_swObjectOptionsSwitches refer to the same switch object.
                m_objectTypeSwitches.Add(m_swObjectOptionsSwitches[info.ObjectType]);
            }

            // All five detail switches default to the None member of their enum.
            m_switchDatabaseDetails = new CliEnumSwitch("dbd", "database_details", CliStrings.DatabaseDetailsHelp
                , typeof(DatabaseDetailsOptionTypes), DatabaseDetailsOptionTypes.None);
            m_specificSwitches.Add(m_switchDatabaseDetails);
            m_switchServerDetails = new CliEnumSwitch("srd", "server_details", CliStrings.ServerDetailsHelp, typeof(ServerOptionsInfos), ServerOptionsInfos.None);
            m_specificSwitches.Add(m_switchServerDetails);
            m_switchTableauDetails = new CliEnumSwitch("tsd", "tableau_server_details", CliStrings.TableauDetailsHelp, typeof(TableauOptionTypes), TableauOptionTypes.None);
            m_specificSwitches.Add(m_switchTableauDetails);
            m_switchSharePointOptionsDetails = new CliEnumSwitch("spopt", "sharepoint_server_options_details", CliStrings.SharePointOptionsDetailsHelp, typeof(SharePointOptionTypes), SharePointOptionTypes.None);
            m_specificSwitches.Add(m_switchSharePointOptionsDetails);
            m_switchSharePointObjectDetails = new CliEnumSwitch("spobj", "sharepoint_server_object_details", CliStrings.SharePointObjectsDetailsHelp, typeof(SharePointObjectTypes), SharePointObjectTypes.None);
            m_specificSwitches.Add(m_switchSharePointObjectDetails);
        }

        /// <summary>
        /// Sets a public instance property by name through reflection. If obj has no such property,
        /// GetProperty returns null and the call throws NullReferenceException; a null obj fails at
        /// GetType.
        /// </summary>
        private static void SetValue(object obj, string propName, object val) {
            obj.GetType().GetProperty(propName).SetValue(obj, val, null);
        }

        /// <summary>
        /// Scans the public properties of DbOptions for the first one whose declared type equals
        /// specOptions, reads its value and sets propName on that value. The match is exact type
        /// equality, so a property declared as a base type or interface of specOptions is not
        /// matched.
        /// </summary>
        private static void SetValue(DocOptions options, Type specOptions, string propName, object val) {
            foreach (PropertyInfo pi in options.DbOptions.GetType().GetProperties()) {
                if (pi.PropertyType == specOptions) {
                    SetValue(pi.GetValue(options.DbOptions, null), propName, val);
                    return;
                }
            }

            // Reached only when no DbOptions property has type specOptions. The message names
            // propName and specOptions.
            throw new ArgumentException(propName + " is not found in " + specOptions.Name);
        }

        /// <summary>
        /// Immutable description of one m_objectOptions row: every property is get-only and set
        /// only in the constructor.
        /// </summary>
        private class ObjectTypeInfo {
            /// <summary>
            /// Argument order is object type, parse enum, DbOptions member type, full name, short
            /// name, help, default. The table rows therefore list the long switch name before the
            /// short one.
            /// </summary>
            public ObjectTypeInfo(ObjectType otype, Type enumType, Type dumpType, string fullName, string shortName
                            , string help, long defaultValue) {
                ObjectType = otype;
                DumpType = dumpType;
                FullName = fullName;
                ShortName = shortName;
                Help = help;
                DefaultValue = defaultValue;
                EnumType = enumType;
            }

            /// <summary>
            /// Passed to CliEnumSwitch as the switch default; every row in the table uses 0L.
            /// </summary>
            public long DefaultValue {
                get;
            }
            /// <summary>
            /// Type of the DbOptions property that UpdateDocOptions locates through SetValue and
            /// writes the switch value into.
            /// </summary>
            public Type DumpType {
                get;
            }

            /// <summary>
            /// Enum type the CliEnumSwitch for this object type parses its value into.
            /// </summary>
            public Type EnumType {
                get;
            }
            public string FullName {
                get;
            }
            public string Help {
                get;
            }
            public ObjectType ObjectType {
                get;
            }
            public string ShortName {
                get;
            }
        }
    }
}
