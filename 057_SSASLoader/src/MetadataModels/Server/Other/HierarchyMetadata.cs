/*
 * Describes a dimension hierarchy: its identity and display text, the All member name, naming and
 * key-uniqueness rules, processing state, structure type, translations and its levels.
 * Back-references point to the owning DimensionMetadata and DatabaseMetadata.
 */
using System.Collections.Generic;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Dimension;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class HierarchyMetadata
    {
        public string AllMemberName { get; set; }
        public bool AllowDuplicateNames { get; set; }
        public string Description { get; set; }
        public string DisplayFolder { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Each LevelMetadata has a Parent of this type, so when it is set the object graph loops
        /// back here. Recursive walks or serializers over Levels need to stop at that loop.
        /// </summary>
        public List<LevelMetadata> Levels { get; set; }
        public MemberKeysUniqueMetadata MemberKeysUnique { get; set; }
        public bool MemberNamesUnique { get; set; }
        public string Name { get; set; }
        public DimensionMetadata Parent { get; set; }
        public DatabaseMetadata ParentDatabase { get; set; }
        public ProcessingStateMetadata ProcessingState { get; set; }
        public HierarchyStructureTypeMetadata StructureType { get; set; }
        public List<TranslationMetadata> Translations { get; set; }
    }
}
