/*
 * Table-based proactive caching binding that adds only a notification technique setting.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingTablesBinding
{
    public class ProactiveCachingTablesBindingMetadata : BindingMetadata
    {
        public NotificationTechniqueMetadata NotificationTechnique { get; set; }
    }
}
