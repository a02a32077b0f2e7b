/*
 * Binding with no fields of its own; only its type matters.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.RowNumberBinding
{
    public class RowNumberBindingMetadata : BindingMetadata
    {
    }
}
