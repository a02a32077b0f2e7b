/*
 * Caches 32-pixel icons for SSIS control-flow and data-flow items, keyed by Png32. The single
 * instance is built on first access to Instance. Its constructor fills m_imgRes32 with manifest
 * resource names and then loads an image for each position into m_imgHash32. Png32.Empty maps to
 * an empty name and gets a blank transparent bitmap instead of a resource. The indexer serves
 * cached images and loads from resources on a miss, so a value the constructor did not cover is
 * still resolved when first asked for.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.SsisLoader
{
    public sealed class Images
    {
        #region Fields

        private static Images s_instance;

        #endregion

        #region Properties

        /// <summary>
        /// The first access runs the constructor, which loads every listed resource image at once,
        /// so that call pays the full loading cost. There is no locking around the check and
        /// assignment.
        /// </summary>
        public static Images Instance => s_instance ?? (s_instance = new Images());

        #endregion

        #region Private fields

        /// <summary>
        /// m_imgRes32 maps a Png32 key to a manifest resource name, and m_imgHash32 maps the same
        /// key to the loaded Image. Both are Hashtables with boxed enum keys, and a missing key
        /// reads as null.
        /// </summary>
        private readonly System.Collections.Hashtable m_imgRes32 = new System.Collections.Hashtable(); 			
        private readonly System.Collections.Hashtable m_imgHash32 = new System.Collections.Hashtable(); 
        #endregion

        #region Constructors

        private Images()
        {
            InitImagesHash();
            // The loop casts 0..Count-1 to Png32. With the 95 names added in InitImagesHash, it
            // tries values 0 through 94. This covers every entry only if the enum values are
            // exactly those numbers. A cast value with no name yields null in Add32Image and gets
            // a blank image. A named value outside the range is left for the indexer to load
            // lazily.
            for (int i = 0; i < m_imgRes32.Count; i++)
            {
                Add32Image((Png32)i);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A new 32bpp ARGB bitmap starts with all pixels zero, which is fully transparent, so the
        /// Empty icon draws nothing.
        /// </summary>
        private static Bitmap CreateEmptyImage(int size)
        {
            return new Bitmap(size, size, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
        }
        
        private void InitImagesHash()
        {
            // The empty string is what Add32Image treats as "no resource", giving Empty a blank
            // bitmap instead of a stream lookup.
            m_imgRes32.Add(Png32.Empty, string.Empty);
            // Each value is a manifest resource name made of the root namespace plus the dotted
            // folder path and file name. GetManifestResourceStream matches these case-sensitively,
            // so spellings such as "Excel_source" must match the embedded file exactly or the
            // lookup returns null.
            m_imgRes32.Add(Png32.ForLoopContainer, "SelsaRen.Common.SsisLoader.Images.ControlFlow.Containers.for_loop_container.png");
            m_imgRes32.Add(Png32.ForeachLoopContainer, "SelsaRen.Common.SsisLoader.Images.ControlFlow.Containers.foreach_loop_container.png");
            m_imgRes32.Add(Png32.SequenceContainer, "SelsaRen.Common.SsisLoader.Images.ControlFlow.Containers.sequence_container.png");

            m_imgRes32.Add(Png32.AnalysisServicesExecuteDdlTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.analysis_services_execute_ddl_task.png");
            m_imgRes32.Add(Png32.AnalysisServicesProcessingTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.analysis_services_processing_task.png");
            m_imgRes32.Add(Png32.BackUpDatabaseTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.back_up_database_task.png");
            m_imgRes32.Add(Png32.BulkInsertTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.bulk_insert_task.png");
            m_imgRes32.Add(Png32.CdcControlTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.cdc_control_task.png");
            m_imgRes32.Add(Png32.CheckDatabaseIntegrityTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.check_database_integrity_task.png");
            m_imgRes32.Add(Png32.DataFlowTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.data_flow_task.png");
            m_imgRes32.Add(Png32.DataMiningQueryTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.data_mining_query_task.png");
            m_imgRes32.Add(Png32.DataProfilingTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.data_profiling_task.png");
            m_imgRes32.Add(Png32.ExecutePackageTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.execute_package_task.png");
            m_imgRes32.Add(Png32.ExecuteProcessTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.execute_process_task.png");
            m_imgRes32.Add(Png32.ExecuteSqlServerAgentJobTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.execute_sql_server_agent_job_task.png");
            m_imgRes32.Add(Png32.ExecuteSqlTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.execute_sql_task.png");
            m_imgRes32.Add(Png32.ExecuteTsqlStatementTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.execute_t-sql_statement_task.png");
            m_imgRes32.Add(Png32.ExpressionTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.expression_task.png");
            m_imgRes32.Add(Png32.FileSystemTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.file_system_task.png");
            m_imgRes32.Add(Png32.FtpTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.ftp_task.png");
            m_imgRes32.Add(Png32.HistoryCleanupTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.history_cleanup_task.png");
            m_imgRes32.Add(Png32.MaintenanceCleanupTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.maintenance_cleanup_task.png");
            m_imgRes32.Add(Png32.MessageQueueTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.message_queue_task.png");
            m_imgRes32.Add(Png32.NotifyOperatorTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.notify_operator_task.png");
            m_imgRes32.Add(Png32.RebuildIndexTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.rebuild_index_task.png");
            m_imgRes32.Add(Png32.ReorganizeIndexTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.reorganize_index_task.png");
            m_imgRes32.Add(Png32.ScriptTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.script_task.png");
            m_imgRes32.Add(Png32.SendMailTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.send_mail_task.png");
            m_imgRes32.Add(Png32.ShrinkDatabaseTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.shrink_database_task.png");
            m_imgRes32.Add(Png32.TransferDatabaseTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.transfer_database_task.png");
            m_imgRes32.Add(Png32.TransferErrorMessageTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.transfer_error_message_task.png");
            m_imgRes32.Add(Png32.TransferJobsTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.transfer_jobs_task.png");
            m_imgRes32.Add(Png32.TransferLoginsTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.transfer_logins_task.png");
            m_imgRes32.Add(Png32.TransferMasterStoredProceduresTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.transfer_master_stored_procedures_task.png");
            m_imgRes32.Add(Png32.TransferSqlServerObjectsTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.transfer_sql_server_objects_task.png");
            m_imgRes32.Add(Png32.UpdateStatisticsTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.update_statistics_task.png");
            m_imgRes32.Add(Png32.WebServiceTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.web_service_task.png");
            m_imgRes32.Add(Png32.WmiDataReaderTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.wmi_data_reader_task.png");
            m_imgRes32.Add(Png32.WmiEventWatcherTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.wmi_event_watcher_task.png");
            m_imgRes32.Add(Png32.XmlTask, "SelsaRen.Common.SsisLoader.Images.ControlFlow.xml_task.png");

            m_imgRes32.Add(Png32.AdoNetDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.ado_net_destination.png");
            m_imgRes32.Add(Png32.AdoNetSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.ado_net_source.png");
            m_imgRes32.Add(Png32.Aggregate, "SelsaRen.Common.SsisLoader.Images.DataFlow.aggregate.png");
            m_imgRes32.Add(Png32.Audit, "SelsaRen.Common.SsisLoader.Images.DataFlow.audit.png");
            m_imgRes32.Add(Png32.CacheTransform, "SelsaRen.Common.SsisLoader.Images.DataFlow.cache_transform.png");
            m_imgRes32.Add(Png32.CdcSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.cdc_source.png");
            m_imgRes32.Add(Png32.CdcSplitter, "SelsaRen.Common.SsisLoader.Images.DataFlow.cdc_splitter.png");
            m_imgRes32.Add(Png32.CharacterMap, "SelsaRen.Common.SsisLoader.Images.DataFlow.character_map.png");
            m_imgRes32.Add(Png32.ConditionalSplit, "SelsaRen.Common.SsisLoader.Images.DataFlow.conditional_split.png");
            m_imgRes32.Add(Png32.CopyColumn, "SelsaRen.Common.SsisLoader.Images.DataFlow.copy_column.png");
            m_imgRes32.Add(Png32.DataConversion, "SelsaRen.Common.SsisLoader.Images.DataFlow.data_conversion.png");
            m_imgRes32.Add(Png32.DataMiningModelTraining, "SelsaRen.Common.SsisLoader.Images.DataFlow.data_mining_model_training.png");
            m_imgRes32.Add(Png32.DataMiningQuery, "SelsaRen.Common.SsisLoader.Images.DataFlow.data_mining_query.png");
            m_imgRes32.Add(Png32.Datareorderdest, "SelsaRen.Common.SsisLoader.Images.DataFlow.datareorderdest.png");
            m_imgRes32.Add(Png32.DerivedColumn, "SelsaRen.Common.SsisLoader.Images.DataFlow.derived_column.png");
            m_imgRes32.Add(Png32.DimensionProcessing, "SelsaRen.Common.SsisLoader.Images.DataFlow.dimension_processing.png");
            m_imgRes32.Add(Png32.DqsCleansing, "SelsaRen.Common.SsisLoader.Images.DataFlow.dqs_cleansing.png");
            m_imgRes32.Add(Png32.ExcelDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.excel_destination.png");
            m_imgRes32.Add(Png32.ExcelSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.Excel_source.png");
            m_imgRes32.Add(Png32.ExportColumn, "SelsaRen.Common.SsisLoader.Images.DataFlow.export_column.png");
            m_imgRes32.Add(Png32.FlatFileSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.flat_file_source.png");
            m_imgRes32.Add(Png32.FlatFileDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.flat_file_destination.png");
            m_imgRes32.Add(Png32.FuzzLookup, "SelsaRen.Common.SsisLoader.Images.DataFlow.fuzz_lookup.png");
            m_imgRes32.Add(Png32.FuzzyGrouping, "SelsaRen.Common.SsisLoader.Images.DataFlow.fuzzy_grouping.png");
            m_imgRes32.Add(Png32.ImportColumn, "SelsaRen.Common.SsisLoader.Images.DataFlow.import_column.png");
            m_imgRes32.Add(Png32.Lookup, "SelsaRen.Common.SsisLoader.Images.DataFlow.lookup.png");
            m_imgRes32.Add(Png32.Merge, "SelsaRen.Common.SsisLoader.Images.DataFlow.merge.png");
            m_imgRes32.Add(Png32.MergeJoin, "SelsaRen.Common.SsisLoader.Images.DataFlow.merge_join.png");
            m_imgRes32.Add(Png32.Multicast, "SelsaRen.Common.SsisLoader.Images.DataFlow.multicast.png");
            m_imgRes32.Add(Png32.OdbcDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.odbc_destination.png");
            m_imgRes32.Add(Png32.OdbcSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.odbc_source.png");
            m_imgRes32.Add(Png32.OleDbCommand, "SelsaRen.Common.SsisLoader.Images.DataFlow.ole_db_command.png");
            m_imgRes32.Add(Png32.OleDbDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.ole_db_destination.png");
            m_imgRes32.Add(Png32.OleDbSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.ole_db_source.png");
            m_imgRes32.Add(Png32.PartitionProcessing, "SelsaRen.Common.SsisLoader.Images.DataFlow.partition_processing.png");
            m_imgRes32.Add(Png32.PercentageSampling, "SelsaRen.Common.SsisLoader.Images.DataFlow.percentage_sampling.png");
            m_imgRes32.Add(Png32.Pivot, "SelsaRen.Common.SsisLoader.Images.DataFlow.pivot.png");
            m_imgRes32.Add(Png32.RawFileDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.raw_file_destination.png");
            m_imgRes32.Add(Png32.RawFileSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.raw_file_source.png");
            m_imgRes32.Add(Png32.RecordsetDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.recordset_destination.png");
            m_imgRes32.Add(Png32.RowCount, "SelsaRen.Common.SsisLoader.Images.DataFlow.row_count.png");
            m_imgRes32.Add(Png32.RowSampling, "SelsaRen.Common.SsisLoader.Images.DataFlow.row_sampling.png");
            m_imgRes32.Add(Png32.ScriptComponent, "SelsaRen.Common.SsisLoader.Images.DataFlow.script_component.png");
            m_imgRes32.Add(Png32.SlowlyChangingDimension, "SelsaRen.Common.SsisLoader.Images.DataFlow.slowly_changing_dimension.png");
            m_imgRes32.Add(Png32.Sort, "SelsaRen.Common.SsisLoader.Images.DataFlow.sort.png");
            m_imgRes32.Add(Png32.SqlServerDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.sql_server_destination.png");
            m_imgRes32.Add(Png32.TeamExtraction, "SelsaRen.Common.SsisLoader.Images.DataFlow.team_extraction.png");
            m_imgRes32.Add(Png32.TeamLookup, "SelsaRen.Common.SsisLoader.Images.DataFlow.team_lookup.png");
            m_imgRes32.Add(Png32.UnionAll, "SelsaRen.Common.SsisLoader.Images.DataFlow.union_all.png");
            m_imgRes32.Add(Png32.Unpivot, "SelsaRen.Common.SsisLoader.Images.DataFlow.unpivot.png");
            m_imgRes32.Add(Png32.XmlSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.xml_source.png");

            // Each key may be added only once: Hashtable.Add throws on a duplicate key, which
            // would abort the constructor and leave Instance unset.
            m_imgRes32.Add(Png32.SqlServerCompactDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.sql_server_compact_destination.png");
            
            m_imgRes32.Add(Png32.OracleSource, "SelsaRen.Common.SsisLoader.Images.DataFlow.oracle_source.png");
            m_imgRes32.Add(Png32.OracleDestination, "SelsaRen.Common.SsisLoader.Images.DataFlow.oracle_destination.png");
        }

        /// <summary>
        /// Returns null when resource is null or when no manifest resource has that name.
        /// GetCallingAssembly gives the assembly of the calling method; every caller is a member of
        /// Images, so the lookup targets the assembly that contains this class.
        /// </summary>
        private static Image GetImageFromResources(string resource)
        {
            Image resultImg = null;
            if (resource == null)
            {
                return null;
            }
            Stream s = Assembly.GetCallingAssembly().GetManifestResourceStream(resource);
            if (s != null)
            {
                // The stream stays open, as Image.FromStream needs its source stream for the
                // lifetime of the returned image.
                resultImg = Image.FromStream(s);
            }

            return resultImg;
        }

        #endregion 

        #region Methods

        /// <summary>
        /// A non-empty name is loaded from resources, which can give null if the resource is
        /// absent. A null or empty name gives a blank 32×32 bitmap. Either result is stored,
        /// including null.
        /// </summary>
        private void Add32Image(Png32 index)
        {
            string resName = m_imgRes32[index] as string;
            Image img = !string.IsNullOrEmpty(resName) ? GetImageFromResources(resName) : CreateEmptyImage(32);
            m_imgHash32[index] = img;
        }
        
        #endregion

        /// <summary>
        /// A cached Image is returned directly. Otherwise the name is looked up again and the
        /// result, possibly null, is stored. A null entry fails the pattern test, so a missing
        /// resource is looked up again on every access, and a key with no name returns null.
        /// </summary>
        public System.Drawing.Image this[Png32 index]
        {
            get
            {
                if (m_imgHash32[index] is System.Drawing.Image img) return img;
                img = GetImageFromResources(m_imgRes32[index] as string);
                m_imgHash32[index] = img;
                return img;
            }
        }
    }
}
