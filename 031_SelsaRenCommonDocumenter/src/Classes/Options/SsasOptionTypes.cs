/*
 * Ten single-bit flags, bits 0 to 9, plus None and Default, choosing which object kinds are
 * documented. Values combine with bitwise OR, and each member has a command-line alias and a
 * CliStrings help-text key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SsasOptionTypes
    {
        [CliAlias("das")]
        [CliDescription("DataSourcesHelp", typeof(CliStrings))]
        DataSources = 1 << 0,
        [CliAlias("dsv")]
        [CliDescription("DataSourceViewsHelp", typeof(CliStrings))]
        DataSourceViews = 1 << 1,
        [CliAlias("cub")]
        [CliDescription("CubesHelp", typeof(CliStrings))]
        Cubes = 1 << 2,
        [CliAlias("dim")]
        [CliDescription("DimensionsHelp", typeof(CliStrings))]
        Dimensions = 1 << 3,
        [CliAlias("ms")]
        [CliDescription("MiningStructuresHelp", typeof(CliStrings))]
        MiningStructures = 1 << 4,
        [CliAlias("con")]
        [CliDescription("ConnectionsHelp", typeof(CliStrings))]
        Connections = 1 << 5,
        [CliAlias("tb")]
        [CliDescription("TablesHelp", typeof(CliStrings))]
        Tables = 1 << 6,
        [CliAlias("per")]
        [CliDescription("PerspectivesHelp", typeof(CliStrings))]
        Perspectives = 1 << 7,
        /// <summary>
        /// Roles (256) and MultidimensionalRoles (512) are separate bits, so requesting one leaves
        /// the other off.
        /// </summary>
        [CliAlias("rol")]
        [CliDescription("SsasRolesHelp", typeof(CliStrings))]
        Roles = 1 << 8,

        [CliAlias("mrol")]
        [CliDescription("SsasRolesHelp", typeof(CliStrings))]
        MultidimensionalRoles = 1 << 9,

        /// <summary>
        /// None is 0, so it sets no bit and HasFlag(None) is always true.
        /// </summary>
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default ORs all ten bits to 2^10 − 1 = 1023; the order of the list does not matter,
        /// since OR is commutative.
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = DataSourceViews | DataSources | Cubes | Dimensions | MiningStructures | Connections | Tables | Perspectives | Roles |
                  MultidimensionalRoles
    }
}
