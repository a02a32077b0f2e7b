/*
 * One server configuration property: its name and property name, and its current, pending and
 * default values as strings. It also holds a category, type and units text, a folder name, and
 * flags for display and for whether a restart is required.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.ServerProperty
{
    public class ServerPropertyMetadata
    {
        public ServerPropertyCategoryMetadata Category { get; set; }
        public string DefaultValue { get; set; }
        public bool DisplayFlag { get; set; }
        public string FolderName { get; set; }
        public string Name { get; set; }
        public string PendingValue { get; set; }
        public string PropertyName { get; set; }
        public bool RequiresRestart { get; set; }
        public string Type { get; set; }
        public string Units { get; set; }
        public string Value { get; set; }
    }
}
