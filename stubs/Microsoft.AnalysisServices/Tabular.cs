// Stand-in for the Analysis Services tabular object model: the objects the loader reads, members that it calls.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.AnalysisServices.Tabular
{
    public class NamedMetadataObject
    {
        public string Description { get; set; }

        public Model Model => this as Model;

        public DateTime ModifiedTime { get; set; }

        public string Name { get; set; }
    }

    public class NamedMetadataObjectCollection<T> : Collection<T> where T : NamedMetadataObject
    {
        public T Find(string name)
        {
            foreach (T item in this)
            {
                if (item.Name == name)
                    return item;
            }

            return null;
        }
    }

    public enum ObjectState
    {
        Ready = 1,
        NoData = 3,
        CalculationNeeded = 4,
        SemanticError = 5,
        EvaluationError = 6,
        DependencyError = 7,
        Incomplete = 8,
        SyntaxError = 9,
        ForceCalculationNeeded = 10
    }

    public enum DataType
    {
        Automatic = 1,
        String = 2,
        Int64 = 6,
        Double = 8,
        DateTime = 9,
        Decimal = 10,
        Boolean = 11,
        Binary = 17,
        Unknown = 19,
        Variant = 20
    }

    public enum AggregateFunction
    {
        Default = 1,
        None = 2,
        Sum = 3,
        Min = 4,
        Max = 5,
        Count = 6,
        Average = 7,
        DistinctCount = 8
    }

    public enum ModelPermission
    {
        None = 1,
        Read = 2,
        ReadRefresh = 3,
        Refresh = 4,
        Administrator = 5
    }

    public enum DataViewType
    {
        Full = 0,
        Sample = 1,
        Default = 3
    }

    public enum PartitionSourceType
    {
        Query = 1,
        Calculated = 2,
        None = 3,
        M = 4,
        Entity = 5,
        PolicyRange = 6,
        CalculationGroup = 7,
        Inferred = 8
    }

    public class Model : NamedMetadataObject
    {
        public NamedMetadataObjectCollection<DataSource> DataSources { get; } = new NamedMetadataObjectCollection<DataSource>();

        public Collection<Relationship> Relationships { get; } = new Collection<Relationship>();

        public NamedMetadataObjectCollection<ModelRole> Roles { get; } = new NamedMetadataObjectCollection<ModelRole>();

        public NamedMetadataObjectCollection<Table> Tables { get; } = new NamedMetadataObjectCollection<Table>();
    }

    public class Annotation : NamedMetadataObject
    {
        public string Value { get; set; }
    }

    public class DataSource : NamedMetadataObject
    {
        public NamedMetadataObjectCollection<Annotation> Annotations { get; } = new NamedMetadataObjectCollection<Annotation>();
    }

    public class ProviderDataSource : DataSource
    {
    }

    public class Table : NamedMetadataObject
    {
        public NamedMetadataObjectCollection<Annotation> Annotations { get; } = new NamedMetadataObjectCollection<Annotation>();

        public NamedMetadataObjectCollection<Column> Columns { get; } = new NamedMetadataObjectCollection<Column>();

        public NamedMetadataObjectCollection<Hierarchy> Hierarchies { get; } = new NamedMetadataObjectCollection<Hierarchy>();

        public NamedMetadataObjectCollection<Measure> Measures { get; } = new NamedMetadataObjectCollection<Measure>();

        public NamedMetadataObjectCollection<Partition> Partitions { get; } = new NamedMetadataObjectCollection<Partition>();

        public DateTime StructureModifiedTime { get; set; }
    }

    public class Column : NamedMetadataObject
    {
        public NamedMetadataObjectCollection<Annotation> Annotations { get; } = new NamedMetadataObjectCollection<Annotation>();

        public string DataCategory { get; set; }

        public bool IsDefaultImage { get; set; }

        public bool IsDefaultLabel { get; set; }

        public bool IsHidden { get; set; }

        public bool IsKey { get; set; }

        public bool IsNullable { get; set; }

        public bool IsUnique { get; set; }

        public bool KeepUniqueRows { get; set; }

        public AggregateFunction SummarizeBy { get; set; }
    }

    public class Hierarchy : NamedMetadataObject
    {
        public string DisplayFolder { get; set; }

        public bool IsHidden { get; set; }

        public bool IsRemoved { get; set; }

        public NamedMetadataObjectCollection<Level> Levels { get; } = new NamedMetadataObjectCollection<Level>();

        public ObjectState State { get; set; }
    }

    public class Level : NamedMetadataObject
    {
    }

    public class Measure : NamedMetadataObject
    {
        public DataType DataType { get; set; }

        public string Expression { get; set; }

        public string FormatString { get; set; }

        public bool IsHidden { get; set; }

        public bool IsRemoved { get; set; }

        public bool IsSimpleMeasure { get; set; }

        public ObjectState State { get; set; }
    }

    public class Partition : NamedMetadataObject
    {
        public DataViewType DataView { get; set; }

        public DateTime RefreshedTime { get; set; }

        public PartitionSource Source { get; set; }

        public PartitionSourceType SourceType { get; set; }
    }

    public class PartitionSource
    {
    }

    public class QueryPartitionSource : PartitionSource
    {
        public DataSource DataSource { get; set; }

        public string Query { get; set; }
    }

    public class ModelRole : NamedMetadataObject
    {
        public Collection<ModelRoleMember> Members { get; } = new Collection<ModelRoleMember>();

        public ModelPermission ModelPermission { get; set; }

        public Collection<TablePermission> TablePermissions { get; } = new Collection<TablePermission>();
    }

    public class ModelRoleMember
    {
        public string MemberID { get; set; }

        public string MemberName { get; set; }
    }

    public class TablePermission
    {
        public string FilterExpression { get; set; }

        public ObjectState State { get; set; }

        public Table Table { get; set; }
    }

    public class Relationship : NamedMetadataObject
    {
        public Table FromTable { get; set; }

        public Table ToTable { get; set; }
    }

    public class SingleColumnRelationship : Relationship
    {
        public Column FromColumn { get; set; }

        public Column ToColumn { get; set; }
    }
}
