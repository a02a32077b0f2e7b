/*
 * Describes one dimension used in a cube and loads its attributes, hierarchies, measures and
 * partitions lazily, the first time each property is read. Each getter picks its source from
 * ParentDatabase.ScriptingLanguage. For "TMSL" it reads the tabular model table whose name equals
 * Name, fetched through SSASConnection. Otherwise it maps the multidimensional cube objects with
 * AutoMapper or takes the data from the parent cube's MDX script and measure groups. ParentServer,
 * ParentDatabase, Parent, Id, Name and DimensionId must be set before any of these properties is
 * read. The lazy properties carry IgnoreMap, which makes AutoMapper leave them out when it maps
 * this class.
 */
using AutoMapper;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeAttribute;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeHierarchy;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.Command;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.MeasureGroupDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;
using SSASLoader.MetadataModels.Server.Other.Binding;
using SSASLoader.MetadataModels.Server.Other.Binding.QueryBinding;
using SSASLoader.Worker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension
{
    public class CubeDimensionMetadata : MetadataBase
    {
        /// <summary>
        /// These are caches where null means "not loaded yet". If a load leaves null, for example
        /// when the server is not Tabular or no match is found, the next read tries again.
        /// </summary>
        private List<CubeAttributeMetadata> m_attributes;
        private List<CubeHierarchyMetadata> m_hierarchies;
        private List<CubeMeasureMetadata> m_measures;
        private List<PartitionMetadata> m_partitions;

        public AggregationUsageMetadata AllMemberAggregationUsage { get; set; }
        [IgnoreMap]
        public List<CubeAttributeMetadata> Attributes
        {
            get
            {
                if (m_attributes == null)
                {
                    // The database is found by ParentDatabase.Id on the connection for
                    // ParentServer.Name.
                    var database = SSASConnection.Instance(ParentServer.Name, true).Databases.Find(ParentDatabase.Id);

                    if (ParentDatabase.ScriptingLanguage == "TMSL")
                    {
                        m_attributes = MapAnttributesMetadataFromTmslModel(database);
                    }
                    else
                    {
                        // The multidimensional path finds the cube by Parent.Id and then this
                        // dimension by Id, and maps that dimension's Attributes with AutoMapper.
                        m_attributes = Mapper.Map<List<CubeAttributeMetadata>>(database.Cubes.Find(Parent.Id).Dimensions.Find(Id).Attributes);
                    }
                }

                return m_attributes;
            }
        }
        public string Description { get; set; }
        public DimensionMetadata Dimension { get; set; }
        public string DimensionId { get; set; }
        [IgnoreMap]
        public List<CubeHierarchyMetadata> Hierarchies
        {
            get
            {
                if (m_hierarchies == null)
                {
                    var database = SSASConnection.Instance(ParentServer.Name, true).Databases.Find(ParentDatabase.Id);

                    if (ParentDatabase.ScriptingLanguage == "TMSL")
                    {
                        m_hierarchies = MapCubeHierarchyFromTmslModel(database);
                    }
                    else
                    {
                        // This uses the same cube and dimension lookup as Attributes, but maps the
                        // dimension's Hierarchies.
                        m_hierarchies = Mapper.Map<List<CubeHierarchyMetadata>>(database.Cubes.Find(Parent.Id).Dimensions.Find(Id).Hierarchies);
                    }
                }

                return m_hierarchies;
            }
        }
        public HierarchyUniqueNameStyleMetadata HierarchyUniqueNameStyle { get; set; }
        public string Id { get; set; }
        [IgnoreMap]
        public List<CubeMeasureMetadata> Measures
        {
            get
            {
                // Measures are built only on a Tabular server. In any other mode this getter
                // returns null.
                if (ParentServer.ServerMode == ServerModeMetadata.Tabular && m_measures == null)
                {
                    if (ParentDatabase.ScriptingLanguage == "TMSL")
                    {
                        m_measures = MapCubeMeasureFromTmslModel();
                    }
                    else
                    {
                        if (Parent.MdxScripts.Count > 0)
                        {
                            // A command of the first MDX script is kept when it has an annotation
                            // named "Table" and, separately, any annotation whose value equals
                            // this Name. Its Name comes from the "FullName" annotation, and First
                            // throws if that annotation is missing.
                            m_measures = Parent.MdxScripts[0].Commands
                                .Where(x => x.Annotations.Any(a => a.Name == "Table") && x.Annotations.Any(a => a.Value.Value == this.Name))
                                .Select(x => new CubeMeasureMetadata()
                                {
                                    Command = x.Text,
                                    Name = x.Annotations.First(n => n.Name == "FullName").Value.Value
                                }).ToList();

                            foreach (CubeMeasureMetadata m in m_measures)
                            {
                                // CalculationReference is matched after trimming '[' and ']' from
                                // both ends, so "[Total Sales]" matches a measure named "Total
                                // Sales". Measures with no match keep null format fields.
                                var cp = Parent.MdxScripts[0].CalculationProperties.FirstOrDefault(x => x.CalculationReference.Trim(new char[] { '[', ']' }) == m.Name);

                                if (cp != null)
                                {
                                    m.FormatString = cp.FormatString;
                                    m.MeasureType = cp.Annotations.First(x => x.Name == "Type").Value.Value;
                                    // bool.Parse accepts only "True" or "False", in any case, with
                                    // surrounding whitespace ignored. Any other annotation value
                                    // throws FormatException, and First throws when the "Type",
                                    // "IsPrivate" or "Format" annotation is missing.
                                    m.InDefaultFieldSet = bool.Parse(cp.Annotations.First(x => x.Name == "IsPrivate").Value.Value);
                                    m.Format = cp.Annotations.First(x => x.Name == "Format").Value.Value;
                                    m.Description = cp.Description;
                                }
                            }
                        }
                    }
                }
                return m_measures;
            }
        }
        public MemberUniqueNameStyleMetadata MemberUniqueNameStyle { get; set; }
        public string Name { get; set; }
        public CubeMetadata Parent { get; set; }
        public DatabaseMetadata ParentDatabase { get; set; }
        public ServerMetadata ParentServer { get; set; }
        [IgnoreMap]
        public List<PartitionMetadata> Partitions
        {
            get
            {
                // Partitions are loaded only on a Tabular server. In any other mode this getter
                // returns null.
                if (ParentServer.ServerMode == ServerModeMetadata.Tabular && m_partitions == null)
                {
                    if (ParentDatabase.ScriptingLanguage == "TMSL")
                    {
                        m_partitions = MapPartitionsFromTmslModel();
                    }
                    else
                    {
                        // The measure group is matched by its Id against DimensionId. The list is
                        // the measure group's own list object, so a change made through either
                        // property shows in both.
                        var m = Parent.MeasureGroups.FirstOrDefault(x => x.Id == DimensionId);
                        if (m != null)
                        {
                            m_partitions = m.Partitions;
                        }
                    }
                }
                return m_partitions;
            }
        }
        public bool Visible { get; set; }
        /// <summary>
        /// Each column's Attribute comes from the database dimension named Name and its attribute
        /// with the column's name. First throws if either one is missing, and Find on the table
        /// uses Name.
        /// </summary>
        private List<CubeAttributeMetadata> MapAnttributesMetadataFromTmslModel(Microsoft.AnalysisServices.Database db)
        {
            var m = new List<CubeAttributeMetadata>();

            //Skip hierarchy attribute, built-in attribute
            IEnumerable<Microsoft.AnalysisServices.Tabular.Column> columns = db.Model.Tables.Find(Name).Columns;
            if (ParentServer.ServerMode == ServerModeMetadata.Tabular && ParentServer.DefaultCompatibilityLevel >= 1200)
            {
                // Skip is lazy, so the first column is dropped while the foreach below enumerates.
                // This happens only for Tabular servers at compatibility level 1200 or higher.
                columns = columns.Skip(1);
            }

            foreach (Microsoft.AnalysisServices.Tabular.Column column in columns)
            {
                var attribute = new CubeAttributeMetadata()
                {
                    Parent = this,
                    ParentCube = Parent,
                    ParentDatabase = ParentDatabase,
                    AttributeId = column.Name,
                    Attribute = ParentDatabase.Dimensions.First(x => x.Name == this.Name).Attributes.First(x => x.Name == column.Name)
                };

                m.Add(attribute);
            }

            return m;
        }
        /// <summary>
        /// Each tabular hierarchy becomes a CubeHierarchyMetadata whose Id and Name are both the
        /// hierarchy name. Its levels keep their model order and also use their names as Id. State
        /// is converted by numeric value into ObjectStateMetadata.
        /// </summary>
        private List<CubeHierarchyMetadata> MapCubeHierarchyFromTmslModel(Microsoft.AnalysisServices.Database db)
        {
            var m = new List<CubeHierarchyMetadata>();

            foreach (Microsoft.AnalysisServices.Tabular.Hierarchy h in db.Model.Tables.Find(Name).Hierarchies)
            {
                var c = new CubeHierarchyMetadata()
                {
                    ParentDatabase = ParentDatabase,
                    ParentCube = Parent,
                    ParentServer = ParentServer,
                    HierarchyId = h.Name,
                    IsRemoved = h.IsRemoved,
                    State = (ObjectStateMetadata)h.State,
                    IsHidden = h.IsHidden,
                    Hierarchy = new Other.HierarchyMetadata
                    {
                        Id = h.Name,
                        Name = h.Name,
                        DisplayFolder = h.DisplayFolder,
                        Description = h.Description,
                        Levels = h.Levels.Select(x => new Other.LevelMetadata
                        {
                            Id = x.Name,
                            Name = x.Name,
                            Description = x.Description
                        }).ToList()
                    }
                };

                m.Add(c);
            }

            return m;
        }
        /// <summary>
        /// This fetches the database again through SSASConnection instead of taking it as a
        /// parameter. The measure Expression goes into Command, and DataType and State are
        /// converted by numeric value into the local enums.
        /// </summary>
        private List<CubeMeasureMetadata> MapCubeMeasureFromTmslModel()
        {
            var m = new List<CubeMeasureMetadata>();

            foreach (Microsoft.AnalysisServices.Tabular.Measure measure in SSASConnection.Instance(ParentServer.Name, true).Databases.Find(ParentDatabase.Id).Model.Tables.Find(Name).Measures)
            {
                var c = new CubeMeasureMetadata()
                {
                    Name = measure.Name,
                    Command = measure.Expression,
                    FormatString = measure.FormatString,
                    DataType = (DataTypeMetadata)measure.DataType,
                    IsRemoved = measure.IsRemoved,
                    State = (ObjectStateMetadata)measure.State,
                    IsHidden = measure.IsHidden,
                    IsSimpleMeasure = measure.IsSimpleMeasure,
                    Description = measure.Description
                };

                m.Add(c);
            }

            return m;
        }
        /// <summary>
        /// Both CreatedTimestamp and LastSchemaUpdate take the partition's ModifiedTime, and
        /// LastProcessed takes RefreshedTime. DataView is stored as the enum's name text.
        /// </summary>
        private List<PartitionMetadata> MapPartitionsFromTmslModel()
        {
            var m = new List<PartitionMetadata>();

            foreach (Microsoft.AnalysisServices.Tabular.Partition p in SSASConnection.Instance(ParentServer.Name, true).Databases.Find(ParentDatabase.Id).Model.Tables.Find(Name).Partitions)
            {
                var c = new PartitionMetadata()
                {
                    Name = p.Name,
                    CreatedTimestamp = p.ModifiedTime,
                    LastSchemaUpdate = p.ModifiedTime,
                    LastProcessed = p.RefreshedTime,
                    DataView = p.DataView.ToString(),
                    ProactiveCaching = new Other.ProactiveCachingMetadata(),
                    Source = new Other.Binding.BindingMetadata()
                };

                // Only Query, Calculated and CalculationGroup sources are handled. For any other
                // source type, DataSource stays unset and Source keeps no ObjectType or
                // TargetObject.
                switch (p.SourceType)
                {
                    case Microsoft.AnalysisServices.Tabular.PartitionSourceType.Query:
                        var source = new Microsoft.AnalysisServices.Tabular.ProviderDataSource();
                        // The source's DataSource and Query properties are read through reflection
                        // by name. The cast below requires DataSource to be a ProviderDataSource.
                        // When that property is null, the newly constructed instance above is kept
                        // and its Name is used in the lookup.
                        if (p.Source.GetType().GetProperty("DataSource").GetValue(p.Source) != null)
                        {
                            source = (Microsoft.AnalysisServices.Tabular.ProviderDataSource)p.Source.GetType().GetProperty("DataSource").GetValue(p.Source);
                        }

                        // The data source is matched by name among ParentDatabase.DataSources, and
                        // the result is null when no name matches.
                        c.DataSource = ParentDatabase.DataSources.FirstOrDefault(x => x.Name == source.Name);
                        c.Source.ObjectType = typeof(QueryBindingMetadata);

                        // queryDefinition stays empty when the source's Query property is null.
                        string queryDefinition = "";
                        if (p.Source.GetType().GetProperty("Query").GetValue(p.Source) != null)
                        {
                            queryDefinition = p.Source.GetType().GetProperty("Query").GetValue(p.Source).ToString();
                        }

                        var queryBinding = new QueryBindingMetadata()
                        {
                            QueryDefinition = queryDefinition
                        };

                        c.Source.TargetObject = queryBinding;
                        break;
                    case Microsoft.AnalysisServices.Tabular.PartitionSourceType.Calculated:
                    case Microsoft.AnalysisServices.Tabular.PartitionSourceType.CalculationGroup:
                        // Both calculated and calculation-group partitions get a new
                        // CalculatedMeasureBinding, and no expression is copied into it.
                        c.Source.ObjectType = typeof(Microsoft.AnalysisServices.CalculatedMeasureBinding);
                        var calculatedBinding = new Microsoft.AnalysisServices.CalculatedMeasureBinding();
                        c.Source.TargetObject = calculatedBinding;
                        break;
                }

                m.Add(c);
            }

            return m;
        }
    }
}
