using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Globalization;
using SelsaRen.Common.SSISLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Ssis library manager
	/// </summary>
	public class SsisLibraryManager
	{
		internal Assembly ActiveXScriptTaskAssembly
		{
			// From 2012 on, slot 0 has no library name, so this returns null instead of reading a
			// slot that would throw.
			get => this.Version >= SsisVersion.MsSql2012 ? null : this.assemblies[0];
		}

		/// <summary>
		/// Active X script task Type
		/// </summary>
		public Type ActiveXScriptTaskType
		{
			get;
			private set;
		}

		internal Assembly ADONETDestAssembly
		{
			// ASSEMBLIES_COUNT_90 is 33, the slot of Microsoft.SqlServer.ADONETDest in the
			// 2008-and-later lists. 2005 has no such slot, so it gets null.
			get => this.Version >= SsisVersion.MsSql2008 ? this.assemblies[ASSEMBLIES_COUNT_90] : null;
		}

		/// <summary>
		/// ADO NET Destination Type
		/// </summary>
		public Type AdoNetDestinationType
		{
			get;
			private set;
		}

		internal Assembly ADONETSrcAssembly
		{
			// Slot 1 exists in every version, so no version check is made. Both
			// DataReaderSourceAdapterType and the ADO.NET source read from it.
			get => this.assemblies[1];
		}

		/// <summary>
		/// Application Type 
		/// </summary>
		public Type ApplicationType
		{
			get;
			private set;
		}

		/// <summary>
		/// Array Value Type
		/// </summary>
		public Type ArrayValueType
		{
			get;
			private set;
		}

		/// <summary>
		/// ASExecuteDDLTask Type
		/// </summary>
		public Type ASExecuteDDLTaskType
		{
			get;
			private set;
		}

		internal Assembly ASTasksAssembly
		{
			get => this.assemblies[2];
		}

		internal Assembly BulkInsertTaskAssembly
		{
			get => this.assemblies[3];
		}

		/// <summary>
		/// Bulk Insert Task Type
		/// </summary>
		public Type BulkInsertTaskType
		{
			get;
			private set;
		}

		internal Assembly CdcControlTaskAssembly
		{
			// Slot 37 holds Attunity.SqlServer.CDCControlTask, which appears only in the
			// 2012-and-later lists.
			get => this.Version >= SsisVersion.MsSql2012 ? this.assemblies[37] : null;
		}

		/// <summary>
		/// Cdc Controle Task Type
		/// </summary>
		public Type CdcControlTaskType
		{
			get;
			private set;
		}

		internal Assembly CdcSourceAssembly
		{
			// Slot 39 holds Attunity.SqlServer.CDCSrc.
			get => this.Version >= SsisVersion.MsSql2012 ? this.assemblies[39] : null;
		}

		/// <summary>
		/// Cdc Source Type
		/// </summary>
		public Type CdcSourceType
		{
			get;
			private set;
		}

		internal Assembly CdcSplitAssembly
		{
			// Slot 38 holds Attunity.SqlServer.CDCSplit.
			get => this.Version >= SsisVersion.MsSql2012 ? this.assemblies[38] : null;
		}

		/// <summary>
		/// Cdc Splitter Type
		/// </summary>
		public Type CdcSplitterType
		{
			get;
			private set;
		}

		/// <summary>
		/// Column Parameter Type
		/// </summary>
		public Type ColumnParameterType
		{
			get;
			private set;
		}

		/// <summary>
		/// Complex Property Type
		/// </summary>
		public Type ComplexPropertyType
		{
			get;
			private set;
		}

		/// <summary>
		/// Complex Value Type
		/// </summary>
		public Type ComplexValueType
		{
			get;
			private set;
		}

		internal Assembly ConnectionInfoAssembly
		{
			// Uses > MsSql2008, so 2008 itself gets null. Slot 43 holds
			// Microsoft.SqlServer.ConnectionInfo, which exists only in the 46-slot lists.
			get => this.Version > SsisVersion.MsSql2008 ? this.assemblies[43] : null;
		}

		/// <summary>
		/// Connection Manager Type
		/// </summary>
		public Type ConnectionManagerType
		{
			get;
			private set;
		}

		internal Assembly DataCorrectionAssembly
		{
			// Slot 40 holds Microsoft.Ssdqs.Component.DataCorrection.
			get => this.Version >= SsisVersion.MsSql2012 ? this.assemblies[40] : null;
		}

		/// <summary>
		/// Data Correction Task Type
		/// </summary>
		public Type DataCorrectionTaskType
		{
			get;
			private set;
		}

		internal Assembly DataProfilerAssembly
		{
			// Slot 35 is Microsoft.SqlServer.DataProfiler. The 2005 table has only 33 slots, so
			// the version check must come before the read.
			get => this.Version >= SsisVersion.MsSql2008 ? this.assemblies[35] : null;
		}

		internal Assembly DataProfilingTaskAssembly
		{
			// Slot 34 is Microsoft.SqlServer.DataProfilingTask.
			get => this.Version >= SsisVersion.MsSql2008 ? this.assemblies[34] : null;
		}

		/// <summary>
		/// Data Profiling Task Type
		/// </summary>
		public Type DataProfilingTaskType
		{
			get;
			private set;
		}

		internal Assembly DataReaderDestAssembly
		{
			get => this.assemblies[4];
		}

		/// <summary>
		/// Data Reader Destination Adapter
		/// </summary>
		public Type DataReaderDestinationAdapterType
		{
			get;
			private set;
		}

		/// <summary>
		/// DataReader Source Adapter Type
		/// </summary>
		public Type DataReaderSourceAdapterType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Backup Task Type
		/// </summary>
		public Type DbMaintenanceBackupTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Check Integrity Task Type
		/// </summary>
		public Type DbMaintenanceCheckIntegrityTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Defragment Index Task Type
		/// </summary>
		public Type DbMaintenanceDefragmentIndexTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Execute Agent Job Task Type
		/// </summary>
		public Type DbMaintenanceExecuteAgentJobTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance File Cleanup Task Type
		/// </summary>
		public Type DbMaintenanceFileCleanupTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance History Cleanup Task Type
		/// </summary>
		public Type DbMaintenanceHistoryCleanupTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Notify Operator Task Type
		/// </summary>
		public Type DbMaintenanceNotifyOperatorTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Reindex Task Type
		/// </summary>
		public Type DbMaintenanceReindexTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Shrink Task Type
		/// </summary>
		public Type DbMaintenanceShrinkTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance TSQL Execute Task Type
		/// </summary>
		public Type DbMaintenanceTSQLExecuteTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DB Maintenance Update Statistics Task Type
		/// </summary>
		public Type DbMaintenanceUpdateStatisticsTaskType
		{
			get;
			private set;
		}

		internal Assembly DmQueryTaskAssembly
		{
			get => this.assemblies[5];
		}

		/// <summary>
		/// Dm Query Task Type
		/// </summary>
		public Type DmQueryTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Container Type
		/// </summary>
		public Type DtsContainerType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Errors Type
		/// </summary>
		public Type DtsErrorsType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Error Type
		/// </summary>
		public Type DtsErrorType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Event Column Filter Type
		/// </summary>
		public Type DtsEventColumnFilterType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Event Handler Type
		/// </summary>
		public Type DtsEventHandlerType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Generic Exception Type
		/// </summary>
		public Type DtsGenericExceptionType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Object Type
		/// </summary>
		public Type DtsObjectType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Package Info Flags Type
		/// </summary>
		public Type DtsPackageInfoFlagsType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Param Info Type
		/// </summary>
		public Type DtsParamInfoType
		{
			get;
			private set;
		}

		internal Assembly DTSPipelineWrapAssembly
		{
			get => this.assemblies[6];
		}

		/// <summary>
		/// DTS Processing Task Type
		/// </summary>
		public Type DTSProcessingTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Property Type
		/// </summary>
		public Type DtsPropertyType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Protection Level Type
		/// </summary>
		public Type DtsProtectionLevelType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Read Only Collection Base Type
		/// </summary>
		public Type DtsReadOnlyCollectionBaseType
		{
			get;
			private set;
		}

		/// <summary>
		/// DTS Runtime Exception Type
		/// </summary>
		public Type DtsRuntimeExceptionType
		{
			get;
			private set;
		}

		internal Assembly DTSRuntimeWrapAssembly
		{
			get => this.assemblies[7];
		}

		/// <summary>
		/// DTS Web Method Info Type
		/// </summary>
		public Type DtsWebMethodInfoType
		{
			get;
			private set;
		}

		/// <summary>
		/// Event Info Type
		/// </summary>
		public Type EventInfoType
		{
			get;
			private set;
		}

		internal Assembly Exec80PackageTaskAssembly
		{
			// Slot 8 has no library name from 2012 on. ExecPackageTaskWrap at slot 32 is a
			// separate library that remains.
			get => this.Version >= SsisVersion.MsSql2012 ? null : this.assemblies[8];
		}

		/// <summary>
		/// Exec 80 Package Task Type
		/// </summary>
		public Type Exec80PackageTaskType
		{
			get;
			private set;
		}

		internal Assembly ExecProcTaskAssembly
		{
			get => this.assemblies[9];
		}

		internal Assembly ExecutePackageTaskAssembly
		{
			// Slot 32, the last slot of the 2005 table, so every version has it.
			get => this.assemblies[32];
		}

		/// <summary>
		/// Execute Package Task Type
		/// </summary>
		public Type ExecutePackageTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// Execute Process Type
		/// </summary>
		public Type ExecuteProcessType
		{
			get;
			private set;
		}

		/// <summary>
		/// Execute SQL Task Type
		/// </summary>
		public Type ExecuteSQLTaskType
		{
			get;
			private set;
		}

		internal Assembly FileSystemTaskAssembly
		{
			get => this.assemblies[10];
		}

		/// <summary>
		/// File System Task Type
		/// </summary>
		public Type FileSystemTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Each Enumerator Host Type
		/// </summary>
		public Type ForEachEnumeratorHostType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Each Items Type
		/// </summary>
		public Type ForEachItemsType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Each Item Type
		/// </summary>
		public Type ForEachItemType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Each Loop Type
		/// </summary>
		public Type ForEachLoopType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Each Variable Mappings Type
		/// </summary>
		public Type ForEachVariableMappingsType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Each Variable Mapping Type
		/// </summary>
		public Type ForEachVariableMappingType
		{
			get;
			private set;
		}

		/// <summary>
		/// For Loop Type
		/// </summary>
		public Type ForLoopType
		{
			get;
			private set;
		}

		internal Assembly FtpTaskAssembly
		{
			get => this.assemblies[11];
		}

		/// <summary>
		/// Ftp Task Type
		/// </summary>
		public Type FtpTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// HResults Type
		/// </summary>
		public Type HResultsType
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data 100 Type
		/// </summary>
		public Type IDtsComponentMetaData100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data 110 Type
		/// </summary>
		public Type IDtsComponentMetaData110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data 120 Type
		/// </summary>
		public Type IDtsComponentMetaData120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data 90 Type
		/// </summary>
		public Type IDtsComponentMetaData90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data Collection 100 Type
		/// </summary>
		public Type IDtsComponentMetaDataCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data Collection 110 Type
		/// </summary>
		public Type IDtsComponentMetaDataCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data Collection 120 Type
		/// </summary>
		public Type IDtsComponentMetaDataCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Component Meta Data Collection 90 Type
		/// </summary>
		public Type IDtsComponentMetaDataCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Cache 100 Type
		/// </summary>
		public Type IDtsConnectionManagerCache100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Cache 110 Type
		/// </summary>
		public Type IDtsConnectionManagerCache110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Cache 120 Type
		/// </summary>
		public Type IDtsConnectionManagerCache120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Cache Column 100 Type
		/// </summary>
		public Type IDtsConnectionManagerCacheColumn100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Cache Column 110 Type
		/// </summary>
		public Type IDtsConnectionManagerCacheColumn110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Cache Column 120 Type
		/// </summary>
		public Type IDtsConnectionManagerCacheColumn120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File 100 Type
		/// </summary>
		public Type IDtsConnectionManagerFlatFile100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File 110 Type
		/// </summary>
		public Type IDtsConnectionManagerFlatFile110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File 120 Type
		/// </summary>
		public Type IDtsConnectionManagerFlatFile120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File 90 Type
		/// </summary>
		public Type IDtsConnectionManagerFlatFile90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File Column 100 Type
		/// </summary>
		public Type IDTSConnectionManagerFlatFileColumn100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File Column 110 Type
		/// </summary>
		public Type IDTSConnectionManagerFlatFileColumn110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File Column 120 Type
		/// </summary>
		public Type IDTSConnectionManagerFlatFileColumn120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Connection Manager Flat File Column 90 Type
		/// </summary>
		public Type IDTSConnectionManagerFlatFileColumn90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property 100 Type
		/// </summary>
		public Type IDtsCustomProperty100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property 110 Type
		/// </summary>
		public Type IDtsCustomProperty110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property 120 Type
		/// </summary>
		public Type IDtsCustomProperty120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property 90 Type
		/// </summary>
		public Type IDtsCustomProperty90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property Collection 100 Type
		/// </summary>
		public Type IDtsCustomPropertyCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property Collection 110 Type
		/// </summary>
		public Type IDtsCustomPropertyCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property Collection 120 Type
		/// </summary>
		public Type IDtsCustomPropertyCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Custom Property Collection 90 Type
		/// </summary>
		public Type IDtsCustomPropertyCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column 100 Type
		/// </summary>
		public Type IDtsExternalMetadataColumn100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column 110 Type
		/// </summary>
		public Type IDtsExternalMetadataColumn110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column 120 Type
		/// </summary>
		public Type IDtsExternalMetadataColumn120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column 90 Type
		/// </summary>
		public Type IDtsExternalMetadataColumn90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column Collection 100 Type
		/// </summary>
		public Type IDtsExternalMetadataColumnCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column Collection 110 Type
		/// </summary>
		public Type IDtsExternalMetadataColumnCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column Collection 120 Type
		/// </summary>
		public Type IDtsExternalMetadataColumnCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts External Metadata Column Collection 90 Type
		/// </summary>
		public Type IDtsExternalMetadataColumnCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum 100 Type
		/// </summary>
		public Type IDtsFriendlyEnum100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum 110 Type
		/// </summary>
		public Type IDtsFriendlyEnum110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum 120 Type
		/// </summary>
		public Type IDtsFriendlyEnum120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum 90 Type
		/// </summary>
		public Type IDtsFriendlyEnum90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum Collection 100 Type
		/// </summary>
		public Type IDtsFriendlyEnumCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum Collection 110 Type
		/// </summary>
		public Type IDtsFriendlyEnumCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum Collection 120 Type
		/// </summary>
		public Type IDtsFriendlyEnumCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Friendly Enum Collection 90 Type
		/// </summary>
		public Type IDtsFriendlyEnumCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input 100 Type
		/// </summary>
		public Type IDtsInput100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input 110 Type
		/// </summary>
		public Type IDtsInput110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input 120 Type
		/// </summary>
		public Type IDtsInput120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input 90 Type
		/// </summary>
		public Type IDtsInput90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts InputCollection 100 Type
		/// </summary>
		public Type IDtsInputCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts InputCollection 110 Type
		/// </summary>
		public Type IDtsInputCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts InputCollection 120 Type
		/// </summary>
		public Type IDtsInputCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts InputCollection 90 Type
		/// </summary>
		public Type IDtsInputCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column 100 Type
		/// </summary>
		public Type IDtsInputColumn100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column 110 Type
		/// </summary>
		public Type IDtsInputColumn110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column 120 Type
		/// </summary>
		public Type IDtsInputColumn120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column 90 Type
		/// </summary>
		public Type IDtsInputColumn90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column Collection 100 Type
		/// </summary>
		public Type IDtsInputColumnCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column Collection 110 Type
		/// </summary>
		public Type IDtsInputColumnCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column Collection 120 Type
		/// </summary>
		public Type IDtsInputColumnCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Input Column Collection 90 Type
		/// </summary>
		public Type IDtsInputColumnCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Name Type
		/// </summary>
		public Type IDtsNameType
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Object 100 Type
		/// </summary>
		public Type IDtsObject100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Object 110 Type
		/// </summary>
		public Type IDtsObject110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Object 120 Type
		/// </summary>
		public Type IDtsObject120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Object 90 Type
		/// </summary>
		public Type IDtsObject90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output 100 Type
		/// </summary>
		public Type IDtsOutput100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output 110 Type
		/// </summary>
		public Type IDtsOutput110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output 120 Type
		/// </summary>
		public Type IDtsOutput120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output 90 Type
		/// </summary>
		public Type IDtsOutput90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputCollection 100 Type
		/// </summary>
		public Type IDtsOutputCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputCollection 110 Type
		/// </summary>
		public Type IDtsOutputCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputCollection 120 Type
		/// </summary>
		public Type IDtsOutputCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputCollection 90 Type
		/// </summary>
		public Type IDtsOutputCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output Column 100 Type
		/// </summary>
		public Type IDtsOutputColumn100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output Column 110 Type
		/// </summary>
		public Type IDtsOutputColumn110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output Column 120 Type
		/// </summary>
		public Type IDtsOutputColumn120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Output Column 90 Type
		/// </summary>
		public Type IDtsOutputColumn90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputColumnCollection 100 Type
		/// </summary>
		public Type IDtsOutputColumnCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputColumnCollection 110 Type
		/// </summary>
		public Type IDtsOutputColumnCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputColumnCollection 120 Type
		/// </summary>
		public Type IDtsOutputColumnCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts OutputColumnCollection 90 Type
		/// </summary>
		public Type IDtsOutputColumnCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Parameter Assignment Type
		/// </summary>
		public Type IDtsParameterAssignment
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Parameter Assignments Type
		/// </summary>
		public Type IDtsParameterAssignments
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Path 100 Type
		/// </summary>
		public Type IDtsPath100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Path 110 Type
		/// </summary>
		public Type IDtsPath110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Path 120 Type
		/// </summary>
		public Type IDtsPath120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Path 90 Type
		/// </summary>
		public Type IDtsPath90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts PathCollection 100 Type
		/// </summary>
		public Type IDtsPathCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts PathCollection 110 Type
		/// </summary>
		public Type IDtsPathCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts PathCollection 120 Type
		/// </summary>
		public Type IDtsPathCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts PathCollection 90 Type
		/// </summary>
		public Type IDtsPathCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection 100 Type
		/// </summary>
		public Type IDtsRuntimeConnection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection 110 Type
		/// </summary>
		public Type IDtsRuntimeConnection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection 120 Type
		/// </summary>
		public Type IDtsRuntimeConnection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection 90 Type
		/// </summary>
		public Type IDtsRuntimeConnection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection Collection 100 Type
		/// </summary>
		public Type IDtsRuntimeConnectionCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection Collection 110 Type
		/// </summary>
		public Type IDtsRuntimeConnectionCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection Collection 120 Type
		/// </summary>
		public Type IDtsRuntimeConnectionCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Runtime Connection Collection 90 Type
		/// </summary>
		public Type IDtsRuntimeConnectionCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column 100 Type
		/// </summary>
		public Type IDtsVirtualInputColumn100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column 110 Type
		/// </summary>
		public Type IDtsVirtualInputColumn110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column 120 Type
		/// </summary>
		public Type IDtsVirtualInputColumn120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column 90 Type
		/// </summary>
		public Type IDtsVirtualInputColumn90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column Collection 100 Type
		/// </summary>
		public Type IDtsVirtualInputColumnCollection100Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column Collection 110 Type
		/// </summary>
		public Type IDtsVirtualInputColumnCollection110Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column Collection 120 Type
		/// </summary>
		public Type IDtsVirtualInputColumnCollection120Type
		{
			get;
			private set;
		}

		/// <summary>
		/// IDts Virtual Input Column Collection 90 Type
		/// </summary>
		public Type IDtsVirtualInputColumnCollection90Type
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2005 error.
		/// </summary>
		/// <value>The instance2005 error.</value>
		public static string Instance2005Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2008 error.
		/// </summary>
		/// <value>The instance2008 error.</value>
		public static string Instance2008Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2012 error.
		/// </summary>
		/// <value>The instance2012 error.</value>
		public static string Instance2012Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2014 error.
		/// </summary>
		/// <value>The instance2014 error.</value>
		public static string Instance2014Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2016 error.
		/// </summary>
		/// <value>The instance2016 error.</value>
		public static string Instance2016Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2017 error.
		/// </summary>
		/// <value>The instance2017 error.</value>
		public static string Instance2017Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the instance2019 error.
		/// </summary>
		/// <value>The instance2019 error.</value>
		public static string Instance2019Error
		{
			get;
			private set;
		}

		/// <summary>
		/// Integration Services Type
		/// </summary>
		public Type IntegrationServices
		{
			get;
			private set;
		}

		internal Assembly IntegrationServicesAssembly
		{
			// Slot 42 holds Microsoft.SqlServer.Management.IntegrationServices. As with
			// ConnectionInfo, 2008 is excluded by the strict comparison.
			get => this.Version > SsisVersion.MsSql2008 ? this.assemblies[42] : null;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is dynamic assemblies exist.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is dynamic assemblies exist; otherwise, <c>false</c>.
		/// </value>
		public bool IsDynamicAssembliesExist
		{
			// Loads every named library of this version again. Only FileNotFoundException counts
			// as missing; any other load error propagates to the caller.
			get
			{
				for (int index = 0; index < this.LibraryNames.Length; index += 1)
				{
					// Null entries mark libraries that do not exist for this version and are
					// skipped, so they never count as missing.
					if (!string.IsNullOrEmpty(this.LibraryNames[index]))
					{
						string assemblyFullName = this.GetAssemblyFullName(this.LibraryNames[index]);

						try
						{
							Assembly.Load(assemblyFullName);
						}
						catch (FileNotFoundException)
						{
							// Stops at the first missing library, so the log names only that one.
							this.Log("IsDynamicAssemliesExist. Error '{0}' for '{1}'", this.LibraryNames[index], this.Version);

							return false;
						}
					}
				}

				return true;
			}
		}

		/// <summary>
		/// Is Server Dll Access
		/// </summary>
		public bool IsServerDllAccess
		{
			get;
			private set;
		}

		/// <summary>
		/// Call only after IsServerDllAccess
		/// </summary>
		public bool IsXMOComponentInstalled
		{
			// Only tests whether the script hosting library can be loaded. The library name
			// depends on the release, and the result is not cached.
			get
			{
				bool isXMOComponentInstalled = false;

				// NotDefined skips every check and reports false.
				if (this.Version != SsisVersion.NotDefined)
				{
					string assemblyFullName = string.Empty;
					List<string> list = new List<string>();

					try
					{
						switch (this.Version)
						{
							case SsisVersion.MsSql2005:
								list.Add(this.GetAssemblyFullName("Microsoft.SqlServer.VSAHosting"));

								break;
							case SsisVersion.MsSql2008:
							case SsisVersion.MsSql2012:
							case SsisVersion.MsSql2014:
							case SsisVersion.MsSql2016:
							case SsisVersion.MsSql2017:
							case SsisVersion.MsSql2019:
								list.Add(this.GetAssemblyFullName("Microsoft.SqlServer.VSTAScriptingLib"));

								break;
						}

						foreach (string name in list)
						{
							// Kept outside the loop so the catch can log the name that failed to
							// load.
							assemblyFullName = name;
							Assembly.Load(assemblyFullName);
						}

						isXMOComponentInstalled = true;
					}
					catch (Exception ex)
					{
						// The internal exception is raised and caught on the spot, so any load
						// error here ends in a false result and is never thrown.
						try
						{
							throw new SsisCompareInternalException(ex.Message, ex);
						}
						catch (SsisCompareInternalException)
						{
						}

						this.Log("Could not load assembly '{0}' for '{1}'", assemblyFullName, this.Version);
						isXMOComponentInstalled = false;
					}
				}

				this.Log("IsXMOComponentInstalled for '{0}' is '{1}'", this.Version, isXMOComponentInstalled);

				return isXMOComponentInstalled;
			}
		}

		private string[] LibraryNames
		{
			get
			{
				// 2014 to 2019 share one name list; their versions differ only through
				// GetAssemblyFullName. Any other version gets null, and the loops that index this
				// list then fail.
				switch (this.Version)
				{
					case SsisVersion.MsSql2005:
						return this.libraryNames90;
					case SsisVersion.MsSql2008:
						return this.libraryNames100;
					case SsisVersion.MsSql2012:
						return this.libraryNames110;
					case SsisVersion.MsSql2014:
					case SsisVersion.MsSql2016:
					case SsisVersion.MsSql2017:
					case SsisVersion.MsSql2019:
						return this.libraryNames120;
				}

				return null;
			}
		}

		private int LoadingAssembliesCount
		{
			get
			{
				// 2016 to 2019 share a count, although the name list for 2014 and later is the
				// same. Unknown versions give 0, which makes an empty slot table.
				switch (this.Version)
				{
					case SsisVersion.MsSql2005:
						return ASSEMBLIES_COUNT_90;
					case SsisVersion.MsSql2008:
						return ASSEMBLIES_COUNT_100;
					case SsisVersion.MsSql2012:
						return ASSEMBLIES_COUNT_110;
					case SsisVersion.MsSql2014:
						return ASSEMBLIES_COUNT_120;
					case SsisVersion.MsSql2016:
					case SsisVersion.MsSql2017:
					case SsisVersion.MsSql2019:
						return ASSEMBLIES_COUNT_130;
				}

				return 0;
			}
		}

		/// <summary>
		/// Log Entry Info Type
		/// </summary>
		public Type LogEntryInfoType
		{
			get;
			private set;
		}

		/// <summary>
		/// Logging Options Type
		/// </summary>
		public Type LoggingOptionsType
		{
			get;
			private set;
		}

		/// <summary>
		/// Log Provider Type
		/// </summary>
		public Type LogProviderType
		{
			get;
			private set;
		}

		/// <summary>
		/// Main Pipe Type
		/// </summary>
		public Type MainPipeType
		{
			get;
			private set;
		}

		internal Assembly MaintenancePlanTasksAssembly
		{
			// Besides the maintenance task types, this assembly supplies the file version that
			// GetSsisProductVersion reports.
			get => this.assemblies[12];
		}

		/// <summary>
		/// Managed DTS Assembly
		/// </summary>
		public Assembly ManagedDTSAssembly
		{
			// Public, unlike the other accessors. It throws through the AssemblyArray indexer if
			// ManagedDTS failed to load.
			get => this.assemblies[13];
		}

		/// <summary>
		/// Message Queue Task Type
		/// </summary>
		public Type MessageQueueTaskType
		{
			get;
			private set;
		}

		internal Assembly MSMQTaskAssembly
		{
			get => this.assemblies[14];
		}

		/// <summary>
		/// Package Info Type
		/// </summary>
		public Type PackageInfoType
		{
			get;
			private set;
		}

		/// <summary>
		/// Package Type
		/// </summary>
		public Type PackageType
		{
			get;
			private set;
		}

		internal Assembly PipelineHostAssembly
		{
			get => this.assemblies[15];
		}

		/// <summary>
		/// Precedence Constraint Type
		/// </summary>
		public Type PrecedenceConstraintType
		{
			get;
			private set;
		}

		/// <summary>
		/// Profile Request Type
		/// </summary>
		public Type ProfileRequestType
		{
			get;
			private set;
		}

		/// <summary>
		/// Progress Info
		/// </summary>
		public IProgressInfo ProgressInfo
		{
			get;
			set;
		}

		/// <summary>
		/// Script Component Host Type
		/// </summary>
		public Type ScriptComponentHostType
		{
			get;
			private set;
		}

		internal Assembly ScriptTaskAssembly
		{
			get => this.assemblies[16];
		}

		/// <summary>
		/// Script Task Type
		/// </summary>
		public Type ScriptTaskType
		{
			get;
			private set;
		}

		internal Assembly SendMailTaskAssembly
		{
			get => this.assemblies[17];
		}

		/// <summary>
		/// Send Mail Task Type
		/// </summary>
		public Type SendMailTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// Sequence Type
		/// </summary>
		public Type SequenceType
		{
			get;
			private set;
		}

		/// <summary>
		/// SqlCE Destination Adapter Type
		/// </summary>
		public Type SqlCEDestinationAdapterType
		{
			get;
			private set;
		}

		internal Assembly SqlCEDestTaskAssembly
		{
			get => this.assemblies[18];
		}

		internal Assembly SQLTaskAssembly
		{
			get => this.assemblies[19];
		}

		/// <summary>
		/// Task Host Type
		/// </summary>
		public Type TaskHostType
		{
			get;
			private set;
		}

		/// <summary>
		/// Task Type
		/// </summary>
		public Type TaskType
		{
			get;
			private set;
		}

		internal Assembly TransferDatabasesTaskAssembly
		{
			get => this.assemblies[20];
		}

		/// <summary>
		/// Transfer Database Task Type
		/// </summary>
		public Type TransferDatabaseTaskType
		{
			get;
			private set;
		}

		internal Assembly TransferErrorMessagesTaskAssembly
		{
			get => this.assemblies[21];
		}

		/// <summary>
		/// Transfer Error Messages Task Type
		/// </summary>
		public Type TransferErrorMessagesTaskType
		{
			get;
			private set;
		}

		internal Assembly TransferJobsTaskAssembly
		{
			get => this.assemblies[22];
		}

		/// <summary>
		/// Transfer Jobs Task Type
		/// </summary>
		public Type TransferJobsTaskType
		{
			get;
			private set;
		}

		internal Assembly TransferLoginsTaskAssembly
		{
			get => this.assemblies[23];
		}

		/// <summary>
		/// Transfer Logins Task Type
		/// </summary>
		public Type TransferLoginsTaskType
		{
			get;
			private set;
		}

		internal Assembly TransferSqlServerObjectsTaskAssembly
		{
			get => this.assemblies[24];
		}

		/// <summary>
		/// Transfer Sql Server Objects Task Type
		/// </summary>
		public Type TransferSqlServerObjectsTaskType
		{
			get;
			private set;
		}

		internal Assembly TransferStoredProceduresTaskAssembly
		{
			get => this.assemblies[25];
		}

		/// <summary>
		/// Transfer Stored Procedures Task Type
		/// </summary>
		public Type TransferStoredProceduresTaskType
		{
			get;
			private set;
		}

		internal Assembly TxScriptAssembly
		{
			get => this.assemblies[26];
		}

		/// <summary>
		/// Variable Type
		/// </summary>
		public Type VariableType
		{
			get;
			private set;
		}

		/// <summary>
		/// Ssis version
		/// </summary>
		public SsisVersion Version
		{
			get;
		}

		internal Assembly WebServiceTaskAssembly
		{
			get => this.assemblies[27];
		}

		/// <summary>
		/// Web Service Task Type
		/// </summary>
		public Type WebServiceTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// Wmi Data Reader Task Type
		/// </summary>
		public Type WmiDataReaderTaskType
		{
			get;
			private set;
		}

		internal Assembly WMIDRTaskAssembly
		{
			get => this.assemblies[28];
		}

		/// <summary>
		/// Wmi Event Watcher Task Type
		/// </summary>
		public Type WmiEventWatcherTaskType
		{
			get;
			private set;
		}

		internal Assembly WMIEWTaskAssembly
		{
			get => this.assemblies[29];
		}

		/// <summary>
		/// Xml Source Adapter Type
		/// </summary>
		public Type XmlSourceAdapterType
		{
			get;
			private set;
		}

		internal Assembly XMLSrcAssembly
		{
			get => this.assemblies[30];
		}

		internal Assembly XmlTaskAssembly
		{
			get => this.assemblies[31];
		}

		/// <summary>
		/// Xml Task Type
		/// </summary>
		public Type XmlTaskType
		{
			get;
			private set;
		}

		/// <summary>
		/// Capacity of the slot table for this version. The loops in LoadDllFromServer and
		/// LogLoadedAssemblies run up to this count, not up to the length of the name array.
		/// </summary>
		private const int ASSEMBLIES_COUNT_100 = 36;

		/// <summary>
		/// 46 slots cover indexes 0 to 45, the full 2012-and-later name lists ending with
		/// Microsoft.SqlServer.Smo.
		/// </summary>
		private const int ASSEMBLIES_COUNT_110 = 46;
		private const int ASSEMBLIES_COUNT_120 = 46;
		private const int ASSEMBLIES_COUNT_130 = 46;
		/// <summary>
		/// Equals the length of libraryNames90 and is also used as an index: ADONETDest sits at
		/// position 33 in the 2008-and-later lists.
		/// </summary>
		private const int ASSEMBLIES_COUNT_90 = 33;
		/// <summary>
		/// Composite format: {0} receives the short library name, and the result is a strong name
		/// that Assembly.Load resolves by version and key. The version number selects the SQL
		/// Server release.
		/// </summary>
		private const string ASSEMBLY_FULL_NAME_100 = "{0}, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
		private const string ASSEMBLY_FULL_NAME_110 = "{0}, Version=11.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
		private const string ASSEMBLY_FULL_NAME_120 = "{0}, Version=12.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
		private const string ASSEMBLY_FULL_NAME_130 = "{0}, Version=13.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
		private const string ASSEMBLY_FULL_NAME_140 = "{0}, Version=14.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
		private const string ASSEMBLY_FULL_NAME_150 = "{0}, Version=15.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
		private const string ASSEMBLY_FULL_NAME_90 = "{0}, Version=9.0.242.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";

		/// <summary>
		/// Attunity libraries use their own public key and their own version numbers, which run 1
		/// to 6 alongside the SQL Server releases from 2012 to 2019.
		/// </summary>
		private const string ATTYNITY_ASSEMBLY_FULL_NAME_110 = "{0}, Version=1.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";

		private const string ATTYNITY_ASSEMBLY_FULL_NAME_120 = "{0}, Version=2.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
		private const string ATTYNITY_ASSEMBLY_FULL_NAME_130 = "{0}, Version=4.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
		private const string ATTYNITY_ASSEMBLY_FULL_NAME_140 = "{0}, Version=5.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
		private const string ATTYNITY_ASSEMBLY_FULL_NAME_150 = "{0}, Version=6.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";

		/// <summary>
		/// Set only after Initialize has tried every version, so a failed version is not retried on
		/// the next GetInstance call.
		/// </summary>
		private static bool isInitialized;
		/// <summary>
		/// One cached manager per release; each stays null when its libraries could not be loaded.
		/// </summary>
		private static SsisLibraryManager instance2005;
		private static SsisLibraryManager instance2008;
		private static SsisLibraryManager instance2012;
		private static SsisLibraryManager instance2014;
		private static SsisLibraryManager instance2016;
		private static SsisLibraryManager instance2017;
		private static SsisLibraryManager instance2019;

		private AssemblyArray assemblies;
		/// <summary>
		/// Holds the text from the last LoadAssemblies call. Initialize copies it to the static
		/// error property for that release.
		/// </summary>
		private string instanceError;

		/// <summary>
		/// The position of each name is its slot index in AssemblyArray and must agree with the
		/// assembly accessors. For example, 33 is ADONETDest and 35 is DataProfiler.
		/// </summary>
		private readonly string[] libraryNames100 =
		{
			"Microsoft.SqlServer.ActiveXScriptTask",
			"Microsoft.SqlServer.ADONETSrc",
			"Microsoft.SqlServer.ASTasks",
			"Microsoft.SqlServer.BulkInsertTask",
			"Microsoft.SqlServer.DataReaderDest",
			"Microsoft.SqlServer.DmQueryTask",
			"Microsoft.SqlServer.DTSPipelineWrap",
			"Microsoft.SQLServer.DTSRuntimeWrap",
			"Microsoft.SqlServer.Exec80PackageTask",
			"Microsoft.SqlServer.ExecProcTask",
			"Microsoft.SqlServer.FileSystemTask",
			"Microsoft.SqlServer.FtpTask",
			"Microsoft.SqlServer.MaintenancePlanTasks",
			"Microsoft.SQLServer.ManagedDTS",
			"Microsoft.SqlServer.MSMQTask",
			"Microsoft.SqlServer.PipelineHost",
			"Microsoft.SqlServer.ScriptTask",
			"Microsoft.SqlServer.SendMailTask",
			"Microsoft.SqlServer.SqlCEDest",
			"Microsoft.SqlServer.SQLTask",
			"Microsoft.SqlServer.TransferDatabasesTask",
			"Microsoft.SqlServer.TransferErrorMessagesTask",
			"Microsoft.SqlServer.TransferJobsTask",
			"Microsoft.SqlServer.TransferLoginsTask",
			"Microsoft.SqlServer.TransferSqlServerObjectsTask",
			"Microsoft.SqlServer.TransferStoredProceduresTask",
			"Microsoft.SqlServer.TxScript",
			"Microsoft.SqlServer.WebServiceTask",
			"Microsoft.SqlServer.WMIDRTask",
			"Microsoft.SqlServer.WMIEWTask",
			"Microsoft.SqlServer.XMLSrc",
			"Microsoft.SqlServer.XmlTask",
			"Microsoft.SqlServer.ExecPackageTaskWrap",
			"Microsoft.SqlServer.ADONETDest",
			"Microsoft.SqlServer.DataProfilingTask",
			"Microsoft.SqlServer.DataProfiler",
			"Microsoft.SqlServer.VSTAScriptingLib"
		};

		// Some of the assemblies are versioned differently for different SQL Server versions! Therefore they are
		// usually marked as null, but there are exceptions in case they have the same version for different SQL Servers
		private readonly string[] libraryNames110 =
		{
			null, // Microsoft.SqlServer.ActiveXScriptTask
			"Microsoft.SqlServer.ADONETSrc",
			"Microsoft.SqlServer.ASTasks",
			"Microsoft.SqlServer.BulkInsertTask",
			"Microsoft.SqlServer.DataReaderDest",
			"Microsoft.SqlServer.DmQueryTask",
			"Microsoft.SqlServer.DTSPipelineWrap",
			"Microsoft.SQLServer.DTSRuntimeWrap",
			null, // Microsoft.SqlServer.Exec80PackageTask
			"Microsoft.SqlServer.ExecProcTask",
			"Microsoft.SqlServer.FileSystemTask",
			"Microsoft.SqlServer.FtpTask",
			"Microsoft.SqlServer.MaintenancePlanTasks",
			"Microsoft.SQLServer.ManagedDTS",
			"Microsoft.SqlServer.MSMQTask",
			"Microsoft.SqlServer.PipelineHost",
			"Microsoft.SqlServer.ScriptTask",
			"Microsoft.SqlServer.SendMailTask",
			"Microsoft.SqlServer.SqlCEDest",
			"Microsoft.SqlServer.SQLTask",
			"Microsoft.SqlServer.TransferDatabasesTask",
			"Microsoft.SqlServer.TransferErrorMessagesTask",
			"Microsoft.SqlServer.TransferJobsTask",
			"Microsoft.SqlServer.TransferLoginsTask",
			"Microsoft.SqlServer.TransferSqlServerObjectsTask",
			"Microsoft.SqlServer.TransferStoredProceduresTask",
			"Microsoft.SqlServer.TxScript",
			"Microsoft.SqlServer.WebServiceTask",
			"Microsoft.SqlServer.WMIDRTask",
			"Microsoft.SqlServer.WMIEWTask",
			"Microsoft.SqlServer.XMLSrc",
			"Microsoft.SqlServer.XmlTask",
			"Microsoft.SqlServer.ExecPackageTaskWrap",
			"Microsoft.SqlServer.ADONETDest",
			"Microsoft.SqlServer.DataProfilingTask",
			"Microsoft.SqlServer.DataProfiler",
			"Microsoft.SqlServer.ExpressionTask",
			"Attunity.SqlServer.CDCControlTask",
			"Attunity.SqlServer.CDCSplit",
			"Attunity.SqlServer.CDCSrc",
			"Microsoft.Ssdqs.Component.DataCorrection",
			"Microsoft.Ssdqs.Component.DataQualityConnectionManager",
			"Microsoft.SqlServer.Management.IntegrationServices",
			"Microsoft.SqlServer.ConnectionInfo",
			"Microsoft.SqlServer.Management.Sdk.Sfc",
			"Microsoft.SqlServer.Smo"
		};

		// Some of the assemblies are versioned differently for different SQL Server versions! Therefore they are
		// usually marked as null, but there are exceptions in case they have the same version for different SQL Servers
		private readonly string[] libraryNames120 =
		{
			null, // Microsoft.SqlServer.ActiveXScriptTask
	        "Microsoft.SqlServer.ADONETSrc",
			"Microsoft.SqlServer.ASTasks",
			"Microsoft.SqlServer.BulkInsertTask",
			"Microsoft.SqlServer.DataReaderDest",
			"Microsoft.SqlServer.DmQueryTask",
			"Microsoft.SqlServer.DTSPipelineWrap",
			"Microsoft.SQLServer.DTSRuntimeWrap",
			null, // Microsoft.SqlServer.Exec80PackageTask
			"Microsoft.SqlServer.ExecProcTask",
			"Microsoft.SqlServer.FileSystemTask",
			"Microsoft.SqlServer.FtpTask",
			"Microsoft.SqlServer.MaintenancePlanTasks",
			"Microsoft.SQLServer.ManagedDTS",
			"Microsoft.SqlServer.MSMQTask",
			"Microsoft.SqlServer.PipelineHost",
			"Microsoft.SqlServer.ScriptTask",
			"Microsoft.SqlServer.SendMailTask",
			"Microsoft.SqlServer.SqlCEDest",
			"Microsoft.SqlServer.SQLTask",
			"Microsoft.SqlServer.TransferDatabasesTask",
			"Microsoft.SqlServer.TransferErrorMessagesTask",
			"Microsoft.SqlServer.TransferJobsTask",
			"Microsoft.SqlServer.TransferLoginsTask",
			"Microsoft.SqlServer.TransferSqlServerObjectsTask",
			"Microsoft.SqlServer.TransferStoredProceduresTask",
			"Microsoft.SqlServer.TxScript",
			"Microsoft.SqlServer.WebServiceTask",
			"Microsoft.SqlServer.WMIDRTask",
			"Microsoft.SqlServer.WMIEWTask",
			"Microsoft.SqlServer.XMLSrc",
			"Microsoft.SqlServer.XmlTask",
			"Microsoft.SqlServer.ExecPackageTaskWrap",
			"Microsoft.SqlServer.ADONETDest",
			"Microsoft.SqlServer.DataProfilingTask",
			"Microsoft.SqlServer.DataProfiler",
			"Microsoft.SqlServer.ExpressionTask",
		    "Attunity.SqlServer.CDCControlTask",
			"Attunity.SqlServer.CDCSplit",
			"Attunity.SqlServer.CDCSrc",
			"Microsoft.Ssdqs.Component.DataCorrection",
			"Microsoft.Ssdqs.Component.DataQualityConnectionManager",
			"Microsoft.SqlServer.Management.IntegrationServices",
			"Microsoft.SqlServer.ConnectionInfo",
			"Microsoft.SqlServer.Management.Sdk.Sfc",
			"Microsoft.SqlServer.Smo"
		};

		/// <summary>
		/// These 33 names fill indexes 0 to 32, so ASSEMBLIES_COUNT_90 is both this length and the
		/// index of ADONETDest in the later lists.
		/// </summary>
		private readonly string[] libraryNames90 =
		{
			"Microsoft.SqlServer.ActiveXScriptTask",
			"Microsoft.SqlServer.ADONETSrc",
			"Microsoft.SqlServer.ASTasks",
			"Microsoft.SqlServer.BulkInsertTask",
			"Microsoft.SqlServer.DataReaderDest",
			"Microsoft.SqlServer.DmQueryTask",
			"Microsoft.SqlServer.DTSPipelineWrap",
			"Microsoft.SQLServer.DTSRuntimeWrap",
			"Microsoft.SqlServer.Exec80PackageTask",
			"Microsoft.SqlServer.ExecProcTask",
			"Microsoft.SqlServer.FileSystemTask",
			"Microsoft.SqlServer.FtpTask",
			"Microsoft.SqlServer.MaintenancePlanTasks",
			"Microsoft.SQLServer.ManagedDTS",
			"Microsoft.SqlServer.MSMQTask",
			"Microsoft.SqlServer.PipelineHost",
			"Microsoft.SqlServer.ScriptTask",
			"Microsoft.SqlServer.SendMailTask",
			"Microsoft.SqlServer.SqlCEDest",
			"Microsoft.SqlServer.SQLTask",
			"Microsoft.SqlServer.TransferDatabasesTask",
			"Microsoft.SqlServer.TransferErrorMessagesTask",
			"Microsoft.SqlServer.TransferJobsTask",
			"Microsoft.SqlServer.TransferLoginsTask",
			"Microsoft.SqlServer.TransferSqlServerObjectsTask",
			"Microsoft.SqlServer.TransferStoredProceduresTask",
			"Microsoft.SqlServer.TxScript",
			"Microsoft.SqlServer.WebServiceTask",
			"Microsoft.SqlServer.WMIDRTask",
			"Microsoft.SqlServer.WMIEWTask",
			"Microsoft.SqlServer.XMLSrc",
			"Microsoft.SqlServer.XmlTask",
			"Microsoft.SqlServer.ExecPackageTaskWrap"
		};

		#region initializers

		/// <summary>
		/// Ssis Initializer
		/// </summary>
		/// <param name="version">Ssis version</param>
		public SsisLibraryManager(SsisVersion version)
		{
			this.Version = version;
		}

		#endregion

		#region public

		/// <summary>
		/// Calls the method.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="methodName">Name of the method.</param>
		/// <returns>method result</returns>
		public static object CallMethod(Type type, object target, string methodName)
		{
			// Uses handleSsisException set to true, so callers receive the exception thrown inside
			// the target method rather than the reflection wrapper.
			return CallMethod(type, target, methodName, new object[] { }, true);
		}

		/// <summary>
		/// Calls the method.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="args">The args.</param>
		/// <param name="handleSsisException">if set to <c>true</c> [handle SSIS exception].</param>
		/// <returns>method result</returns>
		public static object CallMethod(Type type, object target, string methodName, object[] args, bool handleSsisException = true)
		{
			try
			{
				// No binding flags other than InvokeMethod are given, so InvokeMember uses its
				// defaults of public, instance and static members. Overloads are chosen by the
				// runtime types of args.
				return type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, target, args);
			}
			catch (TargetInvocationException ex)
			{
				// When false, the TargetInvocationException is rethrown as is, for callers that
				// need the wrapper.
				if (handleSsisException)
				{
					throw ex.InnerException;
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Calls the method.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="methodName">Name of the method.</param>
		/// <param name="args">The args.</param>
		/// <param name="modifiers">The modifiers.</param>
		/// <returns>method result</returns>
		public static object CallMethod(Type type, object target, string methodName, object[] args, ParameterModifier[] modifiers)
		{
			try
			{
				// The modifiers are passed through so by-reference parameters of COM-based wrapper
				// members can be marked.
				return type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, target, args, modifiers, null, null);
			}
			catch (TargetInvocationException ex)
			{
				// Always unwraps, so the exception from the invoked member reaches the caller.
				throw ex.InnerException;
			}
		}

		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>Type instance</returns>
		public static object CreateInstance(Type type)
		{
			try
			{
				// Needs a public parameterless constructor; otherwise Activator throws and the
				// exception is passed on.
				return Activator.CreateInstance(type);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Gets the field value.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="fieldName">Name of the field.</param>
		/// <returns>value</returns>
		/// <exception cref="Exception">Field with name '{0}' was not found for object '{1}'</exception>
		public static object GetFieldValue(Type type, object target, string fieldName)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// Finds public fields only. A private field name gives null and leads to the error
			// below.
			FieldInfo fieldInfo = type.GetField(fieldName);

			if (fieldInfo == null)
			{
				// target is formatted into the message with its ToString.
				throw new Exception(string.Format(CultureInfo.InvariantCulture, Resources.FIELDNOTFOUNDFOROBJECT, fieldName, target));
			}

			return fieldInfo.GetValue(target);
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <param name="version">The version.</param>
		/// <returns>SsisLibraryManager</returns>
		/// <exception cref="SsisPackageComparisonEngineException">Ssis library initialazition error with message {1}</exception>
		public static SsisLibraryManager GetInstance(SsisVersion version)
		{
			// The first call, for any version, loads every release at once. Later calls only read
			// the cache.
			if (!isInitialized)
			{
				Initialize();
			}

			// An unlisted version leaves instance null and instanceError empty, so it ends in the
			// same initialization exception with no detail.
			SsisLibraryManager instance = null;
			string instanceError = string.Empty;

			switch (version)
			{
				case SsisVersion.MsSql2005:
					instance = instance2005;
					instanceError = Instance2005Error;

					break;
				case SsisVersion.MsSql2008:
					instance = instance2008;
					instanceError = Instance2008Error;

					break;
				case SsisVersion.MsSql2012:
					instance = instance2012;
					instanceError = Instance2012Error;

					break;
				case SsisVersion.MsSql2014:
					instance = instance2014;
					instanceError = Instance2014Error;

					break;
				case SsisVersion.MsSql2016:
					instance = instance2016;
					instanceError = Instance2016Error;

					break;
				case SsisVersion.MsSql2017:
					instance = instance2017;
					instanceError = Instance2017Error;

					break;
				case SsisVersion.MsSql2019:
					instance = instance2019;
					instanceError = Instance2019Error;

					break;
			}

			// A release whose libraries failed returns no manager. The exception carries the error
			// text that Initialize stored.
			if (instance == null)
			{
				throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.Error,
					string.Format(CultureInfo.InvariantCulture, Resources.SSISLIBRARYINITIALIZEERROR, version, instanceError));
			}

			return instance;
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <param name="typeFullName">Full name of the type.</param>
		/// <returns>object</returns>
		public static object GetInstance(string typeFullName)
		{
			// Without an assembly-qualified name, Type.GetType searches only the calling assembly
			// and mscorlib. The loop below then tries every assembly already loaded in the domain.
			Type retType = Type.GetType(typeFullName);

			if (retType != null)
			{
				return Activator.CreateInstance(retType);
			}

			// Assemblies load only through the manager's own Assembly.Load calls, so SSIS types
			// resolve only after the matching version has been initialized.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				retType = assembly.GetType(typeFullName);

				if (retType != null)
				{
					return Activator.CreateInstance(retType);
				}
			}

			// Null means no loaded assembly defines the type. A type that is found but cannot be
			// constructed throws instead.
			return null;
		}

		/// <summary>
		/// Gets the value of property.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>value</returns>
		/// <exception cref="Exception">Property with name '{0}' was not found for object '{1}'</exception>
		public static object GetPropertyValue(Type type, object target, string propertyName)
		{
			// Throws when the property is missing. TryGetPropertyValue returns false in that case
			// instead.
			return GetPropertyValue(type, target, propertyName, new object[] { });
		}

		/// <summary>
		/// Gets the value of property with given arguments (indexed property).
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="args">The args.</param>
		/// <returns>value</returns>
		/// <exception cref="Exception">Property with name '{0}' was not found for object '{1}'</exception>
		public static object GetPropertyValue(Type type, object target, string propertyName, object[] args)
		{
			object value;

			// The object type argument means the found value is returned with no conversion.
			if (!TryGetPropertyValue(type, target, propertyName, args, out value))
			{
				throw new Exception(string.Format(CultureInfo.InvariantCulture, Resources.PROPERTYNOTFOUNDFOROBJECT, propertyName, target));
			}

			return value;
		}

		/// <summary>
		/// Gets the type enum value.
		/// </summary>
		/// <param name="typeFullName">Full name of the type.</param>
		/// <param name="emumName">Name of the emum.</param>
		/// <param name="enumValue">The enum value.</param>
		/// <returns>enum value</returns>
		public static string GetTypeEnumValue(string typeFullName, string emumName, string enumValue)
		{
			try
			{
				// Needs an instance, not only the type, so the type must have a public
				// parameterless constructor. A null result leads to an exception that the empty
				// catch below absorbs.
				object typeInstance = GetInstance(typeFullName);

				foreach (PropertyInfo propertyInfo in typeInstance.GetType().GetProperties())
				{
					if (propertyInfo.Name == emumName)
					{
						// Returns the member name of the property's enum type that matches
						// enumValue, given either as a number or as a name.
						return Enum.Parse(propertyInfo.PropertyType, enumValue).ToString();
					}
				}
			}
			catch
			{
			}

			// Returned when the type cannot be created or has no property named emumName.
			return enumValue;
		}

		/// <summary>
		/// Determines whether the specified version is initialized.
		/// </summary>
		/// <param name="version">The version.</param>
		/// <returns><code>true</code> if the specified version is initialized; otherwise, <code>false</code>.</returns>
		public static bool IsInitialized(SsisVersion version)
		{
			// Triggers the full load of all releases, as GetInstance does.
			if (!isInitialized)
			{
				Initialize();
			}

			switch (version)
			{
				case SsisVersion.MsSql2005:
					return instance2005 != null;
				case SsisVersion.MsSql2008:
					return instance2008 != null;
				case SsisVersion.MsSql2012:
					return instance2012 != null;
				case SsisVersion.MsSql2014:
					return instance2014 != null;
				case SsisVersion.MsSql2016:
					return instance2016 != null;
				case SsisVersion.MsSql2017:
					return instance2017 != null;
				case SsisVersion.MsSql2019:
					return instance2019 != null;
			}

			// NotDefined and any unlisted value count as not initialized.
			return false;
		}

		/// <summary>
		/// Loads the DLL from server.
		/// </summary>
		/// <param name="errorMessage">The error message.</param>
		/// <returns>
		/// <code>true</code> if the dlls are successfully loaded; otherwise, <code>false</code>.
		/// </returns>
		public bool LoadDllFromServer(out string errorMessage)
		{
			// Builds a new slot table on each call, replacing any assemblies loaded earlier by
			// this manager. The string name only labels index errors.
			this.assemblies = new AssemblyArray(string.Format("LoadDllFromServer-{0}", this.Version), this.LoadingAssembliesCount, this.LibraryNames);
			bool result = true;
			errorMessage = string.Empty;

			// Runs over the slot count, and LibraryNames must have at least that many entries.
			for (int index = 0; index < this.assemblies.Length; index++)
			{
				// Clears the slot first, so a failed load leaves it empty and the indexer later
				// throws for it.
				this.assemblies[index] = null;

				// Slots without a name are never loaded. They stay null, and the indexer returns
				// null for them.
				if (!string.IsNullOrEmpty(this.LibraryNames[index]))
				{
					string assemblyFullName = this.GetAssemblyFullName(this.LibraryNames[index]);

					try
					{
						try
						{
							// Loads by strong name with the release's version and key, so the
							// libraries come from the installed SQL Server release rather than the
							// application folder.
							this.assemblies[index] = Assembly.Load(assemblyFullName);
						}
						catch (FileNotFoundException)
						{
							result = false;

							errorMessage = string.Format(Resources.COULDNOTLOCATEPATHDYNAMICALLY, this.LibraryNames[index], this.Version);
						}
					}
					catch (Exception ex)
					{
						// The internal exception is raised and caught on the spot, so the method
						// reports failure through its result instead of throwing.
						try
						{
							throw new SsisCompareInternalException(ex.Message, ex);
						}
						catch (SsisCompareInternalException)
						{
						}

						result = false;
						errorMessage = string.Format(Resources.COULDNOTLOADASSAMBLY, this.LibraryNames[index], ex.Message);
						// A stack trace is passed as the format string; if it contains braces,
						// formatting fails and Log falls back to printing it raw.
						this.Log(ex.StackTrace);
					}

					// Stops at the first failure, so errorMessage describes that library only and
					// later slots stay null.
					if (!result)
					{
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Sets the value of property.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="Exception">Property with name '{0}' was not found for object '{1}'</exception>
		public static void SetPropertyValue(Type type, object target, string propertyName, object value)
		{
			SetPropertyValue(type, target, propertyName, value, new object[] { });
		}

		/// <summary>
		/// Sets the value of property with given arguments (indexed property).
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		/// <param name="args">The args.</param>
		/// <exception cref="Exception">Property with name '{0}' was not found for object '{1}'</exception>
		public static void SetPropertyValue(Type type, object target, string propertyName, object value, object[] args)
		{
			// Each element of args must be non-null, because GetType is called on it.
			Type[] argTypes = new Type[args.Length];

			for (int index = 0; index < args.Length; index++)
			{
				argTypes[index] = args[index].GetType();
			}

			// Finds public properties by name only. Two overloads with the same name cause an
			// ambiguous match exception.
			PropertyInfo info = type.GetProperty(propertyName);

			if (info == null)
			{
				throw new Exception(string.Format(CultureInfo.InvariantCulture, Resources.PROPERTYNOTFOUNDFOROBJECT, propertyName, target));
			}

			// args are the index values for an indexed property; an empty array means an ordinary
			// property.
			info.SetValue(target, value, args);
		}

		/// <summary>
		/// Tries to get the property value.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="value">The value.</param>
		/// <returns>
		/// <code>true</code> if property is found; otherwise, <code>false</code>.
		/// </returns>
		public static bool TryGetPropertyValue<T>(Type type, object target, string propertyName, out T value)
		{
			return TryGetPropertyValue<T>(type, target, propertyName, new object[] { }, out value);
		}

		/// <summary>
		/// Tries to get the property value with given arguments (indexed property).
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="target">The target.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="args">The args.</param>
		/// <param name="value">The value.</param>
		/// <returns><code>true</code> if property is found; otherwise, <code>false</code>.</returns>
		public static bool TryGetPropertyValue<T>(Type type, object target, string propertyName, object[] args, out T value)
		{
			// Returns false only when the property does not exist. Errors thrown by the getter, or
			// by the cast to T, propagate.
			PropertyInfo info = type.GetProperty(propertyName);

			if (info == null)
			{
				value = default(T);

				return false;
			}

			Type[] argTypes = new Type[args.Length];

			for (int index = 0; index < args.Length; index++)
			{
				argTypes[index] = args[index].GetType();
			}

			// The cast must match the runtime type exactly, with no conversion. A null value
			// cannot be cast to a non-nullable value type T and throws.
			value = (T)info.GetValue(target, args);

			return true;
		}

		#endregion

		#region internals

		/// <summary>
		/// Gets the SSIS product version.
		/// </summary>
		/// <returns>SSIS version number</returns>
		internal string GetSsisProductVersion()
		{
			foreach (object item in this.MaintenancePlanTasksAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false))
			{
				if (item is AssemblyFileVersionAttribute)
				{
					return (item as AssemblyFileVersionAttribute).Version;
				}
			}

			// An empty string parses as an incorrect SsisDetailVersion, which is only logged.
			return string.Empty;
		}

		/// <summary>
		/// Initializes all instances.
		/// </summary>
		/// <param name="progressInfo"> </param>
		internal static void Initialize(IProgressInfo progressInfo = null)
		{
			// Each release is tried on its own, so one missing release does not keep the others
			// from loading.
			instance2005 = new SsisLibraryManager(SsisVersion.MsSql2005) { ProgressInfo = progressInfo };

			// On failure the error text is kept in the static property and the cached instance is
			// dropped, so GetInstance reports that error.
			if (!instance2005.LoadAssemblies())
			{
				Instance2005Error = instance2005.instanceError;
				instance2005 = null;
			}

			instance2008 = new SsisLibraryManager(SsisVersion.MsSql2008) { ProgressInfo = progressInfo };

			if (!instance2008.LoadAssemblies())
			{
				Instance2008Error = instance2008.instanceError;
				instance2008 = null;
			}

			instance2012 = new SsisLibraryManager(SsisVersion.MsSql2012) { ProgressInfo = progressInfo };

			if (!instance2012.LoadAssemblies())
			{
				Instance2012Error = instance2012.instanceError;
				instance2012 = null;
			}

			instance2014 = new SsisLibraryManager(SsisVersion.MsSql2014) { ProgressInfo = progressInfo };

			if (!instance2014.LoadAssemblies())
			{
				Instance2014Error = instance2014.instanceError;
				instance2014 = null;
			}

			instance2016 = new SsisLibraryManager(SsisVersion.MsSql2016) { ProgressInfo = progressInfo };

			if (!instance2016.LoadAssemblies())
			{
				Instance2016Error = instance2016.instanceError;
				instance2016 = null;
			}

			instance2017 = new SsisLibraryManager(SsisVersion.MsSql2017) { ProgressInfo = progressInfo };

			if (!instance2017.LoadAssemblies())
			{
				Instance2017Error = instance2017.instanceError;
				instance2017 = null;
			}

			instance2019 = new SsisLibraryManager(SsisVersion.MsSql2019) { ProgressInfo = progressInfo };

			if (!instance2019.LoadAssemblies())
			{
				Instance2019Error = instance2019.instanceError;
				instance2019 = null;
			}

			// Set even when every release failed. After that, only an explicit Initialize call
			// tries loading again.
			isInitialized = true;
		}

		#endregion

		#region privates

		/// <summary>
		/// Gets the assembly full name.
		/// </summary>
		/// <param name="shortName">The short name.</param>
		/// <returns>full name of the assembly</returns>
		private string GetAssemblyFullName(string shortName)
		{
			switch (this.Version)
			{
				case SsisVersion.MsSql2005:
					return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_90, shortName);
				case SsisVersion.MsSql2008:
					return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_100, shortName);
				case SsisVersion.MsSql2012:
					// The Attunity CDC libraries use a different key and version sequence.
					// Matching is by the substring "Attunity" in the short name.
					if (shortName.Contains("Attunity"))
					{
						return string.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_110, shortName);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_110, shortName);
					}
				case SsisVersion.MsSql2014:
					if (shortName.Contains("Attunity"))
					{
						return string.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_120, shortName);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_120, shortName);
					}
				case SsisVersion.MsSql2016:
					if (shortName.Contains("Attunity"))
					{
						return string.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_130, shortName);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_130, shortName);
					}
				case SsisVersion.MsSql2017:
					if (shortName.Contains("Attunity"))
					{
						return string.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_140, shortName);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_140, shortName);
					}
				case SsisVersion.MsSql2019:
					if (shortName.Contains("Attunity"))
					{
						return string.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_150, shortName);
					}
					else
					{
						return string.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_150, shortName);
					}
			}

			// Unknown versions give an empty name, and Assembly.Load then fails for it.
			return string.Empty;
		}

		/// <summary>
		/// Gets the detail ssis version.
		/// </summary>
		/// <param name="ssisDetailVersionMessage">The ssis detail version message.</param>
		/// <returns>ssis detail version</returns>
		private SsisDetailVersion GetSsisDetailVersion(out string ssisDetailVersionMessage)
		{
			ssisDetailVersionMessage = string.Empty;
			// Reads the MaintenancePlanTasks slot, so it must run after LoadDllFromServer has
			// filled it.
			string version = this.GetSsisProductVersion();
			SsisDetailVersion detailVersion = new SsisDetailVersion(version);

			this.Log("SSIS Detail version for {0}", version);

			// Only the raw text is returned here. The caller decides whether an unparsed version
			// matters, and LoadAssemblies only logs it.
			if (detailVersion.IsIncorect)
			{
				ssisDetailVersionMessage = version;
			}

			return detailVersion;
		}

		/// <summary>
		/// Initializes the types.
		/// </summary>
		private void InitializeTypes()
		{
			this.PackageType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Package");
			this.PackageInfoType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.PackageInfo");
			this.ApplicationType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Application");
			this.DtsProtectionLevelType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSProtectionLevel");
			this.DtsRuntimeExceptionType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsRuntimeException");
			this.DtsGenericExceptionType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsGenericException");
			this.HResultsType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.HResults");
			this.DtsObjectType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsObject");
			this.DtsPropertyType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsProperty");
			this.VariableType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Variable");
			this.DtsReadOnlyCollectionBaseType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSReadOnlyCollectionBase");
			this.DtsContainerType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsContainer");
			this.ForEachLoopType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachLoop");
			this.ForEachEnumeratorHostType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachEnumeratorHost");
			this.ConnectionManagerType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ConnectionManager");
			this.ForEachVariableMappingType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachVariableMapping");
			this.ForEachVariableMappingsType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachVariableMappings");
			this.ForEachItemType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Enumerators.Item.ForEachItem");
			this.ForEachItemsType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Enumerators.Item.ForEachItems");
			this.PrecedenceConstraintType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.PrecedenceConstraint");
			this.IDtsNameType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.IDTSName");
			this.EventInfoType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.EventInfo");
			this.LogEntryInfoType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.LogEntryInfo");
			this.TaskHostType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.TaskHost");
			this.TaskType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Task");
			this.LoggingOptionsType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.LoggingOptions");
			this.DtsEventColumnFilterType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSEventColumnFilter");
			this.DtsErrorType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsError");
			this.DtsErrorsType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsErrors");
			this.DtsEventHandlerType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsEventHandler");
			this.LogProviderType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.LogProvider");
			this.ForLoopType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForLoop");
			this.SequenceType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Sequence");
			this.DtsPackageInfoFlagsType = this.ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSPackageInfoFlags");
			this.IDtsConnectionManagerFlatFile90Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile90");
			this.IDTSConnectionManagerFlatFileColumn90Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn90");
			this.IDtsConnectionManagerFlatFile100Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile100");
			this.IDTSConnectionManagerFlatFileColumn100Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn100");
			this.IDtsConnectionManagerCache100Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCache100");
			this.IDtsConnectionManagerCacheColumn100Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCacheColumn100");
			// The 110 and 120 properties use the 100 wrapper interfaces on purpose, so callers can
			// use version-named properties while the wrapper still exposes the 100 interface
			// names.
			this.IDtsConnectionManagerFlatFile110Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile100");
			this.IDTSConnectionManagerFlatFileColumn110Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn100");
			this.IDtsConnectionManagerCache110Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCache100");
			this.IDtsConnectionManagerCacheColumn110Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCacheColumn100");
			this.IDtsConnectionManagerFlatFile120Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile100");
			this.IDTSConnectionManagerFlatFileColumn120Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn100");
			this.IDtsConnectionManagerCache120Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCache100");
			this.IDtsConnectionManagerCacheColumn120Type = this.DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCacheColumn100");

			this.DataReaderSourceAdapterType = this.ADONETSrcAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.DataReaderSourceAdapter");
			this.DataReaderDestinationAdapterType = this.DataReaderDestAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.DataReaderDestinationAdapter");
			this.XmlSourceAdapterType = this.XMLSrcAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.XmlSourceAdapter");
			this.ScriptComponentHostType = this.TxScriptAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.ScriptComponentHost");
			this.SqlCEDestinationAdapterType = this.SqlCEDestTaskAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.SqlCEDestinationAdapter");
			// The version check must stay, because ADONETDestAssembly returns null for 2005 and
			// GetType on it would throw a NullReferenceException.
			this.AdoNetDestinationType = this.Version >= SsisVersion.MsSql2008 ? this.ADONETDestAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.ADONETDestination") : null;
			this.MainPipeType = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.MainPipe");
			this.IDtsInput90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput90");
			this.IDtsInputCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection90");
			this.IDtsInput100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput100");
			this.IDtsInputCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection100");
			// Same rule as the connection manager types: 110 and 120 use the 100 interfaces.
			this.IDtsInput110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput100");
			this.IDtsInputCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection100");
			this.IDtsInput120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput100");
			this.IDtsInputCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection100");
			this.IDtsInputColumn90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn90");
			this.IDtsInputColumnCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection90");
			this.IDtsInputColumn100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn100");
			this.IDtsInputColumnCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection100");
			this.IDtsInputColumn110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn100");
			this.IDtsInputColumnCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection100");
			this.IDtsInputColumn120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn100");
			this.IDtsInputColumnCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection100");
			this.IDtsOutput90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput90");
			this.IDtsOutputCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection90");
			this.IDtsOutput100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput100");
			this.IDtsOutputCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection100");
			this.IDtsOutput110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput100");
			this.IDtsOutputCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection100");
			this.IDtsOutput120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput100");
			this.IDtsOutputCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection100");
			this.IDtsOutputColumn90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn90");
			this.IDtsOutputColumnCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection90");
			this.IDtsOutputColumn100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn100");
			this.IDtsOutputColumnCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection100");
			this.IDtsOutputColumn110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn100");
			this.IDtsOutputColumnCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection100");
			this.IDtsOutputColumn120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn100");
			this.IDtsOutputColumnCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection100");
			this.IDtsPath90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath90");
			this.IDtsPathCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection90");
			this.IDtsPath100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath100");
			this.IDtsPathCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection100");
			this.IDtsPath110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath100");
			this.IDtsPathCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection100");
			this.IDtsPath120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath100");
			this.IDtsPathCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection100");
			// IDTSObject has no 110 or 120 form here, so both use IDTSObject100.
			this.IDtsObject90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject90");
			this.IDtsObject100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject100");
			this.IDtsObject110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject100");
			this.IDtsObject120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject100");
			this.IDtsCustomProperty90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty90");
			this.IDtsCustomPropertyCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection90");
			this.IDtsCustomProperty100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty100");
			this.IDtsCustomPropertyCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection100");
			this.IDtsCustomProperty110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty100");
			this.IDtsCustomPropertyCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection100");
			this.IDtsCustomProperty120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty100");
			this.IDtsCustomPropertyCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection100");
			this.IDtsComponentMetaData90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90");
			this.IDtsComponentMetaDataCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection90");
			this.IDtsComponentMetaData100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100");
			this.IDtsComponentMetaDataCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection100");
			this.IDtsComponentMetaData110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100");
			this.IDtsComponentMetaDataCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection100");
			this.IDtsComponentMetaData120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100");
			this.IDtsComponentMetaDataCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection100");
			this.IDtsExternalMetadataColumn90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn90");
			this.IDtsExternalMetadataColumnCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection90");
			this.IDtsExternalMetadataColumn100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn100");
			this.IDtsExternalMetadataColumnCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection100");
			this.IDtsExternalMetadataColumn110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn100");
			this.IDtsExternalMetadataColumnCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection100");
			this.IDtsExternalMetadataColumn120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn100");
			this.IDtsExternalMetadataColumnCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection100");
			this.IDtsFriendlyEnum90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum90");
			this.IDtsFriendlyEnumCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection90");
			this.IDtsFriendlyEnum100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum100");
			this.IDtsFriendlyEnumCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection100");
			this.IDtsFriendlyEnum110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum100");
			this.IDtsFriendlyEnumCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection100");
			this.IDtsFriendlyEnum120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum100");
			this.IDtsFriendlyEnumCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection100");
			this.IDtsRuntimeConnection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection90");
			this.IDtsRuntimeConnectionCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection90");
			this.IDtsRuntimeConnection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection100");
			this.IDtsRuntimeConnectionCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection100");
			this.IDtsRuntimeConnection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection100");
			this.IDtsRuntimeConnectionCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection100");
			this.IDtsRuntimeConnection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection100");
			this.IDtsRuntimeConnectionCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection100");
			this.IDtsVirtualInputColumn90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn90");
			this.IDtsVirtualInputColumnCollection90Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection90");
			this.IDtsVirtualInputColumn100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn100");
			this.IDtsVirtualInputColumnCollection100Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection100");
			this.IDtsVirtualInputColumn110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn100");
			this.IDtsVirtualInputColumnCollection110Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection100");
			this.IDtsVirtualInputColumn120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn100");
			this.IDtsVirtualInputColumnCollection120Type = this.DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection100");

			// DataProfiler.dll
			if (this.Version >= SsisVersion.MsSql2008)
			{
				this.ProfileRequestType = this.DataProfilerAssembly.GetType("Microsoft.DataDebugger.DataProfiling.ProfileRequest");
				this.ColumnParameterType = this.DataProfilerAssembly.GetType("Microsoft.DataDebugger.DataProfiling.ColumnParameter");
			}

			this.ScriptTaskType = this.ScriptTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask");
			this.DmQueryTaskType = this.DmQueryTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.DMQueryTask.DMQueryTask");
			this.ExecuteSQLTaskType = this.SQLTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask");
			// Accessors for slots without a name return null, so every such type needs this
			// version check before GetType is called.
			this.Exec80PackageTaskType = this.Version < SsisVersion.MsSql2012 ? this.Exec80PackageTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.Exec80PackageTask.Exec80PackageTask") : null;
			this.MessageQueueTaskType = this.MSMQTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.MessageQueueTask.MessageQueueTask");
			this.ActiveXScriptTaskType = this.Version < SsisVersion.MsSql2012 ? this.ActiveXScriptTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ActiveXScriptTask.ActiveXScriptTask") : null;
			this.ASExecuteDDLTaskType = this.ASTasksAssembly.GetType("Microsoft.DataTransformationServices.Tasks.DTSProcessingTask.ASExecuteDDLTask");
			this.DTSProcessingTaskType = this.ASTasksAssembly.GetType("Microsoft.DataTransformationServices.Tasks.DTSProcessingTask.DTSProcessingTask");
			this.BulkInsertTaskType = this.BulkInsertTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.BulkInsertTask.BulkInsertTask");
			this.ExecuteProcessType = this.ExecProcTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecuteProcess.ExecuteProcess");
			this.FileSystemTaskType = this.FileSystemTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.FileSystemTask.FileSystemTask");
			this.FtpTaskType = this.FtpTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.FtpTask.FtpTask");
			this.SendMailTaskType = this.SendMailTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.SendMailTask.SendMailTask");
			this.TransferDatabaseTaskType = this.TransferDatabasesTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferDatabaseTask.TransferDatabaseTask");
			this.TransferErrorMessagesTaskType = this.TransferErrorMessagesTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferErrorMessagesTask.TransferErrorMessagesTask");
			this.TransferJobsTaskType = this.TransferJobsTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferJobsTask.TransferJobsTask");
			this.TransferLoginsTaskType = this.TransferLoginsTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferLoginsTask.TransferLoginsTask");
			this.TransferStoredProceduresTaskType = this.TransferStoredProceduresTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferStoredProceduresTask.TransferStoredProceduresTask");
			this.TransferSqlServerObjectsTaskType = this.TransferSqlServerObjectsTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferSqlServerObjectsTask.TransferSqlServerObjectsTask");
			this.WmiDataReaderTaskType = this.WMIDRTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WmiDataReaderTask.WmiDataReaderTask");
			this.WmiEventWatcherTaskType = this.WMIEWTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WmiEventWatcherTask.WmiEventWatcherTask");
			this.XmlTaskType = this.XmlTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.XMLTask.XMLTask");
			this.DataProfilingTaskType = this.Version >= SsisVersion.MsSql2008 ? this.DataProfilingTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.DataProfilingTask.DataProfilingTask") : null;
			// DataCorrection and the Attunity CDC types come from slots 37 to 40, which exist only
			// in the 2012-and-later lists.
			this.DataCorrectionTaskType = this.Version >= SsisVersion.MsSql2012 ? this.DataCorrectionAssembly.GetType("Microsoft.Ssdqs.Component.DataCorrection.Logic.DataCorrectionComponent") : null;
			this.CdcControlTaskType = this.Version >= SsisVersion.MsSql2012 ? this.CdcControlTaskAssembly.GetType("Attunity.SqlServer.CDCControlTask.CdcControlTask") : null;
			this.CdcSourceType = this.Version >= SsisVersion.MsSql2012 ? this.CdcSourceAssembly.GetType("Attunity.SqlServer.CDCSrc.CdcSourceComponent") : null;
			this.CdcSplitterType = this.Version >= SsisVersion.MsSql2012 ? this.CdcSplitAssembly.GetType("Attunity.SqlServer.CDCSplit.CdcSplitterComponent") : null;

			this.WebServiceTaskType = this.WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.WebServiceTask");
			this.DtsWebMethodInfoType = this.WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.DTSWebMethodInfo");
			this.DtsParamInfoType = this.WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.DTSParamInfo");
			this.ArrayValueType = this.WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.ArrayValue");
			this.ComplexValueType = this.WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.ComplexValue");
			this.ComplexPropertyType = this.WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.ComplexProperty");

			this.DbMaintenanceBackupTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceBackupTask");
			this.DbMaintenanceCheckIntegrityTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceCheckIntegrityTask");
			this.DbMaintenanceExecuteAgentJobTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceExecuteAgentJobTask");
			this.DbMaintenanceTSQLExecuteTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceTSQLExecuteTask");
			this.DbMaintenanceHistoryCleanupTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceHistoryCleanupTask");
			this.DbMaintenanceFileCleanupTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceFileCleanupTask");
			this.DbMaintenanceNotifyOperatorTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceNotifyOperatorTask");
			this.DbMaintenanceReindexTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceReindexTask");
			this.DbMaintenanceDefragmentIndexTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceDefragmentIndexTask");
			this.DbMaintenanceShrinkTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceShrinkTask");
			this.DbMaintenanceUpdateStatisticsTaskType = this.MaintenancePlanTasksAssembly.GetType("Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceUpdateStatisticsTask");
			this.ExecutePackageTaskType = this.ExecutePackageTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.ExecutePackageTask");
			// The parameter assignment interfaces are read only from 2012 on. For earlier releases
			// the properties stay null.
			this.IDtsParameterAssignment = this.Version >= SsisVersion.MsSql2012 ? this.ExecutePackageTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.IDTSParameterAssignment") : null;
			this.IDtsParameterAssignments = this.Version >= SsisVersion.MsSql2012 ? this.ExecutePackageTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.IDTSParameterAssignments") : null;

			// Lists the same releases as IntegrationServicesAssembly. Adding a release here
			// requires that accessor to return a loaded slot for it.
			if (this.Version == SsisVersion.MsSql2019 || this.Version == SsisVersion.MsSql2017 || this.Version == SsisVersion.MsSql2016 || this.Version == SsisVersion.MsSql2014 || this.Version == SsisVersion.MsSql2012)
			{
				this.IntegrationServices = this.IntegrationServicesAssembly.GetType("Microsoft.SqlServer.Management.IntegrationServices.IntegrationServices");
			}
		}

		/// <summary>
		/// Loads the assemblies.
		/// </summary>
		/// <returns>
		/// is success
		/// </returns>
		private bool LoadAssemblies()
		{
			// Only logs, so with no ProgressInfo set nothing is written, although the host name is
			// still looked up.
			this.Log("Localhost: {0}", Dns.GetHostName());
			this.Log("Initialize for '{0}'", this.Version);

			string foundVersionString = string.Empty;
			string dynamicException = string.Empty;
			// Must run first: the version detection and the type lookups below both read the slot
			// table that this call builds.
			this.IsServerDllAccess = this.LoadDllFromServer(out dynamicException);

			// Without loaded libraries no file version can be read, so a default, incorrect
			// version is used for logging.
			SsisDetailVersion foundVersion = this.IsServerDllAccess ? this.GetSsisDetailVersion(out foundVersionString) : new SsisDetailVersion();

			this.Log("Server SSIS Version: {0}", foundVersion);
			// Cleared here so a manager that loads again does not keep an earlier error.
			this.instanceError = string.Empty;

			if (!this.IsServerDllAccess)
			{
				// The load error is framed by line breaks in the stored message. Initialize copies
				// it to the static error property.
				this.instanceError = string.Format(Resources.SSISLIBRARYINITIALIZEERROR, this.Version, string.Format(CultureInfo.InvariantCulture, "{0}{1}{0}", Environment.NewLine, dynamicException));
				this.Log("Error for Server SSIS Version: '{0}'", dynamicException);

				return false;
			}

			// An unparsed product version is logged but does not stop initialization.
			if (foundVersion.IsIncorect)
			{
				this.Log("Undefined version for Server SSIS: '{0}'", foundVersionString);
			}

			this.Log("IsServerDllAccess = '{0}'", this.IsServerDllAccess);

			// Lists every slot, including empty ones, in the same order as the name arrays, so a
			// missing library can be spotted by position.
			this.LogLoadedAssemblies();
			this.Log("Initialize types ...");

			try
			{
				// Any exception here, including the indexer's error for a required library that
				// did not load, makes this release count as unavailable.
				this.InitializeTypes();
			}
			catch (Exception ex)
			{
				// The internal exception is raised and caught on the spot; the failure is reported
				// only through the log and the false result.
				try
				{
					throw new SsisCompareInternalException(ex.Message, ex);
				}
				catch (SsisCompareInternalException)
				{
				}

				this.Log("Initialize types failed with error: '{0}'", ex.Message);
				this.Log(ex.StackTrace);

				return false;
			}

			this.Log("Initialize types - OK");

			return true;
		}

		/// <summary>
		/// Writes the formatted message to the progress info.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <param name="objs">The format arguments.</param>
		private void Log(string format, params object[] objs)
		{
			// With no progress sink every log call does nothing, including the ones in error
			// paths.
			if (this.ProgressInfo == null)
			{
				return;
			}

			try
			{
				// objs are formatted with the invariant culture before MessageFormatter runs.
				this.ProgressInfo.SetText(MessageFormatter.Format(string.Format(CultureInfo.InvariantCulture, format, objs)));
			}
			catch (Exception ex)
			{
				// Formatting or SetText may fail, for example when a stack trace containing braces
				// is used as the format. The internal exception is raised and swallowed on the
				// spot.
				try
				{
					throw new SsisCompareInternalException(ex.Message, ex);
				}
				catch (SsisCompareInternalException)
				{
				}

				// Falls back to the unformatted text. If SetText itself failed above, this second
				// call can throw out of Log.
				this.ProgressInfo.SetText(format);
			}
		}

		/// <summary>
		/// Logs the loaded assemblies.
		/// </summary>
		private void LogLoadedAssemblies()
		{
			this.Log("Full name of loaded assemblies");

			// Runs to Length, the slot count, so slots skipped for this version appear as " Null".
			for (int i = 0; i < this.assemblies.Length; i++)
			{
				this.Log(this.assemblies[i] != null ? this.assemblies[i].FullName : " Null");
			}

			this.Log("Location of loaded assemblies");

			for (int i = 0; i < this.assemblies.Length; i++)
			{
				this.Log(this.assemblies[i] != null ? this.assemblies[i].Location : " Null");
			}
		}

		#endregion

		/// <summary>
		/// Assembly Array
		/// </summary>
		public class AssemblyArray
		{
			private readonly Assembly[] assemblies;
			private readonly string[] libraryNames;
			private readonly string name;

			/// <summary>
			/// Assembly Array Initializer
			/// </summary>
			/// <param name="name">Assembly Array name</param>
			/// <param name="capacity">Capacity</param>
			/// <param name="libraryNames">Library names</param>
			public AssemblyArray(string name, int capacity, string[] libraryNames)
			{
				this.name = name;
				// The capacity comes from LoadingAssembliesCount, and libraryNames is the array
				// used by the indexer, so every index below capacity must also be valid in
				// libraryNames.
				this.assemblies = new Assembly[capacity];
				this.libraryNames = libraryNames;
			}

			/// <summary>
			/// Assembly Array indexer
			/// </summary>
			/// <param name="index">The index.</param>
			/// <returns>Ssis {idvName}Assembly</returns>
			/// <exception cref="SsisPackageComparisonEngineException">
			/// Assembly with name '{0}' is not loaded for Ssis {1}
			/// or
			/// Assembly with index '{0}' has wrong index.
			/// </exception>
			public Assembly this[int index]
			{
				get
				{
					// An index outside the table throws a critical initialization error. The
					// message includes the array name, which tells the versions apart in the log.
					if (index < 0 || index >= this.Length)
					{
						throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.CriticalError,
							string.Format(CultureInfo.InvariantCulture, Resources.ASSEMBLYWRONGINDEX, index, this.name, this.Length));
					}

					if (this.assemblies[index] != null)
					{
						return this.assemblies[index];
					}

					// A null library name marks a library that does not exist for this version.
					// Its slot reads as null here, and the accessors that use it must handle that
					// null.
					if (this.assemblies[index] == null && string.IsNullOrEmpty(this.libraryNames[index]))
					{
						return null;
					}

					// A named library whose slot is still empty did not load, so reading it fails
					// loudly. This makes InitializeTypes abort at the first missing required
					// library.
					throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.CriticalError,
						string.Format(CultureInfo.InvariantCulture, Resources.COULDNOTLOADASSAMBLY, this.libraryNames[index]));
				}

				set
				{
					this.assemblies[index] = value;
				}
			}

			/// <summary>
			/// Gets the length.
			/// </summary>
			/// <value>The length.</value>
			public int Length
			{
				get
				{
					return this.assemblies.Length;
				}
			}
		}

		/// <summary>
		/// A parsed build number of the installed libraries, used to report the release and service
		/// pack level in the log.
		/// </summary>
		internal class SsisDetailVersion : IComparable<SsisDetailVersion>
		{
			/// <summary>
			/// These arrays line up by position with their revision arrays: levels2012 with
			/// revisions2012, and levelsRtm with the 2005 and 2008 arrays.
			/// </summary>
			private static readonly string[] levels2012 = new[] { "CTP1", "CTP3", "RC0", "RTM" };
			private static readonly string[] levelsRtm = { "RTM", "SP1", "SP2", "SP3", "SP4" };
			private static readonly int[] revisions2005 = { 1399, 2047, 3042, 4035, 5000 };
			private static readonly int[] revisions2008 = { 1600, 2531, 4000 };
			private static readonly int[] revisions2008R2 = { 1600, 2500 };
			private static readonly int[] revisions2012 = { 1103, 1440, 1750, 2100 };

			/// <summary>
			/// SsisDetailVersion
			/// </summary>
			internal SsisDetailVersion()
			{

			}

			/// <summary>
			/// Ssis Detail Version Initializer
			/// </summary>
			/// <param name="s">version as string</param>
			internal SsisDetailVersion(string s)
			{
				try
				{
					var builder = new StringBuilder();

					// Keeps only the leading run of digits and dots and stops at the first other
					// character. For example "10.50.1600.1 (KJ_RTM)" becomes "10.50.1600.1", and a
					// string starting with a letter becomes empty.
					foreach (char ch in s)
					{
						if ((ch < '0' || ch > '9') && ch != '.')
						{
							break;
						}

						builder.Append(ch);
					}

					var parts = builder.ToString().Split('.');

					// Only an exact four-part string is used. Any other count, such as an empty
					// string, leaves every field at int.MinValue, so IsIncorect becomes true
					// without an exception being raised.
					if (parts.Length == 4)
					{
						// An empty part, as in "10..1600.1", makes int.Parse throw, and the catch
						// below then marks the whole version as incorrect.
						this.MajorVersion = int.Parse(parts[0]);
						this.MinorVersion = int.Parse(parts[1]);
						this.Revision = int.Parse(parts[2]);
						this.Build = int.Parse(parts[3]);
					}
				}
				catch (Exception ex)
				{
					// The internal exception is raised and caught on the spot, so nothing escapes
					// the constructor. A bad string always ends as an incorrect version rather
					// than a failure.
					try
					{
						throw new SsisCompareInternalException(ex.Message, ex);
					}
					catch (SsisCompareInternalException)
					{
					}

					// Resets all four parts, because a parse failure can come after MajorVersion
					// or MinorVersion have already been set.
					this.MajorVersion = int.MinValue;
					this.MinorVersion = int.MinValue;
					this.Revision = int.MinValue;
					this.Build = int.MinValue;
				}
			}

			/// <summary>
			/// Gets the build.
			/// </summary>
			/// <value>The build.</value>
			public int Build
			{
				get;
			} = int.MinValue;

			/// <summary>
			/// Gets a value indicating whether this instance is incorect.
			/// </summary>
			/// <value>
			/// 	<c>true</c> if this instance is incorect; otherwise, <c>false</c>.
			/// </value>
			public bool IsIncorect
			{
				get
				{
					// int.MinValue in MajorVersion is the only marker of an unparsed version. The
					// parameterless constructor and a failed parse both leave it in place.
					return this.MajorVersion == int.MinValue;
				}
			}

			/// <summary>
			/// Gets the major version.
			/// </summary>
			/// <value>The major version.</value>
			public int MajorVersion
			{
				get;
			} = int.MinValue;

			/// <summary>
			/// Gets the minor version.
			/// </summary>
			/// <value>The minor version.</value>
			public int MinorVersion
			{
				get;
			} = int.MinValue;

			/// <summary>
			/// Gets the revision.
			/// </summary>
			/// <value>The revision.</value>
			public int Revision
			{
				get;
			} = int.MinValue;


			/// <summary>
			/// Compares the specified other.
			/// </summary>
			/// <param name="other">The other.</param>
			public int CompareTo(SsisDetailVersion other)
			{
				// Compares major, minor, revision and build in that order, and the first
				// difference decides. 10.50.1600.1 therefore sorts after 10.0.4000.0 whatever the
				// later parts are. A null other is not handled and throws.
				int result = this.MajorVersion.CompareTo(other.MajorVersion);

				if (result != 0)
				{
					return result;
				}

				result = this.MinorVersion.CompareTo(other.MinorVersion);

				if (result != 0)
				{
					return result;
				}

				result = this.Revision.CompareTo(other.Revision);

				if (result != 0)
				{
					return result;
				}

				result = this.Build.CompareTo(other.Build);

				return result;
			}

			/// <summary>
			/// Returns a <see cref="System.String"/> that represents this instance.
			/// </summary>
			/// <returns>
			/// A <see cref="System.String"/> that represents this instance.
			/// </returns>
			public override string ToString()
			{
				var builder = new StringBuilder(32);

				// Only majors 9, 10 and 11 get a release name and level. Any other parsed major
				// prints "Unknown" followed by the four numbers.
				switch (this.MajorVersion)
				{
					case 9:
						builder.Append("MS SQL 2005");

						if (this.MinorVersion == 0)
						{
							AppendLevel(builder, this.Revision, revisions2005, levelsRtm);
						}

						break;

					case 10:
						builder.Append("MS SQL 2008");

						if (this.MinorVersion == 0)
						{
							AppendLevel(builder, this.Revision, revisions2008, levelsRtm);
						}
						else if (this.MinorVersion == 50)
						{
							AppendLevel(builder, this.Revision, revisions2008R2, levelsRtm);
						}

						break;

					case 11:
						builder.Append("MS SQL 2012");

						if (this.MinorVersion == 0)
						{
							AppendLevel(builder, this.Revision, revisions2012, levels2012);
						}

						break;

					// An incorrect version returns early, so no numbers are printed; they would
					// all be int.MinValue.
					case int.MinValue:
						return "Incorrect";

					default:
						builder.Append("Unknown");

						break;
				}

				// The raw four parts always follow the name, for example "MS SQL 2008 SP1
				// (10.0.2531.0)".
				builder.AppendFormat(" ({0}.{1}.{2}.{3})", this.MajorVersion, this.MinorVersion, this.Revision, this.Build);

				return builder.ToString();
			}

			/// <summary>
			/// revisions and levels are parallel arrays, so revisions[i] is the lowest revision
			/// that counts as levels[i]. levels must be at least as long as revisions; levelsRtm
			/// has one spare entry for revisions2008 and revisions2008R2.
			/// </summary>
			private static void AppendLevel(StringBuilder result, int revision, int[] revisions, string[] levels)
			{
				for (int i = revisions.Length - 1; i >= 0; i -= 1)
				{
					if (revision >= revisions[i])
					{
						result.Append(' ');
						result.Append(levels[i]);

						if (revision > revisions[i])
						{
							result.Append('+');
						}

						return;
					}
				}
			}
		}

		/// <summary>
		/// AssembliesLoadWayType
		/// </summary>
		public enum AssembliesLoadWayType
		{
			/// <summary>
			/// None
			/// </summary>
			None = 0,
			/// <summary>
			/// Dynamic
			/// </summary>
			Dynamic = 1,
			/// <summary>
			/// Local
			/// </summary>
			Local = 2,
			/// <summary>
			/// Mixed
			/// </summary>
			Mixed = 3
		}

		/// <summary>
		/// The member order matches the positions in the library name arrays and the hard-coded
		/// indexes in the assembly accessors. Inserting or moving a member out of step with them
		/// breaks that match.
		/// </summary>
		private enum SsisLibIndex
		{
			ActiveXScriptTask,
			ADONETSrc,
			ASTasks,
			BulkInsertTask,
			DataReaderDest,
			DmQueryTask,
			DTSPipelineWrap,
			DTSRuntimeWrap,
			Exec80PackageTask,
			ExecProcTask,
			FileSystemTask,
			FtpTask,
			MaintenancePlanTasks,
			ManagedDTS,
			MSMQTask,
			PipelineHost,
			ScriptTask,
			SendMailTask,
			SqlCEDest,
			SQLTask,
			TransferDatabasesTask,
			TransferErrorMessagesTask,
			TransferJobsTask,
			TransferLoginsTask,
			TransferSqlServerObjectsTask,
			TransferStoredProceduresTask,
			TxScript,
			WebServiceTask,
			WMIDRTask,
			WMIEWTask,
			XMLSrc,
			XmlTask,
			/// <summary>
			/// Position 32 holds Microsoft.SqlServer.ExecPackageTaskWrap, which
			/// ExecutePackageTaskAssembly reads.
			/// </summary>
			ExecutePackageTaskLib,
			ADONETDest,
			DataProfilingTask,
			DataProfiler,
			ExpressionTask,
			CdcControlTask,
			CdcSplit,
			CdcSource,
			DataCorrection,
			DataQualityConnectionManager,
			IntegrationServices,
			ConnectionInfo,
		}
	}
}
