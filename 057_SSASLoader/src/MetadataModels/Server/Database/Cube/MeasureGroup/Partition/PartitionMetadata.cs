using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Other.Binding;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition
{
    public class PartitionMetadata : MetadataBase
    {
        public DataSourceViewMetadata DataSourceView { get; set; }

        public DataSourceMetadata DataSource { get; set; }

        public string DataView { get; set; }

        public long EstimatedRows { get; set; }

        public long EstimatedSize { get; set; }

        public DateTime LastProcessed { get; set; }

        public string Name { get; set; }

        public ProactiveCachingMetadata ProactiveCaching { get; set; }

        public ProcessingModeMetadata ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public BindingMetadata Source { get; set; }

        public AnalysisStateMetadata State { get; set; }

        public StorageModeMetadata StorageMode { get; set; }

        public PartitionTypeMetadata Type { get; set; }
    }
}
