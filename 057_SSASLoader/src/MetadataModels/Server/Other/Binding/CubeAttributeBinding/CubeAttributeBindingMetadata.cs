/*
 * Binding to an attribute found through three Ids (cube, cube dimension and attribute), with an
 * ordinal and an attribute binding type.
 */
using System;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.CubeAttributeBinding
{
    public class CubeAttributeBindingMetadata : BindingMetadata
    {
        public string AttributeId { get; set; }
        public string CubeDimensionId { get; set; }
        public string CubeId { get; set; }
        public int Ordinal { get; set; }
        public AttributeBindingTypeMetadata Type { get; set; }
    }
}
