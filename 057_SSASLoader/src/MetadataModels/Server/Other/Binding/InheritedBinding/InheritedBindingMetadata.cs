/*
 * Binding that adds no fields to BindingMetadata; only its type marks the kind.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.InheritedBinding
{
    public class InheritedBindingMetadata : BindingMetadata
    {
    }
}
