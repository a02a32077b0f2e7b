using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem;
using System;
using System.Collections.Generic;

namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute
{
    public class MeasureGroupAttributeMetadata
    {
        public string AttributeId { get; set; }

        public List<DataItemMetadata> KeyColumns { get; set; }

        public MeasureGroupAttributeTypeMetadata Type { get; set; }
    }
}
