/*
 * Binding that points at an attribute by Id, with an ordinal and an attribute binding type, on top
 * of the base binding fields.
 */
using System;
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.AttributeBinding
{
    public class AttributeBindingMetadata : BindingMetadata
    {
        public string AttributeId { get; set; }
        public int Ordinal { get; set; }
        public AttributeBindingTypeMetadata Type { get; set; }
    }
}
