/*
 * Keeps the text of named template files in one process-wide cache, so page generation can fetch a
 * template by file name without reading it again. The first use of Instance builds the only
 * Templates object. That object uses the static Files property, or a DocFiles built from default
 * DocOptions when Files is still null, and at once reads a fixed list of names into the cache.
 * Lookups through the string indexer return the cached text. A name missing from that list, or one
 * whose stored text is null, is read through the current Files on demand and stored under that
 * name. Because the list is read once at creation, Files must be set before Instance is first used
 * for its settings to apply to the preloaded templates.
 */
using System.Collections;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Sealed and given only a private constructor, so Instance is the one way to obtain an object.
    /// </summary>
    public sealed class Templates
    {
        /// <summary>
        /// Keyed by the exact file name string passed to ReadTemplateFile and compared
        /// case-sensitively under Hashtable's default comparer, so "Login.htm" and "login.htm"
        /// would be two separate entries, each read on its own.
        /// </summary>
        private readonly Hashtable m_templatesRes = new Hashtable();
        /// <summary>
        /// Holds the shared object once Instance has finished constructing it, and stays null until
        /// then, including after a constructor that threw.
        /// </summary>
        private static Templates s_instance;

        /// <summary>
        /// Runs only from Instance, and fills the whole cache before returning, so the first caller
        /// of Instance pays for every preloaded read.
        /// </summary>
        private Templates()
        {
            // Files is static and publicly settable, so a caller that configured it before the
            // first Instance access keeps its own DocFiles; the constructor supplies one only when
            // nothing was set.
            if (Files == null)
            {
                // The default DocFiles is written back to the static Files, so later indexer
                // misses read through the same object that served the preload.
                Files = new DocFiles(new SelsaRen.Common.Documenter.Classes.Options.DocOptions());
            }

            // Preloads with the Files value current at this moment; replacing Files afterwards
            // affects only templates fetched later through the indexer, never those already
            // cached.
            InitTemplatesHash(Files);
        }

        /// <summary>
        /// Shared source for every template read. Assigning it after Instance exists does not
        /// reload the cache; it only redirects reads for keys not yet stored or stored as null. If
        /// it is null when a miss occurs, dereferencing it throws NullReferenceException.
        /// </summary>
        public static DocFiles Files
        {
            get;
            set;
        }

        /// <summary>
        /// The field is assigned only after the constructor returns, so a construction that throws
        /// leaves s_instance null and the next access starts over with a fresh, empty cache.
        /// </summary>
        public static Templates Instance => s_instance ?? (s_instance = new Templates());

        /// <summary>
        /// Returns template text by file name, loading and caching it on a miss. A null key makes
        /// the Hashtable lookup throw ArgumentNullException. The result can be null when
        /// ReadTemplateFile returns null; that null is stored, but the next call for the same key
        /// reads again because the hit test rejects null.
        /// </summary>
        public string this[string key]
        {
            get
            {
                // The as cast yields null for an absent key, for a stored null and for any
                // non-string value, so all three fall through to a fresh read.
                string resourceString = m_templatesRes[key] as string;
                // A non-null hit returns without touching Files, so cached text stays as it was
                // even if Files changes or ReadTemplateFile would now return something else.
                if (resourceString != null)
                {
                    return resourceString;
                }

                // Reads through the current static Files, not necessarily the DocFiles the
                // constructor used, so a later reassignment of Files takes effect here. An
                // exception propagates to the caller and nothing is stored for the key.
                resourceString = Files.ReadTemplateFile(key);
                // The indexer setter replaces an existing entry where Add would throw, which
                // matters when the key already holds null from the preload. For example, if the
                // preload stored null for "pi.htm", a lookup reaches this line and overwrites that
                // null with whatever the new read returns.
                m_templatesRes[key] = resourceString;

                return resourceString;
            }
        }

        /// <summary>
        /// Reads each listed name immediately, in the order written. Hashtable.Add throws
        /// ArgumentException for a key that is already present, so a new line here must use a name
        /// not listed elsewhere in this method. An exception from any read stops the fill, and the
        /// names after it are not loaded.
        /// </summary>
        private void InitTemplatesHash(DocFiles files)
        {
            // Entries with extensions such as hhp, HxC, HxK, hhk, HxF, hhc and HxT are stored
            // alongside the htm pages; the cache keeps whatever text ReadTemplateFile returns,
            // whatever the extension.
            m_templatesRes.Add("apexdoc.hhp", files.ReadTemplateFile("apexdoc.hhp"));
            m_templatesRes.Add("apexdoc.HxC", files.ReadTemplateFile("apexdoc.HxC"));
            m_templatesRes.Add("apexdocNamedURL.HxK", files.ReadTemplateFile("apexdocNamedURL.HxK"));
            m_templatesRes.Add("apexdoc.hhk", files.ReadTemplateFile("apexdoc.hhk"));
            m_templatesRes.Add("apexdocK.HxK", files.ReadTemplateFile("apexdocK.HxK"));
            // On each line the key and the argument are the same literal, which is what lets the
            // indexer hit the cache for that name; if the two differed, the text would sit under a
            // key that callers asking for the file name never match.
            m_templatesRes.Add("db_index.htm", files.ReadTemplateFile("db_index.htm"));
            m_templatesRes.Add("package_index.htm", files.ReadTemplateFile("package_index.htm"));
            m_templatesRes.Add("srv_index.htm", files.ReadTemplateFile("srv_index.htm"));
            m_templatesRes.Add("apexdoc_multi.hhc", files.ReadTemplateFile("apexdoc_multi.hhc"));
            m_templatesRes.Add("apexdoc_multi.HxT", files.ReadTemplateFile("apexdoc_multi.HxT"));
            m_templatesRes.Add("apexdoc_multi.htm", files.ReadTemplateFile("apexdoc_multi.htm"));
            m_templatesRes.Add("index.htm", files.ReadTemplateFile("index.htm"));
            m_templatesRes.Add("about_multi.htm", files.ReadTemplateFile("about_multi.htm"));
            m_templatesRes.Add("indexes_overall.htm", files.ReadTemplateFile("indexes_overall.htm"));
            m_templatesRes.Add("indexes_on.htm", files.ReadTemplateFile("indexes_on.htm"));
            m_templatesRes.Add("statistics_on.htm", files.ReadTemplateFile("statistics_on.htm"));
            m_templatesRes.Add("dboverview.htm", files.ReadTemplateFile("dboverview.htm"));
            m_templatesRes.Add("statistics.htm", files.ReadTemplateFile("statistics.htm"));
            m_templatesRes.Add("idx.htm", files.ReadTemplateFile("idx.htm"));
            m_templatesRes.Add("tables_statistics.htm", files.ReadTemplateFile("tables_statistics.htm"));
            m_templatesRes.Add("tables_statistics_page.htm", files.ReadTemplateFile("tables_statistics_page.htm"));
            m_templatesRes.Add("tables_statistics_row.htm", files.ReadTemplateFile("tables_statistics_row.htm"));
            m_templatesRes.Add("tables_statistics_extent.htm", files.ReadTemplateFile("tables_statistics_extent.htm"));
            m_templatesRes.Add("db_object_index.htm", files.ReadTemplateFile("db_object_index.htm"));
            m_templatesRes.Add("apexdoc.HxF", files.ReadTemplateFile("apexdoc.HxF"));
            m_templatesRes.Add("copyright.htm", files.ReadTemplateFile("copyright.htm"));
            m_templatesRes.Add("glossary_index.htm", files.ReadTemplateFile("glossary_index.htm"));
            m_templatesRes.Add("glossary_name.htm", files.ReadTemplateFile("glossary_name.htm"));
            m_templatesRes.Add("fragment_description.htm", files.ReadTemplateFile("fragment_description.htm"));
            m_templatesRes.Add("fragment_extended_properties.htm", files.ReadTemplateFile("fragment_extended_properties.htm"));
            m_templatesRes.Add("fragment_permissions2005_user.htm", files.ReadTemplateFile("fragment_permissions2005_user.htm"));
            m_templatesRes.Add("fragment_permissions_user.htm", files.ReadTemplateFile("fragment_permissions_user.htm"));
            // Many entries from here come in pairs whose names differ only by a trailing s, such
            // as Alert.htm and Alerts.htm; they are separate keys and separate reads, so adding
            // one does not provide the other.
            m_templatesRes.Add("Alert.htm", files.ReadTemplateFile("Alert.htm"));
            m_templatesRes.Add("Alerts.htm", files.ReadTemplateFile("Alerts.htm"));
            m_templatesRes.Add("assembly.htm", files.ReadTemplateFile("assembly.htm"));
            m_templatesRes.Add("assemblies.htm", files.ReadTemplateFile("assemblies.htm"));
            m_templatesRes.Add("AsymmetricKey.htm", files.ReadTemplateFile("AsymmetricKey.htm"));
            m_templatesRes.Add("AsymmetricKeys.htm", files.ReadTemplateFile("AsymmetricKeys.htm"));
            m_templatesRes.Add("BackupDevice.htm", files.ReadTemplateFile("BackupDevice.htm"));
            m_templatesRes.Add("BackupDevices.htm", files.ReadTemplateFile("BackupDevices.htm"));
            m_templatesRes.Add("Certificate.htm", files.ReadTemplateFile("Certificate.htm"));
            m_templatesRes.Add("Certificates.htm", files.ReadTemplateFile("Certificates.htm"));
            m_templatesRes.Add("Contract.htm", files.ReadTemplateFile("Contract.htm"));
            m_templatesRes.Add("Contracts.htm", files.ReadTemplateFile("Contracts.htm"));
            m_templatesRes.Add("Credential.htm", files.ReadTemplateFile("Credential.htm"));
            m_templatesRes.Add("Credentials.htm", files.ReadTemplateFile("Credentials.htm"));
            m_templatesRes.Add("datatype.htm", files.ReadTemplateFile("datatype.htm"));
            m_templatesRes.Add("datatypes.htm", files.ReadTemplateFile("datatypes.htm"));
            m_templatesRes.Add("DDLTrigger.htm", files.ReadTemplateFile("DDLTrigger.htm"));
            m_templatesRes.Add("DDLTriggers.htm", files.ReadTemplateFile("DDLTriggers.htm"));
            m_templatesRes.Add("default.htm", files.ReadTemplateFile("default.htm"));
            m_templatesRes.Add("defaults.htm", files.ReadTemplateFile("defaults.htm"));
            m_templatesRes.Add("EventNotification.htm", files.ReadTemplateFile("EventNotification.htm"));
            m_templatesRes.Add("EventNotifications.htm", files.ReadTemplateFile("EventNotifications.htm"));
            m_templatesRes.Add("FullTextCatalog.htm", files.ReadTemplateFile("FullTextCatalog.htm"));
            m_templatesRes.Add("FullTextCatalogs.htm", files.ReadTemplateFile("FullTextCatalogs.htm"));
            m_templatesRes.Add("FullTextStoplist.htm", files.ReadTemplateFile("FullTextStoplist.htm"));
            m_templatesRes.Add("FullTextStoplists.htm", files.ReadTemplateFile("FullTextStoplists.htm"));
            m_templatesRes.Add("function.htm", files.ReadTemplateFile("function.htm"));
            m_templatesRes.Add("functions.htm", files.ReadTemplateFile("functions.htm"));
            // ServerOverview.htm and srv_object_index.htm sit inside the paired block as single
            // entries; position in the list has no effect on lookup, only on the order in which
            // the reads run.
            m_templatesRes.Add("ServerOverview.htm", files.ReadTemplateFile("ServerOverview.htm"));
            m_templatesRes.Add("srv_object_index.htm", files.ReadTemplateFile("srv_object_index.htm"));
            m_templatesRes.Add("Job.htm", files.ReadTemplateFile("Job.htm"));
            m_templatesRes.Add("JobStep.htm", files.ReadTemplateFile("JobStep.htm"));
            m_templatesRes.Add("Jobs.htm", files.ReadTemplateFile("Jobs.htm"));
            m_templatesRes.Add("Schedule.htm", files.ReadTemplateFile("Schedule.htm"));
            m_templatesRes.Add("JobSchedules.htm", files.ReadTemplateFile("JobSchedules.htm"));
            m_templatesRes.Add("JobSteps.htm", files.ReadTemplateFile("JobSteps.htm"));
            m_templatesRes.Add("LinkedServer.htm", files.ReadTemplateFile("LinkedServer.htm"));
            m_templatesRes.Add("LinkedServers.htm", files.ReadTemplateFile("LinkedServers.htm"));
            m_templatesRes.Add("Login.htm", files.ReadTemplateFile("Login.htm"));
            m_templatesRes.Add("Logins.htm", files.ReadTemplateFile("Logins.htm"));
            m_templatesRes.Add("MessageType.htm", files.ReadTemplateFile("MessageType.htm"));
            m_templatesRes.Add("MessageTypes.htm", files.ReadTemplateFile("MessageTypes.htm"));
            m_templatesRes.Add("Operator.htm", files.ReadTemplateFile("Operator.htm"));
            m_templatesRes.Add("Operators.htm", files.ReadTemplateFile("Operators.htm"));
            m_templatesRes.Add("Package.htm", files.ReadTemplateFile("Package.htm"));
            // xmltohtml.xsl is the only xsl name in the list and is cached as text like the htm
            // pages, returned by the indexer under its full file name.
            m_templatesRes.Add("xmltohtml.xsl", files.ReadTemplateFile("xmltohtml.xsl"));
            m_templatesRes.Add("PackageElement.htm", files.ReadTemplateFile("PackageElement.htm"));
            m_templatesRes.Add("partitionfunction.htm", files.ReadTemplateFile("partitionfunction.htm"));
            m_templatesRes.Add("partitionfunctions.htm", files.ReadTemplateFile("partitionfunctions.htm"));
            m_templatesRes.Add("partitionscheme.htm", files.ReadTemplateFile("partitionscheme.htm"));
            m_templatesRes.Add("partitionschemes.htm", files.ReadTemplateFile("partitionschemes.htm"));
            m_templatesRes.Add("procedure.htm", files.ReadTemplateFile("procedure.htm"));
            m_templatesRes.Add("procedures.htm", files.ReadTemplateFile("procedures.htm"));
            m_templatesRes.Add("fragment_recordset.htm", files.ReadTemplateFile("fragment_recordset.htm"));
            m_templatesRes.Add("Queue.htm", files.ReadTemplateFile("Queue.htm"));
            m_templatesRes.Add("Queues.htm", files.ReadTemplateFile("Queues.htm"));
            m_templatesRes.Add("RemoteServiceBinding.htm", files.ReadTemplateFile("RemoteServiceBinding.htm"));
            m_templatesRes.Add("RemoteServiceBindings.htm", files.ReadTemplateFile("RemoteServiceBindings.htm"));
            m_templatesRes.Add("role.htm", files.ReadTemplateFile("role.htm"));
            m_templatesRes.Add("roles.htm", files.ReadTemplateFile("roles.htm"));
            m_templatesRes.Add("Route.htm", files.ReadTemplateFile("Route.htm"));
            m_templatesRes.Add("Routes.htm", files.ReadTemplateFile("Routes.htm"));
            m_templatesRes.Add("rule.htm", files.ReadTemplateFile("rule.htm"));
            m_templatesRes.Add("rules.htm", files.ReadTemplateFile("rules.htm"));
            m_templatesRes.Add("Schema.htm", files.ReadTemplateFile("Schema.htm"));
            m_templatesRes.Add("Schemas.htm", files.ReadTemplateFile("Schemas.htm"));
            m_templatesRes.Add("SearchPropertyList.htm", files.ReadTemplateFile("SearchPropertyList.htm"));
            m_templatesRes.Add("SearchPropertyLists.htm", files.ReadTemplateFile("SearchPropertyLists.htm"));
            m_templatesRes.Add("Sequence.htm", files.ReadTemplateFile("Sequence.htm"));
            m_templatesRes.Add("Sequences.htm", files.ReadTemplateFile("Sequences.htm"));
            m_templatesRes.Add("ServerRole.htm", files.ReadTemplateFile("ServerRole.htm"));
            m_templatesRes.Add("ServerRoles.htm", files.ReadTemplateFile("ServerRoles.htm"));
            m_templatesRes.Add("Service.htm", files.ReadTemplateFile("Service.htm"));
            m_templatesRes.Add("Services.htm", files.ReadTemplateFile("Services.htm"));
            m_templatesRes.Add("fragment_dependencies.htm", files.ReadTemplateFile("fragment_dependencies.htm"));
            m_templatesRes.Add("gr_dep.htm", files.ReadTemplateFile("gr_dep.htm"));
            m_templatesRes.Add("dm.htm", files.ReadTemplateFile("dm.htm"));
            // fragment_permissions.htm and fragment_permissions2005.htm, like the
            // columns_permissions pair below them, are distinct keys; the cache never falls back
            // from one name to the other, so a caller must pass the exact name it wants.
            m_templatesRes.Add("fragment_permissions.htm", files.ReadTemplateFile("fragment_permissions.htm"));
            m_templatesRes.Add("fragment_permissions2005.htm", files.ReadTemplateFile("fragment_permissions2005.htm"));
            m_templatesRes.Add("columns_permissions.htm", files.ReadTemplateFile("columns_permissions.htm"));
            m_templatesRes.Add("columns_permissions2005.htm", files.ReadTemplateFile("columns_permissions2005.htm"));
            m_templatesRes.Add("SymmetricKey.htm", files.ReadTemplateFile("SymmetricKey.htm"));
            m_templatesRes.Add("SymmetricKeys.htm", files.ReadTemplateFile("SymmetricKeys.htm"));
            m_templatesRes.Add("synonym.htm", files.ReadTemplateFile("synonym.htm"));
            m_templatesRes.Add("synonyms.htm", files.ReadTemplateFile("synonyms.htm"));
            m_templatesRes.Add("table.htm", files.ReadTemplateFile("table.htm"));
            m_templatesRes.Add("tables.htm", files.ReadTemplateFile("tables.htm"));
            m_templatesRes.Add("relationship.htm", files.ReadTemplateFile("relationship.htm"));
            m_templatesRes.Add("relationships_on.htm", files.ReadTemplateFile("relationships_on.htm"));
            m_templatesRes.Add("trigger.htm", files.ReadTemplateFile("trigger.htm"));
            m_templatesRes.Add("triggers.htm", files.ReadTemplateFile("triggers.htm"));
            m_templatesRes.Add("triggers_on.htm", files.ReadTemplateFile("triggers_on.htm"));
            m_templatesRes.Add("user.htm", files.ReadTemplateFile("user.htm"));
            m_templatesRes.Add("users.htm", files.ReadTemplateFile("users.htm"));
            m_templatesRes.Add("view.htm", files.ReadTemplateFile("view.htm"));
            m_templatesRes.Add("views.htm", files.ReadTemplateFile("views.htm"));
            m_templatesRes.Add("XmlSchemaCollection.htm", files.ReadTemplateFile("XmlSchemaCollection.htm"));
            m_templatesRes.Add("XmlSchemaCollections.htm", files.ReadTemplateFile("XmlSchemaCollections.htm"));
            // db_object_index_by.htm and the db_enum_ entries end the first block; the groups that
            // follow use prefixes such as ssas_, ssrs_, ssis and tableau_, which only group names
            // in the source and play no part in lookup.
            m_templatesRes.Add("db_object_index_by.htm", files.ReadTemplateFile("db_object_index_by.htm"));
            m_templatesRes.Add("db_enum_fg.htm", files.ReadTemplateFile("db_enum_fg.htm"));
            m_templatesRes.Add("db_enum_owner.htm", files.ReadTemplateFile("db_enum_owner.htm"));
            m_templatesRes.Add("db_enum_ps.htm", files.ReadTemplateFile("db_enum_ps.htm"));

            // The ssas_ entries begin here; the blank lines between the groups below are layout
            // only and change nothing about loading.
            m_templatesRes.Add("ssas_index.htm", files.ReadTemplateFile("ssas_index.htm"));
            m_templatesRes.Add("ssas_serveroverview.htm", files.ReadTemplateFile("ssas_serveroverview.htm"));
            m_templatesRes.Add("ssas_db.htm", files.ReadTemplateFile("ssas_db.htm"));
            m_templatesRes.Add("ssas_cubes.htm", files.ReadTemplateFile("ssas_cubes.htm"));
            m_templatesRes.Add("ssas_datasources.htm", files.ReadTemplateFile("ssas_datasources.htm"));
            m_templatesRes.Add("ssas_datasourceviews.htm", files.ReadTemplateFile("ssas_datasourceviews.htm"));
            m_templatesRes.Add("ssas_dimensions.htm", files.ReadTemplateFile("ssas_dimensions.htm"));
            m_templatesRes.Add("ssas_miningstructures.htm", files.ReadTemplateFile("ssas_miningstructures.htm"));
            m_templatesRes.Add("ssas_roles.htm", files.ReadTemplateFile("ssas_roles.htm"));
            
            m_templatesRes.Add("ssas_datasource.htm", files.ReadTemplateFile("ssas_datasource.htm"));
            m_templatesRes.Add("ssas_cube_action.htm", files.ReadTemplateFile("ssas_cube_action.htm"));
            m_templatesRes.Add("ssas_dsv_table.htm", files.ReadTemplateFile("ssas_dsv_table.htm"));

            m_templatesRes.Add("ssas_cube_action_index.htm", files.ReadTemplateFile("ssas_cube_action_index.htm"));
            m_templatesRes.Add("ssas_cube_dim_index.htm", files.ReadTemplateFile("ssas_cube_dim_index.htm"));
            m_templatesRes.Add("ssas_cube_dim.htm", files.ReadTemplateFile("ssas_cube_dim.htm"));
            m_templatesRes.Add("ssas_cube_kpi_index.htm", files.ReadTemplateFile("ssas_cube_kpi_index.htm"));
            m_templatesRes.Add("ssas_cube_kpi.htm", files.ReadTemplateFile("ssas_cube_kpi.htm"));
            m_templatesRes.Add("ssas_cube_mdx.htm", files.ReadTemplateFile("ssas_cube_mdx.htm"));
            m_templatesRes.Add("ssas_cube_mdx_index.htm", files.ReadTemplateFile("ssas_cube_mdx_index.htm"));
            m_templatesRes.Add("ssas_cube_measuregroup_index.htm", files.ReadTemplateFile("ssas_cube_measuregroup_index.htm"));
            m_templatesRes.Add("ssas_cube_measuregroup.htm", files.ReadTemplateFile("ssas_cube_measuregroup.htm"));
            m_templatesRes.Add("ssas_cube_measuregroup_measures_index.htm", files.ReadTemplateFile("ssas_cube_measuregroup_measures_index.htm"));
            m_templatesRes.Add("ssas_cube_measuregroup_partitions_index.htm", files.ReadTemplateFile("ssas_cube_measuregroup_partitions_index.htm"));
            m_templatesRes.Add("ssas_cube_measuregroup_measure.htm", files.ReadTemplateFile("ssas_cube_measuregroup_measure.htm"));
            m_templatesRes.Add("ssas_cube_measuregroup_partition.htm", files.ReadTemplateFile("ssas_cube_measuregroup_partition.htm"));
            m_templatesRes.Add("ssas_cube_perspectives_index.htm", files.ReadTemplateFile("ssas_cube_perspectives_index.htm"));
            m_templatesRes.Add("ssas_cube_perspective.htm", files.ReadTemplateFile("ssas_cube_perspective.htm"));
            m_templatesRes.Add("ssas_fragment_perspective_dimension.htm", files.ReadTemplateFile("ssas_fragment_perspective_dimension.htm"));

            m_templatesRes.Add("ssas_server_properties.htm", files.ReadTemplateFile("ssas_server_properties.htm"));
            
            m_templatesRes.Add("ssas_dimension.htm", files.ReadTemplateFile("ssas_dimension.htm"));
            m_templatesRes.Add("ssas_dimension_attributes_index.htm", files.ReadTemplateFile("ssas_dimension_attributes_index.htm"));
            m_templatesRes.Add("ssas_dimension_hierarchies_index.htm", files.ReadTemplateFile("ssas_dimension_hierarchies_index.htm"));
            m_templatesRes.Add("ssas_dimension_attribute.htm", files.ReadTemplateFile("ssas_dimension_attribute.htm"));
            m_templatesRes.Add("ssas_dimension_hierarchy.htm", files.ReadTemplateFile("ssas_dimension_hierarchy.htm"));
            
            m_templatesRes.Add("ssas_miningstructure.htm", files.ReadTemplateFile("ssas_miningstructure.htm"));
            m_templatesRes.Add("ssas_miningmodel.htm", files.ReadTemplateFile("ssas_miningmodel.htm"));

            m_templatesRes.Add("ssas_miningmodel_column.htm", files.ReadTemplateFile("ssas_miningmodel_column.htm"));
            
            // Names with a _tabular suffix sit beside similar unsuffixed ones, such as
            // ssas_roles.htm and ssas_roles_tabular.htm, and each is its own key with its own
            // read.
            m_templatesRes.Add("ssas_db_tabular.htm", files.ReadTemplateFile("ssas_db_tabular.htm"));
            m_templatesRes.Add("ssas_connections_tabular.htm", files.ReadTemplateFile("ssas_connections_tabular.htm"));
            m_templatesRes.Add("ssas_connection_tabular.htm", files.ReadTemplateFile("ssas_connection_tabular.htm"));
            m_templatesRes.Add("ssas_tables_tabular.htm", files.ReadTemplateFile("ssas_tables_tabular.htm"));
            m_templatesRes.Add("ssas_table_tabular.htm", files.ReadTemplateFile("ssas_table_tabular.htm"));
            m_templatesRes.Add("ssas_table_columns_index.htm", files.ReadTemplateFile("ssas_table_columns_index.htm"));
            m_templatesRes.Add("ssas_table_hierarchies_index.htm", files.ReadTemplateFile("ssas_table_hierarchies_index.htm"));
            m_templatesRes.Add("ssas_table_measures_index.htm", files.ReadTemplateFile("ssas_table_measures_index.htm"));
            m_templatesRes.Add("ssas_table_partitions_index.htm", files.ReadTemplateFile("ssas_table_partitions_index.htm"));
            m_templatesRes.Add("ssas_table_column.htm", files.ReadTemplateFile("ssas_table_column.htm"));
            m_templatesRes.Add("ssas_table_partition.htm", files.ReadTemplateFile("ssas_table_partition.htm"));
            m_templatesRes.Add("ssas_table_measure.htm", files.ReadTemplateFile("ssas_table_measure.htm"));
            m_templatesRes.Add("ssas_table_hierarchy.htm", files.ReadTemplateFile("ssas_table_hierarchy.htm"));
            
            m_templatesRes.Add("ssas_perspectives_tabular.htm", files.ReadTemplateFile("ssas_perspectives_tabular.htm"));
            m_templatesRes.Add("ssas_perspective_tabular.htm", files.ReadTemplateFile("ssas_perspective_tabular.htm"));
            m_templatesRes.Add("ssas_fragment_perspective_table.htm", files.ReadTemplateFile("ssas_fragment_perspective_table.htm"));

            m_templatesRes.Add("ssas_roles_tabular.htm", files.ReadTemplateFile("ssas_roles_tabular.htm"));
            m_templatesRes.Add("ssas_role_tabular.htm", files.ReadTemplateFile("ssas_role_tabular.htm"));
            
            // The ssrs_ entries begin here; keys are matched exactly as written, so a caller must
            // request each name with the spelling used on its line.
            m_templatesRes.Add("ssrs_index.htm", files.ReadTemplateFile("ssrs_index.htm"));
            m_templatesRes.Add("ssrs_folder.htm", files.ReadTemplateFile("ssrs_folder.htm"));
            m_templatesRes.Add("ssrs_datasource.htm", files.ReadTemplateFile("ssrs_datasource.htm"));
            m_templatesRes.Add("ssrs_reports_index.htm", files.ReadTemplateFile("ssrs_reports_index.htm"));
            m_templatesRes.Add("ssrs_datasource_index.htm", files.ReadTemplateFile("ssrs_datasource_index.htm"));
            m_templatesRes.Add("ssrs_datasets_index.htm", files.ReadTemplateFile("ssrs_datasets_index.htm"));
            m_templatesRes.Add("ssrs_dataset.htm", files.ReadTemplateFile("ssrs_dataset.htm"));
            m_templatesRes.Add("ssrs_report.htm", files.ReadTemplateFile("ssrs_report.htm"));
            m_templatesRes.Add("ssrs_report_parameter.htm", files.ReadTemplateFile("ssrs_report_parameter.htm"));
            m_templatesRes.Add("ssrs_report_parameters_index.htm", files.ReadTemplateFile("ssrs_report_parameters_index.htm"));
            m_templatesRes.Add("ssrs_embeded_images_index.htm", files.ReadTemplateFile("ssrs_embeded_images_index.htm"));
            m_templatesRes.Add("ssrs_embeded_image.htm", files.ReadTemplateFile("ssrs_embeded_image.htm"));
            m_templatesRes.Add("ssrs_report_datasets_index.htm", files.ReadTemplateFile("ssrs_report_datasets_index.htm"));
            m_templatesRes.Add("ssrs_report_dataset.htm", files.ReadTemplateFile("ssrs_report_dataset.htm"));
            m_templatesRes.Add("ssrs_report_page_header.htm", files.ReadTemplateFile("ssrs_report_page_header.htm"));
            m_templatesRes.Add("ssrs_report_page_body.htm", files.ReadTemplateFile("ssrs_report_page_body.htm"));
            m_templatesRes.Add("ssrs_report_page_footer.htm", files.ReadTemplateFile("ssrs_report_page_footer.htm"));

            m_templatesRes.Add("ssrs_item_textbox.htm", files.ReadTemplateFile("ssrs_item_textbox.htm"));
            m_templatesRes.Add("ssrs_item_rect.htm", files.ReadTemplateFile("ssrs_item_rect.htm"));
            m_templatesRes.Add("ssrs_item_tablix.htm", files.ReadTemplateFile("ssrs_item_tablix.htm"));
            m_templatesRes.Add("ssrs_project.htm", files.ReadTemplateFile("ssrs_project.htm"));

            // fragment_rectangles.htm and fragment_textboxes.htm sit among the ssrs_ names without
            // that prefix; the indexer finds them only by these bare names.
            m_templatesRes.Add("fragment_rectangles.htm", files.ReadTemplateFile("fragment_rectangles.htm"));
            m_templatesRes.Add("fragment_textboxes.htm", files.ReadTemplateFile("fragment_textboxes.htm"));
            
            m_templatesRes.Add("ssrs_item_chart.htm", files.ReadTemplateFile("ssrs_item_chart.htm"));

            // Only these three ssis-related names are preloaded; any other name a caller requests
            // is read by the indexer when first asked for.
            m_templatesRes.Add("ssisdb_catalog_index.htm", files.ReadTemplateFile("ssisdb_catalog_index.htm"));
            m_templatesRes.Add("ssis_project_file.htm", files.ReadTemplateFile("ssis_project_file.htm"));
            m_templatesRes.Add("ssis_projects_index.htm", files.ReadTemplateFile("ssis_projects_index.htm"));

            // The tableau_ entries run from here to pi.htm at the end of the list.
            m_templatesRes.Add("tableau_index.htm", files.ReadTemplateFile("tableau_index.htm"));
            m_templatesRes.Add("tableau_site.htm", files.ReadTemplateFile("tableau_site.htm"));
            
            m_templatesRes.Add("tableau_serveroverview.htm", files.ReadTemplateFile("tableau_serveroverview.htm"));
            m_templatesRes.Add("tableau_projects.htm", files.ReadTemplateFile("tableau_projects.htm"));
            m_templatesRes.Add("tableau_users.htm", files.ReadTemplateFile("tableau_users.htm"));
            m_templatesRes.Add("tableau_groups.htm", files.ReadTemplateFile("tableau_groups.htm"));
            m_templatesRes.Add("tableau_schedules.htm", files.ReadTemplateFile("tableau_schedules.htm"));

            m_templatesRes.Add("tableau_schedule.htm", files.ReadTemplateFile("tableau_schedule.htm"));
            m_templatesRes.Add("tableau_group.htm", files.ReadTemplateFile("tableau_group.htm"));
            m_templatesRes.Add("tableau_user.htm", files.ReadTemplateFile("tableau_user.htm"));
            m_templatesRes.Add("tableau_project.htm", files.ReadTemplateFile("tableau_project.htm"));
            m_templatesRes.Add("tableau_project_workbook_index.htm", files.ReadTemplateFile("tableau_project_workbook_index.htm"));
            m_templatesRes.Add("tableau_project_workbook.htm", files.ReadTemplateFile("tableau_project_workbook.htm"));
            m_templatesRes.Add("tableau_project_datasource_index.htm", files.ReadTemplateFile("tableau_project_datasource_index.htm"));
            m_templatesRes.Add("tableau_project_workbook_view_index.htm", files.ReadTemplateFile("tableau_project_workbook_view_index.htm"));
            m_templatesRes.Add("tableau_project_workbook_view.htm", files.ReadTemplateFile("tableau_project_workbook_view.htm"));
            m_templatesRes.Add("tableau_project_datasource.htm", files.ReadTemplateFile("tableau_project_datasource.htm"));
            m_templatesRes.Add("tableau_project_datasource_table.htm", files.ReadTemplateFile("tableau_project_datasource_table.htm"));
            m_templatesRes.Add("tableau_subscription.htm", files.ReadTemplateFile("tableau_subscription.htm"));
            m_templatesRes.Add("tableau_subscriptions.htm", files.ReadTemplateFile("tableau_subscriptions.htm"));
            // Last preloaded name. A name not added in this method is still served by the indexer,
            // but it is read only when first requested, and the first request for it waits for
            // that read.
            m_templatesRes.Add("pi.htm", files.ReadTemplateFile("pi.htm"));
        }
    }
}
