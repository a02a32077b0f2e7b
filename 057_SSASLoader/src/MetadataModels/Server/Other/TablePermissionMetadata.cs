/*
 * Pairs a table name with a DAX filter string and an object state.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class TablePermissionMetadata
    {
        public string DaxFilter { get; set; }
        public ObjectStateMetadata State { get; set; }
        public string TableName { get; set; }
    }
}
