/*
 * Connects to an Analysis Services server by name and turns its object tree into the metadata
 * model classes through a static AutoMapper configuration. Each public getter gets the connection,
 * rebuilds the whole mapping configuration in MapServer and maps the entire server. It then picks
 * a database by exact name and returns the database or one of its collections. Two object kinds
 * use hand-written converters that map their owner objects through MapOwners. MapOwners keeps a
 * per-thread flag so that only the outermost converter fills owners, and owner and child mappings
 * stop calling each other. Dispose releases the connection kept for the server name.
 */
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
        /// Set while a converter maps the owners of an object, so nested converter calls skip them.
        /// </summary>
        [ThreadStatic]
        private static bool mappingParents;
        /// <summary>
        /// Instance of metadata loader using server name as constructor parameter.
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        public SSASMetadataLoader(string serverName)
        {
            // The name is not checked here; it is the key for every SSASConnection call in this
            // class, and CheckConnection turns problems with it into statuses.
            ServerName = serverName;
        }

        /// <summary>
        /// Disposes the SSASConnection
        /// </summary>
        public void Dispose()
        {
            // Disconnects by the same ServerName key that every Instance call in this class uses.
            SSASConnection.Disconnect(ServerName);
        }

        /// <summary>
        /// Checks if the connection to the server is established
        /// </summary>
        /// <returns>Instance of <see cref="ConnectionStatus" /> indicating whether the connection is established.</returns>
        public ConnectionStatus CheckConnection()
        {
            // Each failure type becomes a status instead of an exception; the specific catch
            // clauses must come before the final Exception clause, which takes everything else.
            try
            {
                // Passes false as the second argument, where the getters pass true; a connection
                // that exists but reports itself as not connected gives Failed.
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
                // A NullReferenceException raised while getting the connection is reported as
                // ServerNameNotSet; every branch logs the exception before it returns a status.
                Logger.Exception(e);
                return ConnectionStatus.ServerNameNotSet;
            }
            catch (ConnectionException e)
            {
                // The AMO ConnectionException is reported as ServerUnavailable.
                Logger.Exception(e);
                return ConnectionStatus.ServerUnavailable;
            }
            catch (ArgumentException e)
            {
                // An ArgumentException is reported as IncorrectServerName.
                Logger.Exception(e);
                return ConnectionStatus.IncorrectServerName;
            }
            catch (Exception e)
            {
                // Any other failure gives UndefinedError, so callers always get a status for it
                // rather than an exception.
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
            // The whole server is mapped, not just the named database, and the names are compared
            // with ordinal, case-sensitive ==. For example, with databases "Sales" and "HR", a
            // databaseName of "sales" gives null.
            DatabaseMetadata database = MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
            // Returns null when no database matches and the database's own list, which may be
            // empty, when one does; callers must tell these two cases apart.
            return database != null ? database.Cubes : null;
        }

        /// <summary>
        /// Gets database with the specific name.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>Instance of <see cref="DatabaseMetadata"/> representing database on the server.</returns>
        public DatabaseMetadata GetDatabase(string databaseName)
        {
            // Returns null for an unknown name; each call maps the server again, so two calls give
            // two separate object graphs.
            return MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
        }

        /// <summary>
        /// Gets all available datasource views to the provided database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>List of datasource views for the specific database on the server.</returns>
        public List<DataSourceViewMetadata> GetDataSourceViews(string databaseName)
        {
            // Same lookup as GetCubes; returns null when the name matches no database.
            DatabaseMetadata database = MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
            return database != null ? database.DataSourceViews : null;
        }

        /// <summary>
        /// Gets all available dimensions to the provided database.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <returns>List of dimensions for the specific database on the server.</returns>
        public List<DimensionMetadata> GetDimensions(string databaseName)
        {
            // Same lookup as GetCubes; returns null when the name matches no database.
            DatabaseMetadata database = MapServer(SSASConnection.Instance(ServerName, true)).Databases.FirstOrDefault(x => x.Name == databaseName);
            return database != null ? database.Dimensions : null;
        }

        /// <summary>
        /// Gets server metadata.
        /// </summary>
        /// <returns>Instance of <see cref="ServerMetadata"/> representing server.</returns>
        public ServerMetadata GetServer()
        {
            // No filtering: the caller gets the full mapped graph of every database on the server.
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
                // If Source is null, the cast succeeds and ?. returns null. If Source is another
                // binding type, such as an ExpressionBinding, the cast throws, and the catch
                // returns string.Empty. So a missing source and a non-column source give different
                // results.
                var columnBinding = (ColumnBinding)dataItem.Source;

                return columnBinding?.ColumnID;
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace, and the mapping goes on.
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
                // Same cast and outcomes as GetDataItemColumnId, but it reads TableID: null for no
                // source and string.Empty for a source that is not a ColumnBinding.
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
        /// Runs the owner mappings only in the outermost converter call; nested converter calls
        /// leave the owners unset.
        /// </summary>
        /// <param name="mapOwners">The assignments of the owners.</param>
        private static void MapOwners(System.Action mapOwners)
        {
            // A nested converter call returns without running the assignments, so the owner
            // properties of that nested object stay null.
            if (mappingParents)
            {
                return;
            }

            // The flag is set before the assignments run, so any converter reached while the
            // owners are being mapped sees it and skips its own owners.
            mappingParents = true;
            try
            {
                mapOwners();
            }
            finally
            {
                // The finally block resets the flag even when owner mapping throws, so a later
                // top-level call on this thread still maps owners; the flag is ThreadStatic, so
                // each thread has its own.
                mappingParents = false;
            }
        }

        /// <summary>
        /// Maps the MDX script metadata.
        /// </summary>
        /// <param name="mdxScript">The mdx script.</param>
        /// <returns> Instance of <see cref="MdxScriptMetadata" /> representing MDX script property for the cube.</returns>
        private MdxScriptMetadata MapMdxScriptMetadata(MdxScript mdxScript)
        {
            // Created before the try block so that a partly filled object can be returned when a
            // later step fails.
            var mdxScriptMetadata = new MdxScriptMetadata();

            try
            {
                mdxScriptMetadata.Id = mdxScript.ID;
                mdxScriptMetadata.CreatedTimestamp = mdxScript.CreatedTimestamp;
                mdxScriptMetadata.Description = mdxScript.Description;
                mdxScriptMetadata.IsLoaded = mdxScript.IsLoaded;
                mdxScriptMetadata.LastSchemaUpdate = mdxScript.LastSchemaUpdate;
                // In a full server mapping, the first MdxScript reached has the flag clear. It
                // maps its parent cube, database and whole server again, and every converter
                // inside that work skips owners, so the nested copies have null owners.
                MapOwners(() =>
                {
                    mdxScriptMetadata.Parent = Mapper.Map<Cube, CubeMetadata>(mdxScript.Parent);
                    mdxScriptMetadata.ParentDatabase = Mapper.Map<Database, DatabaseMetadata>(mdxScript.ParentDatabase);
                    mdxScriptMetadata.ParentServer = Mapper.Map<Server, ServerMetadata>(mdxScript.ParentServer);
                });
                // Name and DefaultScript are set after the owners, so an exception from owner
                // mapping leaves them unset while Id through LastSchemaUpdate keep their values.
                mdxScriptMetadata.Name = mdxScript.Name;
                mdxScriptMetadata.DefaultScript = mdxScript.DefaultScript;
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed; the caller receives whatever was assigned
                // before it.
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
            // Returns a new object each time and ignores any destination that AutoMapper supplies.
            var perspectiveActionMetadata = new PerspectiveActionMetadata();

            // ActionId is set outside the try block: it survives later failures, but an exception
            // while reading ActionID goes back to AutoMapper instead of being logged here.
            perspectiveActionMetadata.ActionId = perspectiveAction.ActionID;

            try
            {
                MapOwners(() =>
                {
                    // Uses the same owner scheme as MapMdxScriptMetadata, so only the outermost
                    // converter call fills Parent, ParentDatabase and ParentCube.
                    perspectiveActionMetadata.Parent = Mapper.Map<Perspective, PerspectiveMetadata>(perspectiveAction.Parent);
                    perspectiveActionMetadata.ParentDatabase = Mapper.Map<Database, DatabaseMetadata>(perspectiveAction.ParentDatabase);
                    perspectiveActionMetadata.ParentCube = Mapper.Map<Cube, CubeMetadata>(perspectiveAction.ParentCube);
                });
                // Action is mapped outside MapOwners, so nested copies also get their Action. A
                // failure here is logged, and the object is returned without it.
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
            // Reset clears the process-wide static configuration from any earlier call so that
            // Initialize can build it again; every getter pays the full configuration cost before
            // it maps.
            Mapper.Reset();
            Mapper.Initialize(cfg =>
            {
            cfg.CreateMap<Server, ServerMetadata>();
            // Language holds an LCID that CultureInfo.GetCultureInfo turns into a culture; for
            // example, 1033 becomes en-US. An LCID with no matching culture throws, nothing here
            // catches it, and it surfaces from the public getter.
            cfg.CreateMap<Database, DatabaseMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            cfg.CreateMap<Cube, CubeMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            cfg.CreateMap<Annotation, AnnotationMetadata>();
            cfg.CreateMap<CubePermission, CubePermissionMetadata>();
            cfg.CreateMap<DataSourceView, DataSourceViewMetadata>();
            // MdxScript goes through the hand-written converter so that its owner properties
            // follow the MapOwners rule.
            cfg.CreateMap<MdxScript, MdxScriptMetadata>()
                .ConvertUsing((src, dest) => MapMdxScriptMetadata(src));
            cfg.CreateMap<Perspective, PerspectiveMetadata>();
            cfg.CreateMap<PerspectiveCalculation, PerspectiveCalculationMetadata>();
            cfg.CreateMap<PerspectiveDimension, PerspectiveDimensionMetadata>();
            cfg.CreateMap<PerspectiveAttribute, PerspectiveAttributeMetadata>(); 

            // Fills Schema from the Tables collection of the view's schema DataSet instead of from
            // the DataSet itself.
            cfg.CreateMap<DataSourceView, DataSourceViewMetadata>()
                .ForMember(x => x.Schema, opt => opt.MapFrom(x=>x.Schema.Tables));

            cfg.CreateMap<DataSourceViewBinding, DataSourceViewBindingMetadata>();
            cfg.CreateMap<Microsoft.AnalysisServices.Action, ActionMetadata>();
            cfg.CreateMap<Translation, TranslationMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            cfg.CreateMap<Kpi, KpiMetadata>();
            cfg.CreateMap<Command, CommandMetadata>();
            cfg.CreateMap<CubeDimension, CubeDimensionMetadata>();
            cfg.CreateMap<CubeAttribute, CubeAttributeMetadata>();
            cfg.CreateMap<CubeHierarchy, CubeHierarchyMetadata>();
            cfg.CreateMap<MeasureGroup, MeasureGroupMetadata>();
            cfg.CreateMap<RegularMeasureGroupDimension, RegularMeasureGroupDimensionMetadata>();
            cfg.CreateMap<MeasureGroupAttribute, MeasureGroupAttributeMetadata>();
            cfg.CreateMap<Measure, MeasureMetadata>();
            cfg.CreateMap<Partition, PartitionMetadata>();
            cfg.CreateMap<DatabasePermission, DatabasePermissionMetadata>();
            // Role.Parent is either a Database or a Server, so the type tests fill one of
            // ParentDatabase and ParentServer and leave the other null; a server-level role gets
            // only ParentServer.
            cfg.CreateMap<Role, ServerRoleMetadata>()
                .ForMember(x => x.ParentDatabase, opt => opt.MapFrom(x => x.Parent is Database ? x.Parent : null))
                .ForMember(x => x.ParentServer, opt => opt.MapFrom(x => x.Parent is Server ? x.Parent : null));
            cfg.CreateMap<RoleMember, RoleMemberMetadata>();
            cfg.CreateMap<DataSource, DataSourceMetadata>();
            cfg.CreateMap<ImpersonationInfo, ImpersonationInfoMetadata>();
            cfg.CreateMap<Dimension, DimensionMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            cfg.CreateMap<DimensionAttribute, DimensionAttributeMetadata>();
            // TableName and ColumnName take the TableID and ColumnID of the item's ColumnBinding.
            // Each is null when there is no source and empty when the source is another binding
            // type.
            cfg.CreateMap<DataItem, DataItemMetadata>()
                .ForMember(x => x.TableName, opt => opt.MapFrom(x => GetDataItemTableId(x)))
                .ForMember(x => x.ColumnName, opt => opt.MapFrom(x => GetDataItemColumnId(x)));
            cfg.CreateMap<ServerProperty, ServerPropertyMetadata>();
            cfg.CreateMap<Trace, TraceMetadata>();
            cfg.CreateMap<TraceEvent, TraceEventMetadata>();
            cfg.CreateMap<ErrorConfiguration, ErrorConfigurationMetadata>();
            cfg.CreateMap<FoldingParameters, FoldingParametersMetadata>();
            cfg.CreateMap<MeasureGroupBinding, MeasureGroupBindingMetadata>();
            cfg.CreateMap<Hierarchy, HierarchyMetadata>();
            cfg.CreateMap<ProactiveCaching, ProactiveCachingMetadata>();
            // PerspectiveAction goes through MappingFunction, which uses the same owner rule as
            // MdxScript.
            cfg.CreateMap<PerspectiveAction, PerspectiveActionMetadata>()
                .ConvertUsing((src, dest) => MappingFunction(src));
            cfg.CreateMap<PerspectiveHierarchy, PerspectiveHierarchyMetadata>();
            cfg.CreateMap<PerspectiveKpi, PerspectiveKpiMetadata>();
            cfg.CreateMap<PerspectiveMeasureGroup, PerspectiveMeasureGroupMetadata>();
            cfg.CreateMap<PerspectiveMeasure, PerspectiveMeasureMetadata>();
            cfg.CreateMap<MiningStructure, MiningStructureMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            cfg.CreateMap<TableMiningStructureColumn, TableMiningStructureColumnMetadata>();
            cfg.CreateMap<ScalarMiningStructureColumn, ScalarMiningStructureColumnMetadata>();
            cfg.CreateMap<MiningModel, MiningModelMetadata>()
                .ForMember(x => x.Language, opt => opt.MapFrom(x => CultureInfo.GetCultureInfo(x.Language)));
            cfg.CreateMap<MiningModelColumn, MiningModelColumnMetadata>();
            cfg.CreateMap<Level, LevelMetadata>();
            cfg.CreateMap<AttributeRelationship, AttributeRelationshipMetadata>();
            cfg.CreateMap<CalculationProperty, CalculationPropertyMetadata>();
            // Include makes a member declared as Binding map by the runtime type to the matching
            // derived metadata class, and the derived maps inherit these two member settings.
            // ObjectType records the runtime Type, and TargetObject holds the source binding
            // itself.
            cfg.CreateMap<Microsoft.AnalysisServices.Binding, BindingMetadata>()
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

            // Each Include above needs its own derived map declared here; a binding type without
            // one is mapped through the base BindingMetadata map.
            cfg.CreateMap<DimensionBinding, DimensionBindingMetadata>();
            cfg.CreateMap<InheritedBinding, InheritedBindingMetadata>();
            cfg.CreateMap<DsvTableBinding, DsvTableBindingMetadata>();
            cfg.CreateMap<TableBinding, TableBindingMetadata>();
            cfg.CreateMap<QueryBinding, QueryBindingMetadata>();
            cfg.CreateMap<CubeAttributeBinding, CubeAttributeBindingMetadata>();
            cfg.CreateMap<ProactiveCachingInheritedBinding, ProactiveCachingInheritedBindingMetadata>();
            cfg.CreateMap<ProactiveCachingTablesBinding, ProactiveCachingTablesBindingMetadata>();
            cfg.CreateMap<ProactiveCachingQueryBinding, ProactiveCachingQueryBindingMetadata>();
            cfg.CreateMap<ProactiveCachingIncrementalProcessingBinding, ProactiveCachingIncrementalProcessingBindingMetadata>();
            cfg.CreateMap<ColumnBinding, ColumnBindingMetadata>();
            cfg.CreateMap<RowBinding, RowBindingMetadata>();
            cfg.CreateMap<RowNumberBinding, RowNumberBindingMetadata>();
            cfg.CreateMap<ExpressionBinding, ExpressionBindingMetadata>();
            cfg.CreateMap<DataSourceViewBinding, DataSourceViewBindingMetadata>();
            cfg.CreateMap<MeasureBinding, MeasureBindingMetadata>();
            cfg.CreateMap<CalculatedMeasureBinding, CalculatedMeasureBindingMetadata>();
            cfg.CreateMap<AttributeBinding, AttributeBindingMetadata>();
            cfg.CreateMap<UserDefinedGroupBinding, UserDefinedGroupBindingMetadata>();
            cfg.CreateMap<CubeDimensionBinding, CubeDimensionBindingMetadata>();
            cfg.CreateMap<MeasureGroupBinding, MeasureGroupBindingMetadata>();
            cfg.CreateMap<MeasureGroupDimensionBinding, MeasureGroupDimensionBindingMetadata>();
            cfg.CreateMap<TimeBinding, TimeBindingMetadata>();
            cfg.CreateMap<TimeAttributeBinding, TimeAttributeBindingMetadata>();

            // The Tabular annotation's string Value is copied into ValueString, and the Value
            // member is left at its default.
            cfg.CreateMap<Microsoft.AnalysisServices.Tabular.Annotation, AnnotationMetadata>()
                .ForMember(dst => dst.Value, x => x.Ignore())
                .ForMember(dst => dst.ValueString, x => x.MapFrom(src => src.Value));
            });

            // Maps the given Server with the configuration just built; every nested metadata
            // object in the result is created by this call.
            return Mapper.Map<Server, ServerMetadata>(server);
        }
    }
}
