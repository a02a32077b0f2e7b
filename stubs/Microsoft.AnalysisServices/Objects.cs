// Stand-in for the Analysis Services management objects (AMO): the object model the loader maps, members that the loader calls.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Xml;

namespace Microsoft.AnalysisServices
{
    public class ModelComponent
    {
        public string ID { get; set; }

        public string Name { get; set; }
    }

    public class ModelComponentCollection<T> : Collection<T> where T : ModelComponent
    {
        public T Find(string id)
        {
            foreach (T item in this)
            {
                if (item.ID == id)
                    return item;
            }

            return null;
        }
    }

    public class Server : Core.Server
    {
        public ModelComponentCollection<Database> Databases { get; } = new ModelComponentCollection<Database>();

        public ModelComponentCollection<Role> Roles { get; } = new ModelComponentCollection<Role>();

        public ModelComponentCollection<Trace> Traces { get; } = new ModelComponentCollection<Trace>();
    }

    public class Database : ModelComponent
    {
        public int CompatibilityLevel { get; set; }

        public ModelComponentCollection<Cube> Cubes { get; } = new ModelComponentCollection<Cube>();

        public ModelComponentCollection<DatabasePermission> DatabasePermissions { get; } = new ModelComponentCollection<DatabasePermission>();

        public ModelComponentCollection<DataSource> DataSources { get; } = new ModelComponentCollection<DataSource>();

        public ModelComponentCollection<DataSourceView> DataSourceViews { get; } = new ModelComponentCollection<DataSourceView>();

        public ModelComponentCollection<Dimension> Dimensions { get; } = new ModelComponentCollection<Dimension>();

        public int Language { get; set; }

        public ModelComponentCollection<MiningStructure> MiningStructures { get; } = new ModelComponentCollection<MiningStructure>();

        public Tabular.Model Model { get; set; }

        public ModelType ModelType { get; set; }

        public ModelComponentCollection<Role> Roles { get; } = new ModelComponentCollection<Role>();
    }

    public class Cube : ModelComponent
    {
        public ModelComponentCollection<CubeDimension> Dimensions { get; } = new ModelComponentCollection<CubeDimension>();

        public int Language { get; set; }
    }

    public class CubeDimension : ModelComponent
    {
        public ModelComponentCollection<CubeAttribute> Attributes { get; } = new ModelComponentCollection<CubeAttribute>();

        public ModelComponentCollection<CubeHierarchy> Hierarchies { get; } = new ModelComponentCollection<CubeHierarchy>();
    }

    public class Dimension : ModelComponent
    {
        public ModelComponentCollection<Annotation> Annotations { get; } = new ModelComponentCollection<Annotation>();

        public ModelComponentCollection<DimensionAttribute> Attributes { get; } = new ModelComponentCollection<DimensionAttribute>();

        public int Language { get; set; }

        public RelationshipCollection Relationships { get; } = new RelationshipCollection();
    }

    public class DataSourceView : ModelComponent
    {
        public ModelComponentCollection<Annotation> Annotations { get; } = new ModelComponentCollection<Annotation>();

        public DataSet Schema { get; set; }
    }

    public class Annotation : ModelComponent
    {
        public XmlNode Value { get; set; }
    }

    public class Role : ModelComponent
    {
        public object Parent { get; set; }
    }

    public class MdxScript : ModelComponent
    {
        public DateTime CreatedTimestamp { get; set; }

        public bool DefaultScript { get; set; }

        public string Description { get; set; }

        public bool IsLoaded { get; set; }

        public DateTime LastSchemaUpdate { get; set; }

        public Cube Parent { get; set; }

        public Database ParentDatabase { get; set; }

        public Server ParentServer { get; set; }
    }

    public class PerspectiveAction
    {
        public Action Action { get; set; }

        public string ActionID { get; set; }

        public Perspective Parent { get; set; }

        public Cube ParentCube { get; set; }

        public Database ParentDatabase { get; set; }
    }

    public class DataItem
    {
        public Binding Source { get; set; }
    }

    public class ColumnBinding : Binding
    {
        public string ColumnID { get; set; }

        public string TableID { get; set; }
    }

    public enum ProcessingState
    {
        Unprocessed,
        Processed,
        InvalidExpression,
        CalculationError,
        DependencyError
    }

    public class Relationship : ModelComponent
    {
        public RelationshipEnd FromRelationshipEnd { get; set; }

        public ProcessingState ProcessingState { get; set; }

