/*
 * Flags for the costlier steps of building a report, such as highlighting, dependency graphs,
 * statistics and system objects, combined with bitwise OR. Each member carries a CliAlias short
 * name and a CliDescription key into CliStrings.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum PerfomanceIntensiveOptions
    {
        [CliAlias(alias: "n")]
        [CliDescription(resourceKeyName: "NoneValueHelp", typeof(CliStrings))]
        None = 0,
        [CliAlias(alias: "h")]
        [CliDescription(resourceKeyName: "SyntaxHighlightingHelp", typeof(CliStrings))]
        SyntaxHighlighting = 1,
        [CliAlias(alias: "dp")]
        [CliDescription(resourceKeyName: "GrDepsHelp", typeof(CliStrings))]
        GrDeps = 2,
        /// <summary>
        /// Dependencies takes 8, so bit 4 has no member here.
        /// </summary>
        [CliAlias(alias: "de")]
        [CliDescription(resourceKeyName: "DependenciesHelp", typeof(CliStrings))]
        Dependencies = 8,
        [CliAlias(alias: "ep")]
        [CliDescription(resourceKeyName: "ExplicitlyParseHelp", typeof(CliStrings))]
        ExplicitlyParse = 16,
        [CliAlias(alias: "sd")]
        [CliDescription(resourceKeyName: "StatisticalDataAnalysisHelp", typeof(CliStrings))]
        StatisticalDataAnalysis = 32,
        [CliAlias(alias: "is")]
        [CliDescription(resourceKeyName: "IncludeSystemObjectsHelp", typeof(CliStrings))]
        IncludeSystemObjects = 64,
        [CliAlias(alias: "dd")]
        [CliDescription(resourceKeyName: "DDLHelp", typeof(CliStrings))]
        Ddl = 128,
        /// <summary>
        /// ResultSet and Ddl share their aliases ("s", "dd") with OptionalItemsOptions but have
        /// different bit values (256 and 128 here, 2 and 16 there). Casting a number between the
        /// two enums therefore mixes up flags.
        /// </summary>
        [CliAlias(alias: "s")]
        [CliDescription(resourceKeyName: "ResultSetHelp", typeof(CliStrings))]
        ResultSet = 256,
        [CliAlias(alias: "b")]
        [CliDescription(resourceKeyName: "BookmarksHelp", typeof(CliStrings))]
        Bookmarks = 512,
        [CliAlias(alias: "ea")]
        [CliDescription(resourceKeyName: "ExtraAttrHelp", typeof(CliStrings))]
        ExtraAttributes = 1024,
        /// <summary>
        /// Default is 137 = Ddl (128) + Dependencies (8) + SyntaxHighlighting (1). GrDeps,
        /// ExplicitlyParse, StatisticalDataAnalysis, IncludeSystemObjects, ResultSet, Bookmarks and
        /// ExtraAttributes stay off unless the caller adds them.
        /// </summary>
        [CliAlias(alias: "d")]
        [CliDescription(resourceKeyName: "DefaultValueHelp", typeof(CliStrings))]
        Default = 137,
    }
}
