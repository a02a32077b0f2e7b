using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.CubePermission;
using SSASLoader.MetadataModels.Server.Database.Cube.Kpi;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;
using SSASLoader.MetadataModels.Server.Database.Cube.StandardAction;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SSASLoader.MetadataModels.Server.Database.Cube
{
    public class CubeMetadata : MetadataBase
    {
        public List<ActionMetadata> Actions { get; set; }

        public List<AnnotationMetadata> Annotations { get; set; }

        public string Collation { get; set; }

        public List<CubePermissionMetadata> CubePermissions { get; set; }

        public DataSourceViewBindingMetadata DataSourceView { get; set; }

        public string DefaultMeasure { get; set; }

        public List<CubeDimensionMetadata> Dimensions { get; set; }

        public long EstimatedRows { get; set; }

        public List<KpiMetadata> Kpis { get; set; }

        public CultureInfo Language { get; set; }

        public DateTime LastProcessed { get; set; }

        public List<MdxScriptMetadata> MdxScripts { get; set; }

        public List<MeasureGroupMetadata> MeasureGroups { get; set; }

        public string Name { get; set; }

        public DatabaseMetadata Parent { get; set; }

        public ServerMetadata ParentServer { get; set; }

        public List<PerspectiveMetadata> Perspectives { get; set; }

        public ProcessingModeMetadata ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }

        public AnalysisStateMetadata State { get; set; }

        public StorageModeMetadata StorageMode { get; set; }

        public Microsoft.AnalysisServices.Tabular.Model TabularModel { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public bool Visible { get; set; }
    }
}
