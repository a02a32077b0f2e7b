/*
 * Extends the base mining structure column for nested-table columns, adding annotations, a
 * description and a binding to the source measure group.
 */
using System.Collections.Generic;
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Other.Binding;

namespace SSASLoader.MetadataModels.Server.Database.MiningStructure.TableMiningStructureColumn
{
    public class TableMiningStructureColumnMetadata : MiningStructureColumnMetadata
    {
        public List<AnnotationMetadata> Annotations { get; set; }

        public string Description { get; set; }

        public BindingMetadata SourceMeasureGroup { get; set; }
    }
}
