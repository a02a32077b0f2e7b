using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveAction;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveCalculation;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveKpi;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveMeasureGroup;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.Perspective
{
    public class PerspectiveMetadata : MetadataBase
    {
        public List<PerspectiveActionMetadata> Actions { get; set; }

        public List<AnnotationMetadata> Annotations { get; set; }

        public List<PerspectiveCalculationMetadata> Calculations { get; set; }

        public string DefaultMeasure { get; set; }

        public List<PerspectiveDimensionMetadata> Dimensions { get; set; }

        public List<PerspectiveKpiMetadata> Kpis { get; set; }

        public List<PerspectiveMeasureGroupMetadata> MeasureGroups { get; set; }

        public string Name { get; set; }

        public CubeMetadata Parent { get; set; }

        public List<TranslationMetadata> Translations { get; set; }
    }
}
