/*
 * Nine single-bit flags, bits 0 to 8, plus None and Default, choosing which report parts are
 * documented. Members combine with bitwise OR, and each has a command-line alias and a CliStrings
 * help-text key.
 */
using System;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    [Flags]
    public enum SsrsOptionTypes
    {
        [CliAlias("dso")]
        [CliDescription("DataSourcesHelp", typeof(CliStrings))]
        DataSources = 1 << 0,
        [CliAlias("dst")]
        [CliDescription("DatasetsHelp", typeof(CliStrings))]
        Datasets = 1 << 1,
        [CliAlias("emi")]
        [CliDescription("EmbededImagesHelp", typeof(CliStrings))]
        EmbededImages = 1 << 2,
        /// <summary>
        /// PageBody, PageFooter and PageHeader are bits 3 to 5; all three together make 8 + 16 + 32
        /// = 56.
        /// </summary>
        [CliAlias("pbd")]
        [CliDescription("PageBodyHelp", typeof(CliStrings))]
        PageBody = 1 << 3,
        [CliAlias("pft")]
        [CliDescription("PageFooterHelp", typeof(CliStrings))]
        PageFooter = 1 << 4,
        [CliAlias("phd")]
        [CliDescription("PageHeaderHelp", typeof(CliStrings))]
        PageHeader = 1 << 5,
        [CliAlias("prm")]
        [CliDescription("ParametarsHelp", typeof(CliStrings))]
        Parametars = 1 << 6,
        /// <summary>
        /// SharedDataSources (128) and DataSources (1) are distinct bits, as are SharedDatasets
        /// (256) and Datasets (2), so shared and non-shared items are chosen separately.
        /// </summary>
        [CliAlias("sdso")]
        [CliDescription("SharedDataSourcesHelp", typeof(CliStrings))]
        SharedDataSources = 1 << 7,
        [CliAlias("sdst")]
        [CliDescription("SharedDatasetsHelp", typeof(CliStrings))]
        SharedDatasets = 1 << 8,
        [CliAlias("n")]
        [CliDescription("NoneValueHelp", typeof(CliStrings))]
        None = 0,
        /// <summary>
        /// Default ORs all nine bits to 511 (0x1FF).
        /// </summary>
        [CliAlias("d")]
        [CliDescription("DefaultValueHelp", typeof(CliStrings))]
        Default = DataSources | Datasets | EmbededImages | PageBody | PageFooter | PageHeader | Parametars | SharedDataSources |
                  SharedDatasets
    }
}
