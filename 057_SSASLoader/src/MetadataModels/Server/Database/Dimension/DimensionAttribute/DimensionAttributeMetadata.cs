using AutoMapper;
using SSASLoader.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute
{
    /// <summary>
    /// One dimension attribute. On tabular models this is one table column.
    /// </summary>
    public class DimensionAttributeMetadata
    {
        /// <summary>
        /// The backing store for the data column
        /// </summary>
        private DataColumn m_dataColumn;

        /// <summary>
        /// The backing store for the format
        /// </summary>
        private string m_format;

        /// <summary>
        /// The backing store for the key columns
        /// </summary>
        private List<Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata> m_keyColumns;

        public List<AnnotationMetadata> Annotations { get; set; }

        /// <summary>
        /// The display folder for the attribute hierarchy
        /// </summary>
        public string AttributeHierarchyDisplayFolder { get; set; }

        /// <summary>
        /// Defines if the attribute hierarchy is enabled
        /// </summary>
        public bool AttributeHierarchyEnabled { get; set; }

        /// <summary>
        /// Defines if the attribute hierarchy is optimized
        /// </summary>
        public MetadataEnums.OptimizationTypeMetadata AttributeHierarchyOptimizedState { get; set; }

        /// <summary>
        /// Defines if the attribute hierarchy is ordered
        /// </summary>
        public bool AttributeHierarchyOrdered { get; set; }

        /// <summary>
        /// Defines the attribute hierarchy processing state
        /// </summary>
        public MetadataEnums.ProcessingStateMetadata AttributeHierarchyProcessingState { get; set; }

        /// <summary>
        /// Defines if the attribute hierarchy should be visible
        /// </summary>
        public bool AttributeHierarchyVisible { get; set; }

        /// <summary>
        /// A list of one-to-many declarations between this attribute and one or more related attributes in the dimension
        /// </summary>
        public List<AttributeRelationship.AttributeRelationshipMetadata> AttributeRelationships { get; set; }

        /// <summary>
        /// The column in the attribute's source table that serves as source for the custom roll up factor or unary operator
        /// </summary>
        public Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata CustomRollupColumn { get; set; }

        /// <summary>
        /// The column in the attribute's source table that serves as source of custom rollup of the attribute
        /// </summary>
        public Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata CustomRollupPropertiesColumn { get; set; }

        /// <summary>
        /// The data category of the attribute
        /// </summary>
        public string DataCategory { get; set; }

        /// <summary>
        /// The data column of this attribute
        /// </summary>
        [IgnoreMap]
        public DataColumn DataColumn
        {
            // Cached lookup by attribute Name in the parent dimension's table. Stays null when no
            // column matches or when the server is not in Tabular mode.
            get
            {
                if (m_dataColumn == null && ParentServer.ServerMode == MetadataEnums.ServerModeMetadata.Tabular)
                {
                    m_dataColumn = Parent.Table.Columns.ToDataColumnList().FirstOrDefault(x => x.ColumnName == Name);
                }

                return m_dataColumn;
            }
        }

        /// <summary>
        /// Gets the data type for this attribute
        /// </summary>
        [IgnoreMap]
        public Type DataType
        {
            get
            {
                // TMSL attributes have no DataColumn, so object is reported as the type. Null
                // means the type is unknown.
                if (ParentDatabase.ScriptingLanguage == "TMSL")
                {
                    return typeof(object);
                }
                else if (DataColumn != null)
                {
                    return DataColumn.DataType;
                }

                return null;
            }
        }

        /// <summary>
        /// Defines if the attribute should use default image
        /// </summary>
        public bool DefaultImage { get; set; }

        /// <summary>
        /// Defines if the attribute should use default label
        /// </summary>
        public bool DefaultLabel { get; set; }

        /// <summary>
        /// The default member
        /// </summary>
        public string DefaultMember { get; set; }
        
        /// <summary>
        /// Free-text description of the attribute
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// The number of buckets into which the attribute members will be discretized
        /// </summary>
        public int DiscretizationBucketCount { get; set; }

        /// <summary>
        /// The method by which the attribute members will be discretized
        /// </summary>
        public MetadataEnums.DiscretizationMethodMetadata DiscretizationMethod { get; set; }

        /// <summary>
        /// Gets or sets the estimated number of members of the attribute
        /// </summary>
        public long EstimatedCount { get; set; }

        /// <summary>
        /// The extended type of the column
        /// </summary>
        public string ExtendedType { get; set; }

        /// <summary>
        /// The format of the data source data type
        /// </summary>
        [IgnoreMap]
        public string Format
        {
            get
            {
                // For TMSL this is always reset to empty. Otherwise the value is read once from
                // the Format XML attribute of the "Format" annotation, and it stays null if that
                // attribute is absent.
                if (ParentDatabase.ScriptingLanguage == "TMSL")
                {
                    m_format = string.Empty;
                }
                else if (m_format == null && Annotations.Any())
                {
                    AnnotationMetadata annotation = Annotations.FirstOrDefault(x => x.Name == "Format");
                    if (annotation != null && annotation.Value != null && annotation.Value.Attributes != null)
                    {
                        XmlAttribute formatAttribute = annotation.Value.Attributes["Format"];
                        if (formatAttribute != null)
                        {
                            m_format = formatAttribute.Value;
                        }
                    }
                }

                return m_format;
            }
        }

        /// <summary>
        /// The format of the attribute
        /// </summary>
        public string FormatString { get; set; }

        /// <summary>
        /// A method that is used when combining source data into a member
        /// </summary>
        public MetadataEnums.GroupingBehaviorMetadata GroupingBehavior { get; set; }

        /// <summary>
        /// Defines if the attribute is hidden
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// The ID of the attribute
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The way the members of the attribute are presented for selection
        /// </summary>
        public MetadataEnums.InstanceSelectionMetadata InstanceSelection { get; set; }

        /// <summary>
        /// A value indicating whether this attribute is aggregatable
        /// </summary>
        public bool IsAggregatable { get; set; }
        
        /// <summary>
        /// Gets a value indicating whether a column returns an expression
        /// </summary>
        [IgnoreMap]
        public bool? IsExpression
        {
            get
            {
                // TMSL always gives false. Null means there is no matching column, so the answer
                // is unknown.
                if (ParentDatabase.ScriptingLanguage == "TMSL")
                {
                    return false;
                }
                else if (DataColumn != null)
                {
                    return !string.IsNullOrWhiteSpace(DataColumn.Expression);
                }

                return null;
            }
        }

        /// <summary>
        /// Defines if the attribute will keep unique rows
        /// </summary>
        public bool KeepUniqueRows { get; set; }

        /// <summary>
        /// The fields from the data source view that make up the actual attribute key
        /// </summary>
        [IgnoreMap]
        public List<Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata> KeyColumns
        {
            get
            {
                // TMSL returns a new empty list on each call and never touches the cache.
                if (ParentDatabase.ScriptingLanguage == "TMSL")
                {
                    return new List<Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata>();
                }

                if (m_keyColumns == null)
                {
                    // The attribute is looked up by Id inside the dimension, which is found by the
                    // parent's Id. Both lookups must succeed on the server.
                    m_keyColumns = Mapper.Map<List<Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata>>
                    (
                        SSASLoader.Worker
                                  .SSASConnection
                                  .Instance(ParentServer.Name, true).Databases
                                  .Find(ParentDatabase.Id).Dimensions
                                  .Find(Parent.Id).Attributes
                                  .Find(Id).KeyColumns
                    );
                }

                return m_keyColumns;
            }
        }

        /// <summary>
        /// A value indicating that key uniqueness is guaranteed by ETL even if dimension usage means that it is not guaranteed by the relational model between the fact and dimension tables
        /// </summary>
        public bool KeyUniquenessGuarantee { get; set; }

        /// <summary>
        /// A value indicating whether the member names of the attribute are unique
        /// </summary>
        public bool MemberNamesUnique { get; set; }

        /// <summary>
        /// Defines how data associated with non-leaf members is displayed
        /// </summary>
        public MetadataEnums.MembersWithDataMetadata MembersWithData { get; set; }

        /// <summary>
        /// Gets or sets a label or caption associated with the MembersWithData property
        /// </summary>
        public string MembersWithDataCaption { get; set; }

        /// <summary>
        /// Gets or sets the name of the attribute
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The column to use as the name column for the attribute
        /// </summary>
        public Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata NameColumn { get; set; }

        /// <summary>
        /// The definition of the member naming template
        /// </summary>
        public string NamingTemplate { get; set; }

        /// <summary>
        /// Indicates whether a named attribute is nullable/mandatory
        /// </summary>
        public bool Nullable { get; set; }

        /// <summary>
        /// Specifies the sort order of the attribute members
        /// </summary>
        public MetadataEnums.OrderByMetadata OrderBy { get; set; }
        
        /// <summary>
        /// The attribute by which this attribute should be ordered if OrderBy is set to AttributeMember
        /// </summary>
        public DimensionAttributeMetadata OrderByAttribute { get; set; }

        /// <summary>
        /// The ID of the attribute by which this attribute should be ordered if OrderBy is set to AttributeMember
        /// </summary>
        public string OrderByAttributeId { get; set; }

        public DimensionMetadata Parent { get; set; }

        public DatabaseMetadata ParentDatabase { get; set; }

        public ServerMetadata ParentServer { get; set; }

        /// <summary>
        /// Object representing the processing state
        /// </summary>
        public MetadataEnums.ProcessingStateMetadata ProcessingState { get; set; }

        /// <summary>
        /// Defines when a member is to be treated as a root member
        /// </summary>
        public MetadataEnums.RootIfValueMetadata RootMemberIf { get; set; }

        /// <summary>
        /// Gets a value indicating whether this attribute is a row identifier.
        /// </summary>
        [IgnoreMap]
        public bool? RowIdentifier
        {
            get
            {
                // For TMSL this asks the server directly on every call and is not cached.
                if (ParentDatabase.ScriptingLanguage == "TMSL")
                {
                    return SSASLoader.Worker
                                     .SSASConnection
                                     .Instance(ParentServer.Name, true).Databases
                                     .Find(ParentDatabase.Id).Model.Tables.Find(Parent.Name).Columns.Find(Name).IsKey;
                }
                else if (DataColumn != null)
                {
                    // Only the table's unique constraints are considered; other constraint types
                    // are skipped.
                    return Parent.Table.Constraints.ToConstraintsList().OfType<UniqueConstraint>().SelectMany(x => x.Columns).Any(x => x.ColumnName == DataColumn.ColumnName);
                }

                return null;
            }
        }

        /// <summary>
        /// The column in the attribute's source table that serves as source for the leaf attribute that the current instance of the attribute should roll up to
        /// </summary>
        public Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata SkippedLevelsColumn { get; set; }

        /// <summary>
        /// Specifies the column name from which data is extracted
        /// </summary>
        public string SourceColumnName { get; set; }

        /// <summary>
        /// Specifies the schema name from which data is extracted
        /// </summary>
        public string SourceSchemaName { get; set; }

        /// <summary>
        /// Specifies the table name from which data is extracted
        /// </summary>
        public string SourceTableName { get; set; }

        /// <summary>
        /// The default aggregate function that is applied when summing the attribute columns
        /// </summary>
        public string SummarizeBy { get; set; }

        /// <summary>
        /// The type of the attribute
        /// </summary>
        public MetadataEnums.AttributeTypeMetadata Type { get; set; }

        /// <summary>
        /// Defines the column to use as the unary operator column used to perform dynamic aggregation of the attribute values for parent-child business rules
        /// </summary>
        public Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata UnaryOperatorColumn { get; set; }

        /// <summary>
        /// A value indicating whether the column contains only unique keys
        /// </summary>
        public bool Unique { get; set; }

        /// <summary>
        /// The role of the attribute within the dimension
        /// </summary>
        public MetadataEnums.AttributeUsageMetadata Usage { get; set; }

        /// <summary>
        /// Defines the column with the real value of the aggregation for the parent element
        /// </summary>
        public Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem.DataItemMetadata ValueColumn { get; set; }
    }
}
