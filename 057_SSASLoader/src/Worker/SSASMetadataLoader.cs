using SelsaRen.Common.Logging;
using AutoMapper;
using Microsoft.AnalysisServices;
using SSASLoader.Common;
using SSASLoader.Interfaces;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeAttribute;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeHierarchy;
using SSASLoader.MetadataModels.Server.Database.Cube.CubePermission;
using SSASLoader.MetadataModels.Server.Database.Cube.Kpi;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.CalculationProperty;
using SSASLoader.MetadataModels.Server.Database.Cube.MdxScript.Command;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Measure;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.RegularMeasureGroupDimension.MeasureGroupAttribute.DataItem;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveAction;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveCalculation;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveAttribute;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveDimension.PerspectiveHierarchy;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveKpi;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveMeasureGroup;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective.PerspectiveMeasureGroup.PerspectiveMeasure;
using SSASLoader.MetadataModels.Server.Database.Cube.StandardAction;
using SSASLoader.MetadataModels.Server.Database.DatabasePermission;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SSASLoader.MetadataModels.Server.Database.DataSource.ImpersonationInfo;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute.AttributeRelationship;
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel.MiningModelColumn;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.ScalarMiningStructureColumn;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.TableMiningStructureColumn;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Other.Binding;
using SSASLoader.MetadataModels.Server.Other.Binding.AttributeBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.CalculatedMeasureBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.ColumnBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.CubeAttributeBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.CubeDimensionBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.DimensionBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.DsvTableBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.ExpressionBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.InheritedBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.MeasureBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingIncrementalProcessingBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingInheritedBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingQueryBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.ProactiveCachingTablesBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.QueryBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.RowBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.RowNumberBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.TableBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.TimeAttributeBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.TimeBinding;
using SSASLoader.MetadataModels.Server.Other.Binding.UserDefinedGroupBinding;
using SSASLoader.MetadataModels.Server.Role;
using SSASLoader.MetadataModels.Server.Role.RoleMember;
using SSASLoader.MetadataModels.Server.ServerProperty;
using SSASLoader.MetadataModels.Server.Trace;
using SSASLoader.MetadataModels.Server.Trace.TraceEvent;
using SSASLoader.Worker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SSASLoader.Worker
{
    /// <summary>
    /// Loads metadata of the SSAS server objects and maps it to the metadata models.
    /// </summary>
    public class SSASMetadataLoader : ISSASMetadataLoader, IDisposable
    {
        /// <summary>
        /// Instance of metadata loader using server name as constructor parameter.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        public SSASMetadataLoader(string serverName)
        {
            // The name is stored unchecked. A null or wrong name only surfaces when a connection
            // is first requested.
            ServerName = serverName;
        }

        /// <summary>
        /// Disposes the SSASConnection
        /// </summary>
        public void Dispose()
        {
            // Disconnects the connection kept for this server name, so any other user of a
            // connection under the same name is affected too.
            SSASConnection.Disconnect(ServerName);
        }

        /// <summary>
        /// Checks if the connection to the server is established
        /// </summary>
        /// <returns>Instance of <see cref="ConnectionStatus" /> indicating whether the connection is established.</returns>
        public ConnectionStatus CheckConnection()
        {
            // Each failure type maps to its own status, and every outcome is logged. No exception
            // leaves this method.
            try
            {
                // Instance is called with false here, while the metadata reads below pass true.
                if (SSASConnection.Instance(ServerName, false).Connected)
                {
                    Logger.Info("SSASConnection status success");
                    return ConnectionStatus.Success;
                }

                Logger.Error("SSASConnection status failed");
                return ConnectionStatus.Failed;
            }
            catch (NullReferenceException e)
            {
                Logger.Exception(e);
                return ConnectionStatus.ServerNameNotSet;
            }
            catch (ConnectionException e)
            {
                Logger.Exception(e);
                return ConnectionStatus.ServerUnavailable;
            }
            catch (ArgumentException e)
            {
                Logger.Exception(e);
                return ConnectionStatus.IncorrectServerName;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return ConnectionStatus.UndefinedError;
            }
        }

        /// <summary>
        /// Gets all available cubes to the provided database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>List cubes for the specific database on the server.</returns>
        public List<CubeMetadata> GetCubes(string databaseName)
        {
            // Every call maps the whole server, every database and all their children, then keeps
            // one database. The cost grows with the size of the server, not of the requested
            // database.
            DatabaseMetadata database = MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
            // Returns null, not an empty list, when no database has exactly this name. The
            // comparison is ordinal and case-sensitive.
            return database != null ? database.Cubes : null;
        }

        /// <summary>
        /// Gets database with the specific name.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>Instance of <see cref="DatabaseMetadata"/> representing database on the server.</returns>
        public DatabaseMetadata GetDatabase(string databaseName)
        {
            // Returns null when no database matches the name exactly. The first match wins if
            // several have the same name.
            return MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
        }

        /// <summary>
        /// Gets all available datasource views to the provided database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>List of datasource views for the specific database on the server.</returns>
        public List<DataSourceViewMetadata> GetDataSourceViews(string databaseName)
        {
            DatabaseMetadata database = MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
            // Null means the database was not found. An existing database with no views returns
            // its own list.
            return database != null ? database.DataSourceViews : null;
        }

        /// <summary>
        /// Gets all available dimensions to the provided database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>List of dimensions for the specific database on the server.</returns>
        public List<DimensionMetadata> GetDimensions(string databaseName)
        {
            DatabaseMetadata database = MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
            // Null means the database was not found, the same as in GetCubes and
            // GetDataSourceViews.
            return database != null ? database.Dimensions : null;
        }

        /// <summary>
        /// Gets server metadata.
        /// </summary>
        /// <returns>Instance of <see cref="ServerMetadata"/> representing server.</returns>
        public ServerMetadata GetServer()
        {
            // Maps the full server graph on every call. Nothing is cached between calls.
            return MapServer(SSASConnection.Instance(ServerName, true));
        }

        /// <summary>
        /// Name of the server.
        /// </summary>
        public string ServerName { get; }

        /// <summary>
        /// Gets the column id represented by a specific data item
        /// </summary>
        /// <param name="dataItem">The SSAS DataItem object.</param>
        /// <returns>The column id represented by a specific data item.</returns>
        private static string GetDataItemColumnId(DataItem dataItem)
        {
            try
            {
                // The explicit cast throws InvalidCastException when Source is a binding other
                // than ColumnBinding; the catch turns that into an empty string. A null Source
                // casts to null and yields null. Callers can therefore see an ID, null or
                // string.Empty.
                var columnBinding = (ColumnBinding)dataItem.Source;

                return columnBinding?.ColumnID;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception in GetDataItemColumnId: \r\n {0}", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the table id represented by a specific data item.
        /// </summary>
        /// <param name="dataItem">The data item.</param>
        /// <returns>The table id represented by a specific data item.</returns>
        private static string GetDataItemTableId(DataItem dataItem)
        {
            try
            {
                // Same three outcomes as GetDataItemColumnId: a TableID, null for a missing
                // source, or string.Empty for a non-column source.
                var columnBinding = (ColumnBinding)dataItem.Source;

                return columnBinding?.TableID;
            }
            catch (Exception ex)
            {
                Logger.Error("Exception in GetDataItemTableId: \r\n {0}", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps the MDX script metadata.
        /// </summary>
        /// <param name="mdxScript">The mdx script.</param>
        /// <returns> Instance of <see cref="MdxScriptMetadata" /> representing MDX script property for the cube.</returns>
        private MdxScriptMetadata MapMdxScriptMetadata(MdxScript mdxScript)
        {
            var mdxScriptMetadata = new MdxScriptMetadata();

            // Any member that throws stops the remaining assignments. The object is still returned
            // with whatever was set before the failure, so later members such as Name or
            // DefaultScript may be left at their defaults.
            try
            {
                mdxScriptMetadata.Id = mdxScript.ID;
                mdxScriptMetadata.CreatedTimestamp = mdxScript.CreatedTimestamp;
                mdxScriptMetadata.Description = mdxScript.Description;
                mdxScriptMetadata.IsLoaded = mdxScript.IsLoaded;
                mdxScriptMetadata.LastSchemaUpdate = mdxScript.LastSchemaUpdate;
                // Parent, database and server are mapped again through the configured maps, so
                // each script carries its own mapped copies of its owners rather than references
                // to objects already produced.
                mdxScriptMetadata.Parent = Mapper.Map<Cube, CubeMetadata>(mdxScript.Parent);
                mdxScriptMetadata.ParentDatabase = Mapper.Map<Database, DatabaseMetadata>(mdxScript.ParentDatabase);
                mdxScriptMetadata.ParentServer = Mapper.Map<Server, ServerMetadata>(mdxScript.ParentServer);
                mdxScriptMetadata.Name = mdxScript.Name;
                mdxScriptMetadata.DefaultScript = mdxScript.DefaultScript;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            return mdxScriptMetadata;
        }

        /// <summary>
        /// Mapping function used when converting PerspectiveAction to PerspectiveActionMetadata.
        /// </summary>
        /// <param name="perspectiveAction">PerspectiveAction property.</param>
        /// <returns>Converted <see cref="PerspectiveActionMetadata"/> including desired property.</returns>
        private PerspectiveActionMetadata MappingFunction(PerspectiveAction perspectiveAction)
        {
            var perspectiveActionMetadata = new PerspectiveActionMetadata();

            // ActionId is copied outside the try so it is kept even when mapping the related
            // objects fails.
            perspectiveActionMetadata.ActionId = perspectiveAction.ActionID;

            try
            {
                // The related objects are mapped through the full configured maps. If one throws,
                // the ones after it in this block stay unset.
                perspectiveActionMetadata.Parent = Mapper.Map<Perspective, PerspectiveMetadata>(perspectiveAction.Parent);
                perspectiveActionMetadata.ParentDatabase = Mapper.Map<Database, DatabaseMetadata>(perspectiveAction.ParentDatabase);
                perspectiveActionMetadata.ParentCube = Mapper.Map<Cube, CubeMetadata>(perspectiveAction.ParentCube);
                perspectiveActionMetadata.Action = Mapper.Map<Microsoft.AnalysisServices.Action, ActionMetadata>(perspectiveAction.Action);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            return perspectiveActionMetadata;
        }

        /// <summary>
        /// Creates the mapper.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns>Instance of <see cref="ServerMetadata"/> representing specific server</returns>
        private ServerMetadata MapServer(Server server)
        {
            // Every public read calls this method, so all maps are registered on the static Mapper
            // again before each full server mapping. No Mapper.Map call in this class may run
            // before these registrations, because the custom converters and member options exist
            // only after them.
            Mapper.CreateMap<Server, ServerMetadata>();
            // Language holds a numeric culture identifier, and CultureInfo.GetCultureInfo turns it
            // into a CultureInfo. An identifier unknown to the runtime throws there. The same
            // conversion is repeated for cubes, translations, dimensions, mining structures and
            // mining models.
            Mapper.CreateMap<Database, DatabaseMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            Mapper.CreateMap<Cube, CubeMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            Mapper.CreateMap<Annotation, AnnotationMetadata>();
            Mapper.CreateMap<CubePermission, CubePermissionMetadata>();
            Mapper.CreateMap<DataSourceView, DataSourceViewMetadata>();
            // Script mapping goes through MapMdxScriptMetadata instead of member-by-member
            // mapping, so its failures are caught and logged rather than aborting the whole server
            // map.
            Mapper.CreateMap<MdxScript, MdxScriptMetadata>()
                .ConvertUsing(MapMdxScriptMetadata);
            Mapper.CreateMap<Perspective, PerspectiveMetadata>();
            Mapper.CreateMap<PerspectiveCalculation, PerspectiveCalculationMetadata>();
            Mapper.CreateMap<PerspectiveDimension, PerspectiveDimensionMetadata>();
            Mapper.CreateMap<PerspectiveAttribute, PerspectiveAttributeMetadata>(); 

            // A second map for the same pair registered after the first one. This one projects
            // Schema from the schema's Tables rather than from the whole schema.
            Mapper.CreateMap<DataSourceView, DataSourceViewMetadata>()
                .ForMember(x => x.Schema, opt => opt.MapFrom(x=>x.Schema.Tables));

            Mapper.CreateMap<DataSourceViewBinding, DataSourceViewBindingMetadata>();
            Mapper.CreateMap<Microsoft.AnalysisServices.Action, ActionMetadata>();
            Mapper.CreateMap<Translation, TranslationMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            Mapper.CreateMap<Kpi, KpiMetadata>();
            Mapper.CreateMap<Command, CommandMetadata>();
            Mapper.CreateMap<CubeDimension, CubeDimensionMetadata>();
            Mapper.CreateMap<CubeAttribute, CubeAttributeMetadata>();
            Mapper.CreateMap<CubeHierarchy, CubeHierarchyMetadata>();
            Mapper.CreateMap<MeasureGroup, MeasureGroupMetadata>();
            Mapper.CreateMap<RegularMeasureGroupDimension, RegularMeasureGroupDimensionMetadata>();
            Mapper.CreateMap<MeasureGroupAttribute, MeasureGroupAttributeMetadata>();
            Mapper.CreateMap<Measure, MeasureMetadata>();
            Mapper.CreateMap<Partition, PartitionMetadata>();
            Mapper.CreateMap<DatabasePermission, DatabasePermissionMetadata>();
            // A role's Parent is either a Database or a Server. Only the matching member is filled
            // and the other stays null, so consumers can tell database roles from server roles.
            Mapper.CreateMap<Role, ServerRoleMetadata>()
                .ForMember(x => x.ParentDatabase, opt => opt.MapFrom(x => x.Parent is Database ? x.Parent : null))
                .ForMember(x => x.ParentServer, opt => opt.MapFrom(x => x.Parent is Server ? x.Parent : null));
            Mapper.CreateMap<RoleMember, RoleMemberMetadata>();
            Mapper.CreateMap<DataSource, DataSourceMetadata>();
            Mapper.CreateMap<ImpersonationInfo, ImpersonationInfoMetadata>();
            Mapper.CreateMap<Dimension, DimensionMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            Mapper.CreateMap<DimensionAttribute, DimensionAttributeMetadata>();
            // TableName and ColumnName are filled from the column binding's TableID and ColumnID,
            // not from display names.
            Mapper.CreateMap<DataItem, DataItemMetadata>()
                .ForMember(x => x.TableName, opt => opt.MapFrom(x => GetDataItemTableId(x)))
                .ForMember(x => x.ColumnName, opt => opt.MapFrom(x => GetDataItemColumnId(x)));
            Mapper.CreateMap<ServerProperty, ServerPropertyMetadata>();
            Mapper.CreateMap<Trace, TraceMetadata>();
            Mapper.CreateMap<TraceEvent, TraceEventMetadata>();
            Mapper.CreateMap<ErrorConfiguration, ErrorConfigurationMetadata>();
            Mapper.CreateMap<FoldingParameters, FoldingParametersMetadata>();
            Mapper.CreateMap<MeasureGroupBinding, MeasureGroupBindingMetadata>();
            Mapper.CreateMap<Hierarchy, HierarchyMetadata>();
            Mapper.CreateMap<ProactiveCaching, ProactiveCachingMetadata>();
            // Perspective actions use MappingFunction for the same reason: a failure in one action
            // yields a partly filled object instead of an exception.
            Mapper.CreateMap<PerspectiveAction, PerspectiveActionMetadata>()
                .ConvertUsing(MappingFunction);
            Mapper.CreateMap<PerspectiveHierarchy, PerspectiveHierarchyMetadata>();
            Mapper.CreateMap<PerspectiveKpi, PerspectiveKpiMetadata>();
            Mapper.CreateMap<PerspectiveMeasureGroup, PerspectiveMeasureGroupMetadata>();
            Mapper.CreateMap<PerspectiveMeasure, PerspectiveMeasureMetadata>();
            Mapper.CreateMap<MiningStructure, MiningStructureMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            Mapper.CreateMap<TableMiningStructureColumn, TableMiningStructureColumnMetadata>();
            Mapper.CreateMap<ScalarMiningStructureColumn, ScalarMiningStructureColumnMetadata>();
            Mapper.CreateMap<MiningModel, MiningModelMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            Mapper.CreateMap<MiningModelColumn, MiningModelColumnMetadata>();
            Mapper.CreateMap<Level, LevelMetadata>();
            Mapper.CreateMap<AttributeRelationship, AttributeRelationshipMetadata>();
            Mapper.CreateMap<CalculationProperty, CalculationPropertyMetadata>();
            // The Include list makes Binding mapping polymorphic: the runtime subtype of each
            // binding selects its own derived map. Every type listed here also needs its own
            // CreateMap below. Removing either half leaves that binding subtype without its
            // specific map.
            Mapper.CreateMap<Microsoft.AnalysisServices.Binding, BindingMetadata>()
                .Include<DimensionBinding, DimensionBindingMetadata>()
                .Include<InheritedBinding, InheritedBindingMetadata>()
                .Include<DsvTableBinding, DsvTableBindingMetadata>()
                .Include<TableBinding, TableBindingMetadata>()
                .Include<QueryBinding, QueryBindingMetadata>()
                .Include<CubeAttributeBinding, CubeAttributeBindingMetadata>()
                .Include<ProactiveCachingInheritedBinding, ProactiveCachingInheritedBindingMetadata>()
                .Include<ProactiveCachingTablesBinding, ProactiveCachingTablesBindingMetadata>()
                .Include<ProactiveCachingQueryBinding, ProactiveCachingQueryBindingMetadata>()
                .Include<ProactiveCachingIncrementalProcessingBinding, ProactiveCachingIncrementalProcessingBindingMetadata>()
                .Include<ColumnBinding, ColumnBindingMetadata>()
                .Include<RowBinding, RowBindingMetadata>()
                .Include<RowNumberBinding, RowNumberBindingMetadata>()
                .Include<ExpressionBinding, ExpressionBindingMetadata>()
                .Include<DataSourceViewBinding, DataSourceViewBindingMetadata>()
                .Include<MeasureBinding, MeasureBindingMetadata>()
                .Include<CalculatedMeasureBinding, CalculatedMeasureBindingMetadata>()
                .Include<AttributeBinding, AttributeBindingMetadata>()
                .Include<UserDefinedGroupBinding, UserDefinedGroupBindingMetadata>()
                .Include<CubeDimensionBinding, CubeDimensionBindingMetadata>()
                .Include<MeasureGroupBinding, MeasureGroupBindingMetadata>()
                .Include<MeasureGroupDimensionBinding, MeasureGroupDimensionBindingMetadata>()
                .Include<TimeBinding, TimeBindingMetadata>()
                .Include<TimeAttributeBinding, TimeAttributeBindingMetadata>()
                .ForMember(x => x.ObjectType, opt => opt.MapFrom(x => x.GetType()))
                .ForMember(x => x.TargetObject, opt => opt.MapFrom(x => x));

            // These derived maps pair with the Include calls above. Keep both lists in step when
            // adding or removing a binding type.
            Mapper.CreateMap<DimensionBinding, DimensionBindingMetadata>();
            Mapper.CreateMap<InheritedBinding, InheritedBindingMetadata>();
            Mapper.CreateMap<DsvTableBinding, DsvTableBindingMetadata>();
            Mapper.CreateMap<TableBinding, TableBindingMetadata>();
            Mapper.CreateMap<QueryBinding, QueryBindingMetadata>();
            Mapper.CreateMap<CubeAttributeBinding, CubeAttributeBindingMetadata>();
            Mapper.CreateMap<ProactiveCachingInheritedBinding, ProactiveCachingInheritedBindingMetadata>();
            Mapper.CreateMap<ProactiveCachingTablesBinding, ProactiveCachingTablesBindingMetadata>();
            Mapper.CreateMap<ProactiveCachingQueryBinding, ProactiveCachingQueryBindingMetadata>();
            Mapper.CreateMap<ProactiveCachingIncrementalProcessingBinding, ProactiveCachingIncrementalProcessingBindingMetadata>();
            Mapper.CreateMap<ColumnBinding, ColumnBindingMetadata>();
            Mapper.CreateMap<RowBinding, RowBindingMetadata>();
            Mapper.CreateMap<RowNumberBinding, RowNumberBindingMetadata>();
            Mapper.CreateMap<ExpressionBinding, ExpressionBindingMetadata>();
            Mapper.CreateMap<DataSourceViewBinding, DataSourceViewBindingMetadata>();
            Mapper.CreateMap<MeasureBinding, MeasureBindingMetadata>();
            Mapper.CreateMap<CalculatedMeasureBinding, CalculatedMeasureBindingMetadata>();
            Mapper.CreateMap<AttributeBinding, AttributeBindingMetadata>();
            Mapper.CreateMap<UserDefinedGroupBinding, UserDefinedGroupBindingMetadata>();
            Mapper.CreateMap<CubeDimensionBinding, CubeDimensionBindingMetadata>();
            Mapper.CreateMap<MeasureGroupBinding, MeasureGroupBindingMetadata>();
            Mapper.CreateMap<MeasureGroupDimensionBinding, MeasureGroupDimensionBindingMetadata>();
            Mapper.CreateMap<TimeBinding, TimeBindingMetadata>();
            Mapper.CreateMap<TimeAttributeBinding, TimeAttributeBindingMetadata>();

            return Mapper.Map<Server, ServerMetadata>(server);
        }
    }
}
