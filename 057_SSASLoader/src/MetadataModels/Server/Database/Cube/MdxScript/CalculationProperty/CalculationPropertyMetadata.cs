using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.CalculationProperty
{
    public class CalculationPropertyMetadata
    {
        public List<AnnotationMetadata> Annotations { get; set; }

        public string AssociatedMeasureGroupId { get; set; }

        public string CalculationReference { get; set; }

        public CalculationTypeMetadata CalculationType { get; set; }

        public string Description { get; set; }

        public string DisplayFolder { get; set; }

        public string FormatString { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public bool Visible { get; set; }
    }
}
