using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Kpi
{
    public class KpiMetadata : MetadataBase
    {
        public MeasureGroupMetadata AssociatedMeasureGroup { get; set; }

        public string ParentKpiId { get; set; }

        public string AssociatedMeasureGroupId { get; set; }

        public string DisplayFolder { get; set; }

        public string Goal { get; set; }

        public string Name { get; set; }

        public CubeMetadata Parent { get; set; }

        public string Status { get; set; }

        public string StatusGraphic { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public string Trend { get; set; }

        public string TrendGraphic { get; set; }

        public string Value { get; set; }
    }
}
