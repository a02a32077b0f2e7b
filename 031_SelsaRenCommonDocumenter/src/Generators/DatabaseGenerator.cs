/*
 * Writes the documentation section for one database, online or snapshot-based. Generate first
 * prepares scripting and dependency data and collects column and parameter usage. It then writes a
 * header and object index tables with per-type counts, and hands each object type to its own
 * generator when the server version and the filter allow it. After that it writes the file group,
 * partition scheme and schema groupings and the database overview, then finalizes scripting and
 * invalidates the shared group references. For online contexts the overview reads catalog views,
 * DATABASEPROPERTY/DATABASEPROPERTYEX and sp_spaceused into two nested holder classes, whose
 * static getters act as table column delegates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.ObjectsBySection;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Context;
using SelsaRen.Common.Scripting.Extensions;
using static SelsaRen.Common.Documenter.Internal.DataSources.BaseSqlServerDataSource;
using static SelsaRen.Common.Documenter.Classes.StatusReporting;
using SqlParameter = SelsaRen.Common.Scripting.SqlParameter;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Orchestrates one database's section of the document, with Generate as the entry point. It
    /// reuses the inherited Context and Database and builds one child generator per object type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Context already validated")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidCodeThatsHardToMaintain", Justification = "Needs refactoring")]
    internal class DatabaseGenerator : ObjectsGenerator
    {
        /// <summary>
        /// T-SQL function name put into the options query when the database is not SQL 2012
        /// compatible and not Azure; it fills placeholder {1}.
        /// </summary>
        private const string DATABASEPROPERTY_KEYWORD = "DATABASEPROPERTY";
        /// <summary>
        /// T-SQL function name used for Collation and Recovery in every case, and for all option
        /// columns on SQL 2012 compatible or Azure databases.
        /// </summary>
        private const string DATABASEPROPERTYEX_KEYWORD = "DATABASEPROPERTYEX";
        /// <summary>
        /// Containment value compared case-insensitively; when the description's containment
        /// differs from it, the overview adds the language and trigger-related columns.
        /// </summary>
        private const string NONE_CONTAINMENT = "NONE";

        /// <summary>
        /// Passes the context to ObjectsGenerator, which exposes it as Context and the data source
        /// as Database to every method here.
        /// </summary>
        public DatabaseGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        /// <summary>
        /// Null for offline contexts, because the as-cast yields null and ?. stops there. Only the
        /// online branches read it: scripting initialization and finalization, and the Azure
        /// connection string.
        /// </summary>
        private ServerDataSource Server => (Context as OnlineDatabaseContext)?.Server;

        /// <summary>
        /// Writes only the extended properties that belong to the database itself, skipping those
        /// attached to sub-objects.
        /// </summary>
        protected void GenerateExtendedProperties(DocumentGenerator generator, IObjectsCollection exProperties)
        {
            // The explicitly typed range variable makes the query cast each element to
            // SqlExProperty, so an element of another type throws InvalidCastException instead of
            // being skipped.
            var dbExProperties = (from SqlExProperty prop in exProperties
                                  where prop.ParentSubObject == null
                                  select prop).ToList();

            // With no database-level properties the base method is never called, so this part
            // writes nothing.
            if (dbExProperties.Count == 0)
                return;

            // Passes the filtered list rather than the whole collection, so sub-object properties
            // never reach the base output.
            base.GenerateExtendedProperties(generator, dbExProperties);
        }

        /// <summary>
        /// Counterpart of InitializeScriptingAndDependenciesForDatabase, and Generate calls it
        /// after every section is written. Online databases delegate to the server data source by
        /// name; offline ones to the snapshot data source.
        /// </summary>
        internal void FinalizeScriptingAndDependenciesForDatabase(string databaseName, DocOptions options)
        {
            // If an offline Database is not an OfflineDatabaseDataSource, the as-cast yields null
            // and ?. skips the call, so nothing is finalized and no exception is raised.
            if (Database.IsOnline())
                Server.FinalizeScriptingAndDependenciesForDatabase(databaseName, options);
            else
            {
                (Database as OfflineDatabaseDataSource)?.
                    FinalizeScriptingAndDependenciesForDatabase(options);
            }
        }

        /// <summary>
        /// Writes the whole database section in a fixed order: initialization, usage info, header,
        /// index tables, per-type sections, groupings, overview, finalization. Each step reports a
        /// partial progress step.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // These flags decide only whether each index table is drawn or replaced by "No objects
            // exist". The per-type sections further down have their own version and filter checks.
            bool documentObjects2000 = GeneralHelper.IsDocumentedTypes(generator, GeneralHelper.ObjectTypes2000);
            bool documentObjects2005 = GeneralHelper.IsDocumentedTypes(generator, GeneralHelper.ObjectTypes2005);

            // Must run before any section is generated, since the matching finalize call at the
            // end of this method assumes it has run.
            InitializeScriptingAndDependenciesForDatabase(generator);
            Progress.Status.NextPartial(true, "Initialized");

            // Runs after initialization and before any object section is written, over the
            // filtered functions, procedures, tables and views.
            LoadColumnParameterUsageInfo(generator);
            Progress.Status.NextPartial(true, "Loaded column parametars");

            // One full-progress step for the preparatory work; each documented object type adds
            // one more below.
            generator.SetFullProgressInc();

            // The header goes inside a bookmark on the context, so other sections can link to it;
            // the HTML carries either the database name or the snapshot name.
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context);
            string headerIndex;
            // For offline contexts, Database must be an OfflineDatabaseDataSource; the direct cast
            // below throws InvalidCastException otherwise.
            if (Context.IsOnline())
                headerIndex = "<h2>Database: " + Database.Name + "</h2>";
            else
            {
                // Reads the snapshot name from SnapshotInfo instead of the database name, so
                // offline documents are labeled by snapshot.
                headerIndex = "<h2>Database snapshot: " +
                    ((OfflineDatabaseDataSource)Database).SnapshotInfo.SnpName + "</h2>";
            }
            // Header text is inserted as raw HTML, so the name is embedded without escaping by
            // this method.
            generator.InsertHtml(headerIndex);
            generator.EndBookmark();

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Database object index");
            // The table has three width entries: 260, a null middle entry, and 50 flagged true;
            // the table itself gets 95 flagged true. The header row fills two cells, "Objects" and
            // "Total".
            if (documentObjects2000)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[]
                    {
                        new WidthDescription(260),
                        null,
                        new WidthDescription(50, true)
                    },
                    new WidthDescription(95, true));

                // Save, set Table, insert cell, restore: the first header cell gets Table styling
                // while the caption text written into it keeps TableCaption style. AddObjectsRow
                // repeats this pattern for each data row.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Objects");
                generator.InsertCell();
                generator.Write("Total");
                generator.EndRow();
                // Style for the data rows that follow; AddObjectsRow saves and restores around
                // this same style.
                generator.SetStyle(StyleTypes.Table);

                // Each row is skipped if its type is filtered out, or if its count is zero while
                // ShowEmptyNodes is off. If every row is skipped, the table keeps only its header
                // row.
                AddObjectsRow(generator, ImageType.Datatype, "Datatypes", "Datatypes", Database.DataTypes.Count);
                AddObjectsRow(generator, ImageType.DefaultImage, "Defaults", "Defaults", Database.Defaults.Count);
                // The second string is the bookmark suffix passed to InsertHyperlink, so it must
                // match the suffix the type's own generator bookmarks. The first string is only
                // the visible label.
                AddObjectsRow(
                    generator, ImageType.FulltextCatalog, "Fulltext catalogs", "FullTextCatalogs",
                    Database.FullTextCatalogs.Count);
                AddObjectsRow(generator, ImageType.Function, "Functions", "Functions", Database.Functions.Count);
                AddObjectsRow(generator, ImageType.Procedure, "Procedures", "Procedures", Database.Procedures.Count);
                AddObjectsRow(generator, ImageType.Role, "Roles", "Roles", Database.Roles.Count);
                AddObjectsRow(generator, ImageType.Rule, "Rules", "Rules", Database.Rules.Count);
                AddObjectsRow(generator, ImageType.Table, "Tables", "Tables", Database.Tables.Count);
                AddObjectsRow(generator, ImageType.Trigger, "Triggers", "Triggers", Database.Triggers.Count);
                AddObjectsRow(generator, ImageType.User, "Users", "Users", Database.Users.Count);
                AddObjectsRow(generator, ImageType.View, "Views", "Views", Database.Views.Count);
                // Rows appear in the same order as the per-type sections generated below.
                generator.EndTable();
            }
            else
            {
                // Used when GeneralHelper reports that none of the older object types are
                // documented.
                generator.SetStyle(StyleTypes.Section);
                generator.WriteLine("No objects exist");
            }

            // The second index table depends on the database's compatibility flags, while the
            // sections further down depend on the numeric ServerVersion. The two can therefore
            // differ for one database.
            if (Context.Database.IsSql2005Compatible)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                // Flags are checked newest first and the first true one wins. A database with
                // IsSql2016Compatible set is labeled 2016 whatever the lower flags say. ToLower
                // turns the suffix into "object index", for example "SQL Server 2012 object
                // index".
                if (Context.Database.IsSql2016Compatible)
                    generator.WriteLine("SQL Server 2016 " + "Object index".ToLower());
                else if (Context.Database.IsSql2014Compatible)
                    generator.WriteLine("SQL Server 2014 " + "Object index".ToLower());
                else if (Context.Database.IsSql2012Compatible)
                    generator.WriteLine("SQL Server 2012 " + "Object index".ToLower());
                else if (Context.Database.IsSql2008Compatible)
                    generator.WriteLine("SQL Server 2008 " + "Object index".ToLower());
                else
                    generator.WriteLine("SQL Server 2005 " + "Object index".ToLower());
                // Same layout as the first index table. The first header cell uses VerticalMiddle
                // styling here instead of Table.
                if (documentObjects2005)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(
                        new[]
                        {
                            new WidthDescription(260),
                            null,
                            new WidthDescription(50, true)
                        },
                        new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.VerticalMiddle);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Objects");
                    generator.InsertCell();
                    generator.Write("Total");
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    // Rows are listed in the same order as the second run of per-type sections
                    // below.
                    AddObjectsRow(
                        generator, ImageType.Assembly, "Assemblies", "Assemblies", Database.Assemblies.Count);
                    AddObjectsRow(
                        generator, ImageType.Asymmetric, "Asymmetric keys", "AsymmetricKeys",
                        Database.AsymmetricKeys.Count);
                    AddObjectsRow(
                        generator, ImageType.Certificate, "Certificates", "Certificates", Database.Certificates.Count);
                    AddObjectsRow(
                        generator, ImageType.Contract, "Contracts", "Contracts", Database.Contracts.Count);
                    AddObjectsRow(
                        generator, ImageType.DdlTrigger, "DDL triggers", "DDLTriggers", Database.DdlTriggers.Count);
                    AddObjectsRow(
                        generator, ImageType.EventNotification, "Event notifications", "EventNotifications",
                        Database.EventNotifications.Count);
                    AddObjectsRow(
                        generator, ImageType.FulltextStopList, "Fulltext stoplists", "FullTextStopLists",
                        Database.FullTextStopLists.Count);
                    AddObjectsRow(
                        generator, ImageType.MessageType, "Message types", "MessageTypes", Database.MessageTypes.Count);
                    AddObjectsRow(
                        generator, ImageType.PartitionFunction, "Partition Functions", "PartitionFunctions",
                        Database.PartitionFunctions.Count);
                    AddObjectsRow(
                        generator, ImageType.PartitionScheme, "Partition Schemes", "PartitionSchemes",
                        Database.PartitionSchemes.Count);
                    AddObjectsRow(generator, ImageType.Queue, "Queues", "Queues", Database.Queues.Count);
                    AddObjectsRow(
                        generator, ImageType.RemoteServiceBinding, "Remote Service Bindings", "RemoteServiceBindings",
                        Database.RemoteServiceBindings.Count);
                    AddObjectsRow(generator, ImageType.Route, "Routes", "Routes", Database.Routes.Count);
                    AddObjectsRow(generator, ImageType.Schema, "Schemas", "Schemas", Database.Schemas.Count);
                    AddObjectsRow(
                        generator, ImageType.SearchPropertyList, "Search property lists", "SearchPropertyLists",
                        Database.SearchPropertyLists.Count);
                    AddObjectsRow(generator, ImageType.Sequence, "Sequences", "Sequences", Database.Sequences.Count);
                    AddObjectsRow(generator, ImageType.Service, "Services", "Services", Database.Services.Count);
                    AddObjectsRow(generator, ImageType.Symmetric, "Symmetric keys", "SymmetricKeys", Database.SymmetricKeys.Count);
                    AddObjectsRow(generator, ImageType.Synonym, "Synonyms", "Synonyms", Database.Synonyms.Count);
                    AddObjectsRow(
                        generator, ImageType.XmlSchemaCollection, "XML schema collections", "XMLSchemaCollections",
                        Database.XmlSchemaCollections.Count);
                    // Closes the second index table; the else branch prints the empty message when
                    // the newer types are not documented.
                    generator.EndTable();
                }
                else
                {
                    generator.SetStyle(StyleTypes.Section);
                    generator.WriteLine("No objects exist");
                }
            }

            // Numeric server version given to CheckServerVersionForObjectType for every type.
            // Values of 90 and 110 are the thresholds checked there.
            int serverVersion = Context.Database.ServerVersion;
            // Every type block follows one pattern: version check and filter check, then a
            // progress label, then the child generator, then one full-progress step. The partial
            // step after each block runs whether or not the block did, so partial steps per
            // database stay constant.
            if (CheckServerVersionForObjectType(ObjectType.Datatype, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Datatype))
            {
                // Progress text is built from a resource format with the plural label, database
                // name and server; only the label differs between blocks.
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "datatypes", Context.Database.Name,
                    Context.Database.Server);
                // A new child generator gets the same Context. GenerateDocumentation still skips
                // it when the count is zero and ShowEmptyNodes is off, even after both checks
                // passed.
                GenerateDocumentation(new DataTypesGenerator(Context), generator, Database.DataTypes.Count);
                // Only reached when the section was attempted, so full progress advances once per
                // version-supported, filtered-in type. GenerateDocumentation may still have
                // written nothing.
                generator.SetFullProgressInc();
            }
            // Outside the if on purpose; skipping this call when a type is filtered out would
            // change the number of partial steps reported.
            Progress.Status.NextPartial(true, "Documented datatypes");

            // Same pattern for defaults; the sections follow the row order of the first index
            // table.
            if (CheckServerVersionForObjectType(ObjectType.Default, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Default))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "defaults", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new DefaultsGenerator(Context), generator, Database.Defaults.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented defaults");

            if (CheckServerVersionForObjectType(ObjectType.FullTextCatalog, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.FullTextCatalog))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "fulltext catalogs", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new FullTextCatalogsGenerator(Context), generator, Database.FullTextCatalogs.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented full text catalogs");

            if (CheckServerVersionForObjectType(ObjectType.Function, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Function))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "functions", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new FunctionsGenerator(Context), generator, Database.Functions.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented functions");

            if (CheckServerVersionForObjectType(ObjectType.Procedure, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Procedure))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "procedures", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new ProceduresGenerator(Context), generator, Database.Procedures.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented procedures");

            if (CheckServerVersionForObjectType(ObjectType.Role, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Role))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "roles", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new RolesGenerator(Context), generator, Database.Roles.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented roles");

            if (CheckServerVersionForObjectType(ObjectType.Rule, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Rule))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "rules", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new RulesGenerator(Context), generator, Database.Rules.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented rules");

            // Tables are counted and linked in the first index table under the "Tables" suffix,
            // which this generator's output must satisfy.
            if (CheckServerVersionForObjectType(ObjectType.Table, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Table))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "tables", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new TablesGenerator(Context), generator, Database.Tables.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented tables");

            if (CheckServerVersionForObjectType(ObjectType.Trigger, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Trigger))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "triggers", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new TriggersGenerator(Context), generator, Database.Triggers.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented triggers");

            if (CheckServerVersionForObjectType(ObjectType.User, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.User))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "users", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new UsersGenerator(Context), generator, Database.Users.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented users");

            // Last type of the first index group; the blocks after this follow the second index
            // table's row order.
            if (CheckServerVersionForObjectType(ObjectType.View, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.View))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "views", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new ViewsGenerator(Context), generator, Database.Views.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented views");

            // From here the order mirrors the second index table. These blocks are gated only by
            // ServerVersion and the filter, not by the compatibility flags used for that table.
            if (CheckServerVersionForObjectType(ObjectType.Assembly, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Assembly))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "assemblies", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new AssembliesGenerator(Context), generator, Database.Assemblies.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented assemblies");

            if (CheckServerVersionForObjectType(ObjectType.AsymmetricKey, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.AsymmetricKey))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "asymmetric keys", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(
                    new AsymmetricKeysGenerator(Context), generator, Database.AsymmetricKeys.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented asymmetric keys");

            if (CheckServerVersionForObjectType(ObjectType.Certificate, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Certificate))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "certificates", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new CertificatesGenerator(Context), generator, Database.Certificates.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented certificates");

            if (CheckServerVersionForObjectType(ObjectType.Contract, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Contract))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "contracts", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new ContractsGenerator(Context), generator, Database.Contracts.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented contracts");

            if (CheckServerVersionForObjectType(ObjectType.DDLTrigger, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.DDLTrigger))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "DDL triggers", Context.Database.Name,
                    Context.Database.Server);
                // The class name is DdlTriggersGenerator while the ObjectType member is
                // DDLTrigger; both spellings must be kept when editing this block.
                GenerateDocumentation(new DdlTriggersGenerator(Context), generator, Database.DdlTriggers.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented ddl triggers");

            if (CheckServerVersionForObjectType(ObjectType.EventNotification, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.EventNotification))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "event notifications", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(
                    new EventNotificationsGenerator(Context), generator, Database.EventNotifications.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented event notifications");

            if (CheckServerVersionForObjectType(ObjectType.FullTextStopList, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.FullTextStopList))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "fulltext stop lists", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(
                    new FullTextStopListsGenerator(Context), generator, Database.FullTextStopLists.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented full text stop lists");

            if (CheckServerVersionForObjectType(ObjectType.MessageType, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.MessageType))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "message types", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new MessageTypesGenerator(Context), generator, Database.MessageTypes.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented message types");

            if (CheckServerVersionForObjectType(ObjectType.PartitionFunction, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.PartitionFunction))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "partition functions", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(
                    new PartitionFunctionsGenerator(Context), generator, Database.PartitionFunctions.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented partition functions");

            if (CheckServerVersionForObjectType(ObjectType.PartitionScheme, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.PartitionScheme))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "partition schemes", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(
                    new PartitionSchemesGenerator(Context), generator, Database.PartitionSchemes.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented partition schemas");

            if (CheckServerVersionForObjectType(ObjectType.Queue, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Queue))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "queues", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new QueuesGenerator(Context), generator, Database.Queues.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented queues");

            if (CheckServerVersionForObjectType(ObjectType.RemoteServiceBinding, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.RemoteServiceBinding))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "remote service bindings", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(
                    new RemoteServiceBindingsGenerator(Context), generator, Database.RemoteServiceBindings.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented remote service bindings");
            
            if (CheckServerVersionForObjectType(ObjectType.Route, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Route))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "routes", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new RoutesGenerator(Context), generator, Database.Routes.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented routes");

            if (CheckServerVersionForObjectType(ObjectType.Schema, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Schema))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "schemas", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new SchemasGenerator(Context), generator, Database.Schemas.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented schemas");

            if (CheckServerVersionForObjectType(ObjectType.SearchPropertyList, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.SearchPropertyList))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "search property lists", Context.Database.Name,
                    Context.Database.Server);
                // Search property lists use SearchListsGenerator, whose name does not follow the
                // collection name.
                GenerateDocumentation(new SearchListsGenerator(Context), generator, Database.SearchPropertyLists.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented search property lists");

            if (CheckServerVersionForObjectType(ObjectType.Sequence, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Sequence))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "sequences", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new SequencesGenerator(Context), generator, Database.Sequences.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented sequences");

            if (CheckServerVersionForObjectType(ObjectType.Service, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Service))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "services", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new ServicesGenerator(Context), generator, Database.Services.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented services");

            if (CheckServerVersionForObjectType(ObjectType.SymmetricKey, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.SymmetricKey))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "symmetric keys", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new SymmetricKeysGenerator(Context), generator, Database.SymmetricKeys.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented symmetric keys");

            if (CheckServerVersionForObjectType(ObjectType.Synonym, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.Synonym))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "synonyms", Context.Database.Name,
                    Context.Database.Server);
                GenerateDocumentation(new SynonymsGenerator(Context), generator, Database.Synonyms.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented synonyms");

            if (CheckServerVersionForObjectType(ObjectType.XMLSchemaCollection, serverVersion) && generator.Filter.IsAnalyzedType(ObjectType.XMLSchemaCollection))
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "xml schema collections", Context.Database.Name,
                    Context.Database.Server);
                // Last per-type section; everything after this groups or summarizes objects
                // already documented.
                GenerateDocumentation(
                    new XmlSchemaCollectionsGenerator(Context), generator, Database.XmlSchemaCollections.Count);
                generator.SetFullProgressInc();
            }
            Progress.Status.NextPartial(true, "Documented xml schema collections");

            // The grouping sections come after all per-type sections and read the file group,
            // partition scheme and schema references through FilegroupsRefs and SchemasRefs.
            GenerateObjectsByFileGroup(generator);
            Progress.Status.NextPartial(true, "Documented objects by file group");

            GenerateObjectsByPartitionScheme(generator);
            Progress.Status.NextPartial(true, "Documented objects by partition schema");

            GenerateObjectsBySchema(generator);
            Progress.Status.NextPartial(true, "Documented objects by schema");

            // The overview comes last among the visible sections. Its bookmark is named
            // "DatabaseOverview", separate from the header bookmark.
            GenerateDatabaseOverview(generator);
            Progress.Status.NextPartial(true, "Documented database overview");

            // Pairs with the initialization call at the start of this method and must come after
            // every section that uses scripting data.
            FinalizeScriptingAndDependenciesForDatabase(Database.Name, generator.Options);
            Progress.Status.NextPartial(true, "Documentation finalized");

            // The shared reference collections read by the grouping sections are invalidated only
            // after all of them have run. Moving this earlier would leave those sections working
            // from invalidated state.
            FilegroupsRefs.Invalidate();
            SchemasRefs.Invalidate();
        }

        /// <summary>
        /// Writes one index row with a linked label and its count. The filter check maps the image
        /// type to an object type through GeneralHelper.GetObjectType, so each ImageType passed
        /// must have a mapping.
        /// </summary>
        private void AddObjectsRow(DocumentGenerator generator, ImageType imageType, string listName, string linkSuffix, int count)
        {
            if (!generator.Filter.IsAnalyzedType(GeneralHelper.GetObjectType(imageType)))
                return;
            // Zero-count rows are hidden unless ShowEmptyNodes is on; the same rule applies in
            // GenerateDocumentation, so a hidden row never points to a missing section.
            if (!generator.Options.ShowEmptyNodes && count == 0)
                return;

            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            generator.InsertCell();
            generator.RestoreStyle();
            generator.InsertHyperlink(listName, Context, linkSuffix);
            generator.InsertCell();
            // Invariant culture keeps counts free of culture-specific digit grouping, for example
            // 1500 stays "1500".
            generator.Write(count.ToString(CultureInfo.InvariantCulture));
            generator.EndRow();
        }

        /// <summary>
        /// Tells whether a type can exist on the server version. It passes if the type is in
        /// ObjectTypes2012 and the version is at least 110, or in ObjectTypes2005 and at least 90,
        /// or in ObjectTypes2000 at any version. A type listed only in ObjectTypes2012 fails at
        /// version 100 and passes at 110.
        /// </summary>
        private static bool CheckServerVersionForObjectType(ObjectType objectType, int serverVersion)
        {
            // The lists are checked from newest to oldest, but any match returns true, so the
            // order does not change the result.
            if (serverVersion >= 110 &&
                GeneralHelper.ObjectTypes2012.Contains(objectType))
                return true;
            
            if (serverVersion >= 90
                && GeneralHelper.ObjectTypes2005.Contains(objectType))
            {
                return true;
            }

            return GeneralHelper.ObjectTypes2000.Contains(objectType);
        }

        /// <summary>
        /// Writes the overview section: name, optional description, a property table, an options
        /// table, then data file and log file tables and extended properties. Nothing is written
        /// unless DatabaseSummaryInfo is on.
        /// </summary>
        private void GenerateDatabaseOverview(DocumentGenerator generator)
        {
            if (!generator.Options.DbOptions.DbDetails.DatabaseSummaryInfo)
                return;

            // Fetched first because every table below reads from it. Offline contexts get an
            // object holding only defaults.
            DatabaseProperties prop = GetDatabaseProperties();

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "DatabaseOverview");
            generator.WriteLine(Database.Name);
            generator.EndBookmark();

            // The description section appears only when GeneralHelper returns a non-empty string
            // for the database's scripting data and options.
            string description = GeneralHelper.GetDescription(Database.InternalScripting, generator.Options);
            if (!string.IsNullOrEmpty(description))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Description");
                generator.SetStyle(StyleTypes.Section);
                generator.WriteLine(description);
            }

            // Database Information
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Database information");

            // Each column pairs a static getter on DatabaseProperties with a caption. "Simple"
            // delegate types take only the properties object, while the other delegate types also
            // receive the ServerContext.
            TableDescription<ServerContext, DatabaseProperties> header = new TableDescription<ServerContext, DatabaseProperties>();
            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetName), Resources.NAME_COLUMN_CAPTION));

            // The owner column resolves the stored owner name to a login through the
            // ServerContext, so it can show a link as well as the text.
            header.Columns.Add(new TableColumnLinkServerGenerator<DatabaseProperties>(
                new TableColumnLinkServerGenerator<DatabaseProperties>.GetLinkedObject(
                    DatabaseProperties.GetOwnerName), Resources.COLUMN_OWNER));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetDbId), Resources.COLUMN_ID));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetCreateDate), Resources.COLUMN_CREATION_DATE));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetCompatibleLevel), "Compatibility level"));
            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetStatus), "Status"));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetCollation), "Collation"));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetDbSize), "Total Size"));
            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetDataSize), "Data space in use and reserved for use"));
            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetIndexSize), "Index space usage"));
            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetUnusedSize), "Allocated and unused space"));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetMaxParallelism), "Maximum degree of parallelism"));

            header.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValue(
                    DatabaseProperties.GetIsFullTextEnabled), "Full text search enabled"));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetMainFileName), "Primary file path"));

            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetVersion), "On disk structure version"));
            
            header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                    DatabaseProperties.GetRecovery), "Recovery model"));

            // Columns from here are added only for SQL 2012 compatible databases and use values
            // copied from the scripting description, not from server queries.
            if (Context.Database.IsSql2012Compatible)
            {
                // Non-NONE containment adds the language, nested trigger, noise word and year
                // cutoff columns; containment NONE, in any letter case, leaves them out.
                if (!Context.Database.InternalScripting.Description.Containment.Equals(
                        NONE_CONTAINMENT, StringComparison.OrdinalIgnoreCase))
                {
                    header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                            DatabaseProperties.GetDefaultLanguage), "Default language"));

                    header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                            DatabaseProperties.GetDefaultFullTextLanguage), "Default fulltext lnguage"));
                    header.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValue(
                            DatabaseProperties.GetIsNestedTriggersOn), "Nested triggers"));
                    header.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValue(
                            DatabaseProperties.GetIsTransformNoiseWordsOn), "Transform noise words"));
                    header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                            DatabaseProperties.GetTwoDigitYearCutoff), "Two digit year cutoff"));
                }

                // Added for every SQL 2012 compatible database, including those whose containment
                // is NONE.
                header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                    new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringDataSimple(
                        DatabaseProperties.GetContainment), "Containment"));

                // The access level column appears only when the description has a level other than
                // Unspecified. The cell shows the enum name stored by GetDatabaseProperties.
                if (Context.Database.InternalScripting.Description.FileStreamNonTransactedAccessLevel != FileStreamNonTransactedAccessLevel.Unspecified)
                {
                    header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringData(
                            DatabaseProperties.GetFileStreamNonTransactedAccessLevel),
                        "File stream non-transacted access level"));
                }
                // The directory name column appears only when the description has a non-empty
                // directory name.
                if (Context.Database.InternalScripting.Description.FileStreamDirectoryName.Length != 0)
                {
                    header.Columns.Add(new TableColumnDataGenerator<ServerContext, DatabaseProperties>(
                        new TableColumnDataGenerator<ServerContext, DatabaseProperties>.GetStringData(
                            DatabaseProperties.GetFileStreamDirectoryName), "File stream directory name"));
                }
            }
            
            // The header and options tables are passed to GeneratePropertyTable only for online
            // contexts.
            if (Context is OnlineDatabaseContext onlineContext)
            {
                // A new ServerContext wraps the online server, giving the owner column a server to
                // look up logins in.
                TableGenerator<ServerContext, DatabaseProperties>.GeneratePropertyTable(
                    generator, new ServerContext(onlineContext.Server), prop, header);
            }

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Database options");

            // Every option is a yes/no column backed by a flag read in the
            // DATABASEPROPERTY/DATABASEPROPERTYEX query of GetDatabaseProperties.
            TableDescription<ServerContext, DatabaseProperties> options = new TableDescription<ServerContext, DatabaseProperties>();
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsDboOnly), "Access: members of db_owner, dbcreator or sysadmin"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsReadOnly), "Access: read only"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsSingleUser), "Access: single user"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsCloseCursorsOnCommitEnabled), "Cursor close on commit"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsLocalCursorsDefault), "Cursors in a batch are with local scope"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsBulkCopy), "Select into/bulkcopy"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsAnsiNullDefault), "Settings: ANSI NULL default"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsAutoClose), "Settings: auto close"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsAutoCreateStatistics), "Settings: auto create statistics"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsAutoShrink), "Settings: auto shrink"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsAutoUpdateStatistics), "Settings: auto update statistics "));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsRecursiveTriggersEnabled), "Settings: recursive triggers"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsTornPageDetectionEnabled), "Settings: torn page detection"));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsQuotedIdentifiersEnabled), "Settings: use quoted identifiers "));
            options.Columns.Add(new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>(
                new TableColumnYesNoGenerator<ServerContext, DatabaseProperties>.GetBooleanValueSimple(
                    DatabaseProperties.GetIsTruncateLog), "Truncate log on checkpoint"));

            // Database settings summary           
            if (Context is OnlineDatabaseContext dbContext)
            {
                // Like the property table, the options table is written only for online contexts.
                TableGenerator<ServerContext, DatabaseProperties>.GeneratePropertyTable(
                    generator, new ServerContext(dbContext.Server), prop, options);
            }
            
            // Files are split on IsLog so data files and log files go into separate tables. The
            // list is empty for offline and Azure contexts, since GetDatabaseProperties fills it
            // only for non-Azure online databases.
            List<DatabaseFile> fileList = new List<DatabaseFile>();
            List<DatabaseFile> logList = new List<DatabaseFile>();
            foreach (DatabaseFile file in prop.Files)
            {
                if (file.IsLog)
                    logList.Add(file);
                else
                    fileList.Add(file);
            }

            // Database files
            TableDescription<IDatabaseContext<IDatabaseDatasource>,
                DatabaseFile> fileTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>
            {
                Header = "Data files",
                TableWidth = new WidthDescription(95, true),
                ShowCount = false
            };

            // "File name" shows the logical name from the first sysfiles column, while "Location"
            // shows the physical filename column.
            fileTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetFileName), "File name"));
            fileTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetLocation), "Location"));
            fileTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetSpaceAllocated), "Space allocated"));
            fileTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetFileGroup), "FileGroup"));
            // Yes/no column: any non-zero growth value counts as autogrow.
            fileTable.Columns.Add(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetBooleanValueSimple(
                    DatabaseFile.GetAutoGrow), "Autogrow", StyleTypes.VerticalMiddle, new WidthDescription(100)));
            fileTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetGrowth), "Growth"));
            fileTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetMaximumFileSize), "Maximum file size"));

            // Both file tables go through the generic table generator with the original context,
            // not a ServerContext.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.
                GenerateTable(generator, Context, fileList, fileTable);

            // Transaction log files
            TableDescription<IDatabaseContext<IDatabaseDatasource>,
                DatabaseFile> logTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>
                {
                    Header = "Transaction log files",
                    TableWidth = new WidthDescription(95, true),
                    ShowCount = false
                };

            // The log table has the same columns as the data table except FileGroup.
            logTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetFileName), "File name"));
            logTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetLocation), "Location"));
            logTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetSpaceAllocated), "Space allocated"));
            logTable.Columns.Add(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetBooleanValueSimple(
                    DatabaseFile.GetAutoGrow), "Autogrow", StyleTypes.VerticalMiddle, new WidthDescription(100)));
            logTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetGrowth), "Growth"));
            logTable.Columns.Add(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>(
                new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GetStringDataSimple(
                    DatabaseFile.GetMaximumFileSize), "Maximum file size"));

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, DatabaseFile>.GenerateTable(
                generator, Context, logList, logTable);
            
            // Calls this class's own GenerateExtendedProperties, which keeps only database-level
            // properties.
            GenerateExtendedProperties(generator, Database.InternalScripting.ExProperties);
        }

        /// <summary>
        /// Shared gate for every per-type section: skips the child generator when the type is empty
        /// and ShowEmptyNodes is off, otherwise runs it against the same document generator.
        /// </summary>
        private static void GenerateDocumentation(Generator objectsGenerator, DocumentGenerator generator, int count)
        {
            if (!generator.Options.ShowEmptyNodes && count == 0)
                return;

            objectsGenerator.Generate(generator);
        }

        /// <summary>
        /// Writes the file group grouping when GroupFileGroup is set. The header and table are
        /// written even when no file groups exist, in which case OnEmptyList provides the message.
        /// </summary>
        private void GenerateObjectsByFileGroup(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.GroupFileGroup)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.StartBookmark(Context, "ObjectsByFileGroup");
                generator.WriteLine(Database.Name);
                generator.EndBookmark();

                // The list comes from the shared FilegroupsRefs state, which Generate invalidates
                // only after all grouping sections have run.
                List<FilegroupRefs> groups = FilegroupsRefs.GetFileGroups(Context);

                TableDescription<IDatabaseContext<IDatabaseDatasource>, FilegroupRefs> header =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, FilegroupRefs>
                    {
                        Header = "FileGroup",
                        OnEmptyList = "No filegroups exist",
                        ShowCount = false,
                    };
                // One column with a link built by DelegateHelper.GetGroupRefsLink for each group.
                header.Columns.Add(
                    new TableColumnTextLinkGenerator<FilegroupRefs>(
                        new TableColumnTextLinkGenerator<FilegroupRefs>.GetLink(DelegateHelper.GetGroupRefsLink), Resources.NAME_COLUMN_CAPTION));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, FilegroupRefs>.GenerateTable(
                    generator, Context, groups, header);

                // A single generator is reused; its FileGroupRefs is reassigned before each
                // Generate call, so each group's section is written from the current value, in
                // list order.
                FileGroupRefsGenerator refsGenerator = new FileGroupRefsGenerator(Context);
                foreach (FilegroupRefs refs in groups)
                {
                    refsGenerator.FileGroupRefs = refs;
                    refsGenerator.Generate(generator);
                }
            }
        }

        /// <summary>
        /// Writes partition schemes the same way as file groups, reusing FilegroupRefs and
        /// FileGroupRefsGenerator. Unlike the file group section, nothing is written when the list
        /// is empty.
        /// </summary>
        private void GenerateObjectsByPartitionScheme(DocumentGenerator generator)
        {
            if (!generator.Options.DbOptions.GroupPartitionScheme)
                return;

            List<FilegroupRefs> schemes = FilegroupsRefs.GetPartitionSchemes(Context);
            // Returning here means the table below is only reached with at least one scheme.
            if (schemes.Count <= 0)
                return;

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "ObjectsByPartitionScheme");
            generator.WriteLine(Database.Name);
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, FilegroupRefs> header = 
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, FilegroupRefs>
                {
                    Header = "Partition scheme",
                    OnEmptyList = "No partition schemes exist",
                    ShowCount = false,
                };
            // Same link delegate as the file group table, so schemes and file groups share one
            // link format.
            header.Columns.Add(
                new TableColumnTextLinkGenerator<FilegroupRefs>(
                    new TableColumnTextLinkGenerator<FilegroupRefs>.
                        GetLink(DelegateHelper.GetGroupRefsLink), Resources.NAME_COLUMN_CAPTION));

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, FilegroupRefs>.GenerateTable(
                generator, Context, schemes, header);

            // Reused generator as in the file group section: the property is set, then Generate is
            // called once per scheme.
            FileGroupRefsGenerator refsGenerator = new FileGroupRefsGenerator(Context);
            foreach (FilegroupRefs refs in schemes)
            {
                refsGenerator.FileGroupRefs = refs;
                refsGenerator.Generate(generator);
            }
        }

        /// <summary>
        /// Writes the schema grouping when GroupOwner is set, with a name link and a type column
        /// for each schema, then one section per schema.
        /// </summary>
        private void GenerateObjectsBySchema(DocumentGenerator generator)
        {
            if (generator.Options.DbOptions.GroupOwner)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.StartBookmark(Context, "ObjectsBySchema");
                generator.WriteLine(Database.Name);
                generator.EndBookmark();

                // Read from the shared SchemasRefs state, which Generate invalidates after this
                // section.
                List<SchemaRefs> schemas = SchemasRefs.GetSchemas(Context);

                TableDescription<IDatabaseContext<IDatabaseDatasource>, SchemaRefs> header =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SchemaRefs>
                    {
                        Header = "Schemas",
                        OnEmptyList = "No schemas exist",
                        ShowCount = false,
                    };
                header.Columns.Add(
                    new TableColumnTextLinkGenerator<SchemaRefs>(
                        new TableColumnTextLinkGenerator<SchemaRefs>.GetLink(DelegateHelper.GetSchemaRefsLink), Resources.NAME_COLUMN_CAPTION));
                // The second column shows the text returned by
                // DelegateHelper.GetSchemaRefsTypeName.
                header.Columns.Add(
                    new TableColumnDataGenerator<SchemaRefs>(
                        new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SchemaRefs>.GetStringDataSimple(
                            DelegateHelper.GetSchemaRefsTypeName), "Type"));

                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SchemaRefs>.GenerateTable(generator, Context, schemas, header);

                // One reused generator; SchemaRefs is reassigned before each Generate call.
                SchemaRefsGenerator refsGenerator = new SchemaRefsGenerator(Context);
                foreach (SchemaRefs refs in schemas)
                {
                    refsGenerator.SchemaRefs = refs;
                    refsGenerator.Generate(generator);
                }
            }
        }
        #region Private methods

        /// <summary>
        /// Builds the overview data. Offline contexts get defaults only. Online ones run up to five
        /// queries (database row, parallelism, sp_spaceused, property flags, files), reduced to two
        /// on Azure, then copy the remaining values from the scripting description.
        /// </summary>
        private DatabaseProperties GetDatabaseProperties()
        {
            DatabaseProperties prop = new DatabaseProperties();
            if (Context.IsOffline())
                return prop;

            // Single quotes are doubled because the name is embedded as a string literal; a name
            // a'b becomes 'a''b' in each query.
            string databaseName = Context.Database.Name.Replace("'", "''");
            // Selects eight columns, 0 to 7, read by index below. The outer join to syslogins with
            // isnull turns an owner without a matching login into an empty string.
            string sql = string.Format(CultureInfo.InvariantCulture, "select t1.name, isnull(t2.name, ''), t1.dbid, t1.crdate, t1.cmptlevel, t1.filename, t1.version, t1.status\r\n" +
                                                        "from master.dbo.sysdatabases t1 left outer join master.dbo.syslogins t2 on t1.sid = t2.sid\r\n" +
                                                        "where t1.name = '{0}'\r\n", databaseName);
            // The Azure variant reads sys.sysdatabases and returns an empty literal as owner,
            // keeping the same eight-column layout so the same reading code applies.
            string azureSql = string.Format(CultureInfo.InvariantCulture, "select t1.name, '', t1.dbid, t1.crdate, t1.cmptlevel, t1.filename, t1.version, t1.status\r\n" +
                "from sys.sysdatabases t1 where t1.name = '{0}'\r\n", databaseName);

            // The format call has no placeholders and returns the text unchanged.
            string maxDegreeOfParallelism = string.Format(
                CultureInfo.InvariantCulture, "SELECT value\r\n                                                    FROM sys.configurations\r\n                                                    WHERE name = 'max degree of parallelism'");

            SqlDataReader reader;
            if (Context.Database.IsAzureCompatible)
            {
                SqlConnection connection = new SqlConnection(GeneralHelper.GetConnectionString(Server, "master"));
                connection.Open();
                // Every query in this method is issued under DbMutex.Mutex. Context is online at
                // this point, since offline contexts returned earlier, so the cast to
                // OnlineDatabaseContext succeeds.
                lock (DbMutex.Mutex)
                {
                    reader = ((OnlineDatabaseContext) Context).Database.ExecuteQuery(azureSql);
                }
                connection.Close();
 
            }
            else
            {
                lock (DbMutex.Mutex)
                {
                    reader = ((OnlineDatabaseContext) Context).Database.ExecuteQuery(sql);
                }
            }
            
            // Only the first row is read. If the name matches no row, every field keeps its
            // default. Column 3 is read as a date and column 7 as an int for the status code.
            if (reader.Read())
            {
                prop.SetName(GetStringData(reader, 0));
                prop.SetOwnerName(GetStringData(reader, 1));
                prop.SetDbId(GetStringData(reader, 2));
                prop.SetCreateDate(GetDateTime(reader, 3));
                prop.SetCompatibleLevel(GetStringData(reader, 4));
                prop.SetMainFileName(GetStringData(reader, 5));
                prop.SetVersion(GetStringData(reader, 6));
                prop.SetStatus(GetIntData(reader, 7));
            }

            reader.Close();

            // Azure skips both the configuration and the sp_spaceused queries and stores "1" as
            // the parallelism value.
            if (!Context.Database.IsAzureCompatible)
            {
                lock (DbMutex.Mutex)
                {
                    reader = ((OnlineDatabaseContext) Context).Database.ExecuteQuery(maxDegreeOfParallelism);
                }

                if (reader.Read())
                {
                    // The configuration value is stored as a string and shown as-is in the
                    // "Maximum degree of parallelism" column.
                    prop.MaxParallelismLevel(GetStringData(reader, 0));
                }

                reader.Close();

                lock (DbMutex.Mutex)
                {
                    // sp_spaceused returns two result sets. Column 1 of the first gives the total
                    // size; columns 1, 2 and 3 of the second give the data, index and unused
                    // sizes.
                    reader = ((OnlineDatabaseContext) Context).Database.ExecuteQuery("sp_spaceused");
                }

                if (reader.Read())
                {
                    prop.SetDbSize(GetStringData(reader, 1));
                }
            
                // NextResult moves to the second result set; if it is missing, the three size
                // fields keep their empty defaults.
                if (reader.NextResult())
                {
                    if (reader.Read())
                    {
                        prop.SetDataSize(GetStringData(reader, 1));
                        prop.SetIndexSize(GetStringData(reader, 2));
                        prop.SetUnusedSize(GetStringData(reader, 3));
                    }
                }
            
                reader.Close();
            }
            else
            {
                prop.MaxParallelismLevel("1");
            }
            
            // Non-Azure databases use DATABASEPROPERTYEX when SQL 2012 compatible and
            // DATABASEPROPERTY otherwise. Azure forces DATABASEPROPERTYEX below.
            string method = Context.Database.IsSql2012Compatible ? DATABASEPROPERTYEX_KEYWORD : DATABASEPROPERTY_KEYWORD;
            
            // Appended to the format string before formatting, so its {0} and {1} are filled with
            // the same name and function as the other columns.
            string isFullTextSql =
                ",\r\n{1}('{0}', 'IsFulltextEnabled') as IsFulltextEnabled";
            // Azure drops the IsFulltextEnabled column, so the result has 17 columns instead of 18
            // and the full text flag keeps its default false.
            if (Context.Database.IsAzureCompatible)
            {
                isFullTextSql = string.Empty;
                method = DATABASEPROPERTYEX_KEYWORD;
            }
            // {0} is the escaped name, {1} the chosen function for the option flags, {2} always
            // DATABASEPROPERTYEX for Collation and Recovery. For a SQL 2008 database named db, the
            // first column reads DATABASEPROPERTY('db', 'IsDboOnly').
            sql = string.Format(CultureInfo.InvariantCulture, @"select
{1}('{0}', 'IsDboOnly') as IsDboOnly,
{1}('{0}', 'IsReadOnly') as IsReadOnly,
{1}('{0}', 'IsSingleUser') as IsSingleUser,
{1}('{0}', 'IsCloseCursorsOnCommitEnabled') as IsCloseCursorsOnCommitEnabled,
{1}('{0}', 'IsLocalCursorsDefault') as IsLocalCursorsDefault,
{1}('{0}', 'IsBulkCopy') as IsBulkCopy,
{1}('{0}', 'IsAnsiNullDefault') as IsAnsiNullDefault,
{1}('{0}', 'IsAutoClose') as IsAutoClose,
{1}('{0}', 'IsAutoCreateStatistics') as IsAutoCreateStatistics,
{1}('{0}', 'IsAutoShrink') as IsAutoShrink,
{1}('{0}', 'IsAutoUpdateStatistics') as IsAutoUpdateStatistics,
{1}('{0}', 'IsRecursiveTriggersEnabled') as IsRecursiveTriggersEnabled,
{1}('{0}', 'IsTornPageDetectionEnabled') as IsTornPageDetectionEnabled,
{1}('{0}', 'IsQuotedIdentifiersEnabled') as IsQuotedIdentifiersEnabled,
{1}('{0}', 'IsTruncLog') as IsTruncLog,
{2}('{0}', 'Collation') as collation,
{2}('{0}', 'Recovery') as Recovery" + isFullTextSql, 
                databaseName, method, DATABASEPROPERTYEX_KEYWORD);
            lock (DbMutex.Mutex)
            {
                reader = ((OnlineDatabaseContext) Context).Database.ExecuteQuery(sql);
            }

            // Columns 0 to 14 are the flags in query order, 15 collation, 16 recovery. Reordering
            // the SELECT list requires the same change to these indexes.
            if (reader.Read())
            {
                prop.SetIsDboOnly(GetBoolData(reader, 0));
                prop.SetIsReadOnly(GetBoolData(reader, 1));
                prop.SetIsSingleUser(GetBoolData(reader, 2));
                prop.SetIsCloseCursorsOnCommitEnabled(GetBoolData(reader, 3));
                prop.SetIsLocalCursorsDefault(GetBoolData(reader, 4));
                prop.SetIsBulkCopy(GetBoolData(reader, 5));
                prop.SetIsAnsiNullDefault(GetBoolData(reader, 6));
                prop.SetIsAutoClose(GetBoolData(reader, 7));
                prop.SetIsAutoCreateStatistics(GetBoolData(reader, 8));
                prop.SetIsAutoShrink(GetBoolData(reader, 9));
                prop.SetIsAutoUpdateStatistics(GetBoolData(reader, 10));
                prop.SetIsRecursiveTriggersEnabled(GetBoolData(reader, 11));
                prop.SetIsTornPageDetectionEnabled(GetBoolData(reader, 12));
                prop.SetIsQuotedIdentifiersEnabled(GetBoolData(reader, 13));
                prop.SetIsTruncateLog(GetBoolData(reader, 14));
                prop.SetCollation(GetStringData(reader, 15));
                prop.SetRecovery(GetStringData(reader, 16));
                // Column 17 exists only when isFullTextSql was appended, which is exactly the
                // non-Azure case checked here.
                if (!Context.Database.IsAzureCompatible)
                {
                    prop.SetIsFullTextEnabled(GetBoolData(reader, 17));
                }
            }

            reader.Close();

            // File details come from sysfiles, which Azure skips, so Files stays empty there.
            if (!Context.Database.IsAzureCompatible)
            {

                // Select order is name, filename, size, groupname, growth, status, maxsize. The
                // reads below use these indexes even where the call order differs, such as
                // groupname at index 3 before size at index 2.
                sql = @"select
t1.name, 
t1.filename, 
t1.size, 
t2.groupname, 
t1.growth, 
t1.status, 
t1.maxsize 
from sysfiles t1
left join sysfilegroups t2 on t1.groupid=t2.groupid";
                lock (DbMutex.Mutex)
                {
                    reader = ((OnlineDatabaseContext) Context).Database.ExecuteQuery(sql);
                }

                // One DatabaseFile per row, all kept in Files. The overview later splits them into
                // data and log tables by the status bit.
                while (reader.Read())
                {
                    DatabaseFile file = new DatabaseFile();
                    file.SetName(GetStringData(reader, 0));
                    file.SetFileName(GetStringData(reader, 1));
                    file.SetGroupName(GetStringData(reader, 3));
                    file.SetSize(GetIntData(reader, 2));
                    file.SetGrowth(GetIntData(reader, 4));
                    file.SetStatus(GetIntData(reader, 5));
                    file.SetMaxSize(GetIntData(reader, 6));

                    prop.Files.Add(file);
                }

                reader.Close();
            }
            // These values come from the scripting description rather than a query, so they are
            // set for online Azure and non-Azure databases alike.
            DbDescription info = Context.Database.InternalScripting.Description;
            prop.SetContainment(info.Containment);
            prop.SetDefaultLanguage(info.DefaultLanguage);
            prop.SetDefaultFullTextLanguage(info.DefaultFulltextLanguage);
            prop.SetIsNestedTriggersOn(info.IsNestedTriggersOn);
            prop.SetIsTransformNoiseWordsOn(info.IsTransformNoiseWordsOn);
            // Formatted with invariant culture; the overview shows this string only when
            // containment is not NONE.
            prop.SetTwoDigitYearCutoff(info.TwoDigitYearCutoff.ToString(CultureInfo.InvariantCulture));
            // Stores the enum member name; Enum.GetName returns null for a value that is not a
            // defined member.
            prop.SetFileStreamNonTransactedAccessLevel(
                Enum.GetName(typeof(FileStreamNonTransactedAccessLevel), info.FileStreamNonTransactedAccessLevel));
            prop.SetFileStreamDirectoryName(info.FileStreamDirectoryName);


            return prop;
        }

        /// <summary>
        /// Mirrors FinalizeScriptingAndDependenciesForDatabase. Online databases delegate to the
        /// server by name with the document generator; offline ones call the snapshot source, and a
        /// non-snapshot source makes the ?. skip the call.
        /// </summary>
        private void InitializeScriptingAndDependenciesForDatabase(DocumentGenerator generator)
        {
            if (Database.IsOnline())
                Server.InitializeScriptingAndDependenciesForDatabase(Database.Name, generator);
            else
            {
                (Database as OfflineDatabaseDataSource)?.
                    InitializeScriptingAndDependenciesForDatabase(generator);
            }
        }

        /// <summary>
        /// For every function, procedure, table and view that passes the filter, passes each
        /// parameter or column to ProcessColumnParameterUsage with its owning object and image
        /// type. Filtered-out objects contribute nothing.
        /// </summary>
        private void LoadColumnParameterUsageInfo(DocumentGenerator generator)
        {
            SelsaRen.Common.Scripting.Scripting scripting = Database.InternalScripting;

            // Functions

            foreach (SqlFunction function in scripting.Functions)
            {
                // Filtering is per object, so an excluded function's parameters are never
                // processed.
                if (!generator.Filter.IsFilteredObject(Context, scripting, function))
                    continue;

                foreach (SqlParameter param in function.Parameters)
                    generator.ProcessColumnParameterUsage(Context, function, ImageType.Function, param);
            }

            // Procedures

            foreach (SqlProcedure procedure in scripting.Procedures)
            {
                if (!generator.Filter.IsFilteredObject(Context, scripting, procedure))
                    continue;

                foreach (SqlParameter param in procedure.Parameters)
                    generator.ProcessColumnParameterUsage(Context, procedure, ImageType.Procedure, param);
            }

            // Tables

            foreach (SqlTable table in scripting.Tables)
            {
                if (!generator.Filter.IsFilteredObject(Context, scripting, table))
                    continue;

                // Tables and views pass columns, where functions and procedures pass parameters.
                // Both go through the same ProcessColumnParameterUsage call with a different
                // ImageType.
                foreach (SqlColumn column in table.Columns)
                    generator.ProcessColumnParameterUsage(Context, table, ImageType.Table, column);
            }

            // Views

            foreach (SqlView view in scripting.Views)
            {
                if (!generator.Filter.IsFilteredObject(Context, scripting, view))
                    continue;

                foreach (SqlColumn column in view.Columns)
                    generator.ProcessColumnParameterUsage(Context, view, ImageType.View, column);
            }
        }
        #endregion

        #region Nested structures

        /// <summary>
        /// Holds one sysfiles row as read by GetDatabaseProperties. The static getters are the
        /// column delegates of the data and log file tables, and they format sizes and growth for
        /// display.
        /// </summary>
        private class DatabaseFile
        {
            #region Fields

            /// <summary>
            /// Physical file path, shown in the "Location" column; m_name holds the logical name
            /// shown as "File name".
            /// </summary>
            private string m_fileName;
            private string m_groupName;
            /// <summary>
            /// Raw growth value, shown as a percentage or multiplied into KB depending on m_status.
            /// </summary>
            private int m_growth;
            /// <summary>
            /// Raw maximum size: -1 is shown as "Unlimited", any other value is multiplied into KB.
            /// </summary>
            private int m_maxSize;
            private string m_name;
            private int m_size;
            /// <summary>
            /// Status bits: 0x40 marks the file as a log file, and 0x100000 switches the growth
            /// display to percent.
            /// </summary>
            private int m_status;

            #endregion

            /// <summary>
            /// Any file with bit 0x40 set goes into the transaction log table instead of the data
            /// file table.
            /// </summary>
            public bool IsLog => (m_status & 0x40) > 0;

            #region Methods

            public void SetFileName(string value)
            {
                m_fileName = value;
            }

            public void SetGroupName(string value)
            {
                m_groupName = value;
            }

            public void SetGrowth(int value)
            {
                m_growth = value;
            }

            public void SetMaxSize(int value)
            {
                m_maxSize = value;
            }

            public void SetName(string value)
            {
                m_name = value;
            }

            public void SetSize(int value)
            {
                m_size = value;
            }

            public void SetStatus(int value)
            {
                m_status = value;
            }

            #endregion

            #region Static methods

            /// <summary>
            /// Autogrow is read from the growth value alone: 0 shows no, and anything else,
            /// including a percentage growth, shows yes.
            /// </summary>
            internal static bool GetAutoGrow(DatabaseFile file)
            {
                return file.m_growth != 0;
            }

            /// <summary>
            /// Group name from the left join. A file without a matching group gets whatever
            /// GetStringData returns for a null column.
            /// </summary>
            internal static string GetFileGroup(DatabaseFile file)
            {
                return file.m_groupName;
            }

            internal static string GetFileName(DatabaseFile file)
            {
                return file.m_name;
            }

            /// <summary>
            /// With bit 0x100000 set, growth 10 is shown as "10%". Without it the value is
            /// multiplied by 8, so 128 is shown as "1024 KB".
            /// </summary>
            internal static string GetGrowth(DatabaseFile file)
            {
                if ((file.m_status & 0x100000) > 0)
                    return string.Format(CultureInfo.InvariantCulture, "{0}%", file.m_growth);

                return string.Format(CultureInfo.InvariantCulture, "{0} KB", file.m_growth * 8);
            }

            internal static string GetLocation(DatabaseFile file)
            {
                return file.m_fileName;
            }

            /// <summary>
            /// maxsize is widened to long before multiplying by 8, so 1280 becomes "10240 KB".
            /// </summary>
            internal static string GetMaximumFileSize(DatabaseFile file)
            {
                if (file.m_maxSize == -1)
                    return "Unlimited";

                return string.Format(CultureInfo.InvariantCulture, "{0} KB", ((long)file.m_maxSize) * 8);
            }

            /// <summary>
            /// Allocated size follows the same rule: size 256 is shown as "2048 KB", with the
            /// multiplication done in long.
            /// </summary>
            internal static string GetSpaceAllocated(DatabaseFile file)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} KB", ((long)file.m_size) * 8);
            }

            #endregion
        }

        /// <summary>
        /// Holds the overview values for one database. GetDatabaseProperties fills it through
        /// setters, and the static getters serve as column delegates for the property and options
        /// tables.
        /// </summary>
        private class DatabaseProperties
        {
            #region Constructor

            public DatabaseProperties()
            {
                // Files starts empty and is only filled for non-Azure online databases, so the
                // file tables have no rows otherwise.
                Files = new List<DatabaseFile>();
            }

            #endregion

            #region Fields

            /// <summary>
            /// String fields default to empty, the date to DateTime.MinValue and the flags to
            /// false. An offline context or a query that returns no row therefore produces these
            /// values in the overview.
            /// </summary>
            private string m_collation = String.Empty;
            private string m_compatibleLevel = String.Empty;
            private string m_containment = String.Empty;
            private DateTime m_createDate = DateTime.MinValue;
            private string m_dataSize = String.Empty;
            private string m_dbId = String.Empty;
            private string m_dbSize = String.Empty;
            private string m_defaultFullTextLanguage = string.Empty;
            private string m_defaultLanguage = string.Empty;
            private string m_fileStreamDirectoryName = String.Empty;
            private string m_fileStreamNonTransactedAccessLevel = String.Empty;
            private string m_indexSize = String.Empty;
            private bool m_isAnsiNullDefault;
            private bool m_isAutoClose;
            private bool m_isAutoCreateStatistics;
            private bool m_isAutoShrink;
            private bool m_isLocalCursorsDefault;
            private bool m_isAutoUpdateStatistics;
            private bool m_isBulkCopy;
            private bool m_isCloseCursorsOnCommitEnabled;
            private bool m_isDboOnly;
            private bool m_isFullTextEnabled;
            private bool m_isNestedTriggersOn;
            private bool m_isQuotedIdentifiersEnabled;
            private bool m_isReadOnly;
            private bool m_isRecursiveTriggersEnabled;
            private bool m_isSingleUser;
            private bool m_isTornPageDetectionEnabled;
            private bool m_isTransformNoiseWordsOn;
            private bool m_isTruncateLog;
            private string m_mainFileName = String.Empty;
            private string m_maxParallelismLevel = String.Empty;
            private string m_name = String.Empty;
            private string m_ownerName = String.Empty;
            private string m_recovery = String.Empty;
            /// <summary>
            /// Raw status integer from the database row; GetStatus masks and maps it to a text.
            /// </summary>
            private int m_status;
            private string m_twoDigitYearCutoff = String.Empty;
            private string m_unusedSize = String.Empty;
            private string m_version = String.Empty;

            #endregion

            #region Methods

            /// <summary>
            /// Despite its name this is the setter for the parallelism value: it is given the
            /// configuration value, or "1" on Azure.
            /// </summary>
            public void MaxParallelismLevel(string value)
            {
                m_maxParallelismLevel = value;
            }

            public void SetCollation(string value)
            {
                m_collation = value;
            }

            public void SetCompatibleLevel(string value)
            {
                m_compatibleLevel = value;
            }

            public void SetContainment(string value)
            {
                m_containment = value;
            }

            public void SetCreateDate(DateTime value)
            {
                m_createDate = value;
            }

            public void SetDataSize(string value)
            {
                m_dataSize = value;
            }

            public void SetDbId(string value)
            {
                m_dbId = value;
            }

            public void SetDbSize(string value)
            {
                m_dbSize = value;
            }

            public void SetDefaultFullTextLanguage(string value)
            {
                m_defaultFullTextLanguage = value;
            }

            public void SetDefaultLanguage(string value)
            {
                m_defaultLanguage = value;
            }

            public void SetFileStreamDirectoryName(string value)
            {
                m_fileStreamDirectoryName = value;
            }

            public void SetFileStreamNonTransactedAccessLevel(string value)
            {
                m_fileStreamNonTransactedAccessLevel = value;
            }

            public void SetIndexSize(string value)
            {
                m_indexSize = value;
            }

            public void SetIsAnsiNullDefault(bool value)
            {
                m_isAnsiNullDefault = value;
            }

            public void SetIsAutoClose(bool value)
            {
                m_isAutoClose = value;
            }

            public void SetIsAutoCreateStatistics(bool value)
            {
                m_isAutoCreateStatistics = value;
            }

            public void SetIsAutoShrink(bool value)
            {
                m_isAutoShrink = value;
            }

            public void SetIsAutoUpdateStatistics(bool value)
            {
                m_isAutoUpdateStatistics = value;
            }

            public void SetIsBulkCopy(bool value)
            {
                m_isBulkCopy = value;
            }

            public void SetIsCloseCursorsOnCommitEnabled(bool value)
            {
                m_isCloseCursorsOnCommitEnabled = value;
            }

            public void SetIsDboOnly(bool value)
            {
                m_isDboOnly = value;
            }

            public void SetIsFullTextEnabled(bool value)
            {
                m_isFullTextEnabled = value;
            }

            public void SetIsLocalCursorsDefault(bool value)
            {
                m_isLocalCursorsDefault = value;
            }

            public void SetIsNestedTriggersOn(bool value)
            {
                m_isNestedTriggersOn = value;
            }

            public void SetIsQuotedIdentifiersEnabled(bool value)
            {
                m_isQuotedIdentifiersEnabled = value;
            }

            public void SetIsReadOnly(bool value)
            {
                m_isReadOnly = value;
            }

            public void SetIsRecursiveTriggersEnabled(bool value)
            {
                m_isRecursiveTriggersEnabled = value;
            }

            public void SetIsSingleUser(bool value)
            {
                m_isSingleUser = value;
            }

            public void SetIsTornPageDetectionEnabled(bool value)
            {
                m_isTornPageDetectionEnabled = value;
            }

            public void SetIsTransformNoiseWordsOn(bool value)
            {
                m_isTransformNoiseWordsOn = value;
            }

            public void SetIsTruncateLog(bool value)
            {
                m_isTruncateLog = value;
            }

            public void SetMainFileName(string value)
            {
                m_mainFileName = value;
            }

            public void SetName(string value)
            {
                m_name = value;
            }

            public void SetOwnerName(string value)
            {
                m_ownerName = value;
            }

            public void SetRecovery(string value)
            {
                m_recovery = value;
            }

            public void SetStatus(int value)
            {
                m_status = value;
            }

            public void SetTwoDigitYearCutoff(string value)
            {
                m_twoDigitYearCutoff = value;
            }

            public void SetUnusedSize(string value)
            {
                m_unusedSize = value;
            }

            public void SetVersion(string value)
            {
                m_version = value;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Get-only, created in the constructor; callers add to the list without replacing it.
            /// </summary>
            public List<DatabaseFile> Files { get; }

            #endregion

            #region Static methods

            internal static string GetCollation(DatabaseProperties prop)
            {
                return prop.m_collation;
            }

            /// <summary>
            /// The stored level is inserted into the Resources.DatabaseCompatibilityLvl format
            /// string with invariant culture.
            /// </summary>
            internal static string GetCompatibleLevel(DatabaseProperties prop)
            {
                return string.Format(CultureInfo.InvariantCulture, Resources.DatabaseCompatibilityLvl,
                    prop.m_compatibleLevel);
            }

            internal static string GetContainment(DatabaseProperties prop)
            {
                return prop.m_containment;
            }

            /// <summary>
            /// MinValue remains when no row was read; formatting is left to
            /// GeneralHelper.FormatDate.
            /// </summary>
            internal static string GetCreateDate(DatabaseProperties prop)
            {
                return GeneralHelper.FormatDate(prop.m_createDate);
            }

            internal static string GetDataSize(DatabaseProperties prop)
            {
                return prop.m_dataSize;
            }

            internal static string GetDbId(DatabaseProperties prop)
            {
                return prop.m_dbId;
            }

            internal static string GetDbSize(DatabaseProperties prop)
            {
                return prop.m_dbSize;
            }

            internal static string GetDefaultFullTextLanguage(DatabaseProperties prop)
            {
                return prop.m_defaultFullTextLanguage;
            }

            internal static string GetDefaultLanguage(DatabaseProperties prop)
            {
                return prop.m_defaultLanguage;
            }

            /// <summary>
            /// Takes a ServerContext it does not use, matching the GetStringData delegate the file
            /// stream columns are built with.
            /// </summary>
            internal static string GetFileStreamDirectoryName(ServerContext context, DatabaseProperties prop)
            {
                return prop.m_fileStreamDirectoryName;
            }

            /// <summary>
            /// Returns the enum name stored earlier; the column is added only when the
            /// description's level is not Unspecified.
            /// </summary>
            internal static string GetFileStreamNonTransactedAccessLevel(ServerContext context, DatabaseProperties prop)
            {
                return prop.m_fileStreamNonTransactedAccessLevel;
            }

            internal static string GetIndexSize(DatabaseProperties prop)
            {
                return prop.m_indexSize;
            }

            internal static bool GetIsAnsiNullDefault(DatabaseProperties prop)
            {
                return prop.m_isAnsiNullDefault;
            }

            internal static bool GetIsAutoClose(DatabaseProperties prop)
            {
                return prop.m_isAutoClose;
            }

            internal static bool GetIsAutoCreateStatistics(DatabaseProperties prop)
            {
                return prop.m_isAutoCreateStatistics;
            }

            internal static bool GetIsAutoShrink(DatabaseProperties prop)
            {
                return prop.m_isAutoShrink;
            }

            internal static bool GetIsAutoUpdateStatistics(DatabaseProperties prop)
            {
                return prop.m_isAutoUpdateStatistics;
            }

            internal static bool GetIsBulkCopy(DatabaseProperties prop)
            {
                return prop.m_isBulkCopy;
            }

            internal static bool GetIsCloseCursorsOnCommitEnabled(DatabaseProperties prop)
            {
                return prop.m_isCloseCursorsOnCommitEnabled;
            }

            internal static bool GetIsDboOnly(DatabaseProperties prop)
            {
                return prop.m_isDboOnly;
            }

            /// <summary>
            /// The unused context parameter gives this getter the GetBooleanValue shape used by the
            /// full text column.
            /// </summary>
            internal static bool GetIsFullTextEnabled(ServerContext context, DatabaseProperties prop)
            {
                return prop.m_isFullTextEnabled;
            }

            internal static bool GetIsLocalCursorsDefault(DatabaseProperties prop)
            {
                return prop.m_isLocalCursorsDefault;
            }

            internal static bool GetIsNestedTriggersOn(ServerContext context, DatabaseProperties prop)
            {
                return prop.m_isNestedTriggersOn;
            }

            internal static bool GetIsQuotedIdentifiersEnabled(DatabaseProperties prop)
            {
                return prop.m_isQuotedIdentifiersEnabled;
            }

            internal static bool GetIsReadOnly(DatabaseProperties prop)
            {
                return prop.m_isReadOnly;
            }

            internal static bool GetIsRecursiveTriggersEnabled(DatabaseProperties prop)
            {
                return prop.m_isRecursiveTriggersEnabled;
            }

            internal static bool GetIsSingleUser(DatabaseProperties prop)
            {
                return prop.m_isSingleUser;
            }

            internal static bool GetIsTornPageDetectionEnabled(DatabaseProperties prop)
            {
                return prop.m_isTornPageDetectionEnabled;
            }

            internal static bool GetIsTransformNoiseWordsOn(ServerContext context, DatabaseProperties prop)
            {
                return prop.m_isTransformNoiseWordsOn;
            }

            internal static bool GetIsTruncateLog(DatabaseProperties prop)
            {
                return prop.m_isTruncateLog;
            }

            internal static string GetMainFileName(DatabaseProperties prop)
            {
                return prop.m_mainFileName;
            }

            internal static string GetMaxParallelism(DatabaseProperties prop)
            {
                return prop.m_maxParallelismLevel;
            }

            internal static string GetName(DatabaseProperties prop)
            {
                return prop.m_name;
            }

            /// <summary>
            /// Returns the owner name as text and resolves it to a login on the server context for
            /// linking. On Azure the stored owner is empty, because the query returns an empty
            /// literal.
            /// </summary>
            internal static ServerObject GetOwnerName(ServerContext server, DatabaseProperties prop, out string text)
            {
                text = prop.m_ownerName;
                return server.GetLoginByName(prop.m_ownerName);
            }

            internal static string GetRecovery(DatabaseProperties prop)
            {
                return prop.m_recovery;
            }

            /// <summary>
            /// Only the low 16 bits are compared, and only exact matches are mapped. Status 0x10200
            /// masks to 0x0200 and gives the offline text; 0x0208 matches no case and gives the
            /// default text.
            /// </summary>
            internal static string GetStatus(DatabaseProperties databaseProperties)
            {
                switch (databaseProperties.m_status & 0xffff)
                {
                    case 0x00000000: return Resources.DatabaseAvailableForUse;
                    case 0x00000020: return Resources.DbLoadingUnderway;
                    case 0x000000C0: return Resources.DbRecoveryUnderway;
                    case 0x00000200: return Resources.DbPlacedOffline;
                    case 0x0000020E: return Resources.DbIntegritySuspect;
                    case 0x000003E0: return Resources.Inaccessible;
                    case 0x00000400: return Resources.DbDefinedOnStandbySrv;
                    case 0x00008000: return Resources.EmergencyModeInitiated;
                    // Any combination of bits not listed, for example 0x0001, falls through to the
                    // default text.
                    default: return Resources.Normal;
                }
            }

            internal static string GetTwoDigitYearCutoff(DatabaseProperties prop)
            {
                return prop.m_twoDigitYearCutoff;
            }

            internal static string GetUnusedSize(DatabaseProperties prop)
            {
                return prop.m_unusedSize;
            }

            internal static string GetVersion(DatabaseProperties prop)
            {
                return prop.m_version;
            }

            #endregion
        }

        #endregion
    }
}
