/*
 * Bit flags naming the selectable parts of an XML schema collection; each of the three single-bit
 * members has a short alias and a CliStrings description key.
 */
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.HtmlToMarkdownConverter;
using System;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum XmlSchemaCollectionOptionTypes
    {
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(Properties.CliStrings))]
        None = 0x0,

        [CliAlias("expr")]
        [CliDescription("ExtendedPropertiesHelp", typeof(Properties.CliStrings))]
        ExtendedProperties = 0x1,

        [CliAlias("pe")]
        [CliDescription("PermissionsHelp", typeof(Properties.CliStrings))]
        Permissions = 0x2,

        [CliAlias("pr")]
        [CliDescription("PropertiesHelp", typeof(Properties.CliStrings))]
        Properties = 0x4,

        /// <summary>
        /// Default is 0x7. The bit layout matches SynonymOptionTypes member for member, but the two
        /// types still need an explicit cast between them.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(Properties.CliStrings))]
        Default = ExtendedProperties | Permissions | Properties
    }
}
