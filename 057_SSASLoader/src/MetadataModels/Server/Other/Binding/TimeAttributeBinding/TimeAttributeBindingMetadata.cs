/*
 * Binding with no added fields; the type alone identifies it.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.TimeAttributeBinding
{
    public class TimeAttributeBindingMetadata : BindingMetadata
    {
    }
}
