/*
 * Binding that refers to an attribute by its Id and carries nothing else.
 */
using SSASLoader.MetadataModels.Server.Other.Binding;

namespace SSASLoader.MetadataModels.Server.Other.Binding.UserDefinedGroupBinding
{
    public class UserDefinedGroupBindingMetadata : BindingMetadata
    {
        public string AttributeId { get; set; }
    }
}
