/*
 * Renders SQL text as syntax-coloured HTML for reports. HighlighSyntax picks the theme, may
 * truncate the text, writes every formatter option for that theme, parses the text with a new
 * Microsoft SQL Server parser and converts it to HTML. RemoveFormatting then strips line breaks
 * and spacing entities from the markup. SetupFormatterOptions reads s_theme, so the theme must be
 * assigned before it runs.
 */
using System;
using System.Linq;
using SelsaRen.Monitor.Reporting.InputOutput;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.Units.lzbasetype;

namespace SelsaRen.Monitor.Reporting.Helper
{
    /// <summary>
    /// Static state shared by every call: the theme and parser fields and the global gFmtOpt
    /// options are overwritten on each highlight, so calls take turns under one lock.
    /// </summary>
    public static class GuduSqlParser
    {
        /// <summary>
        /// Guards s_theme, s_sqlparser and the global gFmtOpt for the whole span from theme choice
        /// to HTML output.
        /// </summary>
        private static readonly object s_lock = new object();
        /// <summary>
        /// Assigned at the start of each locked call and read only by SetupFormatterOptions.
        /// </summary>
        private static Theme s_theme;
        /// <summary>
        /// Replaced with a new parser on every call and kept only until the HTML is produced.
        /// </summary>
        private static TGSqlParser s_sqlparser;

        /// <summary>
        /// Highlights sql syntax
        /// </summary>
        /// <param name="content">Content that will be highlited</param>
        /// <returns>Content with syntax highlighting</returns>
        public static string HighlighSyntax(string content)
        {
            // This exact placeholder text is returned unchanged, without taking the lock or
            // running the parser.
            if (content == "Query not available")
            {
                return content;
            }

            lock (s_lock)
            {
                // The default-theme setting forces Light; otherwise the theme is looked up for the
                // name of the current thread's principal.
                s_theme = ThemeHelper.Instance.UseDefaultTheme ? Theme.Light : ReportGenerator.Messenger.GetCurrentUserTheme(System.Threading.Thread.CurrentPrincipal.Identity.Name);
                // When the service option is on, the text goes through Truncate with a limit of
                // 500 before parsing.
                content = ServiceOptions.Instance.LimitReportQueryTo500Chars ? content.Truncate(500) : content;

                // Must follow the theme assignment above, because the colours it writes depend on
                // s_theme.
                SetupFormatterOptions();
                s_sqlparser = new TGSqlParser(TDbVendor.DbVMssql);
                s_sqlparser.SqlText.Text = content;
                // The result is computed and returned inside the lock, so no other call can change
                // the options before ToHtml finishes.
                return RemoveFormatting(s_sqlparser.ToHtml(TOutputFmt.ofhtml));
            }
        }

        /// <summary>
        /// Removes unwanted formatting and whitespaces from the output
        /// </summary>
        /// <param name="content">content to clear</param>
        /// <returns>cleared content</returns>
        private static string RemoveFormatting(string content)
        {
            // Line breaks become &nbsp; separators, so splitting on &nbsp; yields tokens with runs
            // of spaces and newlines collapsed into empty entries.
            var contentList = content.Replace("<br/>", string.Empty).Replace("\r\n", "&nbsp;").Split(new[] { "&nbsp;" }, StringSplitOptions.None).ToList();
            // Example: "<span>A</span>&nbsp;&nbsp;B" splits into "<span>A</span>", "" and "B";
            // dropping the empty entry and joining gives "<span>A</span>&nbsp;B", which ends as
            // "<span>A </span>B".
            contentList.RemoveAll(i => i == string.Empty);
            // A separator after a closing span is turned into a plain space inside that span,
            // keeping one space between tokens; every other &nbsp; is then removed.
            return string.Join("&nbsp;", contentList).Replace("</span>&nbsp;", " </span>").Replace("&nbsp;", string.Empty);
        }

