/*
 * Describes one hierarchy level: its Id, name, description, hide-member rule, translations and the
 * dimension attribute it uses. It holds back-references to the hierarchy, dimension, database and
 * server above it.
 */
using System.Collections.Generic;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class LevelMetadata
    {
        public string Description { get; set; }
        public HideIfValueMetadata HideMemberIf { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public HierarchyMetadata Parent { get; set; }
        public DatabaseMetadata ParentDatabase { get; set; }
        public DimensionMetadata ParentDimension { get; set; }
        public ServerMetadata ParentServer { get; set; }
        /// <summary>
        /// SourceAttribute and SourceAttributeId are separate settable properties, so nothing here
        /// keeps the object and its Id in step.
        /// </summary>
        public DimensionAttributeMetadata SourceAttribute { get; set; }
        public string SourceAttributeId { get; set; }
        public List<TranslationMetadata> Translations { get; set; }
    }
}
