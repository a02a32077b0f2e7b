/*
 * Loads the SQL Server Integration Services libraries for each supported release by strong name
 * and exposes types from them, so package objects can be created and inspected by reflection.
 * Initialize builds one manager per SsisVersion and runs LoadAssemblies on it. That fills an
 * AssemblyArray from the release's name list, parses a detailed product version from one library's
 * file version, then resolves every Type field in InitializeTypes. Failed releases are dropped and
 * their error text kept, so GetInstance either returns a loaded manager or throws with that text.
 * Static helpers read and write members by name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Permissions;
using System.Text;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// One instance serves one SsisVersion. Its AssemblyArray and Type fields are filled once by
    /// LoadAssemblies and then only read through properties. Static fields hold one cached instance
    /// and one error string per release; Initialize, IsInitialized and GetInstance share them. An
    /// instance made directly with the public constructor has a null AssemblyArray and null Type
    /// fields until LoadDllFromServer and the type setup run. Until then every assembly accessor
    /// fails with a NullReferenceException.
    /// </summary>
    public class SsisLibraryManager
    {
        private const string ASSEMBLY_FULL_NAME_90 = @"{0}, Version=9.0.242.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        private const string ASSEMBLY_FULL_NAME_100 = @"{0}, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        private const string ASSEMBLY_FULL_NAME_110 = @"{0}, Version=11.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        /// <summary>
        /// The ATTYNITY templates have their own key token and version numbers, and each pairs with
        /// the ASSEMBLY_FULL_NAME constant of the same suffix. From 2012 on, GetAssemblyFullName
        /// uses them for every short name that contains 'Attunity', which means the three CDC
        /// libraries at indices 37 to 39.
        /// </summary>
        private const string ATTYNITY_ASSEMBLY_FULL_NAME_110 = @"{0}, Version=1.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
        private const string ASSEMBLY_FULL_NAME_120 = @"{0}, Version=12.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        private const string ATTYNITY_ASSEMBLY_FULL_NAME_120 = @"{0}, Version=2.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
        private const string ASSEMBLY_FULL_NAME_130 = @"{0}, Version=13.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        private const string ATTYNITY_ASSEMBLY_FULL_NAME_130 = @"{0}, Version=4.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
        private const string ASSEMBLY_FULL_NAME_140 = @"{0}, Version=14.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        private const string ATTYNITY_ASSEMBLY_FULL_NAME_140 = @"{0}, Version=5.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";
        private const string ASSEMBLY_FULL_NAME_150 = @"{0}, Version=15.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91";
        private const string ATTYNITY_ASSEMBLY_FULL_NAME_150 = @"{0}, Version=6.0.0.0, Culture=neutral, PublicKeyToken=aa342389a732e31c";

        //ASSEMBLIES_COUNT_90 + assemblies for 2008 
        private const int ASSEMBLIES_COUNT_90 = 33;
        /// <summary>
        /// These counts set the AssemblyArray capacity, so only the first N names of a list get
        /// slots and are loaded. 36 covers indices 0 to 35 of libraryNames100. Its entry at index
        /// 36 lies outside that capacity, so LoadDllFromServer does not load it, while
        /// IsDynamicAssembliesExist walks the whole list and does try it. The 110, 120 and 130
        /// counts all come to 46, the full length of libraryNames110 and libraryNames120.
        /// </summary>
        private const int ASSEMBLIES_COUNT_100 = ASSEMBLIES_COUNT_90 + 3;

        //38 + assemblies for 2012 
        private const int ASSEMBLIES_COUNT_110 = 38 + 8;

        //46 + assemblies for 2014 
        private const int ASSEMBLIES_COUNT_120 = 38 + 8;

        //46 + assemblies for 2016
        private const int ASSEMBLIES_COUNT_130 = 38 + 8;

        /// <summary>
        /// Short names for 2005. Index i of every list must name the same library as SsisLibIndex
        /// value i, because the assembly properties read the AssemblyArray by that enum's position.
        /// Moving one entry here without moving the enum member shifts which library each property
        /// returns.
        /// </summary>
        private readonly string[] libraryNames90 = new[]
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

        /// <summary>
        /// The 2008 list keeps the 2005 names at indices 0 to 32 and adds 33 to 35. These match
        /// ADONETDest, DataProfilingTask and DataProfiler in SsisLibIndex, which is why the
        /// accessors for those three check for 2008 or later.
        /// </summary>
        private readonly string[] libraryNames100 = new[]
        {
            "Microsoft.SqlServer.ActiveXScriptTask", //0
            "Microsoft.SqlServer.ADONETSrc", //1
            "Microsoft.SqlServer.ASTasks", //2
            "Microsoft.SqlServer.BulkInsertTask", //3
            "Microsoft.SqlServer.DataReaderDest", //4
            "Microsoft.SqlServer.DmQueryTask", //5
            "Microsoft.SqlServer.DTSPipelineWrap", //6
            "Microsoft.SQLServer.DTSRuntimeWrap", //7
            "Microsoft.SqlServer.Exec80PackageTask", //8
            "Microsoft.SqlServer.ExecProcTask", //9
            "Microsoft.SqlServer.FileSystemTask", //10
            "Microsoft.SqlServer.FtpTask", //11
            "Microsoft.SqlServer.MaintenancePlanTasks", //12
            "Microsoft.SQLServer.ManagedDTS", //13
            "Microsoft.SqlServer.MSMQTask", //14
            "Microsoft.SqlServer.PipelineHost", //15
            "Microsoft.SqlServer.ScriptTask", //16
            "Microsoft.SqlServer.SendMailTask", //17
            "Microsoft.SqlServer.SqlCEDest", //18
            "Microsoft.SqlServer.SQLTask", //19
            "Microsoft.SqlServer.TransferDatabasesTask", //20
            "Microsoft.SqlServer.TransferErrorMessagesTask", //21
            "Microsoft.SqlServer.TransferJobsTask", //22
            "Microsoft.SqlServer.TransferLoginsTask", //23
            "Microsoft.SqlServer.TransferSqlServerObjectsTask", //24
            "Microsoft.SqlServer.TransferStoredProceduresTask", //25
            "Microsoft.SqlServer.TxScript", //26
            "Microsoft.SqlServer.WebServiceTask", //27
            "Microsoft.SqlServer.WMIDRTask", //28
            "Microsoft.SqlServer.WMIEWTask", //29
            "Microsoft.SqlServer.XMLSrc", //30,
            "Microsoft.SqlServer.XmlTask", //31,
            "Microsoft.SqlServer.ExecPackageTaskWrap", //32,

            // for 2008  
            "Microsoft.SqlServer.ADONETDest", //33
            "Microsoft.SqlServer.DataProfilingTask", //34
            "Microsoft.SqlServer.DataProfiler", //35
            //Script assemblies which be create when you do InitializeScriptingAssemblies call 
            "Microsoft.SqlServer.VSTAScriptingLib" //36
        };
        
        /// <summary>
        /// In the 2012 list, indices 0 and 8 are null, so the ActiveX script and Exec80 package
        /// libraries are neither loaded nor required. The indexer returns null for them. Indices 36
        /// to 45 are new. SsisLibIndex ends at ConnectionInfo (43), so entries 44 and 45 are loaded
        /// and must be present, but no enum position or property reads them.
        /// </summary>
        private readonly string[] libraryNames110 = new[]
        {
            null, //0
            "Microsoft.SqlServer.ADONETSrc", //1
            "Microsoft.SqlServer.ASTasks", //2
            "Microsoft.SqlServer.BulkInsertTask", //3
            "Microsoft.SqlServer.DataReaderDest", //4
            "Microsoft.SqlServer.DmQueryTask", //5
            "Microsoft.SqlServer.DTSPipelineWrap", //6,
            "Microsoft.SQLServer.DTSRuntimeWrap", //7,
            null, //8,
            "Microsoft.SqlServer.ExecProcTask", //9,
            "Microsoft.SqlServer.FileSystemTask", //10,
            "Microsoft.SqlServer.FtpTask", //11,
            "Microsoft.SqlServer.MaintenancePlanTasks", //12,
            "Microsoft.SQLServer.ManagedDTS", //13,
            "Microsoft.SqlServer.MSMQTask", //14,
            "Microsoft.SqlServer.PipelineHost", //15,
            "Microsoft.SqlServer.ScriptTask", //16,
            "Microsoft.SqlServer.SendMailTask", //17,
            "Microsoft.SqlServer.SqlCEDest", //18,
            "Microsoft.SqlServer.SQLTask", //19,
            "Microsoft.SqlServer.TransferDatabasesTask", //20,
            "Microsoft.SqlServer.TransferErrorMessagesTask", //21,
            "Microsoft.SqlServer.TransferJobsTask", //22,
            "Microsoft.SqlServer.TransferLoginsTask", //23,
            "Microsoft.SqlServer.TransferSqlServerObjectsTask", //24,
            "Microsoft.SqlServer.TransferStoredProceduresTask", //25,
            "Microsoft.SqlServer.TxScript", //26,
            "Microsoft.SqlServer.WebServiceTask", //27,
            "Microsoft.SqlServer.WMIDRTask", //28,
            "Microsoft.SqlServer.WMIEWTask", //29,
            "Microsoft.SqlServer.XMLSrc", //30,
            "Microsoft.SqlServer.XmlTask", //31,
            "Microsoft.SqlServer.ExecPackageTaskWrap", //32,

            // for 2008
            "Microsoft.SqlServer.ADONETDest", //33,
            "Microsoft.SqlServer.DataProfilingTask", //34,
            "Microsoft.SqlServer.DataProfiler", //35,
            //for 2012
            "Microsoft.SqlServer.ExpressionTask", //36,
            "Attunity.SqlServer.CDCControlTask", //37,
            "Attunity.SqlServer.CDCSplit", //38,
            "Attunity.SqlServer.CDCSrc", //39,
            "Microsoft.Ssdqs.Component.DataCorrection", //40,
            "Microsoft.Ssdqs.Component.DataQualityConnectionManager", //41,
            "Microsoft.SqlServer.Management.IntegrationServices", //42
            "Microsoft.SqlServer.ConnectionInfo", //43
            "Microsoft.SqlServer.Management.Sdk.Sfc", //44
            "Microsoft.SqlServer.Smo" //45
        };

        /// <summary>
        /// Same entries as libraryNames110, and used for 2014, 2016, 2017 and 2019.
        /// Release-specific strong names come only from GetAssemblyFullName, so one list serves all
        /// four releases. A library added for one of them alone needs its own list.
        /// </summary>
        private readonly string[] libraryNames120 = new[]
        {
            null, //0
            "Microsoft.SqlServer.ADONETSrc", //1
            "Microsoft.SqlServer.ASTasks", //2
            "Microsoft.SqlServer.BulkInsertTask", //3
            "Microsoft.SqlServer.DataReaderDest", //4
            "Microsoft.SqlServer.DmQueryTask", //5
            "Microsoft.SqlServer.DTSPipelineWrap", //6,
            "Microsoft.SQLServer.DTSRuntimeWrap", //7,
            null, //8,
            "Microsoft.SqlServer.ExecProcTask", //9,
            "Microsoft.SqlServer.FileSystemTask", //10,
            "Microsoft.SqlServer.FtpTask", //11,
            "Microsoft.SqlServer.MaintenancePlanTasks", //12,
            "Microsoft.SQLServer.ManagedDTS", //13,
            "Microsoft.SqlServer.MSMQTask", //14,
            "Microsoft.SqlServer.PipelineHost", //15,
            "Microsoft.SqlServer.ScriptTask", //16,
            "Microsoft.SqlServer.SendMailTask", //17,
            "Microsoft.SqlServer.SqlCEDest", //18,
            "Microsoft.SqlServer.SQLTask", //19,
            "Microsoft.SqlServer.TransferDatabasesTask", //20,
            "Microsoft.SqlServer.TransferErrorMessagesTask", //21,
            "Microsoft.SqlServer.TransferJobsTask", //22,
            "Microsoft.SqlServer.TransferLoginsTask", //23,
            "Microsoft.SqlServer.TransferSqlServerObjectsTask", //24,
            "Microsoft.SqlServer.TransferStoredProceduresTask", //25,
            "Microsoft.SqlServer.TxScript", //26,
            "Microsoft.SqlServer.WebServiceTask", //27,
            "Microsoft.SqlServer.WMIDRTask", //28,
            "Microsoft.SqlServer.WMIEWTask", //29,
            "Microsoft.SqlServer.XMLSrc", //30,
            "Microsoft.SqlServer.XmlTask", //31,
            "Microsoft.SqlServer.ExecPackageTaskWrap", //32,

            // for 2008
            "Microsoft.SqlServer.ADONETDest", //33,
            "Microsoft.SqlServer.DataProfilingTask", //34,
            "Microsoft.SqlServer.DataProfiler", //35,
            //for 2012
            "Microsoft.SqlServer.ExpressionTask", //36,
            "Attunity.SqlServer.CDCControlTask", //37,
            "Attunity.SqlServer.CDCSplit", //38,
            "Attunity.SqlServer.CDCSrc", //39,
            "Microsoft.Ssdqs.Component.DataCorrection", //40,
            "Microsoft.Ssdqs.Component.DataQualityConnectionManager", //41,
            "Microsoft.SqlServer.Management.IntegrationServices", //42
            "Microsoft.SqlServer.ConnectionInfo", //43
            "Microsoft.SqlServer.Management.Sdk.Sfc", //44
            "Microsoft.SqlServer.Smo" //45
        };


        /// <summary>
        /// Slots for the loaded libraries, indexed by SsisLibIndex. Null before the first
        /// LoadDllFromServer call, and replaced by a new array on every call.
        /// </summary>
        private AssemblyArray assemblies;
        /// <summary>
        /// Error text that LoadAssemblies builds when loading fails. Initialize copies it to the
        /// matching static field before dropping the instance. It stays empty when only the type
        /// setup fails.
        /// </summary>
        private string instanceError;
        /// <summary>
        /// Result of the last LoadDllFromServer call: true when every named library in the loaded
        /// range was found and loaded.
        /// </summary>
        private bool isServerDllAccess;
        /// <summary>
        /// Optional sink for Log. While it is null, every Log call returns at once, so nothing is
        /// formatted.
        /// </summary>
        private IProgressInfo progressInfo;
        /// <summary>
        /// One cached manager per release, each paired with an error field. A manager is null when
        /// it was never built or when its LoadAssemblies returned false; the failure text is then
        /// in the paired field. Only Initialize writes these fields.
        /// </summary>
        private static SsisLibraryManager instance2005;
        private static string instance2005Error = null;
        private static SsisLibraryManager instance2008;
        private static string instance2008Error = null;
        private static SsisLibraryManager instance2012;
        private static string instance2012Error = null;
        private static SsisLibraryManager instance2014;
        private static string instance2014Error = null;
        private static SsisLibraryManager instance2016;
        private static string instance2016Error = null;
        private static SsisLibraryManager instance2017;
        private static string instance2017Error = null;
        private static SsisLibraryManager instance2019;
        private static string instance2019Error = null;
        private readonly SsisVersion version;

        /// <summary>
        /// Set once Initialize has tried every release. While it is false, IsInitialized and
        /// GetInstance call Initialize on first use, without a progress sink.
        /// </summary>
        private static bool isInitialized = false;

        #region Type fields

        /// <summary>
        /// Reflection types filled by InitializeTypes and null before it runs. Assembly.GetType
        /// returns null for a name it cannot find, so a field can stay null even after a successful
        /// setup. Fields for later releases are also left null on releases below their threshold.
        /// </summary>
        private Type packageType;
        private Type packageInfoType;
        private Type applicationType;
        private Type dtsProtectionLevelType;
        private Type dtsRuntimeExceptionType;
        private Type dtsGenericExceptionType;
        private Type hResultsType;
        private Type dtsObjectType;
        private Type dtsPropertyType;
        private Type variableType;
        private Type dtsReadOnlyCollectionBaseType;
        private Type dtsContainerType;
        private Type forEachLoopType;
        private Type forEachEnumeratorHostType;
        private Type connectionManagerType;
        private Type forEachVariableMappingType;
        private Type forEachVariableMappingsType;
        private Type forEachItemType;
        private Type forEachItemsType;
        private Type precedenceConstraintType;
        private Type iDtsNameType;
        private Type eventInfoType;
        private Type logEntryInfoType;
        private Type taskHostType;
        private Type taskType;
        private Type loggingOptionsType;
        private Type dtsEventColumnFilterType;
        private Type dtsErrorType;
        private Type dtsErrorsType;
        private Type dtsEventHandlerType;
        private Type logProviderType;
        private Type forLoopType;
        private Type sequenceType;
        private Type dtsPackageInfoFlagsType;
        private Type iDtsConnectionManagerFlatFile90Type;
        private Type iDTSConnectionManagerFlatFileColumn90Type;
        private Type iDtsConnectionManagerFlatFile100Type;
        private Type iDTSConnectionManagerFlatFileColumn100Type;
        private Type iDtsConnectionManagerCache100Type;
        private Type iDtsConnectionManagerCacheColumn100Type;
        private Type iDtsConnectionManagerFlatFile110Type;
        private Type iDTSConnectionManagerFlatFileColumn110Type;
        private Type iDtsConnectionManagerCache110Type;
        private Type iDtsConnectionManagerCacheColumn110Type;
        private Type iDtsConnectionManagerFlatFile120Type;
        private Type iDTSConnectionManagerFlatFileColumn120Type;
        private Type iDtsConnectionManagerCache120Type;
        private Type iDtsConnectionManagerCacheColumn120Type;
        private Type dataReaderSourceAdapterType;
        private Type dataReaderDestinationAdapterType;
        private Type xmlSourceAdapterType;
        private Type scriptComponentHostType;
        private Type sqlCEDestinationAdapterType;
        private Type adoNetDestinationType;
        private Type mainPipeType;
        private Type iDtsInput90Type;
        private Type iDtsInputCollection90Type;
        private Type iDtsInput100Type;
        private Type iDtsInputCollection100Type;
        private Type iDtsInput110Type;
        private Type iDtsInputCollection110Type;
        private Type iDtsInput120Type;
        private Type iDtsInputCollection120Type;
        private Type iDtsInputColumn90Type;
        private Type iDtsInputColumnCollection90Type;
        private Type iDtsInputColumn100Type;
        private Type iDtsInputColumnCollection100Type;
        private Type iDtsInputColumn110Type;
        private Type iDtsInputColumnCollection110Type;
        private Type iDtsInputColumn120Type;
        private Type iDtsInputColumnCollection120Type;
        private Type iDtsOutput90Type;
        private Type iDtsOutputCollection90Type;
        private Type iDtsOutput100Type;
        private Type iDtsOutputCollection100Type;
        private Type iDtsOutput110Type;
        private Type iDtsOutputCollection110Type;
        private Type iDtsOutput120Type;
        private Type iDtsOutputCollection120Type;
        private Type iDtsOutputColumn90Type;
        private Type iDtsOutputColumnCollection90Type;
        private Type iDtsOutputColumn100Type;
        private Type iDtsOutputColumnCollection100Type;
        private Type iDtsOutputColumn110Type;
        private Type iDtsOutputColumnCollection110Type;
        private Type iDtsOutputColumn120Type;
        private Type iDtsOutputColumnCollection120Type;
        private Type iDtsPath90Type;
        private Type iDtsPathCollection90Type;
        private Type iDtsPath100Type;
        private Type iDtsPathCollection100Type;
        private Type iDtsPath110Type;
        private Type iDtsPathCollection110Type;
        private Type iDtsPath120Type;
        private Type iDtsPathCollection120Type;
        private Type iDtsObject90Type;
        private Type iDtsObject100Type;
        private Type iDtsObject110Type;
        private Type iDtsObject120Type;
        private Type iDtsCustomProperty90Type;
        private Type iDtsCustomPropertyCollection90Type;
        private Type iDtsCustomProperty100Type;
        private Type iDtsCustomPropertyCollection100Type;
        private Type iDtsCustomProperty110Type;
        private Type iDtsCustomPropertyCollection110Type;
        private Type iDtsCustomProperty120Type;
        private Type iDtsCustomPropertyCollection120Type;
        private Type iDtsComponentMetaData90Type;
        private Type iDtsComponentMetaDataCollection90Type;
        private Type iDtsComponentMetaData100Type;
        private Type iDtsComponentMetaDataCollection100Type;
        private Type iDtsComponentMetaData110Type;
        private Type iDtsComponentMetaDataCollection110Type;
        private Type iDtsComponentMetaData120Type;
        private Type iDtsComponentMetaDataCollection120Type;
        private Type iDtsExternalMetadataColumn90Type;
        private Type iDtsExternalMetadataColumnCollection90Type;
        private Type iDtsExternalMetadataColumn100Type;
        private Type iDtsExternalMetadataColumnCollection100Type;
        private Type iDtsExternalMetadataColumn110Type;
        private Type iDtsExternalMetadataColumnCollection110Type;
        private Type iDtsExternalMetadataColumn120Type;
        private Type iDtsExternalMetadataColumnCollection120Type;
        private Type iDtsFriendlyEnum90Type;
        private Type iDtsFriendlyEnumCollection90Type;
        private Type iDtsFriendlyEnum100Type;
        private Type iDtsFriendlyEnumCollection100Type;
        private Type iDtsFriendlyEnum110Type;
        private Type iDtsFriendlyEnumCollection110Type;
        private Type iDtsFriendlyEnum120Type;
        private Type iDtsFriendlyEnumCollection120Type;
        private Type iDtsRuntimeConnection90Type;
        private Type iDtsRuntimeConnectionCollection90Type;
        private Type iDtsRuntimeConnection100Type;
        private Type iDtsRuntimeConnectionCollection100Type;
        private Type iDtsRuntimeConnection110Type;
        private Type iDtsRuntimeConnectionCollection110Type;
        private Type iDtsRuntimeConnection120Type;
        private Type iDtsRuntimeConnectionCollection120Type;
        private Type iDtsVirtualInputColumn90Type;
        private Type iDtsVirtualInputColumnCollection90Type;
        private Type iDtsVirtualInputColumn100Type;
        private Type iDtsVirtualInputColumnCollection100Type;
        private Type iDtsVirtualInputColumn110Type;
        private Type iDtsVirtualInputColumnCollection110Type;
        private Type iDtsVirtualInputColumn120Type;
        private Type iDtsVirtualInputColumnCollection120Type;
        private Type scriptTaskType;
        private Type dmQueryTaskType;
        private Type executeSQLTaskType;
        private Type exec80PackageTaskType;
        private Type messageQueueTaskType;
        private Type activeXScriptTaskType;
        private Type asExecuteDDLTaskType;
        private Type dtsProcessingTaskType;
        private Type bulkInsertTaskType;
        private Type executeProcessType;
        private Type fileSystemTaskType;
        private Type ftpTaskType;
        private Type sendMailTaskType;
        private Type transferDatabaseTaskType;
        private Type transferErrorMessagesTaskType;
        private Type transferJobsTaskType;
        private Type transferLoginsTaskType;
        private Type transferStoredProceduresTaskType;
        private Type transferSqlServerObjectsTaskType;
        private Type wmiDataReaderTaskType;
        private Type wmiEventWatcherTaskType;
        private Type xmlTaskType;
        private Type dataProfilingTaskType;
        private Type dataCorrectionTaskType;
        private Type cdcControlTaskType;
        private Type cdcSourceType;
        private Type cdcSplitterType;
        private Type webServiceTaskType;
        private Type dtsWebMethodInfoType;
        private Type dtsParamInfoType;
        private Type arrayValueType;
        private Type complexValueType;
        private Type complexPropertyType;
        private Type dbMaintenanceBackupTaskType;
        private Type dbMaintenanceCheckIntegrityTaskType;
        private Type dbMaintenanceExecuteAgentJobTaskType;
        private Type dbMaintenanceTSQLExecuteTaskType;
        private Type dbMaintenanceHistoryCleanupTaskType;
        private Type dbMaintenanceFileCleanupTaskType;
        private Type dbMaintenanceNotifyOperatorTaskType;
        private Type dbMaintenanceReindexTaskType;
        private Type dbMaintenanceDefragmentIndexTaskType;
        private Type dbMaintenanceShrinkTaskType;
        private Type dbMaintenanceUpdateStatisticsTaskType;
        private Type executePackageTaskType;
        private Type iDtsParameterAssignment;
        private Type iDtsParameterAssignments;
        private Type profileRequestType;
        private Type columnParameterType;
        private Type integrationServices;

        #endregion

        /// <summary>
        /// A four-part product version parsed from a file version string, compared part by part.
        /// All four parts hold int.MinValue when parsing did not succeed. ToString turns known
        /// major and minor numbers into a release name and a service-pack level.
        /// </summary>
        internal class SsisDetailVersion : IComparable<SsisDetailVersion>
        {
            #region Private members
            /// <summary>
            /// Every part starts at int.MinValue, and both the parse and its catch set all four
            /// together. So checking the major part alone is enough to detect an unparsed value.
            /// </summary>
            private readonly int majorVersion = int.MinValue;
            private readonly int minorVersion = int.MinValue;
            private readonly int revision = int.MinValue;
            private readonly int build = int.MinValue;
            #endregion

            #region Constructors
            /// <summary>
            /// Leaves every part at int.MinValue, so IsIncorect is true. LoadAssemblies uses this
            /// when the libraries could not be loaded and no file version is available.
            /// </summary>
            internal SsisDetailVersion()
            {
            }

            /// <summary>
            /// Keeps the leading run of digits and dots and needs exactly four dot-separated parts.
            /// '11.0.2100.60 (build)' stops at the space and gives 11, 0, 2100 and 60. '10.50' has
            /// two parts, so every part stays unset. A null string, an empty part such as '9..1.0',
            /// or a number above int.MaxValue throws inside the try, and the catch resets every
            /// part.
            /// </summary>
            internal SsisDetailVersion(string s)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (char c in s)
                    {
                        // By operator precedence this reads as (digit) or dot. The first other
                        // character ends the scan, so any text after the number is ignored.
                        if (c >= '0' && c <= '9' || c == '.')
                        {
                            sb.Append(c);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // An empty scan splits into one empty part, so the length check fails quietly.
                    // The parts keep their int.MinValue start without any exception.
                    string[] v = sb.ToString().Split('.');
                    if (v.Length == 4)
                    {
                        this.majorVersion = int.Parse(v[0]);
                        this.minorVersion = int.Parse(v[1]);
                        this.revision = int.Parse(v[2]);
                        this.build = int.Parse(v[3]);
                    }
                }
                catch (Exception ex)
                {
                    // Builds an internal exception object from the parse failure without throwing
                    // it. It then restores the unparsed marker in all four parts, including any
                    // that were assigned before the failing part.
                    _=new SsisCompareInternalException(ex.Message, ex);
                    this.majorVersion = int.MinValue;
                    this.minorVersion = int.MinValue;
                    this.revision = int.MinValue;
                    this.build = int.MinValue;
                }
            }
            #endregion

            #region Properties
            public int MajorVersion
            {
                get { return this.majorVersion; }
            }

            public int MinorVersion
            {
                get { return this.minorVersion; }
            }

            public int Revision
            {
                get { return this.revision; }
            }

            public int Build
            {
                get { return this.build; }
            }

            /// <summary>
            /// True when parsing did not produce four numbers. LoadAssemblies only logs this case
            /// and goes on loading types.
            /// </summary>
            public bool IsIncorect
            {
                get { return (this.majorVersion == int.MinValue); }
            }
            #endregion

            #region ICompareable implementation
            /// <summary>
            /// Compares major, then minor, then revision, then build, and the first difference
            /// decides. An unparsed version sorts before every parsed one because its parts are
            /// int.MinValue. A null argument throws NullReferenceException when its field is read.
            /// </summary>
            public int CompareTo(SsisDetailVersion other)
            {
                int result = this.majorVersion.CompareTo(other.majorVersion);
                if (result != 0)
                {
                    return result;
                }

                result = this.minorVersion.CompareTo(other.minorVersion);
                if (result != 0)
                {
                    return result;
                }

                result = this.revision.CompareTo(other.revision);
                if (result != 0)
                {
                    return result;
                }

                result = this.build.CompareTo(other.build);

                return result;
            }
            #endregion

            #region Overrides
            /// <summary>
            /// Names 2005 (minor 0), 2008 (minor 0 or 50) and 2012 (minor 0), appends a level found
            /// from the revision, and gives 'Unknown' for other majors. For example, 9.0.3054.0
            /// gives 'MS SQL 2005 SP2+ (9.0.3054.0)'. The numbers are printed as integers, so
            /// '9.00' from the source string prints as '9.0'.
            /// </summary>
            public override string ToString()
            {
                StringBuilder result = new StringBuilder(32);
                switch (this.majorVersion)
                {
                    case 9:
                        result.Append("MS SQL 2005");
                        if (this.minorVersion == 0)
                        {
                            AppendLevel(result, this.revision, revisions2005, levelsRtm);
                        }

                        break;
                    case 10:
                        result.Append("MS SQL 2008");
                        if (this.minorVersion == 0)
                        {
                            AppendLevel(result, this.revision, revisions2008, levelsRtm);
                        }
                        else if (this.minorVersion == 50)
                        {
                            // Minor 50 selects the 2008 R2 table while the printed name stays 'MS
                            // SQL 2008'. Revision 2500 matches the second threshold exactly, so '
                            // SP1' is appended with no '+'.
                            AppendLevel(result, this.revision, revisions2008R2, levelsRtm);
                        }

                        break;
                    case 11:
                        result.Append("MS SQL 2012");
                        if (this.minorVersion == 0)
                        {
                            AppendLevel(result, this.revision, revisions2012, levels2012);
                        }

                        break;
                    // An unparsed version returns here, before the numeric suffix is added.
                    case int.MinValue:
                        return "Incorrect";
                    default:
                        result.Append("Unknown");
                        break;
                }

                result.AppendFormat(" ({0}.{1}.{2}.{3})", this.majorVersion, this.minorVersion, this.revision, this.build);
                return result.ToString();
            }
            #endregion

            #region Private methods
            /// <summary>
            /// Walks the thresholds from highest to lowest and appends the level of the first one
            /// the revision reaches, adding '+' when the revision is strictly above it. Example
            /// with the 2005 table: 3054 fails 5000 and 4035, meets 3042, and gives ' SP2+'. A
            /// revision below the lowest threshold appends nothing. levels must have at least as
            /// many entries as revisions.
            /// </summary>
            static private void AppendLevel(StringBuilder result, int revision, int[] revisions, string[] levels)
            {
                for (int i = revisions.Length - 1; i >= 0; i--)
                {
                    if (revision >= revisions[i])
                    {
                        result.Append(' ');
                        result.Append(levels[i]);
                        if (revision > revisions[i])
                        {
                            result.Append('+');
                        }

                        break;
                    }
                }
            }
            #endregion

            #region Private members2

            //SQL-Server versions  
            private static readonly int[] revisions2005 = { 1399, 2047, 3042, 4035, 5000 };
            /// <summary>
            /// Pairs by index with levelsRtm: 1600 is RTM, 2531 is SP1 and 4000 is SP2. Only the
            /// first three level names are used.
            /// </summary>
            private static readonly int[] revisions2008 = { 1600, 2531, 4000 };
            private static readonly int[] revisions2008R2 = { 1600, 2500 };
            /// <summary>
            /// Pairs by index with levels2012, four entries each, so 2100 or higher reads as RTM.
            /// </summary>
            private static readonly int[] revisions2012 = { 1103, 1440, 1750, 2100 };

            /// <summary>
            /// Five levels, matching the five 2005 thresholds. The shorter tables use only the
            /// leading entries.
            /// </summary>
            private static readonly string[] levelsRtm = { "RTM", "SP1", "SP2", "SP3", "SP4" };
            private static readonly string[] levels2012 = { "CTP1", "CTP3", "RC0", "RTM" };
            #endregion
        }

        #region Enums

        /// <summary>
        /// Positions in the AssemblyArray. Each value equals the index of the same library in the
        /// name lists, so adding or reordering members changes what every accessor returns. Values
        /// above 32 exist only in the 2008-and-later arrays, which is why their accessors check the
        /// release before indexing.
        /// </summary>
        private enum SsisLibIndex
        {
            ActiveXScriptTask, //0
            ADONETSrc, //1
            ASTasks, //2 
            BulkInsertTask, //3 
            DataReaderDest, //4 
            DmQueryTask, //5 
            DTSPipelineWrap, //6 
            DTSRuntimeWrap, //7
            Exec80PackageTask, //8 
            ExecProcTask, //9 
            FileSystemTask, //10 
            FtpTask, //11
            MaintenancePlanTasks, //12 
            ManagedDTS, //13 
            MSMQTask, //14
            PipelineHost, //15 
            ScriptTask, //16 
            SendMailTask, //17 
            SqlCEDest, //18 
            SQLTask, //19 
            TransferDatabasesTask, //20 
            TransferErrorMessagesTask, //21 
            TransferJobsTask, //22
            TransferLoginsTask, //23 
            TransferSqlServerObjectsTask, //24
            TransferStoredProceduresTask, //25 
            TxScript, //26 
            WebServiceTask, //27
            WMIDRTask, //28 
            WMIEWTask, //29 
            XMLSrc, //30 
            XmlTask, //31 
            /// <summary>
            /// Named ExecutePackageTaskLib here, but it reads the ExecPackageTaskWrap entry at
            /// index 32 in every list.
            /// </summary>
            ExecutePackageTaskLib, //32

            ADONETDest, //33 
            DataProfilingTask, //34 
            DataProfiler, //35 
            ExpressionTask, //36 
            CdcControlTask, //37 
            CdcSplit, //38 
            CdcSource, //39 
            DataCorrection, //40 
            DataQualityConnectionManager, //41 
            IntegrationServices, //42 
            /// <summary>
            /// Takes the implicit value 43, matching the ConnectionInfo entry of the 2012-and-later
            /// lists.
            /// </summary>
            ConnectionInfo,
        }

        public enum AssembliesLoadWayType
        {
            None,
            Dynamic,
            Local,
            Mixed
        }

        #endregion

        /// <summary>
        /// Fixed-size slots for loaded libraries, together with the name list used to fill them.
        /// The name list decides whether an empty slot is allowed. The name field is used only in
        /// the out-of-range error text.
        /// </summary>
        public class AssemblyArray
        {
            #region Private members
            readonly private string name;
            readonly private Assembly[] assemblies;
            readonly private string[] libraryNames;
            #endregion

            #region Constructors
            /// <summary>
            /// capacity can be smaller than the name list, so only the leading names get slots. The
            /// name list needs at least capacity entries, or the getter's name lookup throws. A
            /// null list is accepted when capacity is 0, because nothing is then indexed.
            /// </summary>
            public AssemblyArray(string name, int capacity, string[] libraryNames)
            {
                this.name = name;
                this.assemblies = new Assembly[capacity];
                this.libraryNames = libraryNames;
            }
            #endregion

            #region Public methods
            /// <summary>
            /// Reading works as follows. An index outside 0 to Length-1 throws an initialization
            /// fault. A loaded slot is returned as is. An empty slot returns null only when its
            /// name is null or empty, meaning the release does not use that library. An empty slot
            /// that has a name throws the could-not-load fault. So every accessor returns a usable
            /// assembly or an intended null, or throws.
            /// </summary>
            public Assembly this[int index]
            {
                get
                {
                    if (index < 0 || index >= this.Length)
                    {
                        throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.CriticalError,
                                                                       String.Format(CultureInfo.InvariantCulture,
                                                                                     Properties.Resources.ASSEMBLYWRONGINDEX,
                                                                                     index, name, Length));
                    }

                    if (assemblies[index] != null)
                    {
                        return assemblies[index];
                    }

                    if (assemblies[index] == null && string.IsNullOrEmpty(libraryNames[index]))
                    {
                        return null;
                    }

                    throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.CriticalError,
                                                         String.Format(CultureInfo.InvariantCulture, Properties.Resources.COULDNOTLOADASSAMBLY, libraryNames[index]));
                }
                // The setter has no range check of its own; an out-of-range index throws the
                // runtime's IndexOutOfRangeException.
                set { this.assemblies[index] = value; }
            }

            public int Length
            {
                get { return this.assemblies.Length; }
            }
            #endregion
        }

        #region Properties
        /// <summary>
        /// The release this manager serves, fixed at construction. It picks the name list, the
        /// capacity and the strong-name template.
        /// </summary>
        public SsisVersion Version
        {
            get { return this.version; }
        }

        /// <summary>
        /// Mirrors the result of the last LoadDllFromServer call. Initialize keeps only managers
        /// for which this was true and the type setup succeeded.
        /// </summary>
        public bool IsServerDllAccess
        {
            get { return this.isServerDllAccess; }
        }

        /// <summary>
        /// Initialize sets this through an object initializer before loading, so every Log line
        /// from LoadAssemblies reaches the sink.
        /// </summary>
        public IProgressInfo ProgressInfo
        {
            get { return this.progressInfo; }
            set { this.progressInfo = value; }
        }

        /// <summary>
        /// Calls Assembly.Load for every non-empty name in the release's list, not only the loaded
        /// range, and returns false on the first FileNotFoundException after logging it. Other load
        /// errors are not caught and reach the caller. Each successful call loads the library into
        /// the current domain as a side effect. For a release without a name list, LibraryNames is
        /// null and reading its length throws.
        /// </summary>
        public bool IsDynamicAssembliesExist
        {
            get
            {
                for (int i = 0; i < this.LibraryNames.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(this.LibraryNames[i]))
                    {
                        string assemblyFullName = this.GetAssemblyFullName(this.LibraryNames[i]);

                        try
                        {
                            Assembly.Load(assemblyFullName);
                        }
                        catch (FileNotFoundException)
                        {
                            // The first placeholder gets the library name and the second the
                            // release.
                            this.Log("IsDynamicAssemliesExist. Error '{0}' for '{1}'", this.LibraryNames[i], this.version);
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Checks that the release's script-hosting library can be loaded: VSAHosting for 2005,
        /// VSTAScriptingLib for 2008 through 2019. The zero value of SsisVersion skips the check
        /// and gives false. Any exception while building the name or loading gives false and logs
        /// the name being tried. A release in neither case adds no names, so the loop does nothing
        /// and the result is true.
        /// </summary>
        public bool IsXMOComponentInstalled
        {
            get
            {
                var result = false;
                if (this.version != default(SsisVersion))
                {
                    string libraryFullName = string.Empty;
                    var libs = new List<string>();
                    try
                    {
                        switch (this.version)
                        {
                            case SsisVersion.MsSql2005:
                                libs.Add(this.GetAssemblyFullName("Microsoft.SqlServer.VSAHosting"));
                                break;
                            case SsisVersion.MsSql2008:
                            case SsisVersion.MsSql2012:
                            case SsisVersion.MsSql2014:
                            case SsisVersion.MsSql2016:
                            case SsisVersion.MsSql2017:
                            case SsisVersion.MsSql2019:
                                libs.Add(this.GetAssemblyFullName("Microsoft.SqlServer.VSTAScriptingLib"));
                                break;
                        }

                        foreach (string lib in libs)
                        {
                            // Stored before the call so the catch can log which name failed.
                            libraryFullName = lib;
                            Assembly.Load(libraryFullName);
                        }

                        result = true;
                    }
                    catch (Exception ex)
                    {
                        _=new SsisCompareInternalException(ex.Message, ex);
                        this.Log("Could not load assembly '{0}' for '{1}'", libraryFullName, this.version);
                        result = false;
                    }
                }

                // Logged on every call, including the skipped zero-value case.
                this.Log("IsXMOComponentInstalled for '{0}' is '{1}'", this.version, result);

                return result;
            }
        }
        #endregion

        #region Types

        #region Microsoft.SqlServer.Dts.Runtime types

        /// <summary>
        /// The getters below return fields set by InitializeTypes. Each is null before a successful
        /// LoadAssemblies, and also when the named type is missing from the loaded library.
        /// </summary>
        public Type PackageType
        {
            get { return this.packageType; }
        }

        public Type PackageInfoType
        {
            get { return this.packageInfoType; }
        }

        public Type ApplicationType
        {
            get { return this.applicationType; }
        }

        public Type DtsProtectionLevelType
        {
            get { return this.dtsProtectionLevelType; }
        }

        public Type DtsRuntimeExceptionType
        {
            get { return this.dtsRuntimeExceptionType; }
        }

        public Type DtsGenericExceptionType
        {
            get { return this.dtsGenericExceptionType; }
        }

        public Type HResultsType
        {
            get { return this.hResultsType; }
        }

        public Type DtsObjectType
        {
            get { return this.dtsObjectType; }
        }

        public Type DtsPropertyType
        {
            get { return this.dtsPropertyType; }
        }

        public Type VariableType
        {
            get { return this.variableType; }
        }

        public Type DtsReadOnlyCollectionBaseType
        {
            get { return this.dtsReadOnlyCollectionBaseType; }
        }

        public Type DtsContainerType
        {
            get { return this.dtsContainerType; }
        }

        public Type ForEachLoopType
        {
            get { return this.forEachLoopType; }
        }

        public Type ForEachEnumeratorHostType
        {
            get { return this.forEachEnumeratorHostType; }
        }

        public Type ConnectionManagerType
        {
            get { return this.connectionManagerType; }
        }

        public Type ForEachVariableMappingType
        {
            get { return this.forEachVariableMappingType; }
        }

        public Type ForEachVariableMappingsType
        {
            get { return this.forEachVariableMappingsType; }
        }

        public Type ForEachItemType
        {
            get { return this.forEachItemType; }
        }

        public Type ForEachItemsType
        {
            get { return this.forEachItemsType; }
        }

        public Type PrecedenceConstraintType
        {
            get { return this.precedenceConstraintType; }
        }

        public Type IDtsNameType
        {
            get { return this.iDtsNameType; }
        }

        public Type EventInfoType
        {
            get { return this.eventInfoType; }
        }

        public Type LogEntryInfoType
        {
            get { return this.logEntryInfoType; }
        }

        public Type TaskHostType
        {
            get { return this.taskHostType; }
        }

        public Type TaskType
        {
            get { return this.taskType; }
        }

        public Type LoggingOptionsType
        {
            get { return this.loggingOptionsType; }
        }

        public Type DtsEventColumnFilterType
        {
            get { return this.dtsEventColumnFilterType; }
        }

        public Type DtsErrorType
        {
            get { return this.dtsErrorType; }
        }

        public Type DtsErrorsType
        {
            get { return this.dtsErrorsType; }
        }

        public Type DtsEventHandlerType
        {
            get { return this.dtsEventHandlerType; }
        }

        public Type LogProviderType
        {
            get { return this.logProviderType; }
        }

        public Type ForLoopType
        {
            get { return this.forLoopType; }
        }

        public Type SequenceType
        {
            get { return this.sequenceType; }
        }

        public Type DtsPackageInfoFlagsType
        {
            get { return this.dtsPackageInfoFlagsType; }
        }

        #endregion

        #region Microsoft.SqlServer.Dts.Runtime.Wrapper types

        /// <summary>
        /// Runtime wrapper interfaces. The 90 and 100 getters hold types looked up under their own
        /// names. The 110 and 120 getters hold the same Type objects as the 100 getters, because
        /// InitializeTypes looks them up under the 100 names.
        /// </summary>
        public Type IDtsConnectionManagerFlatFile90Type
        {
            get { return this.iDtsConnectionManagerFlatFile90Type; }
        }

        public Type IDTSConnectionManagerFlatFileColumn90Type
        {
            get { return this.iDTSConnectionManagerFlatFileColumn90Type; }
        }

        public Type IDtsConnectionManagerFlatFile100Type
        {
            get { return this.iDtsConnectionManagerFlatFile100Type; }
        }

        public Type IDTSConnectionManagerFlatFileColumn100Type
        {
            get { return this.iDTSConnectionManagerFlatFileColumn100Type; }
        }

        /// <summary>
        /// Cache connection types exist only from 100 on; there is no 90 field.
        /// </summary>
        public Type IDtsConnectionManagerCache100Type
        {
            get { return this.iDtsConnectionManagerCache100Type; }
        }

        public Type IDtsConnectionManagerCacheColumn100Type
        {
            get { return this.iDtsConnectionManagerCacheColumn100Type; }
        }

        /// <summary>
        /// Equal to IDtsConnectionManagerFlatFile100Type, as are the other 110 and 120 getters in
        /// this group.
        /// </summary>
        public Type IDtsConnectionManagerFlatFile110Type
        {
            get { return this.iDtsConnectionManagerFlatFile110Type; }
        }

        public Type IDTSConnectionManagerFlatFileColumn110Type
        {
            get { return this.iDTSConnectionManagerFlatFileColumn110Type; }
        }

        public Type IDtsConnectionManagerCache110Type
        {
            get { return this.iDtsConnectionManagerCache110Type; }
        }

        public Type IDtsConnectionManagerCacheColumn110Type
        {
            get { return this.iDtsConnectionManagerCacheColumn110Type; }
        }

        public Type IDtsConnectionManagerFlatFile120Type
        {
            get { return this.iDtsConnectionManagerFlatFile120Type; }
        }

        public Type IDTSConnectionManagerFlatFileColumn120Type
        {
            get { return this.iDTSConnectionManagerFlatFileColumn120Type; }
        }

        public Type IDtsConnectionManagerCache120Type
        {
            get { return this.iDtsConnectionManagerCache120Type; }
        }

        public Type IDtsConnectionManagerCacheColumn120Type
        {
            get { return this.iDtsConnectionManagerCacheColumn120Type; }
        }

        #endregion

        #region PipelineComponents types

        /// <summary>
        /// Pipeline component types, each read from its own library.
        /// </summary>
        public Type DataReaderSourceAdapterType
        {
            get { return this.dataReaderSourceAdapterType; }
        }

        public Type DataReaderDestinationAdapterType
        {
            get { return this.dataReaderDestinationAdapterType; }
        }

        public Type XmlSourceAdapterType
        {
            get { return this.xmlSourceAdapterType; }
        }

        public Type ScriptComponentHostType
        {
            get { return this.scriptComponentHostType; }
        }

        public Type SqlCEDestinationAdapterType
        {
            get { return this.sqlCEDestinationAdapterType; }
        }

        /// <summary>
        /// Null for 2005, where the ADO.NET destination slot does not exist.
        /// </summary>
        public Type AdoNetDestinationType
        {
            get { return this.adoNetDestinationType; }
        }

        public Type MainPipeType
        {
            get { return this.mainPipeType; }
        }

        #endregion

        #region PipelineComponents types

        /// <summary>
        /// Pipeline wrapper interfaces in 90, 100, 110 and 120 forms. Code that picks a form by
        /// release gets the 100 type for 110 and 120.
        /// </summary>
        public Type IDtsInput90Type
        {
            get { return this.iDtsInput90Type; }
        }

        public Type IDtsInputCollection90Type
        {
            get { return this.iDtsInputCollection90Type; }
        }

        public Type IDtsInput100Type
        {
            get { return this.iDtsInput100Type; }
        }

        public Type IDtsInputCollection100Type
        {
            get { return this.iDtsInputCollection100Type; }
        }

        public Type IDtsInput110Type
        {
            get { return this.iDtsInput110Type; }
        }

        public Type IDtsInputCollection110Type
        {
            get { return this.iDtsInputCollection110Type; }
        }

        public Type IDtsInput120Type
        {
            get { return this.iDtsInput120Type; }
        }

        public Type IDtsInputCollection120Type
        {
            get { return this.iDtsInputCollection120Type; }
        }

        /// <summary>
        /// Column interfaces follow the same rule: the 110 and 120 forms resolve to the 100 type.
        /// </summary>
        public Type IDtsInputColumn90Type
        {
            get { return this.iDtsInputColumn90Type; }
        }

        public Type IDtsInputColumnCollection90Type
        {
            get { return this.iDtsInputColumnCollection90Type; }
        }

        public Type IDtsInputColumn100Type
        {
            get { return this.iDtsInputColumn100Type; }
        }

        public Type IDtsInputColumnCollection100Type
        {
            get { return this.iDtsInputColumnCollection100Type; }
        }

        public Type IDtsInputColumn110Type
        {
            get { return this.iDtsInputColumn110Type; }
        }

        public Type IDtsInputColumnCollection110Type
        {
            get { return this.iDtsInputColumnCollection110Type; }
        }

        public Type IDtsInputColumn120Type
        {
            get { return this.iDtsInputColumn120Type; }
        }

        public Type IDtsInputColumnCollection120Type
        {
            get { return this.iDtsInputColumnCollection120Type; }
        }

        /// <summary>
        /// Output and output-column interfaces, with the same 90 and 100 lookups and 110 and 120
        /// reuse.
        /// </summary>
        public Type IDtsOutput90Type
        {
            get { return this.iDtsOutput90Type; }
        }

        public Type IDtsOutputCollection90Type
        {
            get { return this.iDtsOutputCollection90Type; }
        }

        public Type IDtsOutput100Type
        {
            get { return this.iDtsOutput100Type; }
        }

        public Type IDtsOutputCollection100Type
        {
            get { return this.iDtsOutputCollection100Type; }
        }

        public Type IDtsOutput110Type
        {
            get { return this.iDtsOutput110Type; }
        }

        public Type IDtsOutputCollection110Type
        {
            get { return this.iDtsOutputCollection110Type; }
        }

        public Type IDtsOutput120Type
        {
            get { return this.iDtsOutput120Type; }
        }

        public Type IDtsOutputCollection120Type
        {
            get { return this.iDtsOutputCollection120Type; }
        }

        public Type IDtsOutputColumn90Type
        {
            get { return this.iDtsOutputColumn90Type; }
        }

        public Type IDtsOutputColumnCollection90Type
        {
            get { return this.iDtsOutputColumnCollection90Type; }
        }

        public Type IDtsOutputColumn100Type
        {
            get { return this.iDtsOutputColumn100Type; }
        }

        public Type IDtsOutputColumnCollection100Type
        {
            get { return this.iDtsOutputColumnCollection100Type; }
        }

        public Type IDtsOutputColumn110Type
        {
            get { return this.iDtsOutputColumn110Type; }
        }

        public Type IDtsOutputColumnCollection110Type
        {
            get { return this.iDtsOutputColumnCollection110Type; }
        }

        public Type IDtsOutputColumn120Type
        {
            get { return this.iDtsOutputColumn120Type; }
        }

        public Type IDtsOutputColumnCollection120Type
        {
            get { return this.iDtsOutputColumnCollection120Type; }
        }

        /// <summary>
        /// Path interfaces: the 110 and 120 forms return the same Type as the 100 form.
        /// </summary>
        public Type IDtsPath90Type
        {
            get { return this.iDtsPath90Type; }
        }

        public Type IDtsPathCollection90Type
        {
            get { return this.iDtsPathCollection90Type; }
        }

        public Type IDtsPath100Type
        {
            get { return this.iDtsPath100Type; }
        }

        public Type IDtsPathCollection100Type
        {
            get { return this.iDtsPathCollection100Type; }
        }

        public Type IDtsPath110Type
        {
            get { return this.iDtsPath110Type; }
        }

        public Type IDtsPathCollection110Type
        {
            get { return this.iDtsPathCollection110Type; }
        }

        public Type IDtsPath120Type
        {
            get { return this.iDtsPath120Type; }
        }

        public Type IDtsPathCollection120Type
        {
            get { return this.iDtsPathCollection120Type; }
        }

        /// <summary>
        /// IDTSObject has no collection counterpart; the 110 and 120 getters return the 100 type.
        /// </summary>
        public Type IDtsObject90Type
        {
            get { return this.iDtsObject90Type; }
        }

        public Type IDtsObject100Type
        {
            get { return this.iDtsObject100Type; }
        }

        public Type IDtsObject110Type
        {
            get { return this.iDtsObject110Type; }
        }

        public Type IDtsObject120Type
        {
            get { return this.iDtsObject120Type; }
        }

        /// <summary>
        /// Custom property interfaces and their collections, with the 110 and 120 forms reusing the
        /// 100 lookups.
        /// </summary>
        public Type IDtsCustomProperty90Type
        {
            get { return this.iDtsCustomProperty90Type; }
        }

        public Type IDtsCustomPropertyCollection90Type
        {
            get { return this.iDtsCustomPropertyCollection90Type; }
        }

        public Type IDtsCustomProperty100Type
        {
            get { return this.iDtsCustomProperty100Type; }
        }

        public Type IDtsCustomPropertyCollection100Type
        {
            get { return this.iDtsCustomPropertyCollection100Type; }
        }

        public Type IDtsCustomProperty110Type
        {
            get { return this.iDtsCustomProperty110Type; }
        }

        public Type IDtsCustomPropertyCollection110Type
        {
            get { return this.iDtsCustomPropertyCollection110Type; }
        }

        public Type IDtsCustomProperty120Type
        {
            get { return this.iDtsCustomProperty120Type; }
        }

        public Type IDtsCustomPropertyCollection120Type
        {
            get { return this.iDtsCustomPropertyCollection120Type; }
        }

        /// <summary>
        /// Component metadata interfaces, from the pipeline wrapper library like the groups around
        /// them.
        /// </summary>
        public Type IDtsComponentMetaData90Type
        {
            get { return this.iDtsComponentMetaData90Type; }
        }

        public Type IDtsComponentMetaDataCollection90Type
        {
            get { return this.iDtsComponentMetaDataCollection90Type; }
        }

        public Type IDtsComponentMetaData100Type
        {
            get { return this.iDtsComponentMetaData100Type; }
        }

        public Type IDtsComponentMetaDataCollection100Type
        {
            get { return this.iDtsComponentMetaDataCollection100Type; }
        }

        public Type IDtsComponentMetaData110Type
        {
            get { return this.iDtsComponentMetaData110Type; }
        }

        public Type IDtsComponentMetaDataCollection110Type
        {
            get { return this.iDtsComponentMetaDataCollection110Type; }
        }

        public Type IDtsComponentMetaData120Type
        {
            get { return this.iDtsComponentMetaData120Type; }
        }

        public Type IDtsComponentMetaDataCollection120Type
        {
            get { return this.iDtsComponentMetaDataCollection120Type; }
        }

        public Type IDtsExternalMetadataColumn90Type
        {
            get { return this.iDtsExternalMetadataColumn90Type; }
        }

        public Type IDtsExternalMetadataColumnCollection90Type
        {
            get { return this.iDtsExternalMetadataColumnCollection90Type; }
        }

        public Type IDtsExternalMetadataColumn100Type
        {
            get { return this.iDtsExternalMetadataColumn100Type; }
        }

        public Type IDtsExternalMetadataColumnCollection100Type
        {
            get { return this.iDtsExternalMetadataColumnCollection100Type; }
        }

        public Type IDtsExternalMetadataColumn110Type
        {
            get { return this.iDtsExternalMetadataColumn110Type; }
        }

        public Type IDtsExternalMetadataColumnCollection110Type
        {
            get { return this.iDtsExternalMetadataColumnCollection110Type; }
        }

        public Type IDtsExternalMetadataColumn120Type
        {
            get { return this.iDtsExternalMetadataColumn120Type; }
        }

        public Type IDtsExternalMetadataColumnCollection120Type
        {
            get { return this.iDtsExternalMetadataColumnCollection120Type; }
        }

        /// <summary>
        /// Friendly enum interfaces, with the same reuse of the 100 lookups for 110 and 120.
        /// </summary>
        public Type IDtsFriendlyEnum90Type
        {
            get { return this.iDtsFriendlyEnum90Type; }
        }

        public Type IDtsFriendlyEnumCollection90Type
        {
            get { return this.iDtsFriendlyEnumCollection90Type; }
        }

        public Type IDtsFriendlyEnum100Type
        {
            get { return this.iDtsFriendlyEnum100Type; }
        }

        public Type IDtsFriendlyEnumCollection100Type
        {
            get { return this.iDtsFriendlyEnumCollection100Type; }
        }

        public Type IDtsFriendlyEnum110Type
        {
            get { return this.iDtsFriendlyEnum110Type; }
        }

        public Type IDtsFriendlyEnumCollection110Type
        {
            get { return this.iDtsFriendlyEnumCollection110Type; }
        }

        public Type IDtsFriendlyEnum120Type
        {
            get { return this.iDtsFriendlyEnum120Type; }
        }

        public Type IDtsFriendlyEnumCollection120Type
        {
            get { return this.iDtsFriendlyEnumCollection120Type; }
        }

        /// <summary>
        /// Runtime connection interfaces; 110 and 120 resolve to the 100 type.
        /// </summary>
        public Type IDtsRuntimeConnection90Type
        {
            get { return this.iDtsRuntimeConnection90Type; }
        }

        public Type IDtsRuntimeConnectionCollection90Type
        {
            get { return this.iDtsRuntimeConnectionCollection90Type; }
        }

        public Type IDtsRuntimeConnection100Type
        {
            get { return this.iDtsRuntimeConnection100Type; }
        }

        public Type IDtsRuntimeConnectionCollection100Type
        {
            get { return this.iDtsRuntimeConnectionCollection100Type; }
        }

        public Type IDtsRuntimeConnection110Type
        {
            get { return this.iDtsRuntimeConnection110Type; }
        }

        public Type IDtsRuntimeConnectionCollection110Type
        {
            get { return this.iDtsRuntimeConnectionCollection110Type; }
        }

        public Type IDtsRuntimeConnection120Type
        {
            get { return this.iDtsRuntimeConnection120Type; }
        }

        public Type IDtsRuntimeConnectionCollection120Type
        {
            get { return this.iDtsRuntimeConnectionCollection120Type; }
        }

        /// <summary>
        /// Virtual input column interfaces, the last pipeline wrapper group. 110 and 120 resolve to
        /// the 100 type.
        /// </summary>
        public Type IDtsVirtualInputColumn90Type
        {
            get { return this.iDtsVirtualInputColumn90Type; }
        }

        public Type IDtsVirtualInputColumnCollection90Type
        {
            get { return this.iDtsVirtualInputColumnCollection90Type; }
        }

        public Type IDtsVirtualInputColumn100Type
        {
            get { return this.iDtsVirtualInputColumn100Type; }
        }

        public Type IDtsVirtualInputColumnCollection100Type
        {
            get { return this.iDtsVirtualInputColumnCollection100Type; }
        }

        public Type IDtsVirtualInputColumn110Type
        {
            get { return this.iDtsVirtualInputColumn110Type; }
        }

        public Type IDtsVirtualInputColumnCollection110Type
        {
            get { return this.iDtsVirtualInputColumnCollection110Type; }
        }

        public Type IDtsVirtualInputColumn120Type
        {
            get { return this.iDtsVirtualInputColumn120Type; }
        }

        public Type IDtsVirtualInputColumnCollection120Type
        {
            get { return this.iDtsVirtualInputColumnCollection120Type; }
        }

        #endregion

        #region SSIS2005 types

        #region TaskTypes

        /// <summary>
        /// Task types. The ActiveX script and Exec80 package types are null from 2012 on, matching
        /// the null entries at indices 0 and 8 in those lists.
        /// </summary>
        public Type ScriptTaskType
        {
            get { return this.scriptTaskType; }
        }

        public Type DmQueryTaskType
        {
            get { return this.dmQueryTaskType; }
        }

        public Type ExecuteSQLTaskType
        {
            get { return this.executeSQLTaskType; }
        }

        public Type Exec80PackageTaskType
        {
            get { return this.exec80PackageTaskType; }
        }

        public Type MessageQueueTaskType
        {
            get { return this.messageQueueTaskType; }
        }

        public Type ActiveXScriptTaskType
        {
            get { return this.activeXScriptTaskType; }
        }

        public Type ASExecuteDDLTaskType
        {
            get { return this.asExecuteDDLTaskType; }
        }

        public Type DTSProcessingTaskType
        {
            get { return this.dtsProcessingTaskType; }
        }

        public Type BulkInsertTaskType
        {
            get { return this.bulkInsertTaskType; }
        }

        public Type ExecuteProcessType
        {
            get { return this.executeProcessType; }
        }

        public Type FileSystemTaskType
        {
            get { return this.fileSystemTaskType; }
        }

        public Type FtpTaskType
        {
            get { return this.ftpTaskType; }
        }

        public Type SendMailTaskType
        {
            get { return this.sendMailTaskType; }
        }

        public Type TransferDatabaseTaskType
        {
            get { return this.transferDatabaseTaskType; }
        }

        public Type TransferErrorMessagesTaskType
        {
            get { return this.transferErrorMessagesTaskType; }
        }

        public Type TransferJobsTaskType
        {
            get { return this.transferJobsTaskType; }
        }

        public Type TransferLoginsTaskType
        {
            get { return this.transferLoginsTaskType; }
        }

        public Type TransferStoredProceduresTaskType
        {
            get { return this.transferStoredProceduresTaskType; }
        }

        public Type TransferSqlServerObjectsTaskType
        {
            get { return this.transferSqlServerObjectsTaskType; }
        }

        public Type WmiDataReaderTaskType
        {
            get { return this.wmiDataReaderTaskType; }
        }

        public Type WmiEventWatcherTaskType
        {
            get { return this.wmiEventWatcherTaskType; }
        }

        public Type XmlTaskType
        {
            get { return this.xmlTaskType; }
        }

        #endregion

        #region 2008 version
        /// <summary>
        /// Null for 2005. The data correction and CDC types below sit in this region but are null
        /// below 2012.
        /// </summary>
        public Type DataProfilingTaskType
        {
            get { return this.dataProfilingTaskType; }
        }

        public Type DataCorrectionTaskType
        {
            get { return this.dataCorrectionTaskType; }
        }

        public Type CdcControlTaskType
        {
            get { return this.cdcControlTaskType; }
        }

        public Type CdcSourceType
        {
            get { return this.cdcSourceType; }
        }

        public Type CdcSplitterType
        {
            get { return this.cdcSplitterType; }
        }

        #region WebServiceTask Component

        /// <summary>
        /// The web service task and its supporting value types, all read from the WebServiceTask
        /// library.
        /// </summary>
        public Type WebServiceTaskType
        {
            get { return this.webServiceTaskType; }
        }

        public Type DtsWebMethodInfoType
        {
            get { return this.dtsWebMethodInfoType; }
        }

        public Type DtsParamInfoType
        {
            get { return this.dtsParamInfoType; }
        }

        public Type ArrayValueType
        {
            get { return this.arrayValueType; }
        }

        public Type ComplexValueType
        {
            get { return this.complexValueType; }
        }

        public Type ComplexPropertyType
        {
            get { return this.complexPropertyType; }
        }

        #endregion

        #region MaintenancePlanTasks Component

        /// <summary>
        /// Maintenance plan task types, all read from the MaintenancePlanTasks library, which also
        /// supplies the file version parsed into the detailed release.
        /// </summary>
        public Type DbMaintenanceBackupTaskType
        {
            get { return this.dbMaintenanceBackupTaskType; }
        }

        public Type DbMaintenanceCheckIntegrityTaskType
        {
            get { return this.dbMaintenanceCheckIntegrityTaskType; }
        }

        public Type DbMaintenanceExecuteAgentJobTaskType
        {
            get { return this.dbMaintenanceExecuteAgentJobTaskType; }
        }

        public Type DbMaintenanceTSQLExecuteTaskType
        {
            get { return this.dbMaintenanceTSQLExecuteTaskType; }
        }

        public Type DbMaintenanceHistoryCleanupTaskType
        {
            get { return this.dbMaintenanceHistoryCleanupTaskType; }
        }

        public Type DbMaintenanceFileCleanupTaskType
        {
            get { return this.dbMaintenanceFileCleanupTaskType; }
        }

        public Type DbMaintenanceNotifyOperatorTaskType
        {
            get { return this.dbMaintenanceNotifyOperatorTaskType; }
        }

        public Type DbMaintenanceReindexTaskType
        {
            get { return this.dbMaintenanceReindexTaskType; }
        }

        public Type DbMaintenanceDefragmentIndexTaskType
        {
            get { return this.dbMaintenanceDefragmentIndexTaskType; }
        }

        public Type DbMaintenanceShrinkTaskType
        {
            get { return this.dbMaintenanceShrinkTaskType; }
        }

        public Type DbMaintenanceUpdateStatisticsTaskType
        {
            get { return this.dbMaintenanceUpdateStatisticsTaskType; }
        }

        #endregion

        #region ExecutePackageTask Component

        public Type ExecutePackageTaskType
        {
            get { return this.executePackageTaskType; }
        }

        /// <summary>
        /// Null below 2012; only then is the ExecutePackageTask library queried for the parameter
        /// assignment interfaces.
        /// </summary>
        public Type IDtsParameterAssignment
        {
            get { return this.iDtsParameterAssignment; }
        }

        public Type IDtsParameterAssignments
        {
            get { return this.iDtsParameterAssignments; }
        }
        #endregion

        #endregion

        #region 2012 version or greater
        /// <summary>
        /// Set only for 2012, 2014, 2016, 2017 and 2019; null for earlier releases.
        /// </summary>
        public Type IntegrationServices
        {
            get { return this.integrationServices; }
        }
        #endregion

        #region 2008-2008 R2 version

        /// <summary>
        /// Null for 2005; for 2008 and later it is read from the DataProfiler library.
        /// </summary>
        public Type ProfileRequestType
        {
            get { return this.profileRequestType; }
        }

        public Type ColumnParameterType
        {
            get { return this.columnParameterType; }
        }

        #endregion
        #endregion

        #endregion

        #region Assemblies

        /// <summary>
        /// The assembly accessors read through the AssemblyArray indexer. They throw when a named
        /// library did not load and return null for an intentionally empty name. This one returns
        /// null from 2012 on without indexing, and index 0 is null in those lists anyway.
        /// </summary>
        internal Assembly ActiveXScriptTaskAssembly
        {
            get
            {
                if (this.version >= SsisVersion.MsSql2012)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.ActiveXScriptTask];
            }
        }

        /// <summary>
        /// Unguarded accessors like this one are valid for every release, because indices 1 to 32
        /// fit within every capacity.
        /// </summary>
        internal Assembly ADONETSrcAssembly
        {
            get { return assemblies[(int)SsisLibIndex.ADONETSrc]; }
        }

        internal Assembly ASTasksAssembly
        {
            get { return assemblies[(int)SsisLibIndex.ASTasks]; }
        }

        internal Assembly BulkInsertTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.BulkInsertTask]; }
        }

        internal Assembly DataReaderDestAssembly
        {
            get { return assemblies[(int)SsisLibIndex.DataReaderDest]; }
        }

        internal Assembly DmQueryTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.DmQueryTask]; }
        }

        internal Assembly DTSPipelineWrapAssembly
        {
            get { return assemblies[(int)SsisLibIndex.DTSPipelineWrap]; }
        }

        internal Assembly DTSRuntimeWrapAssembly
        {
            get { return assemblies[(int)SsisLibIndex.DTSRuntimeWrap]; }
        }

        /// <summary>
        /// Same gate as ActiveXScriptTaskAssembly; index 8 is null in the 2012-and-later lists.
        /// </summary>
        internal Assembly Exec80PackageTaskAssembly
        {
            get
            {
                if (this.version >= SsisVersion.MsSql2012)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.Exec80PackageTask];
            }
        }

        internal Assembly ExecProcTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.ExecProcTask]; }
        }

        internal Assembly FileSystemTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.FileSystemTask]; }
        }

        internal Assembly FtpTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.FtpTask]; }
        }

        internal Assembly MaintenancePlanTasksAssembly
        {
            get { return assemblies[(int)SsisLibIndex.MaintenancePlanTasks]; }
        }

        /// <summary>
        /// The only public assembly accessor. InitializeTypes reads all runtime object model types
        /// from it.
        /// </summary>
        public Assembly ManagedDTSAssembly
        {
            get { return assemblies[(int)SsisLibIndex.ManagedDTS]; }
        }

        internal Assembly MSMQTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.MSMQTask]; }
        }

        internal Assembly PipelineHostAssembly
        {
            get { return assemblies[(int)SsisLibIndex.PipelineHost]; }
        }

        internal Assembly ScriptTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.ScriptTask]; }
        }

        internal Assembly SendMailTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.SendMailTask]; }
        }

        internal Assembly SqlCEDestTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.SqlCEDest]; }
        }

        internal Assembly SQLTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.SQLTask]; }
        }

        internal Assembly TransferDatabasesTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TransferDatabasesTask]; }
        }

        internal Assembly TransferErrorMessagesTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TransferErrorMessagesTask]; }
        }

        internal Assembly TransferJobsTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TransferJobsTask]; }
        }

        internal Assembly TransferLoginsTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TransferLoginsTask]; }
        }

        internal Assembly TransferSqlServerObjectsTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TransferSqlServerObjectsTask]; }
        }

        internal Assembly TransferStoredProceduresTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TransferStoredProceduresTask]; }
        }

        internal Assembly TxScriptAssembly
        {
            get { return assemblies[(int)SsisLibIndex.TxScript]; }
        }

        internal Assembly WebServiceTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.WebServiceTask]; }
        }

        internal Assembly WMIDRTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.WMIDRTask]; }
        }

        internal Assembly WMIEWTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.WMIEWTask]; }
        }

        internal Assembly XMLSrcAssembly
        {
            get { return assemblies[(int)SsisLibIndex.XMLSrc]; }
        }

        internal Assembly XmlTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.XmlTask]; }
        }

        /// <summary>
        /// Index 32 holds ExecPackageTaskWrap in every list, so no release gate is needed.
        /// </summary>
        internal Assembly ExecutePackageTaskAssembly
        {
            get { return assemblies[(int)SsisLibIndex.ExecutePackageTaskLib]; }
        }

        /// <summary>
        /// For 2008 versions and greater
        /// </summary>
        internal Assembly ADONETDestAssembly
        {
            // The 2005 array has 33 slots, so index 33 would fail the indexer's range check. The
            // release check returns null first.
            get
            {
                if (this.version < SsisVersion.MsSql2008)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.ADONETDest];
            }
        }

        internal Assembly DataProfilingTaskAssembly
        {
            get
            {
                if (this.version < SsisVersion.MsSql2008)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.DataProfilingTask];
            }
        }

        internal Assembly DataProfilerAssembly
        {
            get
            {
                if (this.version < SsisVersion.MsSql2008)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.DataProfiler];
            }
        }

        /// <summary>
        /// Null for 2005 and 2008. The 2008 array has 36 slots, so index 42 would fail the
        /// indexer's range check.
        /// </summary>
        internal Assembly IntegrationServicesAssembly
        {
            get
            {
                if (this.version <= SsisVersion.MsSql2008)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.IntegrationServices];
            }
        }

        /// <summary>
        /// Index 43, guarded the same way as IntegrationServicesAssembly.
        /// </summary>
        internal Assembly ConnectionInfoAssembly
        {
            get
            {
                if (this.version <= SsisVersion.MsSql2008)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.ConnectionInfo];
            }
        }

        /// <summary>
        /// For version 2012 and greater
        /// </summary>
        internal Assembly DataCorrectionAssembly
        {
            // Index 40 exists only in the 2012-and-later arrays, which have 46 slots, so earlier
            // releases get null.
            get
            {
                if (this.version < SsisVersion.MsSql2012)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.DataCorrection];
            }
        }

        /// <summary>
        /// The CDC accessors read indices 37 to 39, which exist from 2012 on. Their strong names
        /// use the ATTYNITY templates.
        /// </summary>
        internal Assembly CdcControlTaskAssembly
        {
            get
            {
                if (this.version < SsisVersion.MsSql2012)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.CdcControlTask];
            }
        }

        internal Assembly CdcSplitAssembly
        {
            get
            {
                if (this.version < SsisVersion.MsSql2012)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.CdcSplit];
            }
        }

        internal Assembly CdcSourceAssembly
        {
            get
            {
                if (this.version < SsisVersion.MsSql2012)
                {
                    return null;
                }

                return assemblies[(int)SsisLibIndex.CdcSource];
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the file version text of the MaintenancePlanTasks library, or an empty string
        /// when it has no such attribute. It needs loaded libraries: before LoadDllFromServer the
        /// array is null, and an unloaded named slot makes the indexer throw. GetSsisDetailVersion
        /// parses the text it returns.
        /// </summary>
        internal string GetSsisProductVersion()
        {
            var attributes = this.MaintenancePlanTasksAssembly.GetCustomAttributes(
                            typeof(AssemblyFileVersionAttribute), false);
            foreach (object attribute in attributes)
            {
                if (attribute is System.Reflection.AssemblyFileVersionAttribute)
                {
                    return ((AssemblyFileVersionAttribute)attribute).Version;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Builds and loads a manager for each of seven releases, from 2005 to 2019 in order, all
        /// sharing one optional progress sink. A failing release keeps its error text and its
        /// instance is set to null; the other releases are unaffected. Calling it again replaces
        /// every instance. An error field is written only on failure, so text from an earlier
        /// failed run stays after a later success. isInitialized is set only after all seven
        /// attempts.
        /// </summary>
        internal static void Initialize(IProgressInfo progressInfo = null)
        {
            // The object initializer sets ProgressInfo before LoadAssemblies runs, so the load is
            // logged.
            instance2005 = new SsisLibraryManager(SsisVersion.MsSql2005) { ProgressInfo = progressInfo };
            if (!instance2005.LoadAssemblies())
            {
                instance2005Error = instance2005.instanceError;
                instance2005 = null;
            }

            instance2008 = new SsisLibraryManager(SsisVersion.MsSql2008) { ProgressInfo = progressInfo };
            if (!instance2008.LoadAssemblies())
            {
                instance2008Error = instance2008.instanceError;
                instance2008 = null;
            }

            instance2012 = new SsisLibraryManager(SsisVersion.MsSql2012) { ProgressInfo = progressInfo };
            if (!instance2012.LoadAssemblies())
            {
                instance2012Error = instance2012.instanceError;
                instance2012 = null;
            }

            instance2014 = new SsisLibraryManager(SsisVersion.MsSql2014) { ProgressInfo = progressInfo };
            if (!instance2014.LoadAssemblies())
            {
                instance2014Error = instance2014.instanceError;
                instance2014 = null;
            }

            instance2016 = new SsisLibraryManager(SsisVersion.MsSql2016) { ProgressInfo = progressInfo };
            if (!instance2016.LoadAssemblies())
            {
                instance2016Error = instance2016.instanceError;
                instance2016 = null;
            }
            
            instance2017 = new SsisLibraryManager(SsisVersion.MsSql2017) { ProgressInfo = progressInfo };
            if (!instance2017.LoadAssemblies())
            {
                instance2017Error = instance2017.instanceError;
                instance2017 = null;
            }

            instance2019 = new SsisLibraryManager(SsisVersion.MsSql2019) { ProgressInfo = progressInfo };
            if (!instance2019.LoadAssemblies())
            {
                instance2019Error = instance2019.instanceError;
                instance2019 = null;
            }
            
            isInitialized = true;
        }

        /// <summary>
        /// Reports whether a loaded manager exists for the release, running Initialize first if it
        /// has not run yet. An unlisted release gives false. It never throws for a failed release;
        /// GetInstance is the method that throws.
        /// </summary>
        public static bool IsInitialized(SsisVersion version)
        {
            if (!isInitialized)
            {
                //Probably in designer mode
                SsisLibraryManager.Initialize();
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

            return false;
        }

        /// <summary>
        /// Returns the cached manager, running Initialize on first use. For a failed or unlisted
        /// release it throws an initialization fault whose message holds the release and the saved
        /// error text. That text is empty for an unlisted release, or when only the type setup
        /// failed.
        /// </summary>
        public static SsisLibraryManager GetInstance(SsisVersion version)
        {
            if (!isInitialized)
            {
                //Probably in designer mode
                SsisLibraryManager.Initialize();
            }

            SsisLibraryManager library = null;
            var errorMessage = string.Empty;
            switch (version)
            {
                case SsisVersion.MsSql2005:
                    library = instance2005;
                    errorMessage = instance2005Error;
                    break;
                case SsisVersion.MsSql2008:
                    library = instance2008;
                    errorMessage = instance2008Error;
                    break;
                case SsisVersion.MsSql2012:
                    library = instance2012;
                    errorMessage = instance2012Error;
                    break;
                case SsisVersion.MsSql2014:
                    library = instance2014;
                    errorMessage = instance2014Error;
                    break;
                case SsisVersion.MsSql2016:
                    library = instance2016;
                    errorMessage = instance2016Error;
                    break;
                case SsisVersion.MsSql2017:
                    library = instance2017;
                    errorMessage = instance2017Error;
                    break;
                case SsisVersion.MsSql2019:
                    library = instance2019;
                    errorMessage = instance2019Error;
                    break;
            }

            // A null here covers both a release that failed to load and a value the switch does
            // not list.
            if (library == null)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
                                              ExceptionSeverity.Error,
                                              String.Format(CultureInfo.InvariantCulture,
                                                            Properties.Resources.
                                                                SSISLIBRARYINITIALIZEERROR,
                                                            version, errorMessage));
            }

            return library;
        }

        /// <summary>
        /// Error text for each release, null while that release has not failed.
        /// </summary>
        public static String Instance2005Error
        {
            get { return instance2005Error; }
        }

        public static String Instance2008Error
        {
            get { return instance2008Error; }
        }

        public static String Instance2012Error
        {
            get { return instance2012Error; }
        }

        public static String Instance2014Error
        {
            get { return instance2014Error; }
        }
        
        public static String Instance2016Error
        {
            get { return instance2016Error; }
        }

        public static String Instance2017Error
        {
            get { return instance2017Error; }
        }

        public static String Instance2019Error
        {
            get { return instance2019Error; }
        }

        /// <summary>
        /// Only records the release; loading is done by LoadAssemblies, which Initialize calls.
        /// </summary>
        public SsisLibraryManager(SsisVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// The order matters. LoadDllFromServer fills the AssemblyArray, GetSsisDetailVersion reads
        /// the MaintenancePlanTasks file version from it, and InitializeTypes reads types from it
        /// last. Returns false when a library could not be loaded, with instanceError set, or when
        /// the type setup throws, with instanceError left empty. An unparsed product version is
        /// only logged.
        /// </summary>
        private bool LoadAssemblies()
        {
            this.Log("Localhost: {0}", Dns.GetHostName());
            this.Log("Initialize for '{0}'", this.version);

            var ssisVersionMessage = string.Empty;
            var libPath = string.Empty;
            // The out value holds LoadDllFromServer's error message, which is embedded in
            // instanceError below.
            this.isServerDllAccess = this.LoadDllFromServer(out libPath);

            // Without loaded libraries the version is not read, and an unparsed default fills its
            // place in the log.
            var serverVersion = isServerDllAccess ? this.GetSsisDetailVersion(out ssisVersionMessage) : new SsisDetailVersion();

            this.Log("Server SSIS Version: {0}", serverVersion);
            this.instanceError = String.Empty;

            if (!this.isServerDllAccess)
            {
                // The message is wrapped in line breaks so it appears on lines of its own inside
                // the resource text.
                this.instanceError = String.Format(Properties.Resources.SSISLIBRARYINITIALIZEERROR,
                                                    this.version, $"{Environment.NewLine}{libPath}{Environment.NewLine}");
                this.Log("Error for Server SSIS Version: '{0}'", libPath);
                return false;
            }

            // An unparsed version does not stop loading; only the raw text is logged.
            if (serverVersion.IsIncorect)
            {
                this.Log("Undefined version for Server SSIS: '{0}'", ssisVersionMessage);
            }

            this.Log("IsServerDllAccess = '{0}'", this.isServerDllAccess);

            // Reads every slot through the indexer. After a successful load every named slot in
            // range is filled, so this does not throw.
            this.LogLoadedAssemblies();

            this.Log("Initialize types ...");
            // Any exception from type lookup, such as an assembly accessor throwing, makes the
            // whole release fail.
            try
            {
                this.InitializeTypes();
            }
            catch (Exception ex)
            {
                _=new SsisCompareInternalException(ex.Message, ex);
                this.Log("Initialize types failed with error: '{0}'", ex.Message);
                this.Log(ex.StackTrace);
                return false;
            }

            this.Log("Initialize types - OK");

            return true;
        }

        /// <summary>
        /// Writes two passes, full names first and then file locations, one line per slot, with '
        /// Null' for unused libraries.
        /// </summary>
        private void LogLoadedAssemblies()
        {
            this.Log("Full name of loaded assemblies");
            for (int i = 0; i < assemblies.Length; i++)
            {
                this.Log(assemblies[i] != null ? assemblies[i].FullName : " Null");
            }

            this.Log("Location of loaded assemblies");
            for (int i = 0; i < assemblies.Length; i++)
            {
                this.Log(assemblies[i] != null ? assemblies[i].Location : " Null");
            }
        }

        /// <summary>
        /// Creates a new AssemblyArray sized by LoadingAssembliesCount and loads each non-empty
        /// name by strong name, in index order. It stops at the first failure and returns false
        /// with a message. A missing file gives the could-not-locate text naming library and
        /// release; any other error gives the could-not-load text with the exception message. For a
        /// release with no name list the capacity is 0, and it returns true.
        /// </summary>
        public bool LoadDllFromServer(out string errorMessage)
        {
            var result = true;
            errorMessage = String.Empty;

            this.assemblies = new AssemblyArray(String.Format("LoadDllFromServer-{0}", this.Version),
                                                this.LoadingAssembliesCount, this.LibraryNames);
            for (int i = 0; i < this.assemblies.Length; ++i)
            {
                // Clears the slot through the setter, so a slot without a name reads back as an
                // intended null.
                assemblies[i] = null;
                if (!string.IsNullOrEmpty(this.LibraryNames[i]))
                {
                    string assemblyFullName = this.GetAssemblyFullName(this.LibraryNames[i]);
                    try
                    {
                        // The inner catch handles only a missing file. Other load errors, such as
                        // a file that fails to load or a bad image, reach the outer catch and its
                        // different message.
                        try
                        {
                            assemblies[i] = Assembly.Load(assemblyFullName);
                        }
                        catch (FileNotFoundException)
                        {
                            result = false;
                            errorMessage = String.Format(
                                Properties.Resources.COULDNOTLOCATEPATHDYNAMICALLY,
                                this.LibraryNames[i], this.Version);
                        }
                    }
                    catch (Exception ex)
                    {
                        _=new SsisCompareInternalException(ex.Message, ex);
                        result = false;
                        errorMessage =
                            String.Format(Properties.Resources.COULDNOTLOADASSAMBLY,
                                this.LibraryNames[i], ex.Message);
                        this.Log(ex.StackTrace);
                    }

                    // Stops at the first failure, so the message names the first library that
                    // could not be loaded and later slots stay null.
                    if (!result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        //Names of library only
        //SsisVersion.MsSql2005: Microsoft.SqlServer.ManagedDTS
        //Accepted version: SsisVersion.MsSql2008: Microsoft.SqlServer.ManagedDTS

        //if no exception, assemby loaded succesfuly

        //SsisVersion.MsSql2005: Microsoft.SqlServer.ManagedDTS, Version=9.0.242.0,
        //Culture=neutral, PublicKeyToken=89845dcd8080cc91

        //SsisVersion.MsSql2008: Microsoft.SqlServer.ManagedDTS, Version=10.0.0.0,
        //Culture=neutral, PublicKeyToken=89845dcd8080cc91
        private string GetAssemblyFullName(string shortName)
        {
            switch (this.version)
            {
                case SsisVersion.MsSql2005:
                    return String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_90, shortName);
                case SsisVersion.MsSql2008:
                    return String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_100, shortName);
                case SsisVersion.MsSql2012:
                    return shortName.Contains("Attunity") ?
                           String.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_110, shortName) :
                           String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_110, shortName);
                case SsisVersion.MsSql2014:
                    return shortName.Contains("Attunity") ?
                           String.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_120, shortName) :
                           String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_120, shortName);
                case SsisVersion.MsSql2016:
                    return shortName.Contains("Attunity") ?
                           String.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_130, shortName) :
                           String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_130, shortName);
                case SsisVersion.MsSql2017:
                    return shortName.Contains("Attunity") ?
                           String.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_140, shortName) :
                           String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_140, shortName);
                case SsisVersion.MsSql2019:
                    return shortName.Contains("Attunity") ?
                           String.Format(CultureInfo.InvariantCulture, ATTYNITY_ASSEMBLY_FULL_NAME_150, shortName) :
                           String.Format(CultureInfo.InvariantCulture, ASSEMBLY_FULL_NAME_150, shortName);
            }

            return string.Empty;
        }

        //SsisDetailVersion SsisVersion.MsSql2008 {2008.100.2531.0}
        //Microsoft.SqlServer.ExpressionTask, Version=10.0.0.0, Culture=neutral,
        //PublicKeyToken=89845dcd8080cc91 

        //SsisDetailVersion: 'SsisVersion.MsSql2005': version = 9.00.3054.00
        //Microsoft.SqlServer.ExpressionTask, Version=9.0.242.0, Culture=neutral,
        //PublicKeyToken=89845dcd8080cc91
        //SsisDetailVersion: 'SsisVersion.MsSql2008': version = 10.00.2531.00
        private SsisDetailVersion GetSsisDetailVersion(out string ssisDetailVersionMessage)
        {
            // Parses the MaintenancePlanTasks file version. When parsing fails, the raw text comes
            // back through the out parameter so LoadAssemblies can log it. An empty file version
            // gives an unparsed result and an empty message.
            ssisDetailVersionMessage = string.Empty;
            var productVersion = this.GetSsisProductVersion();

            var result = new SsisDetailVersion(productVersion);
            this.Log("SSIS Detail version for {0}", productVersion);

            if (result.IsIncorect)
            {
                ssisDetailVersionMessage = productVersion;
            }

            return result;
        }

        /// <summary>
        /// Resolves every Type field from the loaded libraries by full type name. Missing types
        /// only leave their field null; exceptions come from the assembly accessors when a named
        /// library is absent. Fields tied to later releases are set only when the release is high
        /// enough. Otherwise the accessor would index past a smaller array or return null, and
        /// GetType would then be called on null. Must run after LoadDllFromServer.
        /// </summary>
        private void InitializeTypes()
        {
            #region ManagedDTSAssembly

            // Runtime object model types, all from ManagedDTS; their names are the same in every
            // release.
            this.packageType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Package");
            this.packageInfoType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.PackageInfo");
            this.applicationType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Application");
            this.dtsProtectionLevelType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSProtectionLevel");
            this.dtsRuntimeExceptionType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsRuntimeException");
            this.dtsGenericExceptionType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsGenericException");
            this.hResultsType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.HResults");
            this.dtsObjectType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsObject");
            this.dtsPropertyType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsProperty");
            this.variableType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Variable");
            this.dtsReadOnlyCollectionBaseType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSReadOnlyCollectionBase");
            this.dtsContainerType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsContainer");
            this.forEachLoopType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachLoop");
            this.forEachEnumeratorHostType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachEnumeratorHost");
            this.connectionManagerType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ConnectionManager");
            this.forEachVariableMappingType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachVariableMapping");
            this.forEachVariableMappingsType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForEachVariableMappings");
            // The item enumerator types are in a nested namespace of the same library.
            this.forEachItemType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Enumerators.Item.ForEachItem");
            this.forEachItemsType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Enumerators.Item.ForEachItems");
            this.precedenceConstraintType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.PrecedenceConstraint");
            this.iDtsNameType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.IDTSName");
            this.eventInfoType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.EventInfo");
            this.logEntryInfoType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.LogEntryInfo");
            this.taskHostType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.TaskHost");
            this.taskType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Task");
            this.loggingOptionsType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.LoggingOptions");
            this.dtsEventColumnFilterType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSEventColumnFilter");
            this.dtsErrorType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsError");
            this.dtsErrorsType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsErrors");
            this.dtsEventHandlerType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DtsEventHandler");
            this.logProviderType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.LogProvider");
            this.forLoopType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.ForLoop");
            this.sequenceType = ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Sequence");
            this.dtsPackageInfoFlagsType =
                ManagedDTSAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.DTSPackageInfoFlags");

            #endregion

            #region DTSRuntimeWrapAssembly

            // Wrapper interfaces from DTSRuntimeWrap; the 90 and 100 names are looked up
            // separately.
            this.iDtsConnectionManagerFlatFile90Type =
                DTSRuntimeWrapAssembly.GetType("Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile90");
            this.iDTSConnectionManagerFlatFileColumn90Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn90");

            this.iDtsConnectionManagerFlatFile100Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile100");
            this.iDTSConnectionManagerFlatFileColumn100Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn100");
            this.iDtsConnectionManagerCache100Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCache100");
            this.iDtsConnectionManagerCacheColumn100Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCacheColumn100");


            // The 110 fields use the 100 type names, so they get the same Type objects as the
            // fields above. The 120 block below does the same.
            this.iDtsConnectionManagerFlatFile110Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile100");
            this.iDTSConnectionManagerFlatFileColumn110Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn100");
            this.iDtsConnectionManagerCache110Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCache100");
            this.iDtsConnectionManagerCacheColumn110Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCacheColumn100");


            this.iDtsConnectionManagerFlatFile120Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFile100");
            this.iDTSConnectionManagerFlatFileColumn120Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerFlatFileColumn100");
            this.iDtsConnectionManagerCache120Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCache100");
            this.iDtsConnectionManagerCacheColumn120Type =
                DTSRuntimeWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Runtime.Wrapper.IDTSConnectionManagerCacheColumn100");


            #endregion

            #region PipelineComponents

            // Each adapter comes from its own assembly accessor, so a missing library for any of
            // them throws here and fails the release.
            this.dataReaderSourceAdapterType =
                ADONETSrcAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.DataReaderSourceAdapter");
            this.dataReaderDestinationAdapterType =
                DataReaderDestAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.DataReaderDestinationAdapter");
            this.xmlSourceAdapterType =
                XMLSrcAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.XmlSourceAdapter");
            this.scriptComponentHostType =
                TxScriptAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.ScriptComponentHost");
            this.sqlCEDestinationAdapterType =
                SqlCEDestTaskAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.SqlCEDestinationAdapter");
            // Gated because the ADO.NET destination slot exists only from 2008. Below that the
            // accessor returns null, and calling GetType on it would throw.
            this.adoNetDestinationType = this.Version >= SsisVersion.MsSql2008 ?
                ADONETDestAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.ADONETDestination") : null;
            // MainPipe and every interface below come from DTSPipelineWrap.
            this.mainPipeType = DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.MainPipe");
            this.iDtsInput90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput90");
            this.iDtsInputCollection90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection90");
            this.iDtsInput100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput100");
            this.iDtsInputCollection100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection100");

            // The 110 and 120 fields again reuse the 100 names, as in every group that follows.
            this.iDtsInput110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput100");
            this.iDtsInputCollection110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection100");

            this.iDtsInput120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInput100");
            this.iDtsInputCollection120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputCollection100");

            this.iDtsInputColumn90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn90");
            this.iDtsInputColumnCollection90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection90");
            this.iDtsInputColumn100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn100");
            this.iDtsInputColumnCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection100");

            this.iDtsInputColumn110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn100");
            this.iDtsInputColumnCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection100");

            this.iDtsInputColumn120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumn100");
            this.iDtsInputColumnCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSInputColumnCollection100");

            // Output interfaces: 90 and 100 by their own names, and 110 and 120 by the 100 names.
            this.iDtsOutput90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput90");
            this.iDtsOutputCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection90");
            this.iDtsOutput100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput100");
            this.iDtsOutputCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection100");

            this.iDtsOutput110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput100");
            this.iDtsOutputCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection100");

            this.iDtsOutput120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutput100");
            this.iDtsOutputCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputCollection100");

            this.iDtsOutputColumn90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn90");
            this.iDtsOutputColumnCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection90");
            this.iDtsOutputColumn100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn100");
            this.iDtsOutputColumnCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection100");

            this.iDtsOutputColumn110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn100");
            this.iDtsOutputColumnCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection100");

            this.iDtsOutputColumn120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumn100");
            this.iDtsOutputColumnCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSOutputColumnCollection100");
            this.iDtsPath90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath90");
            this.iDtsPathCollection90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection90");
            this.iDtsPath100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath100");
            this.iDtsPathCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection100");

            this.iDtsPath110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath100");
            this.iDtsPathCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection100");

            this.iDtsPath120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPath100");
            this.iDtsPathCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSPathCollection100");


            // IDTSObject has 90 and 100 forms only; the 110 and 120 fields take the 100 form.
            this.iDtsObject90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject90");
            this.iDtsObject100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject100");

            this.iDtsObject110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject100");

            this.iDtsObject120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject100");

            // Custom property lookups follow the same pattern as the groups above.
            this.iDtsCustomProperty90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty90");
            this.iDtsCustomPropertyCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection90");
            this.iDtsCustomProperty100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty100");
            this.iDtsCustomPropertyCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection100");

            this.iDtsCustomProperty110Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty100");
            this.iDtsCustomPropertyCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection100");

            this.iDtsCustomProperty120Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomProperty100");
            this.iDtsCustomPropertyCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSCustomPropertyCollection100");

            // Component metadata interfaces; the 110 and 120 fields use the 100 names.
            this.iDtsComponentMetaData90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData90");
            this.iDtsComponentMetaDataCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection90");
            this.iDtsComponentMetaData100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100");
            this.iDtsComponentMetaDataCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection100");

            this.iDtsComponentMetaData110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100");
            this.iDtsComponentMetaDataCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection100");

            this.iDtsComponentMetaData120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaData100");
            this.iDtsComponentMetaDataCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSComponentMetaDataCollection100");


            this.iDtsExternalMetadataColumn90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn90");
            this.iDtsExternalMetadataColumnCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection90");
            this.iDtsExternalMetadataColumn100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn100");
            this.iDtsExternalMetadataColumnCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection100");

            this.iDtsExternalMetadataColumn110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn100");
            this.iDtsExternalMetadataColumnCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection100");

            this.iDtsExternalMetadataColumn120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumn100");
            this.iDtsExternalMetadataColumnCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSExternalMetadataColumnCollection100");

            this.iDtsFriendlyEnum90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum90");
            this.iDtsFriendlyEnumCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection90");
            this.iDtsFriendlyEnum100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum100");
            this.iDtsFriendlyEnumCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection100");

            this.iDtsFriendlyEnum110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum100");
            this.iDtsFriendlyEnumCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection100");

            this.iDtsFriendlyEnum120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnum100");
            this.iDtsFriendlyEnumCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSFriendlyEnumCollection100");

            // Runtime connection interfaces; the 110 and 120 fields use the 100 names.
            this.iDtsRuntimeConnection90Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection90");
            this.iDtsRuntimeConnectionCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection90");
            this.iDtsRuntimeConnection100Type =
                DTSPipelineWrapAssembly.GetType("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection100");
            this.iDtsRuntimeConnectionCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection100");

            this.iDtsRuntimeConnection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection100");
            this.iDtsRuntimeConnectionCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection100");

            this.iDtsRuntimeConnection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnection100");
            this.iDtsRuntimeConnectionCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSRuntimeConnectionCollection100");

            this.iDtsVirtualInputColumn90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn90");
            this.iDtsVirtualInputColumnCollection90Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection90");
            this.iDtsVirtualInputColumn100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn100");
            this.iDtsVirtualInputColumnCollection100Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection100");

            this.iDtsVirtualInputColumn110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn100");
            this.iDtsVirtualInputColumnCollection110Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection100");

            this.iDtsVirtualInputColumn120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumn100");
            this.iDtsVirtualInputColumnCollection120Type =
                DTSPipelineWrapAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSVirtualInputColumnCollection100");

            #endregion

            #region DataProfilerAssembly

            //[2008 version or greater only]
            if (this.Version >= SsisVersion.MsSql2008)
            {
                // Runs only from 2008, where DataProfilerAssembly is not null. For 2005 both
                // profiling fields stay null.
                this.profileRequestType =
                    DataProfilerAssembly.GetType("Microsoft.DataDebugger.DataProfiling.ProfileRequest");
                this.columnParameterType =
                    DataProfilerAssembly.GetType("Microsoft.DataDebugger.DataProfiling.ColumnParameter");
            }

            #endregion

            #region TaskTypes

            // Task types, each read from its own task library through its accessor.
            this.scriptTaskType =
                ScriptTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ScriptTask.ScriptTask");
            this.dmQueryTaskType = DmQueryTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.DMQueryTask.DMQueryTask");
            this.executeSQLTaskType =
                SQLTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask.ExecuteSQLTask");
            // Below 2012 the accessor reads index 8. From 2012 the field is set to null without
            // calling the accessor, which would return null and make GetType throw.
            this.exec80PackageTaskType = this.version < SsisVersion.MsSql2012
                                          ? Exec80PackageTaskAssembly.GetType(
                                              "Microsoft.SqlServer.Dts.Tasks.Exec80PackageTask.Exec80PackageTask")
                                          : null;
            this.messageQueueTaskType =
                MSMQTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.MessageQueueTask.MessageQueueTask");
            // The same gate for the ActiveX script task at index 0.
            this.activeXScriptTaskType = this.version < SsisVersion.MsSql2012
                                          ? ActiveXScriptTaskAssembly.GetType(
                                              "Microsoft.SqlServer.Dts.Tasks.ActiveXScriptTask.ActiveXScriptTask")
                                          : null;
            // Both of these task types come from the ASTasks library.
            this.asExecuteDDLTaskType =
                ASTasksAssembly.GetType("Microsoft.DataTransformationServices.Tasks.DTSProcessingTask.ASExecuteDDLTask");
            this.dtsProcessingTaskType =
                ASTasksAssembly.GetType("Microsoft.DataTransformationServices.Tasks.DTSProcessingTask.DTSProcessingTask");

            this.bulkInsertTaskType =
                BulkInsertTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.BulkInsertTask.BulkInsertTask");
            this.executeProcessType =
                ExecProcTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.ExecuteProcess.ExecuteProcess");
            this.fileSystemTaskType =
                FileSystemTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.FileSystemTask.FileSystemTask");
            this.ftpTaskType = FtpTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.FtpTask.FtpTask");
            this.sendMailTaskType =
                SendMailTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.SendMailTask.SendMailTask");
            this.transferDatabaseTaskType =
                TransferDatabasesTaskAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Tasks.TransferDatabaseTask.TransferDatabaseTask");
            this.transferErrorMessagesTaskType =
                TransferErrorMessagesTaskAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Tasks.TransferErrorMessagesTask.TransferErrorMessagesTask");
            this.transferJobsTaskType =
                TransferJobsTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.TransferJobsTask.TransferJobsTask");
            this.transferLoginsTaskType =
                TransferLoginsTaskAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Tasks.TransferLoginsTask.TransferLoginsTask");
            this.transferStoredProceduresTaskType =
                TransferStoredProceduresTaskAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Tasks.TransferStoredProceduresTask.TransferStoredProceduresTask");
            this.transferSqlServerObjectsTaskType =
                TransferSqlServerObjectsTaskAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Tasks.TransferSqlServerObjectsTask.TransferSqlServerObjectsTask");
            this.wmiDataReaderTaskType =
                WMIDRTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WmiDataReaderTask.WmiDataReaderTask");
            this.wmiEventWatcherTaskType =
                WMIEWTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WmiEventWatcherTask.WmiEventWatcherTask");
            this.xmlTaskType = XmlTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.XMLTask.XMLTask");

            // Gated at 2008, like the profiler types.
            this.dataProfilingTaskType =
                this.Version >= SsisVersion.MsSql2008
                    ? DataProfilingTaskAssembly.GetType(
                        "Microsoft.SqlServer.Dts.Tasks.DataProfilingTask.DataProfilingTask")
                    : null;

            //[2012 version or greater only]
            this.dataCorrectionTaskType =
                this.Version >= SsisVersion.MsSql2012
                    ? DataCorrectionAssembly.GetType(
                        "Microsoft.Ssdqs.Component.DataCorrection.Logic.DataCorrectionComponent")
                    : null;
            // The CDC types are gated at 2012, where indices 37 to 39 exist.
            this.cdcControlTaskType =
                this.Version >= SsisVersion.MsSql2012
                    ? CdcControlTaskAssembly.GetType(
                        "Attunity.SqlServer.CDCControlTask.CdcControlTask")
                    : null;
            this.cdcSourceType =
                this.Version >= SsisVersion.MsSql2012
                    ? CdcSourceAssembly.GetType(
                        "Attunity.SqlServer.CDCSrc.CdcSourceComponent")
                    : null;
            this.cdcSplitterType =
                this.Version >= SsisVersion.MsSql2012
                    ? CdcSplitAssembly.GetType(
                        "Attunity.SqlServer.CDCSplit.CdcSplitterComponent")
                    : null;

            #region  WebServiceTask Component

            // The web service task and its value types share one library.
            this.webServiceTaskType =
                WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.WebServiceTask");
            this.dtsWebMethodInfoType =
                WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.DTSWebMethodInfo");
            this.dtsParamInfoType =
                WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.DTSParamInfo");
            this.arrayValueType =
                WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.ArrayValue");
            this.complexValueType =
                WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.ComplexValue");
            this.complexPropertyType =
                WebServiceTaskAssembly.GetType("Microsoft.SqlServer.Dts.Tasks.WebServiceTask.ComplexProperty");

            #endregion

            #region MaintenancePlanTasks Component

            // The maintenance plan types share MaintenancePlanTasks, which is also the source of
            // the product version.
            this.dbMaintenanceBackupTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceBackupTask");
            this.dbMaintenanceCheckIntegrityTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceCheckIntegrityTask");
            this.dbMaintenanceExecuteAgentJobTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceExecuteAgentJobTask");
            this.dbMaintenanceTSQLExecuteTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceTSQLExecuteTask");
            this.dbMaintenanceHistoryCleanupTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceHistoryCleanupTask");
            this.dbMaintenanceFileCleanupTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceFileCleanupTask");
            this.dbMaintenanceNotifyOperatorTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceNotifyOperatorTask");
            this.dbMaintenanceReindexTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceReindexTask");
            this.dbMaintenanceDefragmentIndexTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceDefragmentIndexTask");
            this.dbMaintenanceShrinkTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceShrinkTask");
            this.dbMaintenanceUpdateStatisticsTaskType =
                MaintenancePlanTasksAssembly.GetType(
                    "Microsoft.SqlServer.Management.DatabaseMaintenance.DbMaintenanceUpdateStatisticsTask");

            #endregion

            #region ExecutePackageTask Component

            // The package task type is looked up for every release; the parameter assignment
            // interfaces only from 2012.
            this.executePackageTaskType =
                ExecutePackageTaskAssembly.GetType(
                    "Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.ExecutePackageTask");
            this.iDtsParameterAssignment =
                this.Version >= SsisVersion.MsSql2012
                    ? ExecutePackageTaskAssembly.GetType(
                        "Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.IDTSParameterAssignment")
                    : null;
            this.iDtsParameterAssignments =
                this.Version >= SsisVersion.MsSql2012
                    ? ExecutePackageTaskAssembly.GetType(
                        "Microsoft.SqlServer.Dts.Tasks.ExecutePackageTask.IDTSParameterAssignments")
                    : null;

            #endregion

            #region 2012 version or greater

            // Lists the five releases one by one instead of comparing order. A release added to
            // SsisVersion but not to this list keeps the field null.
            this.integrationServices =
                this.Version == SsisVersion.MsSql2019
                || this.Version == SsisVersion.MsSql2017
                || this.Version == SsisVersion.MsSql2016
                || this.Version == SsisVersion.MsSql2014
                || this.Version == SsisVersion.MsSql2012
                    ? IntegrationServicesAssembly.GetType(
                        "Microsoft.SqlServer.Management.IntegrationServices.IntegrationServices")
                    : null;
            #endregion
            #endregion
        }

        /// <summary>
        /// Creates an object through the type's parameterless constructor with Activator and
        /// rethrows any failure to the caller.
        /// </summary>
        public static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads a property with no index arguments, and throws when the type has no public
        /// property of that name.
        /// </summary>
        public static object GetPropertyValue(Type type, object target, string propertyName)
        {
            return GetPropertyValue(type, target, propertyName, new object[] { });
        }

        /// <summary>
        /// Throws a general Exception with the PROPERTYNOTFOUNDFOROBJECT text, with the target
        /// formatted into it, when the lookup fails. Exceptions raised by the getter itself pass
        /// through from the reflection call.
        /// </summary>
        public static object GetPropertyValue(Type type, object target, string propertyName, object[] args)
        {
            if (!TryGetPropertyValue(type, target, propertyName, args, out object result))
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture,
                    Properties.Resources.PROPERTYNOTFOUNDFOROBJECT, propertyName, target));
            }

            return result;
        }
        
        /// <summary>
        /// Shortcut for properties that take no index arguments.
        /// </summary>
        public static bool TryGetPropertyValue<T>(Type type, object target, string propertyName, out T value)
        {
            return TryGetPropertyValue(type, target, propertyName, new object[] { }, out value);
        }

        /// <summary>
        /// Looks the property up on the given type, not on the target's runtime type, so that type
        /// must declare or inherit it. Returns false with default(T) when no public property
        /// matches. Otherwise it reads the property with args as index values and casts to T, and a
        /// wrong T throws InvalidCastException. Type.GetProperty throws AmbiguousMatchException
        /// when several properties share the name, such as overloaded indexers.
        /// </summary>
        public static bool TryGetPropertyValue<T>(Type type, object target, string propertyName, object[] args, out T value)
        {
            var property = type.GetProperty(propertyName);
            if (property == null)
            {
                value = default(T);
                return false;
            }

            var types = new Type[args.Length];
            for (var i = 0; i < args.Length; ++i)
            {
                types[i] = args[i].GetType();
            }

            value = (T)property.GetValue(target, args);
            return true;
        }

        /// <summary>
        /// Writes a property that takes no index arguments.
        /// </summary>
        public static void SetPropertyValue(Type type, object target, string propertyName, object value)
        {
            SetPropertyValue(type, target, propertyName, value, new object[] { });
        }
        /// <summary>
        /// Looks the property up on the given type and throws the PROPERTYNOTFOUNDFOROBJECT
        /// Exception when it is absent. Otherwise it assigns value, with args as index values. A
        /// setter that throws surfaces through the reflection call.
        /// </summary>
        public static void SetPropertyValue(Type type, object target, string propertyName, object value, object[] args)
        {
            var types = new Type[args.Length];
            for (var i = 0; i < args.Length; ++i)
            {
                types[i] = args[i].GetType();
            }

            var propertyInfo = type.GetProperty(propertyName);
            if (propertyInfo == null)
            {
                throw new Exception(String.Format(CultureInfo.InvariantCulture,
                    Properties.Resources.PROPERTYNOTFOUNDFOROBJECT, propertyName, target));
            }

            propertyInfo.SetValue(target, value, args);
        }
        /// <summary>
        /// Reads a public field by name from the given type; target may be null for a static field.
        /// A null type throws ArgumentNullException, and a missing field throws the
        /// FIELDNOTFOUNDFOROBJECT Exception.
        /// </summary>
        public static object GetFieldValue(Type type, object target, string fieldName)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            var fieldInfo = type.GetField(fieldName);
            if (fieldInfo == null)
            {
                throw new Exception(string.Format(CultureInfo.InvariantCulture,
                    Properties.Resources.FIELDNOTFOUNDFOROBJECT, fieldName, target));
            }

            return fieldInfo.GetValue(target);
        }

        /// <summary>
        /// Invokes a method that takes no arguments, unwrapping exceptions it throws.
        /// </summary>
        public static object CallMethod(Type type, object target, string methodName)
        {
            return CallMethod(type, target, methodName, new object[] { });
        }

        /// <summary>
        /// Invokes a method by name through Type.InvokeMember. Exceptions thrown inside the method
        /// arrive wrapped in TargetInvocationException. With handleSsisException true the inner
        /// exception is thrown, so callers see the method's own exception type. With false the
        /// wrapper is rethrown unchanged. Lookup failures such as a missing method are not wrapped
        /// and pass straight through.
        /// </summary>
        public static object CallMethod(Type type, object target, string methodName, object[] args, bool handleSsisException = true)
        {
            try
            {
                return type.InvokeMember(methodName, BindingFlags.InvokeMethod, null, target, args);
            }
            catch (TargetInvocationException ex)
            {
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
        /// Overload that passes parameter modifiers to the binder, for methods with by-reference
        /// parameters, and always unwraps TargetInvocationException.
        /// </summary>
        public static object CallMethod(Type type, object target, string methodName, object[] args, ParameterModifier[] modifiers)
        {
            try
            {
                return type.InvokeMember(methodName, BindingFlags.InvokeMethod,
                                         null, target, args, modifiers, null, null);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        #endregion

        #region InternalProperties


        /// <summary>
        /// Picks the name list for the release; 2014 to 2019 share libraryNames120. Any other value
        /// gives null, and LoadDllFromServer pairs that with a capacity of zero.
        /// </summary>
        private string[] LibraryNames
        {
            get
            {
                switch (this.version)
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

        /// <summary>
        /// Capacity of the AssemblyArray per release: 33 for 2005, 36 for 2008 and 46 for the rest.
        /// An unlisted release gives zero.
        /// </summary>
        private int LoadingAssembliesCount
        {
            get
            {
                switch (this.version)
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
                        return ASSEMBLIES_COUNT_130;
                    case SsisVersion.MsSql2017:
                        return ASSEMBLIES_COUNT_130;
                    case SsisVersion.MsSql2019:
                        return ASSEMBLIES_COUNT_130;
                }

                return 0;
            }
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Returns the enum name that matches enumValue, for the property named emumName on a
        /// new instance of the type. If the type is missing, the property is absent, or
        /// construction throws, enumValue is returned instead. A type that no loaded assembly
        /// provides makes GetInstance return null. The catch then turns the resulting exception
        /// into the fallback.
        /// </summary>
        public static string GetTypeEnumValue(string typeFullName, string emumName, string enumValue)
        {
            // Any exception leads to the fallback return. That includes the NullReferenceException
            // when GetInstance finds no type, and an ArgumentException from Enum.Parse for a name
            // the enum lacks.
            try
            {
                var instance = GetInstance(typeFullName);

                // Properties come from the created object's runtime type; the first one with a
                // matching name is used.
                var props = instance.GetType().GetProperties();
                foreach (var property in props)
                {
                    if (property.Name == emumName)
                    {
                        // Enum.Parse is case-sensitive and also accepts numbers. For an enum with
                        // a member valued 2, '2' returns that member's name, while an undefined
                        // number such as '99' returns its digits unchanged.
                        return Enum.Parse(property.PropertyType, enumValue).ToString();
                    }
                }
            }
            catch
            {
                // noop
            }

            return enumValue;
        }

        /// <summary>
        /// Finds a type by full name, first with Type.GetType and then by scanning the assemblies
        /// loaded in the current domain in the order returned. It creates the first match with its
        /// parameterless constructor. Returns null when no loaded assembly has the type; an
        /// exception from the constructor propagates.
        /// </summary>
        public static object GetInstance(string typeFullName)
        {
            // Without an assembly-qualified name, Type.GetType searches only the calling assembly
            // and the core library, which is why the domain scan follows.
            var type = Type.GetType(typeFullName);
            if (type != null)
            {
                return Activator.CreateInstance(type);
            }

            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                type = assembly.GetType(typeFullName);
                if (type != null)
                {
                    return Activator.CreateInstance(type);
                }
            }

            return null;
        }
        /// <summary>
        /// Sends a formatted message to the progress sink when one is set. If formatting or the
        /// sink throws, the raw format string is sent instead. A format holding literal braces, as
        /// a stack trace passed without arguments may, fails String.Format and arrives unformatted.
        /// A second failure in SetText propagates to the caller.
        /// </summary>
        private void Log(string format, params object[] objs)
        {
            if (this.progressInfo == null)
            {
                return;
            }

            try
            {
                this.progressInfo.SetText(
                    MessageFormatter.Format(String.Format(CultureInfo.InvariantCulture, format, objs)));
            }
            catch (Exception ex)
            {
                _=new SsisCompareInternalException(ex.Message, ex);
                this.progressInfo.SetText(format);
            }
        }
        #endregion
    }
}