        public RelationshipEnd ToRelationshipEnd { get; set; }

        public bool Visible { get; set; }
    }

    public class RelationshipCollection : ModelComponentCollection<Relationship>
    {
    }

    public class RelationshipEnd
    {
        public Collection<RelationshipEndAttribute> Attributes { get; } = new Collection<RelationshipEndAttribute>();

        public string DimensionID { get; set; }
    }

    public class RelationshipEndAttribute
    {
        public string AttributeID { get; set; }
    }

    public class MiningModel : ModelComponent
    {
        public int Language { get; set; }
    }

    public class MiningStructure : ModelComponent
    {
        public ModelComponentCollection<MiningStructureColumn> Columns { get; } = new ModelComponentCollection<MiningStructureColumn>();

        public ModelComponentCollection<MiningModel> MiningModels { get; } = new ModelComponentCollection<MiningModel>();

        public int Language { get; set; }
    }

    public class Translation
    {
        public int Language { get; set; }
    }

    public class AttributeRelationship
    {
    }

    public class CalculationProperty
    {
    }

    public class Command
    {
    }

    public class CubeAttribute : ModelComponent
    {
    }

    public class CubeHierarchy : ModelComponent
    {
    }

    public class CubePermission : ModelComponent
    {
    }

    public class DataSource : ModelComponent
    {
    }

    public class DatabasePermission : ModelComponent
    {
    }

    public class ErrorConfiguration
    {
    }

    public class FoldingParameters
    {
    }

    public class Hierarchy
    {
    }

    public class ImpersonationInfo
    {
    }

    public class Kpi
    {
    }

    public class Level
    {
    }

    public class Measure
    {
    }

    public class MeasureGroup
    {
    }

    public class MeasureGroupAttribute
    {
    }

    public class MeasureGroupDimension
    {
    }

    public class MiningModelColumn
    {
    }

    public class MiningStructureColumn : ModelComponent
    {
    }

    public class Partition
    {
    }

    public class Perspective
    {
    }

    public class PerspectiveAttribute
    {
    }

    public class PerspectiveCalculation
    {
    }

    public class PerspectiveDimension
    {
    }

    public class PerspectiveHierarchy
    {
    }

    public class PerspectiveKpi
    {
    }

    public class PerspectiveMeasure
    {
    }

    public class PerspectiveMeasureGroup
    {
    }

    public class ProactiveCaching
    {
    }

    public class RoleMember
    {
    }

    public class ServerProperty : ModelComponent
    {
    }

    public class Trace : ModelComponent
    {
    }

    public class TraceEvent
    {
    }

    public class Action
    {
    }

    public class DimensionAttribute : ModelComponent
    {
        public Collection<DataItem> KeyColumns { get; } = new Collection<DataItem>();
    }

    public class RegularMeasureGroupDimension : MeasureGroupDimension
    {
    }

    public class ScalarMiningStructureColumn : MiningStructureColumn
    {
    }

    public class TableMiningStructureColumn : MiningStructureColumn
    {
    }

    public abstract class Binding
    {
    }

    public class AttributeBinding : Binding
    {
    }

    public class CalculatedMeasureBinding : Binding
    {
    }

    public class CubeAttributeBinding : Binding
    {
    }

    public class CubeDimensionBinding : Binding
    {
    }

    public class DataSourceViewBinding : Binding
    {
    }

    public class DimensionBinding : Binding
    {
    }

    public class DsvTableBinding : Binding
    {
    }

    public class ExpressionBinding : Binding
    {
    }

    public class InheritedBinding : Binding
    {
    }

    public class MeasureBinding : Binding
    {
    }

    public class MeasureGroupBinding : Binding
    {
    }

    public class MeasureGroupDimensionBinding : Binding
    {
    }

    public class ProactiveCachingIncrementalProcessingBinding : Binding
    {
    }

    public class ProactiveCachingInheritedBinding : Binding
    {
    }

    public class ProactiveCachingQueryBinding : Binding
    {
    }

    public class ProactiveCachingTablesBinding : Binding
    {
    }

    public class QueryBinding : Binding
    {
    }

    public class RowBinding : Binding
    {
    }

    public class RowNumberBinding : Binding
    {
    }

    public class TableBinding : Binding
    {
    }

    public class TimeAttributeBinding : Binding
    {
    }

    public class TimeBinding : Binding
    {
    }

    public class UserDefinedGroupBinding : Binding
    {
    }
}
