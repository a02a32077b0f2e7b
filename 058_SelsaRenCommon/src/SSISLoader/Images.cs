/*
 * Provides one shared cache of 32-pixel images for SSIS control-flow and data-flow elements, keyed
 * by the Png32 enum. InitImagesHash first fills a table that maps each key to an embedded PNG
 * resource name. The constructor then walks that table and loads every image up front into a
 * second table. The indexer reads from the second table and, when an entry is null, retries the
 * resource load and stores the result. A key with an empty or absent resource name gets a blank
 * bitmap instead of a resource image.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Single instance that stores and instantiates all interface images
    /// </summary>
    public sealed class Images
    {
        #region Public methods and properties

        #region Singleton access

        /// <summary>
        /// Created on the first read of Instance and reused after that; nothing in this class
        /// resets it, so every loaded image stays cached in it.
        /// </summary>
        private static Images s_instance = null;

        /// <summary>
        /// Private, so Instance is the only way to get an object. The order matters: the name table
        /// must be filled before the loop, because the loop bound and every Add32Image lookup read
        /// it.
        /// </summary>
        private Images()
        {
            InitImagesHash();

            // Converts each position from 0 to Count-1 into a Png32 value and preloads it; once
            // the map is filled, Count equals the number of Add calls in InitImagesHash. A cast
            // value that is not a key in m_imgRes32 reads back null there, so it gets a blank
            // image rather than an exception.
            for (int i = 0; i < m_imgRes32.Count; ++i)
            {
                Png32 index = (Png32)i;
                Add32Image(index);
            }
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        public static Images Instance
        {
            get
            {
                // Lazy creation: the first call builds the object, which loads every image; later
                // calls skip this and return the stored one.
                if (null == s_instance)
                    s_instance = new Images();

                return s_instance;
            }
        }

        #endregion

        /// <summary>
        /// Image access by index
        /// </summary>
        public System.Drawing.Image this[Png32 index]
        {
            get
            {
                // The cast with as yields null both for a key that was never cached and for a key
                // whose load found no resource stream, so both fall through to a fresh load
                // attempt.
                Image resultMan = m_imgHash32[index] as Image;

                if (null != resultMan)
                {
                    return resultMan;
                }

                // Retry path. For a key missing from the name table the lookup gives null, and
                // GetImageFromResources returns null at once. For example, if the stream for
                // DataFlowTask was absent at startup, each access repeats the lookup, and the
                // cache stores either null again or the newly loaded image.
                resultMan = GetImageFromResources(m_imgRes32[index] as string);
                m_imgHash32[index] = resultMan;

                return resultMan;
            }
        }

        #endregion

        /// <summary>
        /// Loads one entry during construction. An empty name marks a slot with no picture, as
        /// Png32.Empty has, and a missing key reads as null; both yield a blank 32 by 32 bitmap, so
        /// the indexer returns a non-null image for them.
        /// </summary>
        private void Add32Image(Png32 index)
        {
            string resourceName = m_imgRes32[index] as string;
            Image image = (!string.IsNullOrEmpty(resourceName)) ? GetImageFromResources(resourceName) : CreateEmptyImage(32);
            // Stored even when the load returned null, so the indexer later sees null and tries
            // the load again.
            m_imgHash32[index] = image;
        }

        private static Bitmap CreateEmptyImage(int size)
        {
            // 32 bits per pixel with an alpha channel; size is used for both width and height.
            return new Bitmap(size, size, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Returns null for a null name or when no resource has exactly that name; it does not
        /// throw in those cases. Names are matched as written, so their case must agree with the
        /// embedded file, as with Excel_source.png. A stream whose data is not a valid image makes
        /// Image.FromStream throw, and that exception reaches the caller.
        /// </summary>
        private static Image GetImageFromResources(string resource)
        {
            Image img = null;

            if (null == resource)
            {
                return null;
            }

            // Searches the manifest of the assembly returned by GetCallingAssembly, so which
            // assembly is searched depends on the caller of this method.
            Stream strm = Assembly.GetCallingAssembly().GetManifestResourceStream(resource);

            if (strm != null)
            {
                // The stream is not closed here, because an image built by Image.FromStream needs
                // its source stream to stay open for as long as the image is used.
                img = Image.FromStream(strm);
            }

            return img;
        }

        #region Private fields


        /// <summary>
        /// Cache of loaded images keyed by Png32. Each value is a resource image, a blank bitmap,
        /// or null when no resource was found.
        /// </summary>
        private readonly Hashtable m_imgHash32 = new Hashtable();

        /// <summary>
        /// Maps each Png32 key to its embedded resource name. InitImagesHash fills it once, and the
        /// code only reads it after that.
        /// </summary>
        private readonly Hashtable m_imgRes32 = new Hashtable();

        #endregion

        #region SSIS Images

        /// <summary>
        /// Each key may be added only once: Hashtable.Add throws ArgumentException on a duplicate,
        /// and that would stop the singleton from being built. Each name is a namespace prefix,
        /// then the folder path with dots, then the file name.
        /// </summary>
        private void InitImagesHash()
        {
            // Empty maps to an empty string, not null, and Add32Image turns that into a blank
            // bitmap instead of a resource load.
            m_imgRes32.Add(Png32.Empty, string.Empty);

            // Container icons sit one folder deeper, under ControlFlow.Containers.
            m_imgRes32.Add(Png32.ForLoopContainer, "SelsaRen.Common.SSISLoader.Images.ControlFlow.Containers.for_loop_container.png");
            m_imgRes32.Add(Png32.ForeachLoopContainer, "SelsaRen.Common.SSISLoader.Images.ControlFlow.Containers.foreach_loop_container.png");
            m_imgRes32.Add(Png32.SequenceContainer, "SelsaRen.Common.SSISLoader.Images.ControlFlow.Containers.sequence_container.png");

            // Control-flow task icons, all in the ControlFlow folder.
            m_imgRes32.Add(Png32.AnalysisServicesExecuteDdlTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.analysis_services_execute_ddl_task.png");
            m_imgRes32.Add(Png32.AnalysisServicesProcessingTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.analysis_services_processing_task.png");
            m_imgRes32.Add(Png32.BackUpDatabaseTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.back_up_database_task.png");
            m_imgRes32.Add(Png32.BulkInsertTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.bulk_insert_task.png");
            m_imgRes32.Add(Png32.CdcControlTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.cdc_control_task.png");
            m_imgRes32.Add(Png32.CheckDatabaseIntegrityTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.check_database_integrity_task.png");
            m_imgRes32.Add(Png32.DataFlowTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.data_flow_task.png");
            m_imgRes32.Add(Png32.DataMiningQueryTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.data_mining_query_task.png");
            m_imgRes32.Add(Png32.DataProfilingTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.data_profiling_task.png");
            m_imgRes32.Add(Png32.ExecutePackageTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.execute_package_task.png");
            m_imgRes32.Add(Png32.ExecuteProcessTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.execute_process_task.png");
            m_imgRes32.Add(Png32.ExecuteSqlServerAgentJobTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.execute_sql_server_agent_job_task.png");
            m_imgRes32.Add(Png32.ExecuteSqlTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.execute_sql_task.png");
            m_imgRes32.Add(Png32.ExecuteTsqlStatementTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.execute_t-sql_statement_task.png");
            m_imgRes32.Add(Png32.ExpressionTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.expression_task.png");
            m_imgRes32.Add(Png32.FileSystemTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.file_system_task.png");
            m_imgRes32.Add(Png32.FtpTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.ftp_task.png");
            m_imgRes32.Add(Png32.HistoryCleanupTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.history_cleanup_task.png");
            m_imgRes32.Add(Png32.MaintenanceCleanupTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.maintenance_cleanup_task.png");
            m_imgRes32.Add(Png32.MessageQueueTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.message_queue_task.png");
            m_imgRes32.Add(Png32.NotifyOperatorTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.notify_operator_task.png");
            m_imgRes32.Add(Png32.RebuildIndexTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.rebuild_index_task.png");
            m_imgRes32.Add(Png32.ReorganizeIndexTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.reorganize_index_task.png");
            m_imgRes32.Add(Png32.ScriptTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.script_task.png");
            m_imgRes32.Add(Png32.SendMailTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.send_mail_task.png");
            m_imgRes32.Add(Png32.ShrinkDatabaseTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.shrink_database_task.png");
            m_imgRes32.Add(Png32.TransferDatabaseTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.transfer_database_task.png");
            m_imgRes32.Add(Png32.TransferErrorMessageTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.transfer_error_message_task.png");
            m_imgRes32.Add(Png32.TransferJobsTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.transfer_jobs_task.png");
            m_imgRes32.Add(Png32.TransferLoginsTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.transfer_logins_task.png");
            m_imgRes32.Add(Png32.TransferMasterStoredProceduresTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.transfer_master_stored_procedures_task.png");
            m_imgRes32.Add(Png32.TransferSqlServerObjectsTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.transfer_sql_server_objects_task.png");
            m_imgRes32.Add(Png32.UpdateStatisticsTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.update_statistics_task.png");
            m_imgRes32.Add(Png32.WebServiceTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.web_service_task.png");
            m_imgRes32.Add(Png32.WmiDataReaderTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.wmi_data_reader_task.png");
            m_imgRes32.Add(Png32.WmiEventWatcherTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.wmi_event_watcher_task.png");
            m_imgRes32.Add(Png32.XmlTask, "SelsaRen.Common.SSISLoader.Images.ControlFlow.xml_task.png");

            // Data-flow component icons, all in the DataFlow folder.
            m_imgRes32.Add(Png32.AdoNetDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.ado_net_destination.png");
            m_imgRes32.Add(Png32.AdoNetSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.ado_net_source.png");
            m_imgRes32.Add(Png32.Aggregate, "SelsaRen.Common.SSISLoader.Images.DataFlow.aggregate.png");
            m_imgRes32.Add(Png32.Audit, "SelsaRen.Common.SSISLoader.Images.DataFlow.audit.png");
            m_imgRes32.Add(Png32.CacheTransform, "SelsaRen.Common.SSISLoader.Images.DataFlow.cache_transform.png");
            m_imgRes32.Add(Png32.CdcSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.cdc_source.png");
            m_imgRes32.Add(Png32.CdcSplitter, "SelsaRen.Common.SSISLoader.Images.DataFlow.cdc_splitter.png");
            m_imgRes32.Add(Png32.CharacterMap, "SelsaRen.Common.SSISLoader.Images.DataFlow.character_map.png");
            m_imgRes32.Add(Png32.ConditionalSplit, "SelsaRen.Common.SSISLoader.Images.DataFlow.conditional_split.png");
            m_imgRes32.Add(Png32.CopyColumn, "SelsaRen.Common.SSISLoader.Images.DataFlow.copy_column.png");
            m_imgRes32.Add(Png32.DataConversion, "SelsaRen.Common.SSISLoader.Images.DataFlow.data_conversion.png");
            m_imgRes32.Add(Png32.DataMiningModelTraining, "SelsaRen.Common.SSISLoader.Images.DataFlow.data_mining_model_training.png");
            m_imgRes32.Add(Png32.DataMiningQuery, "SelsaRen.Common.SSISLoader.Images.DataFlow.data_mining_query.png");
            m_imgRes32.Add(Png32.Datareorderdest, "SelsaRen.Common.SSISLoader.Images.DataFlow.datareorderdest.png");
            m_imgRes32.Add(Png32.DerivedColumn, "SelsaRen.Common.SSISLoader.Images.DataFlow.derived_column.png");
            m_imgRes32.Add(Png32.DimensionProcessing, "SelsaRen.Common.SSISLoader.Images.DataFlow.dimension_processing.png");
            m_imgRes32.Add(Png32.DqsCleansing, "SelsaRen.Common.SSISLoader.Images.DataFlow.dqs_cleansing.png");
            m_imgRes32.Add(Png32.ExcelDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.excel_destination.png");
            m_imgRes32.Add(Png32.ExcelSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.Excel_source.png");
            m_imgRes32.Add(Png32.ExportColumn, "SelsaRen.Common.SSISLoader.Images.DataFlow.export_column.png");
            m_imgRes32.Add(Png32.FlatFileSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.flat_file_source.png");
            m_imgRes32.Add(Png32.FlatFileDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.flat_file_destination.png");
            m_imgRes32.Add(Png32.FuzzLookup, "SelsaRen.Common.SSISLoader.Images.DataFlow.fuzz_lookup.png");
            m_imgRes32.Add(Png32.FuzzyGrouping, "SelsaRen.Common.SSISLoader.Images.DataFlow.fuzzy_grouping.png");
            m_imgRes32.Add(Png32.ImportColumn, "SelsaRen.Common.SSISLoader.Images.DataFlow.import_column.png");
            m_imgRes32.Add(Png32.Lookup, "SelsaRen.Common.SSISLoader.Images.DataFlow.lookup.png");
            m_imgRes32.Add(Png32.Merge, "SelsaRen.Common.SSISLoader.Images.DataFlow.merge.png");
            m_imgRes32.Add(Png32.MergeJoin, "SelsaRen.Common.SSISLoader.Images.DataFlow.merge_join.png");
            m_imgRes32.Add(Png32.Multicast, "SelsaRen.Common.SSISLoader.Images.DataFlow.multicast.png");
            m_imgRes32.Add(Png32.OdbcDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.odbc_destination.png");
            m_imgRes32.Add(Png32.OdbcSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.odbc_source.png");
            m_imgRes32.Add(Png32.OleDbCommand, "SelsaRen.Common.SSISLoader.Images.DataFlow.ole_db_command.png");
            m_imgRes32.Add(Png32.OleDbDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.ole_db_destination.png");
            m_imgRes32.Add(Png32.OleDbSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.ole_db_source.png");
            m_imgRes32.Add(Png32.PartitionProcessing, "SelsaRen.Common.SSISLoader.Images.DataFlow.partition_processing.png");
            m_imgRes32.Add(Png32.PercentageSampling, "SelsaRen.Common.SSISLoader.Images.DataFlow.percentage_sampling.png");
            m_imgRes32.Add(Png32.Pivot, "SelsaRen.Common.SSISLoader.Images.DataFlow.pivot.png");
            m_imgRes32.Add(Png32.RawFileDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.raw_file_destination.png");
            m_imgRes32.Add(Png32.RawFileSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.raw_file_source.png");
            m_imgRes32.Add(Png32.RecordsetDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.recordset_destination.png");
            m_imgRes32.Add(Png32.RowCount, "SelsaRen.Common.SSISLoader.Images.DataFlow.row_count.png");
            m_imgRes32.Add(Png32.RowSampling, "SelsaRen.Common.SSISLoader.Images.DataFlow.row_sampling.png");
            m_imgRes32.Add(Png32.ScriptComponent, "SelsaRen.Common.SSISLoader.Images.DataFlow.script_component.png");
            m_imgRes32.Add(Png32.SlowlyChangingDimension, "SelsaRen.Common.SSISLoader.Images.DataFlow.slowly_changing_dimension.png");
            m_imgRes32.Add(Png32.Sort, "SelsaRen.Common.SSISLoader.Images.DataFlow.sort.png");
            m_imgRes32.Add(Png32.SqlServerDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.sql_server_destination.png");
            m_imgRes32.Add(Png32.TeamExtraction, "SelsaRen.Common.SSISLoader.Images.DataFlow.team_extraction.png");
            m_imgRes32.Add(Png32.TeamLookup, "SelsaRen.Common.SSISLoader.Images.DataFlow.team_lookup.png");
            m_imgRes32.Add(Png32.UnionAll, "SelsaRen.Common.SSISLoader.Images.DataFlow.union_all.png");
            m_imgRes32.Add(Png32.Unpivot, "SelsaRen.Common.SSISLoader.Images.DataFlow.unpivot.png");
            m_imgRes32.Add(Png32.XmlSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.xml_source.png");
            m_imgRes32.Add(Png32.SqlServerCompactDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.sql_server_compact_destination.png");
            m_imgRes32.Add(Png32.OracleSource, "SelsaRen.Common.SSISLoader.Images.DataFlow.oracle_source.png");
            m_imgRes32.Add(Png32.OracleDestination, "SelsaRen.Common.SSISLoader.Images.DataFlow.oracle_destination.png");
        }

        #endregion
    }
}
