/*
 * Describes one Analysis Services database and loads its child collections from the live server
 * only when they are first read. Each collection property looks the database up by Id through
 * SSASConnection.Instance, keyed by the parent server's name, stores the result in a private field
 * and returns that stored list on later reads. For cubes, data sources, dimensions and roles,
 * ScriptingLanguage picks the route: tabular databases are built by the private Map methods from
 * the Tabular Model, and all others are mapped by AutoMapper from the multidimensional
 * collections. Parent must be set before any collection is read, since every lookup uses its name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AutoMapper;
using SelsaRen.Common.Shared.Extensions;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database.Cube;
using SSASLoader.MetadataModels.Server.Database.DatabasePermission;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataModels.Server.Database.Dimension;
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Other.Binding;
using SSASLoader.MetadataModels.Server.Role;
using SSASLoader.MetadataModels.Server.Role.RoleMember;
using BindingType = SSASLoader.MetadataEnums.BindingType;
using AMODataSource = Microsoft.AnalysisServices.DataSource;
using AMODataSourceView = Microsoft.AnalysisServices.DataSourceView;
using AMOMeasure = Microsoft.AnalysisServices.Measure;
using AMOMeasureGroup = Microsoft.AnalysisServices.MeasureGroup;
using AMOMeasureGroupDimension = Microsoft.AnalysisServices.MeasureGroupDimension;
using AMOMiningStructureColumn = Microsoft.AnalysisServices.MiningStructureColumn;
using AMOTranslation = Microsoft.AnalysisServices.Translation;
using TableMiningStructureColumn = SSASLoader.MetadataModels.Server.Database.MiningStructure.TableMiningStructureColumn.TableMiningStructureColumnMetadata;

using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.Tabular;
using SSASLoader.Extensions;
using SSASLoader.Worker;
using IgnoreMapAttribute = AutoMapper.IgnoreMapAttribute;
using System.Linq;

namespace SSASLoader.MetadataModels.Server.Database
{
    public class DatabaseMetadata : MetadataBase
    {
        #region Private

        /// <summary>
        /// Backing lists for the lazy collection properties. Null means not loaded yet; in this
        /// class each one is assigned only inside its getter and only while it is still null.
        /// </summary>
        List<CubeMetadata> m_cubes;
        List<DatabasePermissionMetadata> m_databasePermissions;
        List<DataSourceMetadata> m_dataSources;
        List<DataSourceViewMetadata> m_dataSourceViews;
        List<DimensionMetadata> m_dimensions;
        List<MiningStructureMetadata> m_miningStructures;
        List<ServerRoleMetadata> m_roles;

        #endregion Private

        #region Public

        public string AggregationPrefix { get; set; }

        public string Collation { get; set; }

        public int CompatibilityLevel { get; set; }

        [IgnoreMap]
        public List<CubeMetadata> Cubes
        {
            get
            {
                // Loaded once. ScriptingLanguage runs its own Find against the server, so a first
                // read does two database lookups.
                if (m_cubes == null)
                {
                    var amoDatabase = SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id);

                    if (ScriptingLanguage == "TMSL")
                    {
                        // A tabular database yields a list holding one cube that stands for the
                        // whole model, not one cube per table.
                        m_cubes = MapCubesFromTmslMaodel(amoDatabase);
                    }
                    else
                    {
                        m_cubes = Mapper.Map<List<CubeMetadata>>(amoDatabase.Cubes);
                    }
                }

                return m_cubes;
            }
        }

        [IgnoreMap]
        public List<DatabasePermissionMetadata> DatabasePermissions
        {
            get
            {
                if (m_databasePermissions == null)
                {
                    // No tabular branch here: permissions are always mapped by AutoMapper from the
                    // multidimensional DatabasePermissions collection.
                    m_databasePermissions = Mapper.Map<List<DatabasePermissionMetadata>>(SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id).DatabasePermissions);
                }

                return m_databasePermissions;
            }
        }

        [IgnoreMap]
        public List<DataSourceMetadata> DataSources
        {
            get
            {
                if (m_dataSources == null)
                {
                    var amoDatabase = SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id);

                    if (ScriptingLanguage == "TMSL")
                    {
                        // The tabular route receives the TOM Model rather than the AMO database,
                        // and the mapper reads its data sources from that model.
                        m_dataSources = MapDataSourcesFromTmslModel(amoDatabase.Model);
                    }
                    else
                    {
                        m_dataSources = Mapper.Map<List<DataSourceMetadata>>(amoDatabase.DataSources);
                    }
                }

                return m_dataSources;
            }
        }

        [IgnoreMap]
        public List<DataSourceViewMetadata> DataSourceViews
        {
            get
            {
                if (m_dataSourceViews == null)
                {
                    // Like DatabasePermissions, data source views are always mapped by AutoMapper,
                    // whatever ScriptingLanguage returns.
                    m_dataSourceViews = Mapper.Map<List<DataSourceViewMetadata>>(SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id).DataSourceViews);
                }

                return m_dataSourceViews;
            }
        }

        public string DbStorageLocation { get; set; }

        [IgnoreMap]
        public List<DimensionMetadata> Dimensions
        {
            get
            {
                if (m_dimensions == null)
                {
                    var amoDatabase = SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id);

                    if (ScriptingLanguage == "TMSL")
                    {
                        // On the tabular route each model table becomes one dimension.
                        m_dimensions = MapDimensionsFromTmslModel(amoDatabase);
                    }
                    else
                    {
                        m_dimensions = Mapper.Map<List<DimensionMetadata>>(amoDatabase.Dimensions);
                    }
                }

                return m_dimensions;
            }
        }

        public DirectQueryModeMetadata DirectQueryMode { get; set; }

        public long EstimatedSize { get; set; }

        public string ImagePath { get; set; }

        public string ImageUniqueId { get; set; }

        public string ImageUrl { get; set; }

        public string ImageVersion { get; set; }

        public CultureInfo Language { get; set; }

        public DateTime LastProcessed { get; set; }

        public DateTime LastUpdate { get; set; }

        public string MasterDataSourceId { get; set; }

        [IgnoreMap]
        public List<MiningStructureMetadata> MiningStructures
        {
            get
            {
                if (m_miningStructures == null)
                {
                    // Mining structures are always mapped by AutoMapper from the server
                    // collection, with no tabular branch.
                    m_miningStructures = Mapper.Map<List<MiningStructureMetadata>>(SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id).MiningStructures);
                }

                return m_miningStructures;
            }
        }

        public string ModelType { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Owning server; its Name is the key passed to SSASConnection.Instance in every lookup in
        /// this class.
        /// </summary>
        public ServerMetadata Parent { get; set; }

        public int ProcessingPriority { get; set; }

        public ReadWriteModeMetadata ReadWriteMode { get; set; }

        [IgnoreMap]
        public List<ServerRoleMetadata> Roles
        {
            get
            {
                if (m_roles == null)
                {
                    var amoDatabase = SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id);

                    if (ScriptingLanguage == "TMSL")
                    {
                        // On the tabular route roles come from the model's roles, not from the
                        // multidimensional Roles collection.
                        m_roles = MapRolesFromTmslRoles(amoDatabase);
                    }
                    else
                    {
                        m_roles = Mapper.Map<List<ServerRoleMetadata>>(amoDatabase.Roles);
                    }
                }

                return m_roles;
            }
        }

        /// <summary>
        /// Not cached: every read queries the server again. The result is "TMSL" only when all
        /// three conditions hold: compatibility level at least 1200, a non-null Model and a Tabular
        /// model type. For example, a tabular database at level 1103 gives "ASSL", as does a
        /// level-1200 database whose Model is null.
        /// </summary>
        public string ScriptingLanguage
        {
            get
            {
                var database = SSASConnection.Instance(this.Parent.Name, true).Databases.Find(Id);

                return
                    database.CompatibilityLevel >= 1200 && database.Model != null &&
                    database.ModelType == Microsoft.AnalysisServices.ModelType.Tabular ? "TMSL" : "ASSL";
            }
        }

        public AnalysisStateMetadata State { get; set; }

        public StorageEngineUsedMetadata StorageEngineUsed { get; set; }

        public int Version { get; set; }

        public bool Visible { get; set; }

        #endregion Public

        #region Private

        /// <summary>
        /// Builds a one-element list. Its single cube is linked to this database and its server,
        /// and it carries the whole TOM Model; nothing else is copied from db.
        /// </summary>
        private List<CubeMetadata> MapCubesFromTmslMaodel(Microsoft.AnalysisServices.Database db)
        {
            var cubes = new List<CubeMetadata>();

            var cube = new CubeMetadata();
            cubes.Add(cube);

            cube.Parent = this;
            cube.ParentServer = Parent;
            cube.TabularModel = db.Model;

            return cubes;
        }

        /// <summary>
        /// Builds one DataSourceMetadata for each data source in the model. Connection string,
        /// connection limit, timeout, isolation, account, password and impersonation mode are read
        /// by member name through GetPrivateMember instead of typed properties. The source name
        /// serves as both Name and Id, and ModifiedTime fills both CreatedTimestamp and
        /// LastSchemaUpdate.
        /// </summary>
        private List<DataSourceMetadata> MapDataSourcesFromTmslModel(Microsoft.AnalysisServices.Tabular.Model db)
        {
            var dataSources = new List<DataSourceMetadata>();

            foreach (var dataSource in db.Model.DataSources)
            {
                var dataSourceItem = new DataSourceMetadata()
                {
                    ConnectionString = (string)dataSource.GetPrivateMember("ConnectionString"),
                    MaxActiveConnections = (int)dataSource.GetPrivateMember("MaxConnections"),
                    CreatedTimestamp = dataSource.ModifiedTime,
                    LastSchemaUpdate = dataSource.ModifiedTime,
                    Parent = this,
                    ParentServer = Parent,
                    Name = dataSource.Name,
                    Id = dataSource.Name,
                    Description = dataSource.Description,
                    IsLoaded = true
                };

                if (dataSource.GetPrivateMember("Timeout") != null)
                {
                    // The stored value is taken as seconds, so 300 becomes 300 seconds. A missing
                    // value gives a zero timespan.
                    dataSourceItem.Timeout = TimeSpan.FromSeconds((int)dataSource.GetPrivateMember("Timeout"));
                }
                else
                {
                    dataSourceItem.Timeout = TimeSpan.FromTicks(0);
                }

                // Convert.ToInt32 takes the boxed value; because of the shift, a stored isolation
                // of 1 becomes member 0 of DataSourceIsolationMetadata and 2 becomes member 1.
                dataSourceItem.Isolation = (DataSourceIsolationMetadata)(Convert.ToInt32(dataSource.GetPrivateMember("Isolation"))-1);    //-1 is for correct mapping to existing enum

                // Account and password fall back to empty strings, not null, when the member is
                // null.
                string account = "";
                if (dataSource.GetPrivateMember("Account") != null)
                {
                    account = (string)dataSource.GetPrivateMember("Account");
                }

                string password = "";
                if (dataSource.GetPrivateMember("Password") != null)
                {
                    password = (string)dataSource.GetPrivateMember("Password");
                }

                // The mode stays ImpersonationModeMetadata.Default when the member is null;
                // otherwise the stored value is cast directly to ImpersonationModeMetadata by its
                // numeric value.
                ImpersonationModeMetadata impersonationMode = ImpersonationModeMetadata.Default;
                if (dataSource.GetPrivateMember("ImpersonationMode") != null)
                {
                    impersonationMode = (ImpersonationModeMetadata)dataSource.GetPrivateMember("ImpersonationMode");
                }

                dataSourceItem.ImpersonationInfo = new SSASLoader.MetadataModels.Server.Database.DataSource.ImpersonationInfo.ImpersonationInfoMetadata()
                {
                    Account = account,
                    Password = password,
                    ImpersonationMode = impersonationMode
                };

               // Annotations are the only part of this method that goes through AutoMapper.
               dataSourceItem.Annotations = Mapper.Map<List<AnnotationMetadata>>(dataSource.Annotations);


                dataSources.Add(dataSourceItem);
            }

            return dataSources;
        }

        /// <summary>
        /// Projects each table into a DimensionMetadata that holds only the name (used as Id too),
        /// two timestamps and the parent links. The table's ModifiedTime becomes the creation stamp
        /// and StructureModifiedTime the schema-update stamp.
        /// </summary>
        private List<DimensionMetadata> MapDimensionsFromTmslModel(Microsoft.AnalysisServices.Database db)
        {
            var dimensions = new List<DimensionMetadata>();

            foreach (Microsoft.AnalysisServices.Tabular.Table table in db.Model.Tables)
            {
                var dim = new DimensionMetadata()
                {
                    CreatedTimestamp = table.ModifiedTime,
                    LastSchemaUpdate = table.StructureModifiedTime,
                    Id = table.Name,
                    Name = table.Name,
                    Parent = this,
                    ParentServer = Parent
                };

                dimensions.Add(dim);
            }

            return dimensions;
        }

        /// <summary>
        /// Maps each tabular role. The model permission becomes its enum name as a string, for
        /// example "Read". Each member keeps MemberName as Name and MemberID as Sid. Each table
        /// permission keeps the table's name, its DAX filter expression and its state, and the
        /// state is cast to ObjectStateMetadata by numeric value.
        /// </summary>
        private List<ServerRoleMetadata> MapRolesFromTmslRoles(Microsoft.AnalysisServices.Database db)
        {
            var roles = new List<ServerRoleMetadata>();

            foreach (var role in db.Model.Roles)
            {
                var item = new ServerRoleMetadata
                {
                    Name = role.Name,
                    Description = role.Description,
                    ParentDatabase = this,
                    ParentServer = Parent,
                    CreatedTimestamp = role.ModifiedTime,
                    LastSchemaUpdate = role.ModifiedTime,
                    RolePermissions = role.ModelPermission.ToString(),
                    Members = role.Members.Select(x => new RoleMemberMetadata { Name = x.MemberName, Sid = x.MemberID }).ToList(),
                    TablePermissions = role.TablePermissions.Select(x => new TablePermissionMetadata { TableName = x.Table.Name, DaxFilter = x.FilterExpression, State = (ObjectStateMetadata)x.State }).ToList()
                };

                roles.Add(item);
            }

            return roles;
        }

        #endregion Private
    }
}
