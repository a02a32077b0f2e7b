/*
 * Flag enums choose which sections are documented for each object kind, plus extra grouping
 * choices for the output. Members are powers of two so they can be combined with bitwise OR; None
 * is zero and Default is the usual union of the others. Each member carries a short alias and the
 * name of a help text resource in CliStrings, through CliAlias and CliDescription, which tie the
 * values to command line use. Bit positions differ between enums, so a value must not be cast from
 * one enum to another.
 */
namespace SelsaRen.Common.Documenter.Classes.Options
{
    using SelsaRen.Common.Cli;
    using SelsaRen.Common.Documenter.Classes;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
    using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
    using SelsaRen.Common.Documenter.Properties;
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    #region ObjOptionTypes

    #region DataType
    /// <summary>
    /// Data type options set Columns to 1, ExtendedProperties to 2 and Properties to 4, so Default
    /// is 7, which covers every section.
    /// </summary>
    [Flags]
    public enum DataTypeOptionTypes
    {
        /// <summary>
        /// None is zero, so HasFlag(None) is true for any value; test for None with equality
        /// instead.
        /// </summary>
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("cl")]
        [CliDescription(nameof(CliStrings.ColumnsHelp), typeof(CliStrings))] Columns = 1 << 0,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 1,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = Properties | Columns | ExtendedProperties,
    }
    #endregion DataType

    #region Assembly
    /// <summary>
    /// Assembly options put ExtendedProperties at 1 and Permissions at 2, unlike DataType, where
    /// ExtendedProperties is 2. Casting between the two enums would therefore swap the meanings.
    /// </summary>
    [Flags]
    public enum AssemblyOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 0,
        [CliAlias("pe")]
        [CliDescription(nameof(CliStrings.PermissionsHelp), typeof(CliStrings))] Permissions = 1 << 1,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        /// <summary>
        /// Default is 4 | 2 | 1 = 7, so all three sections are on.
        /// </summary>
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = Properties | Permissions | ExtendedProperties,
    }
    #endregion Assembly

    #region AsymmetricKey
    /// <summary>
    /// Uses the same bit layout as AssemblyOptionTypes: ExtendedProperties 1, Permissions 2 and
    /// Properties 4.
    /// </summary>
    [Flags]
    public enum AsymmetricKeyOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 0,
        [CliAlias("pe")]
        [CliDescription(nameof(CliStrings.PermissionsHelp), typeof(CliStrings))] Permissions = 1 << 1,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        /// <summary>
        /// Default is again 7, so every asymmetric key section is included.
        /// </summary>
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = Properties | Permissions | ExtendedProperties,
    }
    #endregion AsymmetricKey

    #region Certificate
    /// <summary>
    /// Certificate options share that layout; the different order of terms in Default still yields
    /// 7.
    /// </summary>
    [Flags]
    public enum CertificateOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 0,
        [CliAlias("pe")]
        [CliDescription(nameof(CliStrings.PermissionsHelp), typeof(CliStrings))] Permissions = 1 << 1,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = Properties | ExtendedProperties | Permissions,
    }
    #endregion Certificate

    #region Contract
    /// <summary>
    /// Contract options use the same three bits, and Default is again 7.
    /// </summary>
    [Flags]
    public enum ContractOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 0,
        [CliAlias("pe")]
        [CliDescription(nameof(CliStrings.PermissionsHelp), typeof(CliStrings))] Permissions = 1 << 1,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = ExtendedProperties | Permissions | Properties,
    }
    #endregion Contract

    #region Default
    /// <summary>
    /// Options for defaults follow the DataType layout: Columns 1, ExtendedProperties 2, Properties
    /// 4 and Default 7.
    /// </summary>
    [Flags]
    public enum DefaultOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("cl")]
        [CliDescription(nameof(CliStrings.ColumnsHelp), typeof(CliStrings))] Columns = 1 << 0,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 1,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = ExtendedProperties | Columns | Properties,
    }
    #endregion Default

    #region DdlTrigger
    /// <summary>
    /// DDL trigger options declare OptionsSection before ExtendedProperties, but the values are set
    /// explicitly, so ExtendedProperties is 1 and OptionsSection is 2.
    /// </summary>
    [Flags]
    public enum DdlTriggerOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("op")]
        [CliDescription(nameof(CliStrings.OptionsHelp), typeof(CliStrings))] OptionsSection = 1 << 1,
        [CliAlias("expr")]
        [CliDescription(nameof(CliStrings.ExtendedPropertiesHelp), typeof(CliStrings))] ExtendedProperties = 1 << 0,
        [CliAlias("pr")]
        [CliDescription(nameof(CliStrings.PropertiesHelp), typeof(CliStrings))] Properties = 1 << 2,
        /// <summary>
        /// Default is 1 | 2 | 4 = 7, whatever order the terms are written in.
        /// </summary>
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = ExtendedProperties | OptionsSection | Properties,
    }
    #endregion DdlTrigger

    #region DatabaseDetails
    /// <summary>
    /// Only one section exists here, so Default and DatabaseSummaryInfo share the value 1.
    /// Enum.ToString or Enum.GetName on 1 may return either name.
    /// </summary>
    [Flags]
    public enum DatabaseDetailsOptionTypes
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("ds")]
        [CliDescription(nameof(CliStrings.DatabaseSummaryInfoHelp), typeof(CliStrings))] DatabaseSummaryInfo = 1 << 0,
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = DatabaseSummaryInfo,
    }
    #endregion DatabaseDetails

    #endregion ObjOptionTypes

    #region Other
    /// <summary>
    /// Grouping options are GroupOwner 1, GroupFilegroup 2, GroupPartitionScheme 4 and ShowWordToc
    /// 8, each with a single-letter alias.
    /// </summary>
    [Flags]
    public enum AdditionalGroupingsOptions
    {
        [CliAlias("n")]
        [CliDescription(nameof(CliStrings.NoneValueHelp), typeof(CliStrings))] None = 0,
        [CliAlias("o")]
        [CliDescription(nameof(CliStrings.GroupOwnerHelp), typeof(CliStrings))] GroupOwner = 1,
        [CliAlias("f")]
        [CliDescription(nameof(CliStrings.GroupFilegroupHelp), typeof(CliStrings))] GroupFilegroup = 1 << 1,
        [CliAlias("p")]
        [CliDescription(nameof(CliStrings.GroupPartitionSchemeHelp), typeof(CliStrings))] GroupPartitionScheme = 1 << 2,
        [CliAlias("t")]
        [CliDescription(nameof(CliStrings.ShowWordTocHelp), typeof(CliStrings))] ShowWordToc = 1 << 3,
        /// <summary>
        /// Default is 1 | 4 | 8 = 13, so grouping by filegroup stays off unless it is asked for.
        /// </summary>
        [CliAlias("d")]
        [CliDescription(nameof(CliStrings.DefaultValueHelp), typeof(CliStrings))] Default = GroupOwner | GroupPartitionScheme | ShowWordToc
    }

    #endregion Other
}
