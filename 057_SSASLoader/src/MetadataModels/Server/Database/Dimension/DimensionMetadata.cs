using AutoMapper;
using Microsoft.AnalysisServices;
using SSASLoader.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SSASLoader.MetadataModels.Server.Database.Dimension
{
    /// <summary>
    /// Represents one dimension
    /// </summary>
    public class DimensionMetadata : MetadataBase
    {
        /// <summary>
        /// The backing store for the annotations
        /// </summary>
        private List<AnnotationMetadata> m_annotations;

        /// <summary>
        /// The backing store for the attributes
        /// </summary>
        private List<DimensionAttribute.DimensionAttributeMetadata> m_attributes;

        /// <summary>
        /// The backing store for the relationships
        /// </summary>
        private List<Relationship.RelationshipMetadata> m_relationships;

        /// <summary>
        /// The backing store for the table
        /// </summary>
        private DataTable m_table;

        /// <summary>
        /// Loaded from the server on first read and then cached, so later changes on the server are
        /// not seen by this instance. The [IgnoreMap] attribute keeps AutoMapper from filling this
        /// property when the object is mapped.
        /// </summary>
        [IgnoreMap]
        public List<AnnotationMetadata> Annotations
        {
            get
            {
                if (m_annotations == null)
                {
                    // Tabular (TMSL) databases keep annotations on the model table whose name
                    // matches this dimension's Name. Multidimensional databases look the dimension
                    // up by Id instead.
                    if (Parent.ScriptingLanguage == "TMSL")
                    {
                        m_annotations = SSASLoader.Worker
                                                  .SSASConnection
                                                  .Instance(ParentServer.Name, true).Databases
                                                  .Find(Parent.Id).Model.Tables.Find(Name).Annotations
                                                  .Select(x => new AnnotationMetadata()
                                                  {
                                                      Name = x.Name,
                                                      ValueString = x.Value,
                                                  })
                                                  .ToList();
                    }
                    else
                    {
                        // The server annotation collection is converted by AutoMapper, so a
                        // matching map to AnnotationMetadata must be configured.
                        m_annotations = Mapper.Map<List<AnnotationMetadata>>
                        (
                            SSASLoader.Worker
                                      .SSASConnection
                                      .Instance(ParentServer.Name, true).Databases
                                      .Find(Parent.Id).Dimensions
                                      .Find(Id).Annotations
                        );
                    }
                }

                return m_annotations;
            }
        }

        /// <summary>
        /// A name for the calculated member that refers to the All aggregation for this dimension
        /// </summary>
        public string AttributeAllMemberName { get; set; }

        /// <summary>
        /// Gets the attributes of the dimension
        /// </summary>
        [IgnoreMap]
        public List<DimensionAttribute.DimensionAttributeMetadata> Attributes
        {
            // Cached after the first read, like Annotations. Both branches need a live connection
            // to the server named by ParentServer.
            get
            {
                if (m_attributes == null)
                {
                    Microsoft.AnalysisServices.Database db = SSASLoader.Worker
                                                                       .SSASConnection
                                                                       .Instance(ParentServer.Name, true).Databases
                                                                       .Find(Parent.Id);
                    // For TMSL, each table column becomes one attribute. For multidimensional
                    // models, the dimension's own attributes are mapped.
                    if (Parent.ScriptingLanguage == "TMSL")
                    {
                        m_attributes = MapAttributesFromTmslModel(db);
                    }
                    else
                    {
                        m_attributes = Mapper.Map<List<DimensionAttribute.DimensionAttributeMetadata>>
                        (
                            db.Dimensions.Find(Id).Attributes
                        );
                    }
                }

                return m_attributes;
            }
        }

        /// <summary>
        /// The collation name of the dimension
        /// </summary>
        public string Collation { get; set; }

        /// <summary>
        /// The current storage mode of the dimension
        /// </summary>
        public MetadataEnums.DimensionStorageModeMetadata CurrentStorageMode { get; set; }

        public int CurrentStringStoresCompatibilityLevel { get; set; }

        /// <summary>
        /// The data source view of the dimension
        /// </summary>
        public Database.DataSourceView.DataSourceViewMetadata DataSourceView { get; set; }

        /// <summary>
        /// Gets the name of the schema for this dimension
        /// </summary>
        [IgnoreMap]
        public string DbSchemaName
        {
            // Returns an empty string, never null, when the value cannot be found.
            get
            {
                if (Parent.ScriptingLanguage == "TMSL")
                {
                    // Tabular models carry the schema name as an extended-property annotation, so
                    // this read also triggers loading the annotations.
                    AnnotationMetadata annotation = Annotations.FirstOrDefault(x => x.Name == "_TM_ExtProp_DbSchemaName");
                    if (annotation != null)
                    {
                        return annotation.ValueString;
                    }
                }
                else
                {
                    if (Table != null)
                    {
                        // Throws if the table exists but lacks this extended property.
                        return Table.ExtendedProperties["DbSchemaName"].ToString();
                    }
                }

                return string.Empty;
            }
        }
        
        /// <summary>
        /// Gets the name of the database table for this dimension
        /// </summary>
        [IgnoreMap]
        public string DbTableName
        {
            get
            {
                if (Parent.ScriptingLanguage == "TMSL")
                {
                    AnnotationMetadata annotation = Annotations.FirstOrDefault(x => x.Name == "_TM_ExtProp_DbTableName");
                    if (annotation != null)
                    {
                        return annotation.ValueString;
                    }
                }
                else
                {
                    if (Table != null)
                    {
                        return Table.ExtendedProperties["DbTableName"].ToString();
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The dimension that this dimension depends on
        /// </summary>
        public DimensionMetadata DependsOnDimension { get; set; }

        /// <summary>
        /// The ID of the dimension that this dimension depends on
        /// </summary>
        public string DependsOnDimensionId { get; set; }

        /// <summary>
        /// Error configuration options for dimension processing
        /// </summary>
        public Other.ErrorConfigurationMetadata ErrorConfiguration { get; set; }

        /// <summary>
        /// A list of object containing information about declared hierarchies contained in the dimension
        /// </summary>
        public List<Other.HierarchyMetadata> Hierarchies { get; set; }
        
        /// <summary>
        /// A value indicating whether this dimension is linked to a dimension in another database
        /// </summary>
        public bool IsLinked { get; set; }

        /// <summary>
        /// Gets a value indicating whether the dimension is logical
        /// </summary>
        [IgnoreMap]
        public bool IsLogical
        {
            get
            {
                // Only ASSL databases can be logical. The property must hold "True" or "False",
                // because bool.Parse throws on any other text.
                return (Parent.ScriptingLanguage == "ASSL" && Table != null && bool.Parse(Table.ExtendedProperties["IsLogical"].ToString()));
            }
        }
        
        /// <summary>
        /// A value indicating whether a dimension should be turned into a parent-child dimension
        /// </summary>
        public bool IsParentChild { get; set; }

        /// <summary>
        /// The attribute that serves as the primary key for a parent-child dimension or to which the definitions for other attributes are directly or indirectly related
        /// </summary>
        public DimensionAttribute.DimensionAttributeMetadata KeyAttribute { get; set; }

        public System.Globalization.CultureInfo Language { get; set; }

        /// <summary>
        /// A date/time value indicating the date and time at which a dimension was last fully processed
        /// </summary>
        public System.DateTime LastProcessed { get; set; }

        public MetadataEnums.MdxMissingMemberModeMetadata MdxMissingMemberMode { get; set; }

        /// <summary>
        /// Object containing information about a mining model
        /// </summary>
        public Database.MiningStructure.MiningModel.MiningModelMetadata MiningModel { get; set; }
        
        /// <summary>
        /// The ID of a mining model
        /// </summary>
        public string MiningModelId { get; set; }

        /// <summary>
        /// Gets or sets the name of the dimension
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A reference to the parent database
        /// </summary>
        public DatabaseMetadata Parent { get; set; }

        public ServerMetadata ParentServer { get; set; }
        
        /// <summary>
        /// Proactive caching settings for a dimension
        /// </summary>
        public Other.ProactiveCachingMetadata ProactiveCaching { get; set; }
        
        /// <summary>
        /// The processing group of the dimension
        /// </summary>
        public MetadataEnums.ProcessingGroupMetadata ProcessingGroup { get; set; }
        
        /// <summary>
        /// A value indicating the processing mode of a dimension
        /// </summary>
        public MetadataEnums.ProcessingModeMetadata ProcessingMode { get; set; }

        public int ProcessingPriority { get; set; }
        
        /// <summary>
        /// A value indicating whether to use incremental updates to apply changes to a dimension
        /// </summary>
        public MetadataEnums.ProcessingRecommendationMetadata ProcessingRecommendation { get; set; }

        /// <summary>
        /// The processing state of the dimension
        /// </summary>
        public MetadataEnums.ProcessingStateMetadata ProcessingState { get; set; }
        
        /// <summary>
        /// Query text for the dimension. Returns an empty string when no annotation or table
        /// provides it.
        /// </summary>
        [IgnoreMap]
        public string QueryDefinition
        {
            get
            {
                if (Parent.ScriptingLanguage == "TMSL")
                {
                    AnnotationMetadata annotation = Annotations.FirstOrDefault(x => x.Name == "_TM_ExtProp_QueryDefinition");
                    if (annotation != null)
                    {
                        return annotation.ValueString;
                    }
                }
                else
                {
                    if (Table != null)
                    {
                        return Table.ExtendedProperties["QueryDefinition"].ToString();
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the relationships of the dimension
        /// </summary>
        [IgnoreMap]
        public List<Relationship.RelationshipMetadata> Relationships
        {
            // Cached on first read. This holds relationships that start or end at this dimension.
            get
            {
                if (m_relationships == null)
                {
                    Microsoft.AnalysisServices.Database db = SSASLoader.Worker
                                                                       .SSASConnection
                                                                       .Instance(ParentServer.Name, true).Databases
                                                                       .Find(Parent.Id);
                    if (Parent.ScriptingLanguage == "TMSL")
                    {
                        m_relationships = MapRelationshipsFromTmslModel(db);
                    }
                    else
                    {
                        // An empty list is kept when the dimension has no relationships, so the
                        // server is not asked again.
                        m_relationships = new List<Relationship.RelationshipMetadata>();

                        RelationshipCollection relationships = db.Dimensions
                                                                 .Find(Id).Relationships;
                        if (relationships.Count > 0)
                        {
                            for (int i = 0; i < relationships.Count; i++)
                            {
                                Microsoft.AnalysisServices.Relationship r = relationships[i];
                                m_relationships.Add(new Relationship.RelationshipMetadata()
                                {
                                    Visible = r.Visible,
                                    ProcessingState = (MetadataEnums.ProcessingStateMetadata)r.ProcessingState,
                                    From = $"[{r.FromRelationshipEnd.DimensionID.Split('_')[0]}].[{r.FromRelationshipEnd.Attributes[0].AttributeID}]",
                                    To = $"[{r.ToRelationshipEnd.DimensionID.Split('_')[0]}].[{r.ToRelationshipEnd.Attributes[0].AttributeID}]"
                                });
                            }
                        }
                    }
                }

                return m_relationships;
            }
        }

        public MetadataEnums.AnalysisStateMetadata State { get; set; }
        
        /// <summary>
        /// The configured storage mode of the dimension
        /// </summary>
        public MetadataEnums.DimensionStorageModeMetadata StorageMode { get; set; }

        /// <summary>
        /// A value indicating the string store compatibility level of the dimension
        /// </summary>
        public int StringStoresCompatibilityLevel { get; set; }

        /// <summary>
        /// Gets the corresponding DataTable object for this dimension
        /// </summary>
        [IgnoreMap]
        public DataTable Table
        {
            get
            {
                // Only filled on Tabular-mode servers. On other modes this stays null, so the
                // properties that depend on it fall back to empty values.
                if (m_table == null && ParentServer.ServerMode == MetadataEnums.ServerModeMetadata.Tabular)
                {
                    if (Parent.ScriptingLanguage == "TMSL")
                    {
                        // TMSL tables are not described by a data source view, so an empty table
                        // stands in. Its ExtendedProperties are never read on this path.
                        m_table = new DataTable();
                    }
                    else
                    {
                        // Throws if no schema table is named after this dimension's Id, or if
                        // DataSourceView is null.
                        m_table = DataSourceView.Schema.ToDataTableList().First(x => x.TableName == Id);
                    }
                }

                return m_table;
            }
        }

        /// <summary>
        /// Gets the string containing the table type of the dimension
        /// </summary>
        public string TableType
        {
            get
            {
                // TableType only exists on ASSL schema tables. TMSL always gets an empty string.
                if (Parent.ScriptingLanguage == "ASSL" && Table != null)
                {
                    return Table.ExtendedProperties["TableType"].ToString();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The type of the dimension
        /// </summary>
        public MetadataEnums.DimensionTypeMetadata Type { get; set; }

        /// <summary>
        /// Whether this dimension includes an unknown member
        /// </summary>
        public MetadataEnums.UnknownMemberBehaviorMetadata UnknownMember { get; set; }

        /// <summary>
        /// The member name to use for the unknown member
        /// </summary>
        public string UnknownMemberName { get; set; }

        /// <summary>
        /// A value indicating whether write-back is enabled
        /// </summary>
        public bool WriteEnabled { get; set; }

        /// <summary>
        /// Maps attributes from the tabular model
        /// </summary>
        private List<DimensionAttribute.DimensionAttributeMetadata> MapAttributesFromTmslModel(Microsoft.AnalysisServices.Database db)
        {
            List<DimensionAttribute.DimensionAttributeMetadata> attributes = new List<DimensionAttribute.DimensionAttributeMetadata>();

            // Id, Name and SourceColumnName all take the column name, so attribute lookups by Id
            // work on column names.
            foreach (Microsoft.AnalysisServices.Tabular.Column c in db.Model.Tables.Find(Name).Columns)
            {
                DimensionAttribute.DimensionAttributeMetadata a = new DimensionAttribute.DimensionAttributeMetadata()
                {
                    Name = c.Name,
                    Id = c.Name,
                    DataCategory = c.DataCategory,
                    DefaultImage = c.IsDefaultImage,
                    DefaultLabel = c.IsDefaultLabel,
                    Hidden = c.IsHidden,
                    KeepUniqueRows = c.KeepUniqueRows,
                    Nullable = c.IsNullable,
                    SourceColumnName = c.Name,
                    SourceTableName = DbTableName,
                    SourceSchemaName = DbSchemaName,
                    SummarizeBy = c.SummarizeBy.ToString(),
                    Unique = c.IsUnique,
                    Parent = this,
                    ParentDatabase = Parent,
                    ParentServer = ParentServer,
                    Annotations = c.Annotations.Select(x => new AnnotationMetadata()
                    {
                        Name = x.Name,
                        ValueString = x.Value,
                    })
                    .ToList()
                };

                attributes.Add(a);
                // TMSL columns carry no attribute relationships, so an empty list is set to keep
                // callers from getting null.
                a.AttributeRelationships = new List<DimensionAttribute.AttributeRelationship.AttributeRelationshipMetadata>();
            }

            return attributes;
        }

        /// <summary>
        /// Maps relationships from the tabular model
        /// </summary>
        private List<Relationship.RelationshipMetadata> MapRelationshipsFromTmslModel(Microsoft.AnalysisServices.Database db)
        {
            List<Relationship.RelationshipMetadata> relationships = new List<Relationship.RelationshipMetadata>();

            // A relationship is included whether this table sits on the From side or the To side.
            foreach (Microsoft.AnalysisServices.Tabular.SingleColumnRelationship r in db.Model.Relationships.Where(x => x.FromTable.Name == Name || x.ToTable.Name == Name))
            {
                Relationship.RelationshipMetadata rm = new Relationship.RelationshipMetadata()
                {
                    From = $"[{r.FromTable.Name}].[{r.FromColumn.Name}]",
                    To = $"[{r.ToTable.Name}].[{r.ToColumn.Name}]"
                };
                relationships.Add(rm);
            }

            return relationships;
        }
    }
}
