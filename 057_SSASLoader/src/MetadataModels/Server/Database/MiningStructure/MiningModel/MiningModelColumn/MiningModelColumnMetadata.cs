/*
 * Describes one mining model column with its usage, filter, source column id and translations,
 * plus links to its model, structure, database and server. Child Columns make it a nested table.
 */
using System.Collections.Generic;
using System.Linq;
using SSASLoader.MetadataModels.Server.Database.Cube;

namespace SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel.MiningModelColumn
{
    public class MiningModelColumnMetadata
    {
        public List<MiningModelColumnMetadata> Columns { get; set; }

        public string Description { get; set; }

        public string Filter { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// True when Columns has at least one entry. Columns must be non-null first, because
        /// Enumerable.Any throws ArgumentNullException on a null source.
        /// </summary>
        public bool IsNestedTable
        {
            get { return Columns.Any(); }
        }

        public string Name { get; set; }

        public DatabaseMetadata ParentDatabase { get; set; }

        public MiningModelMetadata ParentMiningModel { get; set; }

        public MiningStructureMetadata ParentMiningStructure { get; set; }

        public ServerMetadata ParentServer { get; set; }

        public string SourceColumnId { get; set; }

        public List<TranslationMetadata> Translations { get; set; }

        public string Usage { get; set; }
    }
}
