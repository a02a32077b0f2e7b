/*
 * Data holder for a mining model: its algorithm, drill-through flag, columns, filter, folding
 * parameters, language, collation, processing state and last-processed time. It links up to its
 * structure, database and server, and MiningStructureMetadata.MiningModels fills lists of it
 * through AutoMapper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AutoMapper;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel.MiningModelColumn;
using SSASLoader.Worker;

namespace SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel
{
    public class MiningModelMetadata : MetadataBase
    {
        public string Algorithm { get; set; }

        public bool AllowDrillThrough { get; set; }

        public string Collation { get; set; }

        public List<MiningModelColumnMetadata> Columns { get; set; }

        public string Filter { get; set; }

        public FoldingParametersMetadata FoldingParameters { get; set; }

        public CultureInfo Language { get; set; }

        public DateTime LastProcessed { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Here Parent is the owning mining structure; the database is held separately in
        /// ParentDatabase.
        /// </summary>
        public MiningStructureMetadata Parent { get; set; }

        public DatabaseMetadata ParentDatabase { get; set; }

        public ServerMetadata ParentServer { get; set; }
        
        public AnalysisStateMetadata State { get; set; }
    }
}
