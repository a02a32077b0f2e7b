/*
 * Describes a mining structure and loads its columns and mining models from the live server only
 * when they are first read. Both lazy properties reach the structure through
 * SSASConnection.Instance by ParentServer name, then find the database by Parent.Id and the
 * structure by its own Id, so ParentServer, Parent and Id must all be set first. Loaded lists are
 * kept in private fields. MiningStructureColumnMetadata, at the end, is the base column shape that
 * the scalar and table column types extend.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AutoMapper;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.Worker;
using AMOMiningModel = Microsoft.AnalysisServices.MiningModel;
using AMOMiningStructureColumn = Microsoft.AnalysisServices.MiningStructureColumn;

namespace SSASLoader.MetadataModels.Server.Database.MiningStructure
{
    public class MiningStructureMetadata : MetadataBase
    {
        #region Priate

        /// <summary>
        /// Backing lists for Columns and MiningModels; null means not loaded yet.
        /// </summary>
        List<MiningStructureColumnMetadata> m_columns;
        List<MiningModelMetadata> m_miningModels;

        #endregion Priate

        #region Public

        public List<AnnotationMetadata> Annotations { get; set; }

        public MiningStructureCacheModeMetadata CacheMode { get; set; }

        public string CaseTableName { get; set; }

        public string Collation { get; set; }

        [AutoMapper.IgnoreMap]
        public List<MiningStructureColumnMetadata> Columns
        {
            get
            {
                if (m_columns == null)
                {
                    var amoColumns = SSASConnection.Instance(this.ParentServer.Name, true).Databases.Find(Parent.Id).MiningStructures.Find(Id).Columns;

                    // The list is created only when the server reports at least one column. With
                    // zero columns the loop does not run and Columns returns null, so the next
                    // read queries the server again.
                    if (amoColumns.Count > 0)
                    {
                        m_columns = new List<MiningStructureColumnMetadata>();
                    }

                    for (int i = 0; i < amoColumns.Count; i++)
                    {
                        var amoColumn = amoColumns[i];
                        
                        // Only the name and ID are copied into plain base columns; nested Columns
                        // stay null here.
                        m_columns.Add(new MiningStructureColumnMetadata()
                        {
                            Name = amoColumn.Name,
                            Id = amoColumn.ID,
                        });
                    }
                }

                return m_columns;
            }
        }

        public DataSourceViewMetadata DataSourceView { get; set; }

        public ErrorConfigurationMetadata ErrorConfiguration { get; set; }

        public string FilterComponent { get; set; }

        public long HoldoutActualSize { get; set; }

        public long HoldoutMaxCases { get; set; }

        public int HoldoutMaxPercent { get; set; }

        public long HoldoutSeed { get; set; }

        public CultureInfo Language { get; set; }

        public DateTime LastProcessed { get; set; }

        [AutoMapper.IgnoreMap]
        public List<MiningModelMetadata> MiningModels
        {
            get
            {
                if (m_miningModels == null)
                {
                    // Mapped once by AutoMapper from the structure's server-side MiningModels
                    // collection, then served from m_miningModels.
                    m_miningModels = Mapper.Map<List<MiningModelMetadata>>(SSASConnection.Instance(this.ParentServer.Name, true).Databases.Find(Parent.Id).MiningStructures.Find(Id).MiningModels);
                }

                return m_miningModels;
            }
        }

        public string Name { get; set; }

        public DatabaseMetadata Parent { get; set; }

        public ServerMetadata ParentServer { get; set; }

        public AnalysisStateMetadata State { get; set; }

        #endregion Public
    }
   
    /// <summary>
    /// Base column shape: a name, an Id and optional child columns for nested tables.
    /// </summary>
    public class MiningStructureColumnMetadata
    {
        public List<MiningStructureColumnMetadata> Columns { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }
    }
}