        /// <summary>
        /// Sets formatter options
        /// </summary>
        private static void SetupFormatterOptions()
        {
            //do not align columns
            gFmtOpt.Select_Columnlist_Style = TAlignStyle.asStacked;
            gFmtOpt.Select_Columnlist_Comma = TLinefeedsCommaOption.lfAfterComma;
            gFmtOpt.SelectItemInNewLine = false;
            gFmtOpt.AlignAliasInSelectList = false;
            gFmtOpt.TreatDistinctAsVirtualColumn = false;
            gFmtOpt.linenumber_enabled = false;

            gFmtOpt.HighlightingFontname = "Consolas";
            gFmtOpt.HighlightingFontsize = 10;

            // Every case option is set to coNoChange, so the formatter is told to keep each token
            // category's letter case as written.
            gFmtOpt.case_alias_name = TCaseOption.coNoChange;
            gFmtOpt.case_builtinfunc = TCaseOption.coNoChange;
            gFmtOpt.case_column_alias = TCaseOption.coNoChange;
            gFmtOpt.case_column_name = TCaseOption.coNoChange;
            gFmtOpt.case_datatype = TCaseOption.coNoChange;
            gFmtOpt.case_funcname = TCaseOption.coNoChange;
            gFmtOpt.case_identifier = TCaseOption.coNoChange;
            gFmtOpt.case_keywords = TCaseOption.coNoChange;
            gFmtOpt.case_prefix_identitfer = TCaseOption.coNoChange;
            gFmtOpt.case_quoted_identifier = TCaseOption.coNoChange;
            gFmtOpt.case_table_name = TCaseOption.coNoChange;
            gFmtOpt.case_variable_name = TCaseOption.coNoChange;

            // Because gFmtOpt keeps its values between calls, each element is reset first, so
            // colours from an earlier call's theme cannot survive; elements outside indices 0 to
            // 15 and 25 to 29 are set by neither branch below and keep this reset.
            foreach (TLzHighlightingElement element in Enum.GetValues(typeof(TLzHighlightingElement)))
            {
                //default theme per element
                gFmtOpt.HighlightingElements[(int)element].SetForegroundInRGB("#000000");
                gFmtOpt.HighlightingElements[(int)element].StyleBold = false;
                gFmtOpt.HighlightingElements[(int)element].StyleItalic = false;
                gFmtOpt.HighlightingElements[(int)element].StyleStrikeout = false;
                gFmtOpt.HighlightingElements[(int)element].StyleUnderline = false;
            }

            // A theme that is neither Light nor Dark leaves every element in the black, unstyled
            // reset.
            if (s_theme == Theme.Light)
            {
                //classic theme per element
                gFmtOpt.HighlightingElements[12].SetForegroundInRGB("#aa8866");
                // Colours are #RRGGBB strings, and elements given the same colour sit together
                // between blank lines.
                gFmtOpt.HighlightingElements[11].SetForegroundInRGB("#aa8866");
                gFmtOpt.HighlightingElements[26].SetForegroundInRGB("#aa8866");

                gFmtOpt.HighlightingElements[10].SetForegroundInRGB("#aa2222");
                gFmtOpt.HighlightingElements[9].SetForegroundInRGB("#aa2222");

                gFmtOpt.HighlightingElements[1].SetForegroundInRGB("#33aa33");

                gFmtOpt.HighlightingElements[0].SetForegroundInRGB("#000000");
                gFmtOpt.HighlightingElements[25].SetForegroundInRGB("#808080");

                gFmtOpt.HighlightingElements[8].SetForegroundInRGB("#0000FF");
                gFmtOpt.HighlightingElements[15].SetForegroundInRGB("#FF00FF");

                gFmtOpt.HighlightingElements[7].SetForegroundInRGB("#000000");
                gFmtOpt.HighlightingElements[14].SetForegroundInRGB("#808080");
                gFmtOpt.HighlightingElements[13].SetForegroundInRGB("#808080");

                gFmtOpt.HighlightingElements[4].SetForegroundInRGB("#FF00FF");
                gFmtOpt.HighlightingElements[3].SetForegroundInRGB("#000000");
                gFmtOpt.HighlightingElements[6].SetForegroundInRGB("#000000");
                gFmtOpt.HighlightingElements[5].SetForegroundInRGB("#0000FF");
                gFmtOpt.HighlightingElements[2].SetForegroundInRGB("#000000");

                gFmtOpt.HighlightingElements[27].SetForegroundInRGB("#800000");
                gFmtOpt.HighlightingElements[28].SetForegroundInRGB("#800000");
                gFmtOpt.HighlightingElements[29].SetForegroundInRGB("#800000");
            }
            else if (s_theme == Theme.Dark)
            {
                //lightbox theme per element
                gFmtOpt.HighlightingElements[12].SetForegroundInRGB("#bc9458");
                // Writes the same indices as the Light branch; elements 4, 25, 27, 28 and 29 get
                // the same colour in both themes.
                gFmtOpt.HighlightingElements[11].SetForegroundInRGB("#bc9458");
                gFmtOpt.HighlightingElements[26].SetForegroundInRGB("#bc9458");

                gFmtOpt.HighlightingElements[10].SetForegroundInRGB("#ffc66d");
                gFmtOpt.HighlightingElements[9].SetForegroundInRGB("#ffc66d");

                gFmtOpt.HighlightingElements[1].SetForegroundInRGB("#b6b3eb");

                gFmtOpt.HighlightingElements[0].SetForegroundInRGB("#bcbaba");
                gFmtOpt.HighlightingElements[25].SetForegroundInRGB("#808080");

                gFmtOpt.HighlightingElements[8].SetForegroundInRGB("#6d9cbe");
                gFmtOpt.HighlightingElements[15].SetForegroundInRGB("#a5c261");

                gFmtOpt.HighlightingElements[7].SetForegroundInRGB("#bcbaba");
                gFmtOpt.HighlightingElements[14].SetForegroundInRGB("#f4f1ed");
                gFmtOpt.HighlightingElements[13].SetForegroundInRGB("#f4f1ed");

                gFmtOpt.HighlightingElements[4].SetForegroundInRGB("#FF00FF");
                gFmtOpt.HighlightingElements[3].SetForegroundInRGB("#da4939");
                gFmtOpt.HighlightingElements[6].SetForegroundInRGB("#b6b3eb");
                gFmtOpt.HighlightingElements[5].SetForegroundInRGB("#808080");
                gFmtOpt.HighlightingElements[2].SetForegroundInRGB("#cc7833");

                gFmtOpt.HighlightingElements[27].SetForegroundInRGB("#800000");
                gFmtOpt.HighlightingElements[28].SetForegroundInRGB("#800000");
                gFmtOpt.HighlightingElements[29].SetForegroundInRGB("#800000");
            }
        }
    }
}
