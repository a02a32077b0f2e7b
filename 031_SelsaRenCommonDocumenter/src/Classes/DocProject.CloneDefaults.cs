/*
 * Copies a project's default option values from one DocProject into another, one named settings
 * group at a time. The single static method takes a PartForLoad selector and runs a series of
 * independent if-blocks in a fixed order. Each block assigns a related group of target.Options
 * properties from the matching source.Options properties. A block runs when the selector names its
 * group, and every block runs when the selector is All. Some properties belong to more than one
 * group, so under All they are assigned more than once from the same source property.
 */
using System;
using System.Data;
using System.Linq;
using System.ComponentModel;
using Microsoft.SqlServer.Management.Smo;

using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
    public partial class DocProject : Project, IProjectFactory, INotifyPropertyChanged, IProjectFactory2, IDisposable
    {
        /// <summary>
        /// Writes into target.Options and only reads source.Options; nothing is returned. Each
        /// block tests `loading == X || loading == All`, so a single group value runs exactly one
        /// block, All runs all seventeen in source order, and a value that no block tests leaves
        /// target untouched. Null handling follows from the language: a null target or source only
        /// throws NullReferenceException once a matching block dereferences it, so a selector that
        /// matches nothing never touches either argument. Example: loading = SSRS runs only the
        /// nine SsrsOptions assignments further down, and every other target setting keeps its
        /// current value.
        /// </summary>
        private static void CloneDefaultProperties(PartForLoad loading, DocProject target, DocProject source)
        {
            // Server-level group: the two document toggles plus the per-type selection flags for
            // every non-engine server object type. The engine object types are handled by the
            // SrvEngineObjectTypes block further down.
            if (loading == PartForLoad.ServerObjectTypes ||
                loading == PartForLoad.All)
            {
                // The top-level "document server" switches are copied before the per-type flags.
                // The order has no effect on the result, because each assignment writes a
                // different property.
                target.Options.DocumentServerProperties = source.Options.DocumentServerProperties;
                target.Options.DocumentServerObjects = source.Options.DocumentServerObjects;

                // The type list comes from GetServerObjectTypes for SqlVersion.Sql2005, filtered
                // to types that IsServerEngineObjectType rejects. The SrvEngineObjectTypes block
                // uses the same list with the opposite filter, so the two loops split one list
                // between them and no type is visited by both. A selection entry for a type that
                // is not in this list is left as it is in target.
                foreach (var serverObjectType in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(t => false == SqlObjectUtil.IsServerEngineObjectType(t)))
                {
                    // Each key is copied on its own, so the loop order does not matter. The flag
                    // is read from source's SrvObjectTypeSelection with the same key that is
                    // written into target's map.
                    target.Options.SrvObjectTypeSelection.IsAnalyzableType[serverObjectType] = source.Options.SrvObjectTypeSelection.IsAnalyzableType[serverObjectType];
                }
            }

            // Database-level group: summary, glossary, grouping, display toggles, most
            // PerformanceIntensive flags and all of the dependency-diagram settings. Because it
            // overlaps the DependecyOptions and PerfomanseIntensive blocks, loading DatabaseInfo
            // alone already brings over the eight dependency settings those blocks also copy.
            if (loading == PartForLoad.DatabaseInfo ||
                loading == PartForLoad.All)
            {
                // DbDetails.DatabaseSummaryInfo is copied only by this block. No other group,
                // including PerfomanseIntensive, carries it.
                target.Options.DbOptions.DbDetails.DatabaseSummaryInfo = source.Options.DbOptions.DbDetails.DatabaseSummaryInfo;
                // The PerformanceIntensive flags are spread over this block rather than kept in
                // one place. StatisticalDataAnalysis is copied only here, while
                // TableOptions.StatisticalDataAnalysis is copied only by the
                // PerfomanseIntensive block.
                target.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects = source.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects;
                // Of the PerformanceIntensive flags, StatisticalDataAnalysis, SyntaxHighlighting
                // and the others here are assigned directly, with no check against other options.
                // Whatever combination the source holds is reproduced as is.
                target.Options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis = source.Options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis;
                target.Options.DbOptions.PerformanceIntensive.Ddl = source.Options.DbOptions.PerformanceIntensive.Ddl;
                target.Options.DbOptions.PerformanceIntensive.SyntaxHighlighting = source.Options.DbOptions.PerformanceIntensive.SyntaxHighlighting;
                // Glossary and the GroupFilegroup/GroupOwner grouping switches are copied only
                // when DatabaseInfo or All is requested. No other block touches them.
                target.Options.DbOptions.Glossary = source.Options.DbOptions.Glossary;
                target.Options.DbOptions.GroupFilegroup = source.Options.DbOptions.GroupFilegroup;
                target.Options.DbOptions.GroupOwner = source.Options.DbOptions.GroupOwner;
                // ShowWordToc and OptionalItems.ShowDefaultOwner are DbOptions display settings.
                // They too are reached only through this block.
                target.Options.DbOptions.ShowWordToc = source.Options.DbOptions.ShowWordToc;
                target.Options.DbOptions.OptionalItems.ShowDefaultOwner = source.Options.DbOptions.OptionalItems.ShowDefaultOwner;
                // These three toggles sit directly on Options rather than under DbOptions, yet
                // they are grouped here. Loading DatabaseInfo therefore also changes whether empty
                // sections, empty nodes and the server node are shown.
                target.Options.ShowEmptySections = source.Options.ShowEmptySections;
                target.Options.ShowEmptyNodes = source.Options.ShowEmptyNodes;
                target.Options.ShowSrvNode = source.Options.ShowSrvNode;
                // ResultSet and Bookmarks are copied again by the PerfomanseIntensive block.
                // ExtraAttributes, on the next lines, is copied only here.
                target.Options.DbOptions.PerformanceIntensive.ResultSet = source.Options.DbOptions.PerformanceIntensive.ResultSet;
                target.Options.DbOptions.PerformanceIntensive.Bookmarks = source.Options.DbOptions.PerformanceIntensive.Bookmarks;
                target.Options.DbOptions.PerformanceIntensive.ExtraAttributes = source.Options.DbOptions.PerformanceIntensive.ExtraAttributes;
                // ExtProperties and ExtPropName travel together: both are copied whenever this
                // block runs, so the name and the switch it pairs with come from the same source.
                target.Options.DbOptions.ExtProperties = source.Options.DbOptions.ExtProperties;
                target.Options.DbOptions.ExtPropName = source.Options.DbOptions.ExtPropName;
                // DataModels is another setting that only this block copies.
                target.Options.DbOptions.DataModels = source.Options.DbOptions.DataModels;
                // From here to the end of the block, the eight assignments match the
                // DependecyOptions block one for one. Dependencies, GrDeps and ExplicitlyParse
                // also appear in the PerfomanseIntensive block. Under All, each of these is
                // written two or three times, always from the same source property.
                target.Options.DbOptions.PerformanceIntensive.Dependencies = source.Options.DbOptions.PerformanceIntensive.Dependencies;
                target.Options.DbOptions.PerformanceIntensive.GrDeps = source.Options.DbOptions.PerformanceIntensive.GrDeps;
                // MaxChildrenDepthLevel is copied with no range check here. Any value the source
                // holds, including zero or a negative number, is passed to target unchanged.
                target.Options.DbOptions.MaxChildrenDepthLevel = source.Options.DbOptions.MaxChildrenDepthLevel;
                target.Options.DbOptions.PerformanceIntensive.ExplicitlyParse = source.Options.DbOptions.PerformanceIntensive.ExplicitlyParse;
                // GdDependencyType, GdDependencyLayout and GdScale are copied as a set with the
                // other dependency options. Requesting either DatabaseInfo or DependecyOptions
                // brings all three across.
                target.Options.DbOptions.GdDependencyType = source.Options.DbOptions.GdDependencyType;
                target.Options.DbOptions.GdDependencyLayout = source.Options.DbOptions.GdDependencyLayout;
                target.Options.DbOptions.GdScale = source.Options.DbOptions.GdScale;
                target.Options.DbOptions.DependencyUseShortName = source.Options.DbOptions.DependencyUseShortName;
            }

            // Object-type group: the per-type analyzable flags for every database object type,
            // then the section switches for each kind of object.
            if (loading == PartForLoad.ObjectTypes ||
                loading == PartForLoad.All)
            {
                // This loop walks SqlObjectUtil.AllObjectTypes, not a version-filtered list like
                // the server loops above. Every object type that list yields has its flag copied.
                foreach (var objectType in SqlObjectUtil.AllObjectTypes)
                {
                    // Each type's flag is looked up in source's DbObjectTypeSelection map with the
                    // same key and written under that key in target's map.
                    target.Options.DbObjectTypeSelection.IsAnalyzableType[objectType] = source.Options.DbObjectTypeSelection.IsAnalyzableType[objectType];
                }

                // The per-object section switches are copied whether or not the matching type was
                // marked analyzable by the loop above. A type turned off in the source still
                // passes on its Permissions, Properties and ExtendedProperties choices.
                target.Options.DbOptions.AssemblyOptions.ExtendedProperties = source.Options.DbOptions.AssemblyOptions.ExtendedProperties;
                target.Options.DbOptions.AssemblyOptions.Permissions = source.Options.DbOptions.AssemblyOptions.Permissions;
                target.Options.DbOptions.AssemblyOptions.Properties = source.Options.DbOptions.AssemblyOptions.Properties;
                target.Options.DbOptions.AsymmetricKeyOptions.ExtendedProperties = source.Options.DbOptions.AsymmetricKeyOptions.ExtendedProperties;
                target.Options.DbOptions.AsymmetricKeyOptions.Permissions = source.Options.DbOptions.AsymmetricKeyOptions.Permissions;
                target.Options.DbOptions.AsymmetricKeyOptions.Properties = source.Options.DbOptions.AsymmetricKeyOptions.Properties;
                target.Options.DbOptions.CertificateOptions.ExtendedProperties = source.Options.DbOptions.CertificateOptions.ExtendedProperties;
                target.Options.DbOptions.CertificateOptions.Permissions = source.Options.DbOptions.CertificateOptions.Permissions;
                target.Options.DbOptions.CertificateOptions.Properties = source.Options.DbOptions.CertificateOptions.Properties;
                target.Options.DbOptions.ContractOptions.ExtendedProperties = source.Options.DbOptions.ContractOptions.ExtendedProperties;
                target.Options.DbOptions.ContractOptions.Permissions = source.Options.DbOptions.ContractOptions.Permissions;
                target.Options.DbOptions.ContractOptions.Properties = source.Options.DbOptions.ContractOptions.Properties;
                // Object kinds do not all expose the same switches. DataType, Default and Rule
                // carry Columns, while DdlTrigger, Function, Procedure, Table, Trigger and View
                // carry OptionsSection. Each assignment copies only the members that kind has.
                target.Options.DbOptions.DataTypeOptions.Columns = source.Options.DbOptions.DataTypeOptions.Columns;
                target.Options.DbOptions.DataTypeOptions.ExtendedProperties = source.Options.DbOptions.DataTypeOptions.ExtendedProperties;
                target.Options.DbOptions.DataTypeOptions.Properties = source.Options.DbOptions.DataTypeOptions.Properties;
                target.Options.DbOptions.DdlTriggerOptions.ExtendedProperties = source.Options.DbOptions.DdlTriggerOptions.ExtendedProperties;
                target.Options.DbOptions.DdlTriggerOptions.OptionsSection = source.Options.DbOptions.DdlTriggerOptions.OptionsSection;
                target.Options.DbOptions.DdlTriggerOptions.Properties = source.Options.DbOptions.DdlTriggerOptions.Properties;
                target.Options.DbOptions.DefaultOptions.Columns = source.Options.DbOptions.DefaultOptions.Columns;
                target.Options.DbOptions.DefaultOptions.ExtendedProperties = source.Options.DbOptions.DefaultOptions.ExtendedProperties;
                target.Options.DbOptions.DefaultOptions.Properties = source.Options.DbOptions.DefaultOptions.Properties;
                target.Options.DbOptions.EventNotificationOptions.ExtendedProperties = source.Options.DbOptions.EventNotificationOptions.ExtendedProperties;
                target.Options.DbOptions.EventNotificationOptions.Properties = source.Options.DbOptions.EventNotificationOptions.Properties;
                target.Options.DbOptions.FullTextCatalogOptions.ExtendedProperties = source.Options.DbOptions.FullTextCatalogOptions.ExtendedProperties;
                target.Options.DbOptions.FullTextCatalogOptions.Permissions = source.Options.DbOptions.FullTextCatalogOptions.Permissions;
                target.Options.DbOptions.FullTextCatalogOptions.Properties = source.Options.DbOptions.FullTextCatalogOptions.Properties;
                target.Options.DbOptions.FullTextStoplistOptions.ExtendedProperties = source.Options.DbOptions.FullTextStoplistOptions.ExtendedProperties;
                target.Options.DbOptions.FullTextStoplistOptions.Permissions = source.Options.DbOptions.FullTextStoplistOptions.Permissions;
                target.Options.DbOptions.FullTextStoplistOptions.Properties = source.Options.DbOptions.FullTextStoplistOptions.Properties;
                // Function and Procedure carry Parameters, and only Function also carries
                // Recordset. A new switch on either options object has to be added here by hand,
                // or it will not be cloned.
                target.Options.DbOptions.FunctionOptions.Permissions = source.Options.DbOptions.FunctionOptions.Permissions;
                target.Options.DbOptions.FunctionOptions.ExtendedProperties = source.Options.DbOptions.FunctionOptions.ExtendedProperties;
                target.Options.DbOptions.FunctionOptions.OptionsSection = source.Options.DbOptions.FunctionOptions.OptionsSection;
                target.Options.DbOptions.FunctionOptions.Parameters = source.Options.DbOptions.FunctionOptions.Parameters;
                target.Options.DbOptions.FunctionOptions.Properties = source.Options.DbOptions.FunctionOptions.Properties;
                target.Options.DbOptions.FunctionOptions.Recordset = source.Options.DbOptions.FunctionOptions.Recordset;
                target.Options.DbOptions.MessageTypeOptions.ExtendedProperties = source.Options.DbOptions.MessageTypeOptions.ExtendedProperties;
                target.Options.DbOptions.MessageTypeOptions.Permissions = source.Options.DbOptions.MessageTypeOptions.Permissions;
                target.Options.DbOptions.MessageTypeOptions.Properties = source.Options.DbOptions.MessageTypeOptions.Properties;
                target.Options.DbOptions.PartitionFunctionOptions.ExtendedProperties = source.Options.DbOptions.PartitionFunctionOptions.ExtendedProperties;
                target.Options.DbOptions.PartitionFunctionOptions.Properties = source.Options.DbOptions.PartitionFunctionOptions.Properties;
                target.Options.DbOptions.PartitionSchemeOptions.ExtendedProperties = source.Options.DbOptions.PartitionSchemeOptions.ExtendedProperties;
                target.Options.DbOptions.PartitionSchemeOptions.Properties = source.Options.DbOptions.PartitionSchemeOptions.Properties;
                target.Options.DbOptions.ProcedureOptions.Permissions = source.Options.DbOptions.ProcedureOptions.Permissions;
                target.Options.DbOptions.ProcedureOptions.ExtendedProperties = source.Options.DbOptions.ProcedureOptions.ExtendedProperties;
                target.Options.DbOptions.ProcedureOptions.OptionsSection = source.Options.DbOptions.ProcedureOptions.OptionsSection;
                target.Options.DbOptions.ProcedureOptions.Parameters = source.Options.DbOptions.ProcedureOptions.Parameters;
                target.Options.DbOptions.ProcedureOptions.Properties = source.Options.DbOptions.ProcedureOptions.Properties;
                target.Options.DbOptions.QueueOptions.ExtendedProperties = source.Options.DbOptions.QueueOptions.ExtendedProperties;
                target.Options.DbOptions.QueueOptions.Permissions = source.Options.DbOptions.QueueOptions.Permissions;
                target.Options.DbOptions.QueueOptions.Properties = source.Options.DbOptions.QueueOptions.Properties;
                target.Options.DbOptions.RemoteServiceBindingOptions.ExtendedProperties = source.Options.DbOptions.RemoteServiceBindingOptions.ExtendedProperties;
                target.Options.DbOptions.RemoteServiceBindingOptions.Permissions = source.Options.DbOptions.RemoteServiceBindingOptions.Permissions;
                target.Options.DbOptions.RemoteServiceBindingOptions.Properties = source.Options.DbOptions.RemoteServiceBindingOptions.Properties;
                // Role and User carry DbPermissions next to Permissions. Each pair is copied as
                // two separate properties, so cloning one does not imply the other.
                target.Options.DbOptions.RoleOptions.DbPermissions = source.Options.DbOptions.RoleOptions.DbPermissions;
                target.Options.DbOptions.RoleOptions.ExtendedProperties = source.Options.DbOptions.RoleOptions.ExtendedProperties;
                target.Options.DbOptions.RoleOptions.Permissions = source.Options.DbOptions.RoleOptions.Permissions;
                target.Options.DbOptions.RoleOptions.Properties = source.Options.DbOptions.RoleOptions.Properties;
                target.Options.DbOptions.RoleOptions.Users = source.Options.DbOptions.RoleOptions.Users;
                target.Options.DbOptions.RouteOptions.ExtendedProperties = source.Options.DbOptions.RouteOptions.ExtendedProperties;
                target.Options.DbOptions.RouteOptions.Permissions = source.Options.DbOptions.RouteOptions.Permissions;
                target.Options.DbOptions.RouteOptions.Properties = source.Options.DbOptions.RouteOptions.Properties;
                target.Options.DbOptions.RuleOptions.Columns = source.Options.DbOptions.RuleOptions.Columns;
                target.Options.DbOptions.RuleOptions.ExtendedProperties = source.Options.DbOptions.RuleOptions.ExtendedProperties;
                target.Options.DbOptions.RuleOptions.Properties = source.Options.DbOptions.RuleOptions.Properties;
                target.Options.DbOptions.SchemaOptions.ExtendedProperties = source.Options.DbOptions.SchemaOptions.ExtendedProperties;
                // SchemaOptions.Objects, like UserOptions.Objects below, is a plain property copy
                // inside this block.
                target.Options.DbOptions.SchemaOptions.Objects = source.Options.DbOptions.SchemaOptions.Objects;
                target.Options.DbOptions.SchemaOptions.Permissions = source.Options.DbOptions.SchemaOptions.Permissions;
                target.Options.DbOptions.SchemaOptions.Properties = source.Options.DbOptions.SchemaOptions.Properties;
                target.Options.DbOptions.SearchPropertyOptions.ExtendedProperties = source.Options.DbOptions.SearchPropertyOptions.ExtendedProperties;
                target.Options.DbOptions.SearchPropertyOptions.Permissions = source.Options.DbOptions.SearchPropertyOptions.Permissions;
                target.Options.DbOptions.SearchPropertyOptions.Properties = source.Options.DbOptions.SearchPropertyOptions.Properties;
                target.Options.DbOptions.ServiceOptions.ExtendedProperties = source.Options.DbOptions.ServiceOptions.ExtendedProperties;
                target.Options.DbOptions.ServiceOptions.Permissions = source.Options.DbOptions.ServiceOptions.Permissions;
                target.Options.DbOptions.ServiceOptions.Properties = source.Options.DbOptions.ServiceOptions.Properties;
                target.Options.DbOptions.SequenceOptions.ExtendedProperties = source.Options.DbOptions.SequenceOptions.ExtendedProperties;
                target.Options.DbOptions.SequenceOptions.Permissions = source.Options.DbOptions.SequenceOptions.Permissions;
                target.Options.DbOptions.SequenceOptions.Properties = source.Options.DbOptions.SequenceOptions.Properties;
                target.Options.DbOptions.SymmetricKeyOptions.ExtendedProperties = source.Options.DbOptions.SymmetricKeyOptions.ExtendedProperties;
                target.Options.DbOptions.SymmetricKeyOptions.Permissions = source.Options.DbOptions.SymmetricKeyOptions.Permissions;
                target.Options.DbOptions.SymmetricKeyOptions.Properties = source.Options.DbOptions.SymmetricKeyOptions.Properties;
                target.Options.DbOptions.SynonymOptions.ExtendedProperties = source.Options.DbOptions.SynonymOptions.ExtendedProperties;
                target.Options.DbOptions.SynonymOptions.Permissions = source.Options.DbOptions.SynonymOptions.Permissions;
                target.Options.DbOptions.SynonymOptions.Properties = source.Options.DbOptions.SynonymOptions.Properties;
                // TableOptions has the most switches, with explicit and implicit variants of
                // indexes, relationships, statistics and triggers. StatisticalDataAnalysis is
                // missing from this run; it is copied in the PerfomanseIntensive block instead.
                target.Options.DbOptions.TableOptions.Checks = source.Options.DbOptions.TableOptions.Checks;
                target.Options.DbOptions.TableOptions.Collations = source.Options.DbOptions.TableOptions.Collations;
                target.Options.DbOptions.TableOptions.Columns = source.Options.DbOptions.TableOptions.Columns;
                target.Options.DbOptions.TableOptions.CreationOptions = source.Options.DbOptions.TableOptions.CreationOptions;
                target.Options.DbOptions.TableOptions.ExplicitIndexes = source.Options.DbOptions.TableOptions.ExplicitIndexes;
                target.Options.DbOptions.TableOptions.ExplicitRelationships = source.Options.DbOptions.TableOptions.ExplicitRelationships;
                target.Options.DbOptions.TableOptions.ExplicitStatistics = source.Options.DbOptions.TableOptions.ExplicitStatistics;
                target.Options.DbOptions.TableOptions.ExplicitTriggers = source.Options.DbOptions.TableOptions.ExplicitTriggers;
                target.Options.DbOptions.TableOptions.ExtendedProperties = source.Options.DbOptions.TableOptions.ExtendedProperties;
                target.Options.DbOptions.TableOptions.Identity = source.Options.DbOptions.TableOptions.Identity;
                target.Options.DbOptions.TableOptions.Indexes = source.Options.DbOptions.TableOptions.Indexes;
                target.Options.DbOptions.TableOptions.OptionsSection = source.Options.DbOptions.TableOptions.OptionsSection;
                target.Options.DbOptions.TableOptions.Permissions = source.Options.DbOptions.TableOptions.Permissions;
                target.Options.DbOptions.TableOptions.Properties = source.Options.DbOptions.TableOptions.Properties;
                target.Options.DbOptions.TableOptions.Relationships = source.Options.DbOptions.TableOptions.Relationships;
                target.Options.DbOptions.TableOptions.Statistics = source.Options.DbOptions.TableOptions.Statistics;
                target.Options.DbOptions.TableOptions.Triggers = source.Options.DbOptions.TableOptions.Triggers;
                target.Options.DbOptions.TriggerOptions.ExtendedProperties = source.Options.DbOptions.TriggerOptions.ExtendedProperties;
                target.Options.DbOptions.TriggerOptions.Properties = source.Options.DbOptions.TriggerOptions.Properties;
                target.Options.DbOptions.TriggerOptions.OptionsSection = source.Options.DbOptions.TriggerOptions.OptionsSection;
                // TriggerOptions.Type is the only Type switch copied in this block.
                target.Options.DbOptions.TriggerOptions.Type = source.Options.DbOptions.TriggerOptions.Type;
                target.Options.DbOptions.UserOptions.DbPermissions = source.Options.DbOptions.UserOptions.DbPermissions;
                target.Options.DbOptions.UserOptions.ExtendedProperties = source.Options.DbOptions.UserOptions.ExtendedProperties;
                target.Options.DbOptions.UserOptions.Objects = source.Options.DbOptions.UserOptions.Objects;
                target.Options.DbOptions.UserOptions.Permissions = source.Options.DbOptions.UserOptions.Permissions;
                target.Options.DbOptions.UserOptions.Properties = source.Options.DbOptions.UserOptions.Properties;
                target.Options.DbOptions.UserOptions.Roles = source.Options.DbOptions.UserOptions.Roles;
                // ViewOptions mirrors the table's explicit/implicit pairs for indexes, statistics
                // and triggers. It has no Relationships, Checks or Identity members here.
                target.Options.DbOptions.ViewOptions.Columns = source.Options.DbOptions.ViewOptions.Columns;
                target.Options.DbOptions.ViewOptions.ExplicitIndexes = source.Options.DbOptions.ViewOptions.ExplicitIndexes;
                target.Options.DbOptions.ViewOptions.ExplicitStatistics = source.Options.DbOptions.ViewOptions.ExplicitStatistics;
                target.Options.DbOptions.ViewOptions.ExplicitTriggers = source.Options.DbOptions.ViewOptions.ExplicitTriggers;
                target.Options.DbOptions.ViewOptions.ExtendedProperties = source.Options.DbOptions.ViewOptions.ExtendedProperties;
                target.Options.DbOptions.ViewOptions.Indexes = source.Options.DbOptions.ViewOptions.Indexes;
                target.Options.DbOptions.ViewOptions.OptionsSection = source.Options.DbOptions.ViewOptions.OptionsSection;
                target.Options.DbOptions.ViewOptions.Permissions = source.Options.DbOptions.ViewOptions.Permissions;
                target.Options.DbOptions.ViewOptions.Properties = source.Options.DbOptions.ViewOptions.Properties;
                target.Options.DbOptions.ViewOptions.Statistics = source.Options.DbOptions.ViewOptions.Statistics;
                target.Options.DbOptions.ViewOptions.Triggers = source.Options.DbOptions.ViewOptions.Triggers;
                // XmlSchemaCollectionOptions is the last object kind in this block. After it,
                // target's object-type settings match source for every member listed above.
                target.Options.DbOptions.XmlSchemaCollectionOptions.ExtendedProperties = source.Options.DbOptions.XmlSchemaCollectionOptions.ExtendedProperties;
                target.Options.DbOptions.XmlSchemaCollectionOptions.Permissions = source.Options.DbOptions.XmlSchemaCollectionOptions.Permissions;
                target.Options.DbOptions.XmlSchemaCollectionOptions.Properties = source.Options.DbOptions.XmlSchemaCollectionOptions.Properties;
            }

            // Server-engine group: the counterpart of the ServerObjectTypes block, covering the
            // types that IsServerEngineObjectType accepts.
            if (loading == PartForLoad.SrvEngineObjectTypes ||
                loading == PartForLoad.All)
            {
                // These two engine document switches are separate properties from
                // DocumentServerProperties and DocumentServerObjects. Loading only
                // ServerObjectTypes leaves them unchanged.
                target.Options.DocumentServerEngineProperties = source.Options.DocumentServerEngineProperties;
                target.Options.DocumentServerEngineObjects = source.Options.DocumentServerEngineObjects;

                // This uses the same Sql2005 type list as the non-engine loop, with the filter
                // reversed. Together the two loops cover every type in that list exactly once
                // between them.
                foreach (var serverObjectType in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005).Where(t => SqlObjectUtil.IsServerEngineObjectType(t)))
                {
                    // Engine flags are stored in SrvEngineObjectTypeSelection, a different map
                    // from SrvObjectTypeSelection. Copying one group never changes the other
                    // group's flags.
                    target.Options.SrvEngineObjectTypeSelection.IsAnalyzableType[serverObjectType] = source.Options.SrvEngineObjectTypeSelection.IsAnalyzableType[serverObjectType];
                }
            }

            // Integration Services group: fourteen SsisOptions switches copied as a set.
            if (loading == PartForLoad.SSIS ||
                loading == PartForLoad.All)
            {
                target.Options.SsisOptions.ConfigurationSettings = source.Options.SsisOptions.ConfigurationSettings;
                target.Options.SsisOptions.ConnectionManagers = source.Options.SsisOptions.ConnectionManagers;
                target.Options.SsisOptions.ControlFlowDiagrams = source.Options.SsisOptions.ControlFlowDiagrams;
                target.Options.SsisOptions.EventHandlers = source.Options.SsisOptions.EventHandlers;
                target.Options.SsisOptions.Executables = source.Options.SsisOptions.Executables;
                target.Options.SsisOptions.DataFlowDiagrams = source.Options.SsisOptions.DataFlowDiagrams;
                target.Options.SsisOptions.ExtendedProperties = source.Options.SsisOptions.ExtendedProperties;
                // IncludePackageSource is copied along with the other SsisOptions switches, with
                // no dependency on them. Any combination the source holds comes across unchanged.
                target.Options.SsisOptions.IncludePackageSource = source.Options.SsisOptions.IncludePackageSource;
                target.Options.SsisOptions.LogProviders = source.Options.SsisOptions.LogProviders;
                target.Options.SsisOptions.LogEntryInformation = source.Options.SsisOptions.LogEntryInformation;
                target.Options.SsisOptions.PrecedenceConstraints = source.Options.SsisOptions.PrecedenceConstraints;
                target.Options.SsisOptions.ProjectParameters = source.Options.SsisOptions.ProjectParameters;
                target.Options.SsisOptions.SystemVariables = source.Options.SsisOptions.SystemVariables;
                target.Options.SsisOptions.Variables = source.Options.SsisOptions.Variables;
            }

            // Analysis Services group: ten SsasOptions switches.
            if (loading == PartForLoad.SSAS ||
                loading == PartForLoad.All)
            {
                target.Options.SsasOptions.DataSources = source.Options.SsasOptions.DataSources;
                target.Options.SsasOptions.DataSourceViews = source.Options.SsasOptions.DataSourceViews;
                target.Options.SsasOptions.Cubes = source.Options.SsasOptions.Cubes;
                target.Options.SsasOptions.Dimensions = source.Options.SsasOptions.Dimensions;
                target.Options.SsasOptions.MiningStructures = source.Options.SsasOptions.MiningStructures;
                target.Options.SsasOptions.MultidimensionalRoles = source.Options.SsasOptions.MultidimensionalRoles;
                // Connections, Tables, Perspectives and Roles follow the earlier multidimensional
                // switches in the same block, so they are always cloned together with them.
                target.Options.SsasOptions.Connections = source.Options.SsasOptions.Connections;
                target.Options.SsasOptions.Tables = source.Options.SsasOptions.Tables;
                target.Options.SsasOptions.Perspectives = source.Options.SsasOptions.Perspectives;
                target.Options.SsasOptions.Roles = source.Options.SsasOptions.Roles;
            }

            // Reporting Services group: nine SsrsOptions switches.
            if (loading == PartForLoad.SSRS ||
                loading == PartForLoad.All)
            {
                target.Options.SsrsOptions.Datasets = source.Options.SsrsOptions.Datasets;
                target.Options.SsrsOptions.DataSources = source.Options.SsrsOptions.DataSources;
                // EmbededImages and Parametars are the property names as declared, and both are
                // copied exactly as the other report switches are.
                target.Options.SsrsOptions.EmbededImages = source.Options.SsrsOptions.EmbededImages;
                target.Options.SsrsOptions.PageBody = source.Options.SsrsOptions.PageBody;
                target.Options.SsrsOptions.PageFooter = source.Options.SsrsOptions.PageFooter;
                target.Options.SsrsOptions.PageHeader = source.Options.SsrsOptions.PageHeader;
                target.Options.SsrsOptions.Parametars = source.Options.SsrsOptions.Parametars;
                target.Options.SsrsOptions.SharedDataSources = source.Options.SsrsOptions.SharedDataSources;
                target.Options.SsrsOptions.SharedDatasets = source.Options.SsrsOptions.SharedDatasets;
            }

            // Tableau group: ten TableauOptions switches.
            if (loading == PartForLoad.Tableau ||
                loading == PartForLoad.All)
            {
                target.Options.TableauOptions.Projects = source.Options.TableauOptions.Projects;
                target.Options.TableauOptions.DataSources = source.Options.TableauOptions.DataSources;
                // DataSourceTables and DataSourceTableColumns are copied as separate settings from
                // DataSources, so the source's value for each level carries over on its own.
                target.Options.TableauOptions.DataSourceTables = source.Options.TableauOptions.DataSourceTables;
                target.Options.TableauOptions.DataSourceTableColumns = source.Options.TableauOptions.DataSourceTableColumns;
                target.Options.TableauOptions.Workbooks = source.Options.TableauOptions.Workbooks;
                target.Options.TableauOptions.Views = source.Options.TableauOptions.Views;
                target.Options.TableauOptions.Users = source.Options.TableauOptions.Users;
                target.Options.TableauOptions.Groups = source.Options.TableauOptions.Groups;
                target.Options.TableauOptions.Schedules = source.Options.TableauOptions.Schedules;
                target.Options.TableauOptions.Subscriptions = source.Options.TableauOptions.Subscriptions;
            }

            // Output-format group. OutputOptions.Options is also copied by the Options block
            // further down.
            if (loading == PartForLoad.OutputFormat ||
                loading == PartForLoad.All)
            {
                // Requesting OutputFormat alone copies only this one property. The Help2 templates
                // come along only with Options or All.
                target.Options.OutputOptions.Options = source.Options.OutputOptions.Options;
            }

            // Style group: the style format, the user stylesheet and the two collapsible-section
            // toggles.
            if (loading == PartForLoad.Style ||
                loading == PartForLoad.All)
            {
                target.Options.StyleFormat = source.Options.StyleFormat;
                target.Options.UserDefinedStyleSheet = source.Options.UserDefinedStyleSheet;
                // IsCollapsibleSections and IsSectionsCollapsed are copied independently. The
                // source's pairing, for example collapsed sections with collapsing turned off, is
                // reproduced as is.
                target.Options.IsCollapsibleSections = source.Options.IsCollapsibleSections;
                target.Options.IsSectionsCollapsed = source.Options.IsSectionsCollapsed;
            }

            // Custom-text group: top and bottom content, header and footer text with its
            // formatting, the image and the page layout.
            if (loading == PartForLoad.CustomText ||
                loading == PartForLoad.All)
            {
                // TopContent and BottomContent are copied together with the header and footer
                // text. A CustomText load replaces all four at once.
                target.Options.TopContent = source.Options.TopContent;
                target.Options.BottomContent = source.Options.BottomContent;
                target.Options.CustomHeaderText = source.Options.CustomHeaderText;
                target.Options.CustomFooterText = source.Options.CustomFooterText;
                // Each header formatting property has a matching footer property. Both sides are
                // copied in pairs, so font, bold, italic, underline, alignment, color and size all
                // come from the source for header and footer alike.
                target.Options.CustomTextFontFamilyHeader = source.Options.CustomTextFontFamilyHeader;
                target.Options.CustomTextFontFamilyFooter = source.Options.CustomTextFontFamilyFooter;
                target.Options.CustomTextBoldHeader = source.Options.CustomTextBoldHeader;
                target.Options.CustomTextBoldFooter = source.Options.CustomTextBoldFooter;
                target.Options.CustomTextItalicHeader = source.Options.CustomTextItalicHeader;
                target.Options.CustomTextItalicFooter = source.Options.CustomTextItalicFooter;
                target.Options.CustomTextUnderlineHeader = source.Options.CustomTextUnderlineHeader;
                target.Options.CustomTextUnderlineFooter = source.Options.CustomTextUnderlineFooter;
                target.Options.CustomTextAlignHeader = source.Options.CustomTextAlignHeader;
                target.Options.CustomTextAlignFooter = source.Options.CustomTextAlignFooter;
                target.Options.HeaderTextColor = source.Options.HeaderTextColor;
                target.Options.FooterTextColor = source.Options.FooterTextColor;
                target.Options.CustomTextSizeHeader = source.Options.CustomTextSizeHeader;
                target.Options.CustomTextSizeFooter = source.Options.CustomTextSizeFooter;
                // CustomTextImagePath is copied as a value. Whether the path exists is not checked
                // here, and ImagePosition on the next line comes from the same source.
                target.Options.CustomTextImagePath = source.Options.CustomTextImagePath;
                target.Options.ImagePosition = source.Options.ImagePosition;
                // PageOrientation and PageSize sit in the custom-text group, so changing the page
                // layout requires a CustomText or All load.
                target.Options.PageOrientation = source.Options.PageOrientation;
                target.Options.PageSize = source.Options.PageSize;
            }

            // Output-naming group: the title and file-name templates.
            if (loading == PartForLoad.OutputNaming ||
                loading == PartForLoad.All)
            {
                // Both templates are copied verbatim and never expanded or validated at this
                // point.
                target.Options.DocTitleTemplate = source.Options.DocTitleTemplate;
                target.Options.DocFileNameTemplate = source.Options.DocFileNameTemplate;
            }

            // Dependency group: the eight dependency and diagram settings, also covered by the
            // DatabaseInfo block. This block lets them be cloned without the rest of the database
            // settings.
            if (loading == PartForLoad.DependecyOptions ||
                loading == PartForLoad.All)
            {
                // Dependencies, GrDeps and ExplicitlyParse are PerformanceIntensive flags, so a
                // PerfomanseIntensive load changes them too. The Gd* layout settings and
                // MaxChildrenDepthLevel below are reached only from here and from DatabaseInfo.
                target.Options.DbOptions.PerformanceIntensive.Dependencies = source.Options.DbOptions.PerformanceIntensive.Dependencies;
                target.Options.DbOptions.PerformanceIntensive.GrDeps = source.Options.DbOptions.PerformanceIntensive.GrDeps;
                target.Options.DbOptions.MaxChildrenDepthLevel = source.Options.DbOptions.MaxChildrenDepthLevel;
                target.Options.DbOptions.PerformanceIntensive.ExplicitlyParse = source.Options.DbOptions.PerformanceIntensive.ExplicitlyParse;
                target.Options.DbOptions.GdDependencyType = source.Options.DbOptions.GdDependencyType;
                target.Options.DbOptions.GdDependencyLayout = source.Options.DbOptions.GdDependencyLayout;
                target.Options.DbOptions.GdScale = source.Options.DbOptions.GdScale;
                target.Options.DbOptions.DependencyUseShortName = source.Options.DbOptions.DependencyUseShortName;
            }

            // General-options group: the output options plus the two Help2 templates.
            if (loading == PartForLoad.Options ||
                loading == PartForLoad.All)
            {
                // Under All, this repeats the OutputFormat block's assignment with the same source
                // value.
                target.Options.OutputOptions.Options = source.Options.OutputOptions.Options;
                // Help2NamespaceTemplate and Help2TitleIdTemplate are copied only through this
                // block or All.
                target.Options.Help2NamespaceTemplate = source.Options.Help2NamespaceTemplate;
                target.Options.Help2TitleIdTemplate = source.Options.Help2TitleIdTemplate;
            }

            // Performance group: TableOptions.StatisticalDataAnalysis plus eight
            // PerformanceIntensive flags, each of which the DatabaseInfo block also copies.
            if (loading == PartForLoad.PerfomanseIntensive ||
                loading == PartForLoad.All)
            {
                // This is the only place TableOptions.StatisticalDataAnalysis is copied. A
                // DatabaseInfo or ObjectTypes load leaves it unchanged.
                target.Options.DbOptions.TableOptions.StatisticalDataAnalysis = source.Options.DbOptions.TableOptions.StatisticalDataAnalysis;
                target.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects = source.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects;
                target.Options.DbOptions.PerformanceIntensive.Ddl = source.Options.DbOptions.PerformanceIntensive.Ddl;
                target.Options.DbOptions.PerformanceIntensive.SyntaxHighlighting = source.Options.DbOptions.PerformanceIntensive.SyntaxHighlighting;
                target.Options.DbOptions.PerformanceIntensive.ResultSet = source.Options.DbOptions.PerformanceIntensive.ResultSet;
                target.Options.DbOptions.PerformanceIntensive.Bookmarks = source.Options.DbOptions.PerformanceIntensive.Bookmarks;
                target.Options.DbOptions.PerformanceIntensive.Dependencies = source.Options.DbOptions.PerformanceIntensive.Dependencies;
                target.Options.DbOptions.PerformanceIntensive.GrDeps = source.Options.DbOptions.PerformanceIntensive.GrDeps;
                // ExtraAttributes and PerformanceIntensive.StatisticalDataAnalysis are not in this
                // block. A PerfomanseIntensive-only load leaves them as they were in target.
                target.Options.DbOptions.PerformanceIntensive.ExplicitlyParse = source.Options.DbOptions.PerformanceIntensive.ExplicitlyParse;
            }

            // SharePoint content group: thirty SharePointOptions switches, covering farm,
            // applications, security, servers and settings.
            if (loading == PartForLoad.SharePoint ||
                loading == PartForLoad.All)
            {
                // Each switch is an independent assignment. Cloning this group replaces every
                // listed switch, whatever its previous target value.
                target.Options.SharePointOptions.Databases = source.Options.SharePointOptions.Databases;
                target.Options.SharePointOptions.ServiceApplications = source.Options.SharePointOptions.ServiceApplications;
                target.Options.SharePointOptions.SiteCollections = source.Options.SharePointOptions.SiteCollections;
                target.Options.SharePointOptions.WebApplications = source.Options.SharePointOptions.WebApplications;
                target.Options.SharePointOptions.ApplicationUrls = source.Options.SharePointOptions.ApplicationUrls;
                target.Options.SharePointOptions.ApplicationsLicenses = source.Options.SharePointOptions.ApplicationsLicenses;
                target.Options.SharePointOptions.MonitoredApplications = source.Options.SharePointOptions.MonitoredApplications;
                target.Options.SharePointOptions.BackupHistory = source.Options.SharePointOptions.BackupHistory;
                target.Options.SharePointOptions.BackupSettings = source.Options.SharePointOptions.BackupSettings;
                target.Options.SharePointOptions.ContentDatabases = source.Options.SharePointOptions.ContentDatabases;
                target.Options.SharePointOptions.ServersInFarm = source.Options.SharePointOptions.ServersInFarm;
                target.Options.SharePointOptions.WebApplicationsAndSiteCollections = source.Options.SharePointOptions.WebApplicationsAndSiteCollections;
                target.Options.SharePointOptions.ExternalServiceConnections = source.Options.SharePointOptions.ExternalServiceConnections;
                target.Options.SharePointOptions.InfoPathServices = source.Options.SharePointOptions.InfoPathServices;
                target.Options.SharePointOptions.SharePointDesignerSettings = source.Options.SharePointOptions.SharePointDesignerSettings;
                target.Options.SharePointOptions.HealthAnalyzer = source.Options.SharePointOptions.HealthAnalyzer;
                target.Options.SharePointOptions.Reporting = source.Options.SharePointOptions.Reporting;
                target.Options.SharePointOptions.TimerJobs = source.Options.SharePointOptions.TimerJobs;
                target.Options.SharePointOptions.GeneralSecurity = source.Options.SharePointOptions.GeneralSecurity;
                target.Options.SharePointOptions.Users = source.Options.SharePointOptions.Users;
                // DisksInfo, LocalAdmins, ProcessorsInfo, ProgramsList and Services are copied in
                // the same block as the farm-level switches, so they cannot be cloned apart from
                // them.
                target.Options.SharePointOptions.DisksInfo = source.Options.SharePointOptions.DisksInfo;
                target.Options.SharePointOptions.LocalAdmins = source.Options.SharePointOptions.LocalAdmins;
                target.Options.SharePointOptions.ProcessorsInfo = source.Options.SharePointOptions.ProcessorsInfo;
                target.Options.SharePointOptions.ProgramsList = source.Options.SharePointOptions.ProgramsList;
                target.Options.SharePointOptions.Services = source.Options.SharePointOptions.Services;
                target.Options.SharePointOptions.EmailAndTextMessagesSms = source.Options.SharePointOptions.EmailAndTextMessagesSms;
                target.Options.SharePointOptions.FarmManagement = source.Options.SharePointOptions.FarmManagement;
                target.Options.SharePointOptions.InstalledProducts = source.Options.SharePointOptions.InstalledProducts;
                target.Options.SharePointOptions.PatchStatus = source.Options.SharePointOptions.PatchStatus;
                target.Options.SharePointOptions.GeneralSettings = source.Options.SharePointOptions.GeneralSettings;
            }

            // SharePoint object group: twelve SharePointObjects switches, kept apart from
            // SharePointOptions by a separate selector value.
            if (loading == PartForLoad.SharePointObjects ||
                loading == PartForLoad.All)
            {
                // A SharePoint load does not touch these, and a SharePointObjects load does not
                // touch the SharePointOptions switches above. Only All copies both.
                target.Options.SharePointObjects.ApplicationManagement = source.Options.SharePointObjects.ApplicationManagement;
                target.Options.SharePointObjects.Applications = source.Options.SharePointObjects.Applications;
                target.Options.SharePointObjects.BackupAndRestore = source.Options.SharePointObjects.BackupAndRestore;
                target.Options.SharePointObjects.FarmOverview = source.Options.SharePointObjects.FarmOverview;
                target.Options.SharePointObjects.GeneralApplicationSettings = source.Options.SharePointObjects.GeneralApplicationSettings;
                target.Options.SharePointObjects.Monitoring = source.Options.SharePointObjects.Monitoring;
                target.Options.SharePointObjects.Security = source.Options.SharePointObjects.Security;
                target.Options.SharePointObjects.ServersInFarmObject = source.Options.SharePointObjects.ServersInFarmObject;
                target.Options.SharePointObjects.ServicesOnServer = source.Options.SharePointObjects.ServicesOnServer;
                target.Options.SharePointObjects.SystemSettings = source.Options.SharePointObjects.SystemSettings;
                target.Options.SharePointObjects.UpgradeAndMigration = source.Options.SharePointObjects.UpgradeAndMigration;
                // UserLicensing is the final assignment. Under All, target now holds the source
                // value for every property named in any block above.
                target.Options.SharePointObjects.UserLicensing = source.Options.SharePointObjects.UserLicensing;
            }
        }
    }
}
