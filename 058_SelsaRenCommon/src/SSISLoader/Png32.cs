namespace SelsaRen.Common.SsisLoader
{

	#region Enumerators

	/// <summary>
	/// Enumeration of image indexes inside of 32 bit PNG image from which icons constants 
	/// will be generated in Icons.cs file 
	/// </summary>
	public enum Png32 : uint
	{
		///<summary>Image</summary>
		Empty = 0x00,

		/// <summary>
		/// ForLoopContainer image.
		/// </summary>
		ForLoopContainer = 0x01,

		/// <summary>
		/// ForeachLoopContainer image.
		/// </summary>
		ForeachLoopContainer = 0x02,
		
		/// <summary>
		/// SequenceContainer image.
		/// </summary>
		SequenceContainer = 0x03,

		/// <summary>
		/// AnalysisServicesExecuteDdlTask image
		/// </summary>
		AnalysisServicesExecuteDdlTask = 0x04,

		/// <summary>
		/// AnalysisServicesProcessingTask image.
		/// </summary>
		AnalysisServicesProcessingTask = 0x05,
		
		/// <summary>
		/// BackUpDatabaseTask image.
		/// </summary>
		BackUpDatabaseTask = 0x06,

		/// <summary>
		/// BulkInsertTask image.
		/// </summary>
		BulkInsertTask = 0x07,

		/// <summary>
		/// CdcControlTask image.
		/// </summary>
		CdcControlTask = 0x08,

		/// <summary>
		/// CheckDatabaseIntegrityTask image.
		/// </summary>
		CheckDatabaseIntegrityTask = 0x09,

		/// <summary>
		/// DataFlowTask image.
		/// </summary>
		DataFlowTask = 0x0A,

		/// <summary>
		/// DataMiningQueryTask image.
		/// </summary>
		DataMiningQueryTask = 0x0B,

		/// <summary>
		/// DataProfilingTask image.
		/// </summary>
		DataProfilingTask = 0x0C,

		/// <summary>
		/// ExecutePackageTask image.
		/// </summary>
		ExecutePackageTask = 0x0D,

		/// <summary>
		/// ExecuteProcessTask image.
		/// </summary>
		ExecuteProcessTask = 0x0E,

		/// <summary>
		/// ExecuteSqlServerAgentJobTask image.
		/// </summary>
		ExecuteSqlServerAgentJobTask = 0x0F,

		/// <summary>
		/// ExecuteSqlTask image.
		/// </summary>
		ExecuteSqlTask = 0x10,

		/// <summary>
		///  ExecuteTsqlStatementTask image.
		/// </summary>
		ExecuteTsqlStatementTask = 0x11,

		///<summary>
		///  ExpressionTask image.
		/// </summary>
		ExpressionTask = 0x12,

		/// <summary>
		///  FileSystemTask image.
		/// </summary>
		FileSystemTask = 0x13,

		/// <summary>
		/// FtpTask image.
		/// </summary>
		FtpTask = 0x14,

		/// <summary>
		///  HistoryCleanupTask image.
		/// </summary>
		HistoryCleanupTask = 0x15,

		/// <summary>
		///  MaintenanceCleanupTask image.
		/// </summary>
		MaintenanceCleanupTask = 0x16,

		/// <summary>
		///  MessageQueueTask image.
		/// </summary>
		MessageQueueTask = 0x17,

		/// <summary>
		///  NotifyOperatorTask image.
		/// </summary>
		NotifyOperatorTask = 0x18,

		/// <summary>
		///  RebuildIndexTask image.
		/// </summary>
		RebuildIndexTask = 0x19,

		/// <summary>
		///  ReorganizeIndexTask image.
		/// </summary>
		ReorganizeIndexTask = 0x1A,

		/// <summary>
		///  ScriptTask image.
		/// </summary>
		ScriptTask = 0x1B,

		/// <summary>
		/// SendMailTask image.
		/// </summary>
		SendMailTask = 0x1C,

		/// <summary>
		/// ShrinkDatabaseTask image.
		/// </summary>
		ShrinkDatabaseTask = 0x1D,

		/// <summary>
		/// TransferDatabaseTask image.
		/// </summary>
		TransferDatabaseTask = 0x1E,

		/// <summary>
		/// TransferErrorMessageTask image.
		/// </summary>
		TransferErrorMessageTask = 0x1F,

		/// <summary>
		/// TransferJobsTask image.
		/// </summary>
		TransferJobsTask = 0x20,

		/// <summary>
		/// TransferLoginsTask image.
		/// </summary>
		TransferLoginsTask = 0x21,

		/// <summary>
		///  TransferMasterStoredProceduresTask image.
		/// </summary>
		TransferMasterStoredProceduresTask = 0x22,

		/// <summary>
		///  TransferSqlServerObjectsTask image.
		/// </summary>
		TransferSqlServerObjectsTask = 0x23,

		/// <summary>
		/// UpdateStatisticsTask image.
		/// </summary>
		UpdateStatisticsTask = 0x24,

		/// <summary>
		/// WebServiceTask image.
		/// </summary>
		WebServiceTask = 0x25,

		/// <summary>
		///  WmiDataReaderTask image.
		/// </summary>
		WmiDataReaderTask = 0x26,

		/// <summary>
		///  WmiEventWatcherTask image.
		/// </summary>
		WmiEventWatcherTask = 0x27,

		/// <summary>
		/// XmlTask image.
		/// </summary>
		XmlTask = 0x28,

		/// <summary>
		///  AdoNetDestination image.
		/// </summary>
		AdoNetDestination = 0x29,

		/// <summary>
		/// AdoNetSource image.
		/// </summary>
		AdoNetSource = 0x2A,

		/// <summary>
		/// Aggregate image.
		/// </summary>
		Aggregate = 0x2B,

		/// <summary>
		/// Audit image.
		/// </summary>
		Audit = 0x2C,

		/// <summary>
		/// CacheTransform image.
		/// </summary>
		CacheTransform = 0x2D,

		/// <summary>
		/// CdcSource image.
		/// </summary>
		CdcSource = 0x2E,

		/// <summary>
		/// CdcSplitter image.
		/// </summary>
		CdcSplitter = 0x2F,

		/// <summary>
		/// CharacterMap image.
		/// </summary>
		CharacterMap = 0x30,

		/// <summary>
		/// ConditionalSplit image.
		/// </summary>
		ConditionalSplit = 0x31,

		/// <summary>
		/// CopyColumn image.
		/// </summary>
		CopyColumn = 0x32,

		///<summary>
		/// DataConversion image.
		/// </summary>
		DataConversion = 0x33,

		/// <summary>
		/// DataMiningModelTraining image.
		/// </summary>
		DataMiningModelTraining = 0x34,

		/// <summary>
		/// DataMiningQuery image.
		/// </summary>
		DataMiningQuery = 0x35,

		/// <summary>
		/// Datareorderdest image.
		/// </summary>
		Datareorderdest = 0x36,

		/// <summary>
		/// DerivedColumn image.
		/// </summary>
		DerivedColumn = 0x37,

		/// <summary>
		/// DimensionProcessing image.
		/// </summary>
		DimensionProcessing = 0x38,

		/// <summary>
		/// DqsCleansing image.
		/// </summary>
		DqsCleansing = 0x39,

		/// <summary>
		/// ExcelDestination image.
		/// </summary>
		ExcelDestination = 0x3A,

		/// <summary>
		/// ExcelSource image.
		/// </summary>
		ExcelSource = 0x3B,

		/// <summary>
		/// ExportColumn image.
		/// </summary>
		ExportColumn = 0x3C,

		///<summary>
		/// FlatFileSource image.
		/// </summary>
		FlatFileSource = 0x3D,

		/// <summary>
		/// FuzzLookup image.
		/// </summary>
		FuzzLookup = 0x3E,

		/// <summary>
		/// FuzzyGrouping image.
		/// </summary>
		FuzzyGrouping = 0x3F,

		/// <summary>
		/// ImportColumn image.
		/// </summary>
		ImportColumn = 0x40,

		///<summary>
		/// Lookup image.
		/// </summary>
		Lookup = 0x41,

		/// <summary>
		/// Merge image.
		/// </summary>
		Merge = 0x42,

		/// <summary>
		/// MergeJoin image.
		/// </summary>
		MergeJoin = 0x43,

		/// <summary>
		/// Multicast image.
		/// </summary>
		Multicast = 0x44,

		/// <summary>
		/// OdbcDestination image.
		/// </summary>
		OdbcDestination = 0x45,

		/// <summary>
		/// OdbcSource image.
		/// </summary>
		OdbcSource = 0x46,

		/// <summary>
		/// OleDbCommand image.
		/// </summary>
		OleDbCommand = 0x47,

		/// <summary>
		/// OleDbDestination image.
		/// </summary>
		OleDbDestination = 0x48,

		///<summary>
		/// OleDbSource image.
		/// </summary>
		OleDbSource = 0x49,

		/// <summary>
		/// PartitionProcessing image.
		/// </summary>
		PartitionProcessing = 0x4A,

		/// <summary>
		/// PercentageSampling image.
		/// </summary>
		PercentageSampling = 0x4B,

		/// <summary>
		/// Pivot image.
		/// </summary>
		Pivot = 0x4C,

		/// <summary>
		/// RawFileDestination image.
		/// </summary>
		RawFileDestination = 0x4D,

		/// <summary>
		/// RawFileSource image.
		/// </summary>
		RawFileSource = 0x4E,

		/// <summary>
		/// RecordsetDestination image.
		/// </summary>
		RecordsetDestination = 0x4F,

		///<summary>
		/// RowCount image.
		/// </summary>
		RowCount = 0x50,

		/// <summary>
		/// RowSampling image.
		/// </summary>
		RowSampling = 0x51,

		/// <summary>
		/// ScriptComponent image.
		/// </summary>
		ScriptComponent = 0x52,

		/// <summary>
		/// SlowlyChangingDimension image.
		/// </summary>
		SlowlyChangingDimension = 0x53,

		/// <summary>
		/// Sort image.
		/// </summary>
		Sort = 0x54,

		/// <summary>
		/// SqlServerDestination image.
		/// </summary>
		SqlServerDestination = 0x55,

		/// <summary>
		/// TeamExtraction image.
		/// </summary>
		TeamExtraction = 0x56,

		///<summary>
		/// TeamLookup image.
		/// </summary>
		TeamLookup = 0x57,

		/// <summary>
		/// UnionAll image.
		/// </summary>
		UnionAll = 0x58,

		/// <summary>
		/// Unpivot image.
		/// </summary>
		Unpivot = 0x59,

		/// <summary>
		/// XmlSource image.
		/// </summary>
		XmlSource = 0x5A,

        /// <summary>
        /// SqlServerCompactDestination image.
        /// </summary>
        SqlServerCompactDestination = 0x5B,

        /// <summary>
        /// OracleSource image.
        /// </summary>
        OracleSource = 0x5C,

        /// <summary>
        /// OracleDestination image.
        /// </summary>
        OracleDestination = 0x5D,

        /// <summary>
        /// FlatFileDestination image.
        /// </summary>
        FlatFileDestination = 0x5E
	}

	#endregion

}
