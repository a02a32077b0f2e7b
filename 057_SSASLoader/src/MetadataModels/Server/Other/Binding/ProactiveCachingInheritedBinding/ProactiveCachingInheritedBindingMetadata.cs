/*
 * Proactive caching binding whose only added field is the notification technique enum.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingInheritedBinding
{
    public class ProactiveCachingInheritedBindingMetadata : BindingMetadata
    {
        public NotificationTechniqueMetadata NotificationTechnique { get; set; }
    }
}
