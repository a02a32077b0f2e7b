using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Measure;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup
{
    public class MeasureGroupMetadata : MetadataBase
    {
        public bool IsLinked { get; set; }

        public string StorageLocation { get; set; }

        public string AggregationPrefix { get; set; }

        public List<AnnotationMetadata> Annotations { get; set; }

        public DataAggregationModeMetadata DataAggregation { get; set; }

        public List<RegularMeasureGroupDimensionMetadata> Dimensions { get; set; }

        public ErrorConfigurationMetadata ErrorConfiguration { get; set; }

        public long EstimatedRows { get; set; }

        public long EstimatedSize { get; set; }

        public bool IgnoreUnrelatedDimensions { get; set; }

        public DateTime LastProcessed { get; set; }

        public List<MeasureMetadata> Measures { get; set; }

        public string Name { get; set; }

        public CubeMetadata Parent { get; set; }

        public List<PartitionMetadata> Partitions { get; set; }

        public ProactiveCachingMetadata ProactiveCaching { get; set; }

        public ProcessingModeMetadata ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public AnalysisStateMetadata State { get; set; }

        public StorageModeMetadata StorageMode { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public MeasureGroupTypeMetadata Type { get; set; }
    }
}
