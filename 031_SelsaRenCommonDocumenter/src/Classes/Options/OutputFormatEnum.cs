/*
 * Lists the output formats a report can take. It is a plain enum rather than flags, so it holds
 * one format at a time.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    public enum OutputFormatEnum
    {
        /// <summary>
        /// None has the value 0 and no description, so it is the value of an unset field. Chm
        /// through Pdf follow implicitly as 1 to 6.
        /// </summary>
        None,
        [CliDescription(resourceKeyName: "ChmHelp", typeof(CliStrings))]
        Chm,
        [CliDescription(resourceKeyName: "HtmlHelp", typeof(CliStrings))]
        Html,
        [CliDescription(resourceKeyName: "MarkdownHelp", typeof(CliStrings))]
        Markdown,
        [CliDescription(resourceKeyName: "DocHelp", typeof(CliStrings))]
        Doc,
        [CliDescription(resourceKeyName: "DocxHelp", typeof(CliStrings))]
        Docx,
        [CliDescription(resourceKeyName: "PdfHelp", typeof(CliStrings))]
        Pdf
    };
}
