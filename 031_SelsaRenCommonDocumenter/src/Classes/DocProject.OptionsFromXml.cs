/*
 * Copies a saved project's settings from XML into the project's Options tree. It reads two sets of
 * child elements of the given node. The first set is flat "Option" elements whose id picks a
 * property and whose val holds the value. The second set is XS_OPTIONS_PROFILE elements that are
 * each passed whole to a per-object options importer. The PartForLoad argument limits which
 * settings are applied, so one method serves both full and partial loads. A few
 * performance-intensive flags are collected in locals during the pass and written back at the end,
 * after every other setting has been applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using SelsaRen.Common.Analytics.GaLibrary;
using SelsaRen.Common.Analytics.GaLibrary.Shared;
using SelsaRen.Common.Documenter.Classes.Analytics;
using SelsaRen.Common.Documenter.Classes.Bookmarks;
using SelsaRen.Common.Documenter.Classes.Custom_documentation;
using SelsaRen.Common.Documenter.Classes.Custom_documentation.Tree;
using SelsaRen.Common.Documenter.Classes.Feedback;
using SelsaRen.Common.Documenter.Classes.InnoSetupUI;
using SelsaRen.Common.Documenter.Classes.InnoSetupUI.Enums;
using SelsaRen.Common.Documenter.Classes.InnoSetupUI.Utils;
using SelsaRen.Common.Documenter.Classes.InnoSetupUI.Values;
using SelsaRen.Common.Documenter.Classes.Licensing;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Options.Servers;
using SelsaRen.Common.Documenter.Classes.Servers;
using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Documenter.Classes.SRS;
using SelsaRen.Common.Documenter.Enums;
using SelsaRen.Common.Licensing.Common.Models;
using SelsaRen.Common.MsSQL.Utils;
using SelsaRen.Common.MsSQL.Utils.Loggable;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.Common;
using SelsaRen.Common.ServerLoader.Common.Extensions;
using SelsaRen.Common.Shared;
using SSASLoader;
using SelsaRen.Common.SsisLoader;
using SSRSLoader;
using SelsaRen.Common.TableauLoader;
using SelsaRen.Common.Utils;
using SelsaRen.Common.Dependency.Analyzer;
using SelsaRen.Common.DependencyExplorer.DependencyGraph.Model;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.Documenter.Classes.Usage_Analytics;
using SelsaRen.Common.Documenter.DependencyGraph;
using SelsaRen.Common.Documenter.Enums.ProjectOptions;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Parsers;
using SelsaRen.Common.TableauAPI;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    public partial class DocProject : Project, IProjectFactory2, IProjectFactory
    {
        /// <summary>
        /// Applies the settings under optionsNode to Options. Only entries whose group matches
        /// loading are used, and PartForLoad.All accepts every group. ot is passed on to the
        /// pattern importer only. version picks the legacy text formats of page orientation, page
        /// size and top/bottom content when it is below 2015. The method returns nothing; all
        /// results land in Options, RunNowMode and the other project members set along the way.
        /// </summary>
        public void OptionsFromXml(XmlNode optionsNode, PartForLoad loading, ObjectType ot, int version)
        {
            // The relative XPath "Option" selects only the direct child elements with that name;
            // deeper or differently named elements are not visited by this first loop.
            IEnumerator en = optionsNode.SelectNodes("Option").GetEnumerator();
            // These four locals are written back to PerformanceIntensive after both loops. Their
            // starting values are therefore what those flags end up as when no matching entry was
            // applied, for example when loading is not OptionalItems or All. In that case Ddl and
            // ResultSet become true and Bookmarks becomes false, and StatisticalDataAnalysis
            // becomes false unless a Table profile was imported.
            bool bDdl = true;
            bool bStatisticalDataAnalysis = false;
            bool bResultSet = true;
            bool bBookmarks = false;

            // Elements are handled in document order, so if the same id appears twice the later
            // value overwrites the earlier one.
            while (en.MoveNext())
            {
                XmlNode node = en.Current as XmlNode;

                // The indexer returns null for a missing attribute. An element without id makes
                // attrId.Value throw, and a case that reads val throws when val is absent; neither
                // case is caught here.
                XmlAttribute attrId = node.Attributes["id"];
                XmlAttribute attrVal = node.Attributes["val"];

                // An id that matches no case is skipped silently, so unknown or retired settings
                // in a file do not stop the load.
                switch (attrId.Value)
                {
                    case "Info":
                        // Every case starts with this kind of guard. If the requested part is
                        // neither this setting's group nor All, the case breaks, and the property
                        // keeps whatever value it had before the call.
                        if (loading != PartForLoad.DbInfo && loading != PartForLoad.All)
                            break;
                        // This boolean is stored as a number. short.Parse followed by
                        // Convert.ToBoolean(short) turns "0" into false and any other integer,
                        // such as "1" or "-1", into true. Text such as "True" throws
                        // FormatException here.
                        Options.DbOptions.Info = Convert.ToBoolean(short.Parse(attrVal.Value, System.Globalization.CultureInfo.InvariantCulture),
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DocumentServerProperties":
                        // The server-level document switches are applied only on a full load; no
                        // partial PartForLoad value reaches them.
                        if (loading != PartForLoad.All)
                            break;
                        // Unlike the numeric flags, this value goes through
                        // Convert.ToBoolean(string), which accepts "True" or "False" in any letter
                        // case and throws on "1" or "0".
                        Options.DocumentServerProperties = Convert.ToBoolean(attrVal.Value,
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DocumentServerObjects":
                        if (loading != PartForLoad.All)
                            break;
                        Options.DocumentServerObjects = Convert.ToBoolean(attrVal.Value,
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "DocumentServerEngineObjects":
                        if (loading != PartForLoad.All)
                            break;
                        Options.DocumentServerEngineObjects = Convert.ToBoolean(attrVal.Value,
                            System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case "IncludeSystemObjects":
                        if (loading != PartForLoad.DbInfo && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.PerformanceIntensive.IncludeSystemObjects = Convert.ToBoolean(short.Parse(attrVal.Value,
                            CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DocTitleTemplate":
                        // The naming templates are stored exactly as written in the file, with no
                        // parsing or validation at load time.
                        if (loading != PartForLoad.OutputNaming && loading != PartForLoad.All)
                            break;
                        Options.DocTitleTemplate = attrVal.Value;
                        break;
                    case "DocFilenameTemplate":
                        if (loading != PartForLoad.OutputNaming && loading != PartForLoad.All)
                            break;
                        Options.DocFileNameTemplate = attrVal.Value;
                        break;
                    case "Help2NamespaceTemplate":
                        if (loading != PartForLoad.OutputNaming && loading != PartForLoad.All)
                            break;
                        Options.Help2NamespaceTemplate = attrVal.Value;
                        break;
                    case "Help2TitleIdTemplate":
                        if (loading != PartForLoad.OutputNaming && loading != PartForLoad.All)
                            break;
                        Options.Help2TitleIdTemplate = attrVal.Value;
                        break;
                    case "TopContent":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // For versions below 2015 the raw text is first passed to ParseTopContent.
                        // It is then stored unchanged either way, so newer files only store it.
                        if (version < 2015)
                            ParseTopContent(attrVal.Value);
                        Options.TopContent = attrVal.Value;
                        break;
                    case "BottomContent":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        if (version < 2015)
                            ParseBottomContent(attrVal.Value);
                        Options.BottomContent = attrVal.Value;
                        break;
                    case "PageOrientation":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // Files older than version 2015 store the orientation as an enum name;
                        // newer ones store its numeric value.
                        if (version < 2015)
                        {
                            // The result starts as the value 1 and changes only when the text
                            // equals the Landscape name, compared case-insensitively. For example,
                            // "landscape" gives Landscape, while "Portrait" or an empty string
                            // keeps the value 1.
                            short pageOrientation = 1;
                            if (string.Equals(attrVal.Value, PageOrientation.Landscape.ToString(),
                                StringComparison.InvariantCultureIgnoreCase))
                                pageOrientation = (short)PageOrientation.Landscape;
                            Options.PageOrientation = (PageOrientation)pageOrientation;
                        }
                        else
                            Options.PageOrientation =
                                (PageOrientation)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "PageSize":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        if (version < 2015)
                        {
                            // The starting value 1 is always replaced, because every branch of the
                            // switch below assigns ps.
                            short ps = 1;
                            switch (attrVal.Value)
                            {
                                // The match is case-sensitive, so "a3" does not count as A3.
                                case "A3":
                                    ps = (short)PageSize.A3;
                                    break;
                                case "A4":
                                    ps = (short)PageSize.A4;
                                    break;
                                // Any name other than "A3", including "A4", an unknown size or
                                // empty text, maps to A4.
                                default:
                                    ps = (short)PageSize.A4;
                                    break;
                            }
                            Options.PageSize = (PageSize)ps;
                        }
                        else
                            Options.PageSize = (PageSize)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextFontFamilyHeader":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // The font family is a numeric enum value cast without a range check, so
                        // an undefined number is kept as it is.
                        Options.CustomTextFontFamilyHeader =
                            (CustomTextFont)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextFontFamilyFooter":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextFontFamilyFooter =
                            (CustomTextFont)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomHeaderText":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomHeaderText = attrVal.Value;
                        break;
                    case "CustomFooterText":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomFooterText = attrVal.Value;
                        break;
                    case "CustomTextSizeHeader":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // Font sizes are parsed as plain integers. Any Int32 value, including zero
                        // or a negative number, is accepted here, and text that is not a number
                        // throws FormatException out of the method.
                        Options.CustomTextSizeHeader = Int32.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextSizeFooter":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextSizeFooter = Int32.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "HeaderTextColor":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // Colours are stored as hex text and converted by DocCommon.ColorFromHex;
                        // the conversion's own rules decide how malformed text is handled.
                        Options.HeaderTextColor = DocCommon.ColorFromHex(attrVal.Value);
                        break;
                    case "FooterTextColor":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.FooterTextColor = DocCommon.ColorFromHex(attrVal.Value);
                        break;
                    case "ImagePosition":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.ImagePosition =
                            (CustomTextPosition)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextAlignHeader":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // The stored number is cast directly to the Windows Forms
                        // HorizontalAlignment enum, so it must match that enum's numeric values.
                        Options.CustomTextAlignHeader =
                            (System.Windows.Forms.HorizontalAlignment)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextAlignFooter":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextAlignFooter =
                            (System.Windows.Forms.HorizontalAlignment)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextBoldHeader":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // Bold, italic and underline use the "True"/"False" text form rather than
                        // the numeric form used by most other flags in this switch.
                        Options.CustomTextBoldHeader = Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextBoldFooter":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextBoldFooter = Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextItalicHeader":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextItalicHeader = Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextItalicFooter":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextItalicFooter = Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextUnderlineHeader":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextUnderlineHeader =
                            Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextUnderlineFooter":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        Options.CustomTextUnderlineFooter =
                            Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "CustomTextImagePath":
                        if (loading != PartForLoad.CustomText && loading != PartForLoad.All)
                            break;
                        // The image path is stored as given. Nothing here checks that the file
                        // exists.
                        Options.CustomTextImagePath = attrVal.Value;
                        break;
                    case "UserDefinedStyleSheet":
                        if (loading != PartForLoad.Style && loading != PartForLoad.All)
                            break;
                        Options.UserDefinedStyleSheet = attrVal.Value;
                        break;
                    case "VS2005Style":
                        if (loading != PartForLoad.Style && loading != PartForLoad.All)
                            break;
                        // VS2005Style and StyleFormat both set StyleFormat, and whichever element
                        // comes later in the file wins. For example, "1" here gives
                        // VisualStudioClassic and "0" gives Word, but a later StyleFormat element
                        // replaces that result.
                        Options.StyleFormat = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture) ? StyleOptionType.VisualStudioClassic : StyleOptionType.Word;
                        break;
                    case "StyleFormat":
                        if (loading != PartForLoad.Style && loading != PartForLoad.All)
                            break;
                        // StyleFormat is a direct numeric cast to StyleOptionType, applied as
                        // given.
                        Options.StyleFormat = (StyleOptionType)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "MakeCollapsibleSections":
                        if (loading != PartForLoad.Style && loading != PartForLoad.All)
                            break;
                        Options.IsCollapsibleSections = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "MakeSectionsCollapsed":
                        if (loading != PartForLoad.Style && loading != PartForLoad.All)
                            break;
                        Options.IsSectionsCollapsed = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ExtPropName":
                        if (loading != PartForLoad.ExtendedProperties && loading != PartForLoad.All)
                            break;
                        // This is the only setting in the ExtendedProperties group, and it is
                        // stored as plain text.
                        Options.DbOptions.ExtPropName = attrVal.Value;
                        break;
                    case "ShowEmptySections":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.ShowEmptySections = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ShowEmptyNodes":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.ShowEmptyNodes = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ShowSrvNode":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.ShowSrvNode = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ExtProperties":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.ExtProperties = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DataModels":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.DataModels = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ResultSet":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        // The value is also copied to bResultSet, so the final write-back after
                        // the loops keeps it rather than resetting it to the default of true.
                        Options.DbOptions.PerformanceIntensive.ResultSet =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        // must overwrite this so it is considered valid during the load phase (when the table issue will occur)
                        bResultSet = Options.DbOptions.PerformanceIntensive.ResultSet;
                        break;
                    case "Glossary":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.Glossary = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ShowDefaultOwner":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.OptionalItems.ShowDefaultOwner =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "DDL":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        // Ddl is parsed twice from the same text, once into the option and once
                        // into bDdl. Both results are always equal, and bDdl is what survives the
                        // final write-back.
                        Options.DbOptions.PerformanceIntensive.Ddl =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        bDdl = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "GroupOwner":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.GroupOwner =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "GroupFilegroup":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.GroupFilegroup =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "GroupPartitionScheme":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.GroupPartitionScheme =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "ShowWordToc":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.ShowWordToc = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "GraphicalScale":
                        if (loading != PartForLoad.GraphicalDependencies && loading != PartForLoad.All)
                            break;
                        // Scale and depth are plain integers with no range check here.
                        Options.DbOptions.GdScale = Int32.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "MaxChildrenDepthLevel":
                        if (loading != PartForLoad.GraphicalDependencies && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.MaxChildrenDepthLevel = Int32.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "GraphicalDependencyType":
                        if (loading != PartForLoad.GraphicalDependencies && loading != PartForLoad.All)
                            break;
                        // The dependency display type and layout are numeric enum casts, and
                        // undefined values are not rejected.
                        Options.DbOptions.GdDependencyType =
                            (DependencyDisplayType)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "GraphicalDependencyLayout":
                        if (loading != PartForLoad.GraphicalDependencies && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.GdDependencyLayout =
                            (LayoutType)short.Parse(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                    case "DependencyUseShortName":
                        if (loading != PartForLoad.GraphicalDependencies && loading != PartForLoad.All)
                            break;
                        Options.DbOptions.DependencyUseShortName =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        break;
                    case "PerformanceIntensive":
                        if (loading != PartForLoad.PerfomanseIntensive && loading != PartForLoad.All)
                            break;
                        // The value is parsed as a long and then narrowed to int before the enum
                        // cast, so the flag set the enum can hold is limited to 32 bits.
                        Options.DbOptions.PerformanceIntensive.Options =
                            (PerfomanceIntensiveOptions)((int)long.Parse(attrVal.Value, CultureInfo.InvariantCulture));
                        break;
                    case "OutputFormat":
                        if (loading != PartForLoad.Options && loading != PartForLoad.All)
                            break;
                        // Unlike most cases, this one is wrapped in try/catch. A bad value is
                        // logged, the output format keeps its previous value and the loop goes on
                        // to the next element.
                        try
                        {
                            // The stored number is shifted by one when m_oldOutputFormat is set.
                            // For example, "2" becomes OutputFormatEnum value 3 in that case and
                            // stays 2 otherwise.
                            Options.OutputOptions.Options =
                                (OutputFormatEnum)(int.Parse(attrVal.Value, CultureInfo.InvariantCulture) + (m_oldOutputFormat ? 1 : 0));
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                        break;
                    case "CopyrightLink":
                        if (loading != PartForLoad.Options && loading != PartForLoad.All)
                            break;
                        try
                        {
                            // A plain string assignment, so the catch can only fire if the
                            // property setter itself throws. Such a failure is logged and does not
                            // stop the load.
                            Options.CopyrightLink = attrVal.Value;
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                        break;
                    case "CopyrightComments":
                        if (loading != PartForLoad.Options && loading != PartForLoad.All)
                            break;
                        try
                        {
                            Options.CopyrightComments = attrVal.Value;
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }

                        break;
                    case "CopyrightText":
                        if (loading != PartForLoad.Options && loading != PartForLoad.All)
                            break;
                        try
                        {
                            Options.CopyrightText = attrVal.Value;
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                        break;
                    case "CopyrightAuthor":
                        if (loading != PartForLoad.Options && loading != PartForLoad.All)
                            break;
                        try
                        {
                            Options.CopyrightAuthor = attrVal.Value;
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                        break;
                    case "Bookmarks":
                        if (loading != PartForLoad.OptionalItems && loading != PartForLoad.All)
                            break;
                        // The Bookmarks value is also copied into bBookmarks, so the final
                        // write-back keeps it instead of resetting it to false.
                        Options.DbOptions.PerformanceIntensive.Bookmarks =
                            Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        bBookmarks = Options.DbOptions.PerformanceIntensive.Bookmarks;
                        break;
                    case "RunNowMode":
                        // RunNowMode has no PartForLoad guard, so it is applied on every call,
                        // whatever part is being loaded. A parse failure is logged and ignored.
                        try
                        {
                            RunNowMode = Convert.ToBoolean(short.Parse(attrVal.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                        break;
                    case "DocumentServerEngineProperties":
                        if (loading != PartForLoad.All)
                            break;
                        // This server-engine switch is also limited to full loads, and it uses the
                        // "True"/"False" text form.
                        Options.DocumentServerEngineProperties = Convert.ToBoolean(attrVal.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            // imported project is in old version so check for graphical deps
            if (m_oldProjectFormat)
            {
                // For projects in the old format, a set graphical-dependencies flag also turns on
                // ExplicitlyParse. This runs after the first loop so that it sees the value just
                // loaded.
                if (Options.DbOptions.PerformanceIntensive.GrDeps)
                {
                    Options.DbOptions.PerformanceIntensive.ExplicitlyParse = true;
                }
            }

            // The second pass reads the profile elements with the same id/val layout. Most of them
            // are handed whole to an object-specific importer that reads its own children.
            en = optionsNode.SelectNodes(XS_OPTIONS_PROFILE).GetEnumerator();
            while (en.MoveNext())
            {
                XmlNode node = en.Current as XmlNode;

                XmlAttribute attrId = node.Attributes["id"];
                XmlAttribute attrVal = node.Attributes["val"];

                // As in the first loop, unknown ids are ignored and a missing id attribute throws.
                switch (attrId.Value)
                {
                    case "TSQLFilenames":
                        // Source file names are loaded only for TagFiles or a full load, by the
                        // project's own importer rather than by Options.
                        if (loading == PartForLoad.TagFiles || loading == PartForLoad.All)
                            ImportFromXmlTsqlSourceFileNames(node);
                        break;
                    case "Patterns":
                        // The pattern importer is told whether this is a full load and is given
                        // ot, so it can narrow what it replaces on a partial load.
                        if (loading == PartForLoad.ObjectSelection || loading == PartForLoad.All)
                            Options.ImportFromXmlPatterns(node, loading == PartForLoad.All, ot);
                        break;
                    case "Table":
                        if (loading == PartForLoad.Table || loading == PartForLoad.All)
                        {
                            // The statistical-analysis flag is read right after the table options
                            // import. The value is taken into the local so the final write-back
                            // keeps it instead of resetting it to false.
                            Options.DbOptions.TableOptions.ImportFromXml(node);
                            // must overwrite this so it is considered valid during the load phase (when the table issue will occur) 
                            bStatisticalDataAnalysis = Options.DbOptions.TableOptions.StatisticalDataAnalysis;
                        }
                        break;
                    case "View":
                        if (loading == PartForLoad.View || loading == PartForLoad.All)
                            Options.DbOptions.ViewOptions.ImportFromXml(node);
                        break;
                    case "Trigger":
                        if (loading == PartForLoad.Trigger || loading == PartForLoad.All)
                            Options.DbOptions.TriggerOptions.ImportFromXml(node);
                        break;
                    case "Assembly":
                        if (loading == PartForLoad.Assembly || loading == PartForLoad.All)
                            Options.DbOptions.AssemblyOptions.ImportFromXml(node);
                        break;
                    case "Sequence":
                        if (loading == PartForLoad.Sequence || loading == PartForLoad.All)
                            Options.DbOptions.SequenceOptions.ImportFromXml(node);
                        break;
                    case "SearchPropertyList":
                        if (loading == PartForLoad.SearchProperty || loading == PartForLoad.All)
                            Options.DbOptions.SearchPropertyOptions.ImportFromXml(node);
                        break;
                    case "Synonym":
                        if (loading == PartForLoad.Synonym || loading == PartForLoad.All)
                            Options.DbOptions.SynonymOptions.ImportFromXml(node);
                        break;
                    case "PartitionFunction":
                        // Partition functions share the Function group, so loading
                        // PartForLoad.Function imports both partition function and function
                        // options.
                        if (loading == PartForLoad.Function || loading == PartForLoad.All)
                            Options.DbOptions.PartitionFunctionOptions.ImportFromXml(node);
                        break;
                    case "PartitionScheme":
                        if (loading == PartForLoad.PartitionScheme || loading == PartForLoad.All)
                            Options.DbOptions.PartitionSchemeOptions.ImportFromXml(node);
                        break;
                    case "FullTextCatalog":
                        if (loading == PartForLoad.FullTextCatalog || loading == PartForLoad.All)
                            Options.DbOptions.FullTextCatalogOptions.ImportFromXml(node);
                        break;
                    case "FullTextStoplist":
                        if (loading == PartForLoad.FullTextStoplist || loading == PartForLoad.All)
                            Options.DbOptions.FullTextStoplistOptions.ImportFromXml(node);
                        break;
                    case "Schema":
                        if (loading == PartForLoad.Schema || loading == PartForLoad.All)
                            Options.DbOptions.SchemaOptions.ImportFromXml(node);
                        break;
                    case "XMLSchemaCollection":
                        if (loading == PartForLoad.XMLSchemaCollection || loading == PartForLoad.All)
                            Options.DbOptions.XmlSchemaCollectionOptions.ImportFromXml(node);
                        break;
                    case "DDLTrigger":
                        if (loading == PartForLoad.DDLTrigger || loading == PartForLoad.All)
                            Options.DbOptions.DdlTriggerOptions.ImportFromXml(node);
                        break;
                    case "MessageType":
                        if (loading == PartForLoad.MessageType || loading == PartForLoad.All)
                            Options.DbOptions.MessageTypeOptions.ImportFromXml(node);
                        break;
                    case "Contract":
                        if (loading == PartForLoad.Contract || loading == PartForLoad.All)
                            Options.DbOptions.ContractOptions.ImportFromXml(node);
                        break;
                    case "Queue":
                        if (loading == PartForLoad.Queue || loading == PartForLoad.All)
                            Options.DbOptions.QueueOptions.ImportFromXml(node);
                        break;
                    case "Service":
                        if (loading == PartForLoad.Service || loading == PartForLoad.All)
                            Options.DbOptions.ServiceOptions.ImportFromXml(node);
                        break;
                    case "Route":
                        if (loading == PartForLoad.Route || loading == PartForLoad.All)
                            Options.DbOptions.RouteOptions.ImportFromXml(node);
                        break;
                    case "AsymmetricKey":
                        if (loading == PartForLoad.AsymmetricKey || loading == PartForLoad.All)
                            Options.DbOptions.AsymmetricKeyOptions.ImportFromXml(node);
                        break;
                    case "Certificate":
                        if (loading == PartForLoad.Certificate || loading == PartForLoad.All)
                            Options.DbOptions.CertificateOptions.ImportFromXml(node);
                        break;
                    case "SymmetricKey":
                        if (loading == PartForLoad.SymmetricKey || loading == PartForLoad.All)
                            Options.DbOptions.SymmetricKeyOptions.ImportFromXml(node);
                        break;
                    case "EventNotification":
                        if (loading == PartForLoad.EventNotification || loading == PartForLoad.All)
                            Options.DbOptions.EventNotificationOptions.ImportFromXml(node);
                        break;
                    case "RemoteServiceBinding":
                        if (loading == PartForLoad.RemoteServiceBinding || loading == PartForLoad.All)
                            Options.DbOptions.RemoteServiceBindingOptions.ImportFromXml(node);
                        break;
                    case "Procedure":
                        if (loading == PartForLoad.Procedure || loading == PartForLoad.All)
                            Options.DbOptions.ProcedureOptions.ImportFromXml(node);
                        break;
                    case "Function":
                        if (loading == PartForLoad.Function || loading == PartForLoad.All)
                            Options.DbOptions.FunctionOptions.ImportFromXml(node);
                        break;
                    case XS_SERVER:
                        // Server options have no PartForLoad guard and are imported on every call.
                        Options.SvrOptions.ImportFromXml(node);

                        if (m_oldProjectFormat)
                        {
                            // Old-format projects also carry server selections inside this
                            // element, and these are converted by a separate importer after the
                            // normal server import.
                            ImportOldProjectServerSelectionsFromXml(node);
                        }
                        break;
                    case "Datatype":
                        if (loading == PartForLoad.DataType || loading == PartForLoad.All)
                            Options.DbOptions.DataTypeOptions.ImportFromXml(node);
                        break;
                    case "Rule":
                        if (loading == PartForLoad.Rule || loading == PartForLoad.All)
                            Options.DbOptions.RuleOptions.ImportFromXml(node);
                        break;
                    case "Default":
                        if (loading == PartForLoad.Default || loading == PartForLoad.All)
                            Options.DbOptions.DefaultOptions.ImportFromXml(node);
                        break;
                    case "User":
                        if (loading == PartForLoad.User || loading == PartForLoad.All)
                            Options.DbOptions.UserOptions.ImportFromXml(node);
                        break;
                    case "Role":
                        if (loading == PartForLoad.Role || loading == PartForLoad.All)
                            Options.DbOptions.RoleOptions.ImportFromXml(node);
                        break;
                    case "SSIS":
                        // SSIS, SSAS, SSRS, Tableau and the SharePoint entries each go to their
                        // own options object, gated by their own PartForLoad group or All.
                        if (loading == PartForLoad.SSIS || loading == PartForLoad.All)
                            Options.SsisOptions.ImportFromXml(node);
                        break;
                    case "SSAS":
                        if (loading == PartForLoad.SSAS || loading == PartForLoad.All)
                            Options.SsasOptions.ImportFromXml(node);
                        break;
                    case "SSRS":
                        if (loading == PartForLoad.SSRS || loading == PartForLoad.All)
                            Options.SsrsOptions.ImportFromXml(node);
                        break;
                    case "Tableau":
                        if (loading == PartForLoad.Tableau || loading == PartForLoad.All)
                            Options.TableauOptions.ImportFromXml(node);
                        break;
                    case "SharePointObjects":
                        if (loading == PartForLoad.SharePointObjects || loading == PartForLoad.All)
                            Options.SharePointObjects.ImportFromXml(node);
                        break;
                    case "SharePoint":
                        if (loading == PartForLoad.SharePoint || loading == PartForLoad.All)
                            Options.SharePointOptions.ImportFromXml(node);
                        break;
                    case "OutputFormat":
                        if (loading == PartForLoad.Options || loading == PartForLoad.All)
                        {
                            try
                            {
                                // The same output-format conversion and offset as in the first
                                // loop. Because this loop runs second, a profile OutputFormat
                                // replaces any value set by an Option element.
                                Options.OutputOptions.Options =
                                       (OutputFormatEnum)(int.Parse(attrVal.Value, CultureInfo.InvariantCulture) + (m_oldOutputFormat ? 1 : 0));
                            }
                            catch (Exception ex)
                            {
                                Logger.Exception(ex);
                            }
                        }
                        break;
                }
            }
            // overwrite values so that they are considered properly during the import
            Options.DbOptions.PerformanceIntensive.Ddl = bDdl;
            Options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis = bStatisticalDataAnalysis;
            Options.DbOptions.PerformanceIntensive.ResultSet = bResultSet;
            Options.DbOptions.PerformanceIntensive.Bookmarks = bBookmarks;
        }
    }
}
