using System.Linq;

namespace SSASLoader.MetadataModels.Server.Database.Dimension.Relationship
{
    /// <summary>
    /// Represents one relationship for the requested dimension
    /// </summary>
    public class RelationshipMetadata
    {
        /// <summary>
        /// The 'from' table and column of the relationship
        /// </summary>
        public string From { get; set; }
        
        /// <summary>
        /// The processing state of the relationship
        /// </summary>
        public MetadataEnums.ProcessingStateMetadata ProcessingState { get; set; }
        
        /// <summary>
        /// The 'to' table and column of the relationship
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// Defines if the relationship is visible
        /// </summary>
        public bool Visible { get; set; }
    }
}
