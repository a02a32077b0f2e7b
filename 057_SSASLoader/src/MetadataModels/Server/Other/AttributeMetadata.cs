/*
 * Holds a name, a string value and a Type; BindingMetadata.Attributes returns lists of these.
 */
using System;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class AttributeMetadata
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public Type ValueType { get; set; }
    }
}
