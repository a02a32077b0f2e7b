using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Measure
{
    public class MeasureMetadata
    {
        public bool IsLinked { get; set; }

        public string AggregateFunction { get; set; }

        public MeasureDataTypeMetadata DataType { get; set; }

        public string Description { get; set; }

        public string DisplayFolder { get; set; }

        public string FormatString { get; set; }

        public string Id { get; set; }

        public string MeasureExpression { get; set; }

        public string Name { get; set; }

        public DataItemMetadata Source { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public bool Visible { get; set; }
    }
}
