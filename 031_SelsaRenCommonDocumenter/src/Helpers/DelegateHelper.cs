/*
 * Turns documented SQL Server objects, server-agent objects and SSIS items into display values:
 * strings, flags, row images and ObjectLink targets. Many getters cast the incoming object with as
 * to the concrete type that owns the property. When that cast fails they fall back to an empty
 * string, false, "0" or an empty ObjectLink, so one getter can be applied to mixed object kinds.
 * Signatures repeat a few shapes: object to string, (context, object) to bool, (datasource,
 * options, object) to ObjectLink, and (datasource or context, object, out text) to a target object
 * with a caption. Private helpers at the end handle the shared work: splitting alert conditions,
 * matching key columns, normalizing lengths and rewriting schedule descriptions.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.ObjectsBySection;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using static SelsaRen.Common.ServerScripting.BackupDevice;
using static SelsaRen.Common.ServerScripting.Login;
using Property = SelsaRen.Common.SsisLoader.Property;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// Has no fields besides the constants below; each getter works only from its arguments and
    /// from what it queries through the datasource or context it is given.
    /// </summary>
    internal static class DelegateHelper
    {
        /// <summary>
        /// Shown by GetSequenceCache when a sequence's CacheSize is 0.
        /// </summary>
        private const string AUTO = "AUTO";
        /// <summary>
        /// Literal text the index-statistics getters print when a nullable statistic has no value.
        /// It keeps that case apart from the empty string used when there is no statistics object
        /// at all.
        /// </summary>
        private const string DB_NULL = "NULL";
        /// <summary>
        /// Filegroup name reported when a full-text catalog has no FileGroupName or an indexed
        /// constraint has no FileGroup.
        /// </summary>
        private const string PRIMARY_FILEGROUP_NAME = "PRIMARY";
        /// <summary>
        /// Type label that GetSchemaRefsTypeName returns for any non-null SchemaRefs.
        /// </summary>
        private const string SCHEMA_CLASS_NAME = "Schema";

        /// <summary>
        /// Counts are printed with the invariant culture so the output does not change with the
        /// machine's regional settings.
        /// </summary>
        public static string GetActualCount(TableStatistics tableStatistics)
        {
            return tableStatistics.ActualCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The "0.##" pattern keeps at most two decimals and drops trailing zeros: 3.14159 prints
        /// as 3.14 and 7.0 as 7.
        /// </summary>
        public static string GetAverageRecordSize(TableStatistics tableStatistics)
        {
            return tableStatistics.AverageRecordSize.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses three optional decimals rather than two, so 0.1234 prints as 0.123 and 5.0 as 5.
        /// </summary>
        public static string GetAvgBytesFree(TableStatistics tableStatistics)
        {
            return tableStatistics.AverageFreeBytes.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same two-decimal pattern as GetAverageRecordSize; the invariant culture makes the
        /// decimal separator a period on every machine.
        /// </summary>
        public static string GetAvgPageDensity(TableStatistics tableStatistics)
        {
            return tableStatistics.AveragePageDensity.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns the synonym's target name. Any object that is not a Sql2005Synonym yields an
        /// empty string rather than null.
        /// </summary>
        public static string GetBaseObjectName(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Synonym;
            if (null != sqlObject)
            {
                return sqlObject.BaseObjectName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Whole-number count, formatted with the invariant culture like the other statistics
        /// counts.
        /// </summary>
        public static string GetBestCount(TableStatistics tableStatistics)
        {
            return tableStatistics.BestCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Links to the contract of a service-contract pairing, labelled with the pairing's own
        /// Name. Any other column type gets an empty ObjectLink; database and options are not read.
        /// </summary>
        public static ObjectLink GetContractInService(IDatabaseDatasource database, DocOptions options, IColumn col)
        {
            var sqlObject = col as Sql2005ContractInService;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.Contract, name: sqlObject.Name);
            }

            return new ObjectLink();
        }

        /// <summary>
        /// Two-decimal fragmentation value, with trailing zeros dropped.
        /// </summary>
        public static string GetExtentFrag(TableStatistics tableStatistics)
        {
            return tableStatistics.ExtentFragmentation.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Count of extents printed without grouping separators.
        /// </summary>
        public static string GetExtentsCount(TableStatistics tableStatistics)
        {
            return tableStatistics.ExtentsCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Forwarded-record count, formatted invariantly.
        /// </summary>
        public static string GetForwardedRecordsCount(TableStatistics tableStatistics)
        {
            return tableStatistics.ForwardedRecordsCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The return value is the link suffix and the out text is the caption. A null refs object
        /// or a null SqlFileGroup returns null with empty text, so the caller gets nothing to link.
        /// </summary>
        public static string GetGroupRefsLink(IDatabaseDatasource scripting, FilegroupRefs obj, out string text)
        {
            if (obj == null || obj.SqlFileGroup == null)
            {
                text = string.Empty;
                return null;
            }

            text = obj.SqlFileGroup.Name;
            return obj.LinkSuffix;
        }

        /// <summary>
        /// Two-decimal logical fragmentation, formatted like ExtentFragmentation.
        /// </summary>
        public static string GetLogicalFrag(TableStatistics tableStatistics)
        {
            return tableStatistics.LogicalFragmentation.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Maximum record size printed as a whole number.
        /// </summary>
        public static string GetMaximumRecordSize(TableStatistics tableStatistics)
        {
            return tableStatistics.MaximumRecordSize.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// MaxReaders is formatted only for Sql2005Queue objects; other objects give an empty
        /// string.
        /// </summary>
        public static string GetMaxQueueReaders(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            if (null != sqlObject)
            {
                return sqlObject.MaxReaders.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// Minimum record size printed as a whole number.
        /// </summary>
        public static string GetMinimumRecordSize(TableStatistics tableStatistics)
        {
            return tableStatistics.MinimumRecordSize.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Page count formatted invariantly.
        /// </summary>
        public static string GetPagesCount(TableStatistics tableStatistics)
        {
            return tableStatistics.PagesCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The documented object may or may not be a column. Only an IColumn yields a name, so
        /// permission rows for whole objects show an empty cell here.
        /// </summary>
        public static string GetPermissionsColumnName(UserPermissions obj)
        {
            var documentedObject = obj.DocumentedObject as IColumn;
            if (documentedObject != null)
            {
                return documentedObject.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// The queue flag getters share one pattern: the result is true only when the object is a
        /// Sql2005Queue and the flag is set, so a non-queue reads as false. context is not read.
        /// </summary>
        public static bool GetQueueActivation(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            return null != sqlObject && sqlObject.IsActivationEnabled;
        }

        /// <summary>
        /// Links to the queue's EXECUTE AS principal. ExecuteAsPrincipalName is passed as the label
        /// whether or not the principal casts to a SqlObject.
        /// </summary>
        public static ObjectLink GetQueueExecuteAs(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            if (sqlObject != null)
            {
                return new ObjectLink(sqlObject.ExecuteAsPrincipal as SqlObject, name: sqlObject.ExecuteAsPrincipalName);
            }

            return new ObjectLink();
        }

        /// <summary>
        /// A failed cast and a null FileGroup both fall back to an empty string.
        /// </summary>
        public static string GetQueueFileGroup(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            if (null != sqlObject && null != sqlObject.FileGroup)
            {
                return sqlObject.FileGroup.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// An object that is not a Sql2012Queue reports false here, even where the Sql2005Queue
        /// getters accept the same object.
        /// </summary>
        public static bool GetQueuePoisonMessageHandling(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Queue;
            return null != sqlObject && sqlObject.IsPoisonMessageHandlingEnabled;
        }

        /// <summary>
        /// Returns the activation procedure text as stored on the queue.
        /// </summary>
        public static string GetQueueProcedure(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            if (null != sqlObject)
            {
                return sqlObject.ActivationProcedure;
            }

            return string.Empty;
        }

        /// <summary>
        /// True only for a Sql2005Queue with retention enabled.
        /// </summary>
        public static bool GetQueueRetention(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            return null != sqlObject && sqlObject.IsRetentionEnabled;
        }

        /// <summary>
        /// Reports IsEnqueueEnabled as the queue status; non-queues read as false.
        /// </summary>
        public static bool GetQueueStatus(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Queue;
            return null != sqlObject && sqlObject.IsEnqueueEnabled;
        }

        /// <summary>
        /// True only for a Sql2005RemoteServiceBinding with anonymous on.
        /// </summary>
        public static bool GetRemoteServiceIsAnonymous(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005RemoteServiceBinding;
            return null != sqlObject && sqlObject.IsAnonymousOn;
        }

        /// <summary>
        /// Remote service name of a binding; other objects give an empty string.
        /// </summary>
        public static string GetRemoteServiceName(SqlObject obj)
        {
            var sqlObject = obj as Sql2005RemoteServiceBinding;
            if (null != sqlObject)
            {
                return sqlObject.RemoteServiceName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Links to the binding's remote principal, labelled with RemotePrincipalName regardless of
        /// whether the principal casts to SqlObject.
        /// </summary>
        public static ObjectLink GetRemoteServiceUser(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005RemoteServiceBinding;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.RemotePrincipal as SqlObject, name: sqlObject.RemotePrincipalName);
            }

            return new ObjectLink();
        }

        /// <summary>
        /// Route getters read Sql2005Route fields and return an empty string for any other object.
        /// </summary>
        public static string GetRouteAddress(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Route;
            if (null != sqlObject)
            {
                return sqlObject.Address;
            }

            return string.Empty;
        }

        /// <summary>
        /// Broker instance string of a route, as stored.
        /// </summary>
        public static string GetRouteBrokerInstance(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Route;
            if (null != sqlObject)
            {
                return sqlObject.BrokerInstance;
            }

            return string.Empty;
        }

        /// <summary>
        /// Routes without a lifetime print the fixed text Never Expires. Only routes with
        /// HasLifetime set go through GeneralHelper.FormatDate.
        /// </summary>
        public static string GetRouteExpirationTime(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Route;
            if (null != sqlObject)
            {
                if (!sqlObject.HasLifetime)
                {
                    return "Never Expires";
                }

                return GeneralHelper.FormatDate(sqlObject.Lifetime);
            }

            return string.Empty;
        }

        /// <summary>
        /// Mirror address of a route, as stored.
        /// </summary>
        public static string GetRouteMirrorAddress(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Route;
            if (null != sqlObject)
            {
                return sqlObject.MirrorAddress;
            }

            return string.Empty;
        }

        /// <summary>
        /// Remote service name of a route.
        /// </summary>
        public static string GetRouteServiceName(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Route;
            if (null != sqlObject)
            {
                return sqlObject.RemoteServiceName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Row count from the statistics, formatted invariantly.
        /// </summary>
        public static string GetRowsCount(TableStatistics tableStatistics)
        {
            return tableStatistics.RowsCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Two-decimal scan density.
        /// </summary>
        public static string GetScanDensity(TableStatistics tableStatistics)
        {
            return tableStatistics.ScanDensity.ToString("0.##", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Has the same out-text and suffix shape as GetGroupRefsLink. Only a null refs object is
        /// checked here, so a null SchemaName passes through as the caption.
        /// </summary>
        public static string GetSchemaRefsLink(IDatabaseDatasource scripting, SchemaRefs obj, out string text)
        {
            if (obj == null)
            {
                text = string.Empty;
                return null;
            }

            text = obj.SchemaName;
            return obj.LinkSuffix;
        }

        /// <summary>
        /// obj is read only for null; the label does not depend on its contents.
        /// </summary>
        public static string GetSchemaRefsTypeName(SchemaRefs obj)
        {
            if (obj != null)
            {
                return SCHEMA_CLASS_NAME;
            }

            return string.Empty;
        }

        /// <summary>
        /// Links to the service's queue using the object together with its schema and name. This is
        /// the three-argument ObjectLink form also used for message-type XML schema collections.
        /// </summary>
        public static ObjectLink GetServiceQueueObject(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Service;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.Queue, sqlObject.QueueSchemaName, sqlObject.QueueName);
            }

            return new ObjectLink();
        }

        /// <summary>
        /// Switch count printed invariantly.
        /// </summary>
        public static string GetSwitches(TableStatistics tableStatistics)
        {
            return tableStatistics.Switches.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Algorithm description text of a symmetric key.
        /// </summary>
        public static string GetSymmetricKeyAlgorithm(SqlObject obj)
        {
            var sqlObject = obj as Sql2005SymmetricKey;
            if (null != sqlObject)
            {
                return sqlObject.AlgorithmDesc;
            }

            return string.Empty;
        }

        /// <summary>
        /// KeyGuid is printed with its parameterless ToString, whereas KeyLength below uses the
        /// invariant culture.
        /// </summary>
        public static string GetSymmetricKeyGuid(SqlObject obj)
        {
            var sqlObject = obj as Sql2005SymmetricKey;
            if (null != sqlObject)
            {
                return sqlObject.KeyGuid.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Key length formatted invariantly; non-keys give an empty string.
        /// </summary>
        public static string GetSymmetricKeyLength(SqlObject obj)
        {
            var sqlObject = obj as Sql2005SymmetricKey;
            if (null != sqlObject)
            {
                return sqlObject.KeyLength.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// Modify date goes through GeneralHelper.FormatDate like other dates in this class.
        /// </summary>
        public static string GetSymmetricKeyModifyDate(SqlObject obj)
        {
            var sqlObject = obj as Sql2005SymmetricKey;
            if (null != sqlObject)
            {
                return GeneralHelper.FormatDate(sqlObject.ModifyDate);
            }

            return string.Empty;
        }

        /// <summary>
        /// Links to the table the statistics belong to; scripting and options are not read.
        /// </summary>
        public static ObjectLink GetTableObject(IDatabaseDatasource scripting, DocOptions options, TableStatistics tableStatistics)
        {
            return new ObjectLink(tableStatistics.Table);
        }
        /// <summary>
        /// The alert getters read alertObj.Alert with no null check, so they need a ServerObject
        /// that wraps an alert.
        /// </summary>
        internal static string GetAlertCategory(ServerObject alertObj)
        {
            return alertObj.Alert.CategoryName;
        }
        /// <summary>
        /// Performance-condition fields are taken by position from PerformanceCondition through
        /// GetAlertSubCondition. Callers use 0 for the object, 1 for the counter, 2 for the
        /// instance, 3 for the comparison sign and 4 for the value.
        /// </summary>
        internal static string GetAlertCounter(ServerObject alertObj)
        {
            return GetAlertSubCondition(alertObj, 1);
        }
        /// <summary>
        /// A null or empty DatabaseName is shown as All Databases.
        /// </summary>
        internal static string GetAlertDatabase(ServerObject alertObj)
        {
            return string.IsNullOrEmpty(alertObj.Alert.DatabaseName) ? "All Databases" : alertObj.Alert.DatabaseName;
        }
        /// <summary>
        /// DelayBetweenResponses is printed as a number followed by sec, so 60 becomes 60 sec.
        /// </summary>
        internal static string GetAlertDelay(ServerObject alertObj)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} sec", alertObj.Alert.DelayBetweenResponses);
        }
        /// <summary>
        /// context is not read; the (context, object) shape matches the other bool getters in this
        /// class.
        /// </summary>
        internal static bool GetAlertEnable(ServerContext context, ServerObject alertObj)
        {
            return alertObj.Alert.Enabled;
        }
        /// <summary>
        /// MessageId is formatted invariantly.
        /// </summary>
        internal static string GetAlertErrorNumber(ServerObject alertObj)
        {
            return alertObj.Alert.MessageId.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetAlertEventSource(ServerObject alertObj)
        {
            return alertObj.Alert.EventSource;
        }
        /// <summary>
        /// Returns the job the alert runs, resolved by name through the context. When JobName is
        /// null or empty no lookup happens and null is returned, but name still carries that value.
        /// </summary>
        internal static ServerObject GetAlertExecuteJob(ServerContext context, ServerObject obj, out string name)
        {
            name = obj.Alert.JobName;
            return string.IsNullOrEmpty(name) ? null : context.GetJobByName(name);
        }
        /// <summary>
        /// HasNotification is numeric, and any nonzero value counts as having a notification.
        /// </summary>
        internal static bool GetAlertHasNotification(ServerContext context, ServerObject alertObj)
        {
            return alertObj.Alert.HasNotification != 0;
        }
        /// <summary>
        /// Alert id formatted invariantly.
        /// </summary>
        internal static string GetAlertId(ServerObject alertObj)
        {
            return alertObj.Alert.AlertId.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Turns the comparison sign at position 3 into words; an unrecognized or empty sign is
        /// returned unchanged. With PerformanceCondition a|b|c|&gt;|10 this returns rises above.
        /// </summary>
        internal static string GetAlertIfCounter(ServerObject alertObj)
        {
            string sign = GetAlertSubCondition(alertObj, 3);
            switch (sign)
            {
                case "<":
                    return "falls below";
                case "=":
                    return "becomes equal to";
                case ">":
                    return "rises above";
                default:
                    return sign;
            }
        }
        /// <summary>
        /// Instance part, position 2 of the pipe-separated condition.
        /// </summary>
        internal static string GetAlertInstance(ServerObject alertObj)
        {
            return GetAlertSubCondition(alertObj, 2);
        }
        /// <summary>
        /// Notification message text as stored.
        /// </summary>
        internal static string GetAlertMessage(ServerObject alertObj)
        {
            return alertObj.Alert.NotificationMessage;
        }
        /// <summary>
        /// WMI namespace of an event alert.
        /// </summary>
        internal static string GetAlertNamespace(ServerObject alertObj)
        {
            return alertObj.Alert.WmiNamespace;
        }
        /// <summary>
        /// Object part, position 0 of the condition.
        /// </summary>
        internal static string GetAlertObject(ServerObject alertObj)
        {
            return GetAlertSubCondition(alertObj, 0);
        }
        /// <summary>
        /// WMI query text of an event alert.
        /// </summary>
        internal static string GetAlertQuery(ServerObject alertObj)
        {
            return alertObj.Alert.WmiQuery;
        }
        /// <summary>
        /// Returns EventDescriptionKeyword as the raise text.
        /// </summary>
        internal static string GetAlertRaise(ServerObject alertObj)
        {
            return alertObj.Alert.EventDescriptionKeyword;
        }
        /// <summary>
        /// Severity formatted invariantly.
        /// </summary>
        internal static string GetAlertSeverity(ServerObject alertObj)
        {
            return alertObj.Alert.Severity.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Maps the alert type to a caption; any value outside the three listed gives Unknown.
        /// </summary>
        internal static string GetAlertType(ServerObject alertObj)
        {
            switch (alertObj.Alert.Type)
            {
                case AlertType.SqlServerEvent:
                    return "SQL server event alert";
                case AlertType.SqlServerPerfomance:
                    return "SQL Server perfomance condition alert";
                case AlertType.WMIEvent:
                    return "WMI event alert";
                default:
                    return "Unknown";
            }
        }
        /// <summary>
        /// Value part, position 4 of the condition.
        /// </summary>
        internal static string GetAlertValue(ServerObject alertObj)
        {
            return GetAlertSubCondition(alertObj, 4);
        }
        /// <summary>
        /// This is a hard cast rather than as, so an object that is not a SqlDataType throws
        /// InvalidCastException instead of giving false.
        /// </summary>
        internal static bool GetAllowNulls(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return ((SqlDataType)obj).AllowNulls;
        }
        /// <summary>
        /// Non-commented objects read as OFF, as do commented objects with ANSI_NULLS off.
        /// </summary>
        internal static string GetAnsiNullsOn(SqlObject obj)
        {
            var sqlObject = obj as SqlCommentedObject;
            if (sqlObject != null && sqlObject.IsAnsiNullsOn)
            {
                return "ON";
            }

            return "OFF";
        }
        /// <summary>
        /// Works for any object implementing ISql2005AssemblyModule; other objects give an empty
        /// string.
        /// </summary>
        internal static string GetAssemblyClass(SqlObject obj)
        {
            var ssqlObject = obj as ISql2005AssemblyModule;
            if (null != ssqlObject)
            {
                return ssqlObject.AssemblyClass;
            }

            return string.Empty;
        }
        /// <summary>
        /// CLR name of an assembly; non-assemblies give an empty string.
        /// </summary>
        internal static string GetAssemblyClrName(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Assembly;
            if (null != sqlObject)
            {
                return sqlObject.ClrName;
            }

            return string.Empty;
        }
        /// <summary>
        /// True only for a visible Sql2005Assembly.
        /// </summary>
        internal static bool GetAssemblyIsVisible(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Assembly;
            return null != sqlObject && sqlObject.IsVisible;
        }
        /// <summary>
        /// Assembly method name of a CLR module.
        /// </summary>
        internal static string GetAssemblyMethod(SqlObject obj)
        {
            var sqlObject = obj as ISql2005AssemblyModule;
            if (null != sqlObject)
            {
                return sqlObject.AssemblyMethod;
            }

            return string.Empty;
        }
        /// <summary>
        /// ExecuteAsPrincipalId -1 and -2 become name-only links labelled caller and owner. Any
        /// other id is resolved to a user or role through the datasource and labelled with
        /// ExecuteAsPrincipalName.
        /// </summary>
        internal static ObjectLink GetAssemblyModulesExecuteAs(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as ISql2005AssemblyModule;
            if (null != sqlObject)
            {
                switch (sqlObject.ExecuteAsPrincipalId)
                {
                    case -1:
                        return new ObjectLink(null, "caller", true);
                    case -2:
                        return new ObjectLink(null, "owner", true);
                    default:
                        return new ObjectLink(database.GetUserOrRole(sqlObject.ExecuteAsPrincipalId), name: sqlObject.ExecuteAsPrincipalName);
                }
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Permission set text of an assembly, as stored.
        /// </summary>
        internal static string GetAssemblyPermissionSet(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Assembly;
            if (null != sqlObject)
            {
                return sqlObject.PermissionSetString;
            }

            return string.Empty;
        }
        /// <summary>
        /// The as cast returns null when the datasource's result is not an ICollection.
        /// </summary>
        internal static ICollection GetAssignedRoles(IDatabaseDatasource database, SqlObject obj)
        {
            return database.GetListAssignedRoles(obj) as ICollection;
        }
        /// <summary>
        /// Maps the stored algorithm code to an RSA label through the three listed cases. Any other
        /// code, or a non-key object, falls out of the switch to an empty string.
        /// </summary>
        internal static string GetAsymmetricAlgorithm(SqlObject obj)
        {
            var sqlObject = obj as Sql2005AsymmetricKey;
            if (null != sqlObject)
            {
                switch (sqlObject.Algorithm)
                {
                    case "1R":
                        return "RSA_512";
                    case "2R":
                        return "RSA_1024";
                    case "3R":
                        return "RSA_2048";
                    default:
                        break;
                }
            }

            return string.Empty;
        }
        /// <summary>
        /// Passes the private-key encryption code to GetEncryptedAlgorithmDescription, which
        /// certificates use as well.
        /// </summary>
        internal static string GetAsymmetricKeyEncryptionType(SqlObject obj)
        {
            var sqlObject = obj as Sql2005AsymmetricKey;
            if (null != sqlObject)
            {
                return GetEncryptedAlgorithmDescription(sqlObject.PvtKeyEncryptionType);
            }

            return string.Empty;
        }
        /// <summary>
        /// Key length formatted invariantly.
        /// </summary>
        internal static string GetAsymmetricKeyLength(SqlObject obj)
        {
            var sqlObject = obj as Sql2005AsymmetricKey;
            if (null != sqlObject)
            {
                return sqlObject.KeyLength.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }
        /// <summary>
        /// Whatever the parameter name says, the backup getters read alertObj.BackupDevice
        /// directly, so the object has to wrap a backup device.
        /// </summary>
        internal static string GetBackupFile(ServerObject alertObj)
        {
            return alertObj.BackupDevice.File;
        }
        /// <summary>
        /// DateTime.MinValue marks a missing media creation date and prints as a dash.
        /// </summary>
        internal static string GetBackupMediaCreationDate(ServerObject alertObj)
        {
            var value = alertObj.BackupDevice.MediaCreateDate;
            if (value != DateTime.MinValue)
            {
                return GeneralHelper.FormatDate(value);
            }

            return "-";
        }
        /// <summary>
        /// Media set description as stored.
        /// </summary>
        internal static string GetBackupMediaDescription(ServerObject alertObj)
        {
            return alertObj.BackupDevice.MediaSetDescription;
        }
        /// <summary>
        /// Media family count formatted invariantly.
        /// </summary>
        internal static string GetBackupMediaFamilyCount(ServerObject alertObj)
        {
            return alertObj.BackupDevice.MediaFamilyCount.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Family sequence number formatted invariantly.
        /// </summary>
        internal static string GetBackupMediaFamilySequence(ServerObject alertObj)
        {
            return alertObj.BackupDevice.FamilySequence.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Media set name as stored.
        /// </summary>
        internal static string GetBackupMediaName(ServerObject alertObj)
        {
            return alertObj.BackupDevice.MediaSetName;
        }
        /// <summary>
        /// Media sequence number formatted invariantly.
        /// </summary>
        internal static string GetBackupMediaSequence(ServerObject alertObj)
        {
            return alertObj.BackupDevice.MediaSequence.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// BackupSet getters return fields as stored; only the dates and numbers are formatted.
        /// </summary>
        internal static string GetBackupSetDatabase(BackupSet set)
        {
            return set.Database;
        }
        /// <summary>
        /// Backup date goes through GeneralHelper.FormatDate with no MinValue check.
        /// </summary>
        internal static string GetBackupSetDate(BackupSet set)
        {
            return GeneralHelper.FormatDate(set.Date);
        }
        /// <summary>
        /// Unlike GetBackupMediaCreationDate, a DateTime.MinValue expiration prints as an empty
        /// string, not a dash.
        /// </summary>
        internal static string GetBackupSetExpiration(BackupSet set)
        {
            if (set.Expiration != DateTime.MinValue)
            {
                return GeneralHelper.FormatDate(set.Expiration);
            }

            return string.Empty;
        }
        internal static string GetBackupSetName(BackupSet set)
        {
            return set.Name;
        }
        /// <summary>
        /// Position in the media set, formatted invariantly.
        /// </summary>
        internal static string GetBackupSetPosition(BackupSet set)
        {
            return set.Position.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetBackupSetRecoverModel(BackupSet set)
        {
            return set.RecoveryModel;
        }
        internal static string GetBackupSetServer(BackupSet set)
        {
            return set.Server;
        }
        /// <summary>
        /// Size is printed as a plain invariant number with no unit.
        /// </summary>
        internal static string GetBackupSetSize(BackupSet set)
        {
            return set.Size.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetBackupSetType(BackupSet set)
        {
            return set.Type;
        }
        internal static string GetBackupSetUserName(BackupSet set)
        {
            return set.User;
        }
        /// <summary>
        /// Backup type text of the device.
        /// </summary>
        internal static string GetBackupType(ServerObject alertObj)
        {
            return alertObj.BackupDevice.BackupType;
        }
        /// <summary>
        /// Sub-objects that are not indexed constraints report a bucket count of 0 as text, not an
        /// empty cell.
        /// </summary>
        internal static string GetBucketCount(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return "0";
            }

            return sqlObject.BucketCount.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Computed-column text for columns; other sub-objects give an empty string.
        /// </summary>
        internal static string GetCaluculatedExpression(SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            if (null != sqlObject)
            {
                return sqlObject.ComputedText;
            }

            return string.Empty;
        }
        /// <summary>
        /// Certificate getters cast to Sql2005Certificate and give an empty string otherwise.
        /// </summary>
        internal static string GetCertificateExpiryDate(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Certificate;
            if (null != sqlObject)
            {
                return GeneralHelper.FormatDate(sqlObject.ExpiryDate);
            }

            return string.Empty;
        }
        /// <summary>
        /// True only for a certificate that is active for BEGIN DIALOG.
        /// </summary>
        internal static bool GetCertificateIsActiveForBeginDialog(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Certificate;
            return null != sqlObject && sqlObject.IsActiveForBeginDialog;
        }
        /// <summary>
        /// Shares the encryption-code mapping with asymmetric keys.
        /// </summary>
        internal static string GetCertificateKeyEncryptionType(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Certificate;
            if (null != sqlObject)
            {
                return GetEncryptedAlgorithmDescription(sqlObject.PvtKeyEncryptionType);
            }

            return string.Empty;
        }
        /// <summary>
        /// Start date formatted through GeneralHelper.FormatDate.
        /// </summary>
        internal static string GetCertificateStartDate(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Certificate;
            if (null != sqlObject)
            {
                return GeneralHelper.FormatDate(sqlObject.StartDate);
            }

            return string.Empty;
        }
        /// <summary>
        /// Subject text as stored.
        /// </summary>
        internal static string GetCertificateSubject(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Certificate;
            if (null != sqlObject)
            {
                return sqlObject.Subject;
            }

            return string.Empty;
        }
        /// <summary>
        /// Body text of a check constraint.
        /// </summary>
        internal static string GetCheckExpression(SqlSubObject subObj)
        {
            var sqlObject = subObj as SqlCheckConstraint;
            if (null != sqlObject)
            {
                return sqlObject.Body;
            }

            return string.Empty;
        }
        /// <summary>
        /// Links to the assembly of any ISql2005AssemblyModule, labelled with AssemblyName. CLR
        /// triggers and CLR DDL triggers are read by the separate getters below through their
        /// concrete classes.
        /// </summary>
        internal static ObjectLink GetClrAssembly(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as ISql2005AssemblyModule;
            if (sqlObject != null)
            {
                return new ObjectLink(sqlObject.Assembly, name: sqlObject.AssemblyName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Assembly class for any CLR module; same result as GetAssemblyClass above.
        /// </summary>
        internal static string GetClrAssemblyClass(SqlObject obj)
        {
            var sqlObject = obj as ISql2005AssemblyModule;
            if (sqlObject != null)
            {
                return sqlObject.AssemblyClass;
            }

            return string.Empty;
        }
        /// <summary>
        /// Assembly method for any CLR module; same result as GetAssemblyMethod above.
        /// </summary>
        internal static string GetClrAssemblyMethod(SqlObject obj)
        {
            var sqlObject = obj as ISql2005AssemblyModule;
            if (null != sqlObject)
            {
                return sqlObject.AssemblyMethod;
            }

            return string.Empty;
        }
        /// <summary>
        /// Links to the assembly of a CLR DDL trigger.
        /// </summary>
        internal static ObjectLink GetClrDdlTriggerAssembly(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005CLRDDLTrigger;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.Assembly, name: sqlObject.AssemblyName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Assembly class of a CLR DDL trigger.
        /// </summary>
        internal static string GetClrDdlTriggerAssemblyClass(SqlObject obj)
        {
            var sqlObject = obj as Sql2005CLRDDLTrigger;
            if (sqlObject != null)
            {
                return sqlObject.AssemblyClass;
            }

            return string.Empty;
        }
        /// <summary>
        /// Assembly method of a CLR DDL trigger.
        /// </summary>
        internal static string GetClrDdlTriggerAssemblyMethod(SqlObject obj)
        {
            var sqlObject = obj as Sql2005CLRDDLTrigger;
            if (sqlObject != null)
            {
                return sqlObject.AssemblyMethod;
            }

            return string.Empty;
        }
        /// <summary>
        /// Links to the assembly of a CLR DML trigger.
        /// </summary>
        internal static ObjectLink GetClrTriggerAssembly(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005CLRTrigger;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.Assembly, name: sqlObject.AssemblyName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Assembly class of a CLR DML trigger.
        /// </summary>
        internal static string GetClrTriggerAssemblyClass(SqlObject obj)
        {
            var sqlObject = obj as Sql2005CLRTrigger;
            if (null != sqlObject)
            {
                return sqlObject.AssemblyClass;
            }

            return string.Empty;
        }
        /// <summary>
        /// Assembly method of a CLR DML trigger.
        /// </summary>
        internal static string GetClrTriggerAssemblyMethod(SqlObject obj)
        {
            var sqlObject = obj as Sql2005CLRTrigger;
            if (null != sqlObject)
            {
                return sqlObject.AssemblyMethod;
            }

            return string.Empty;
        }
        /// <summary>
        /// Collation of a partition function; other objects give an empty string.
        /// </summary>
        internal static string GetCollationOfPartitionFunction(SqlObject obj)
        {
            var sqlObject = obj as Sql2005PartitionFunction;
            if (null != sqlObject)
            {
                return sqlObject.CollationName;
            }

            return string.Empty;
        }
        /// <summary>
        /// Scans every foreign key of the parent table and returns true at the first FK column
        /// whose name equals this column's. string.Equals is ordinal and case-sensitive here, so ID
        /// and Id do not match. Columns whose parent is not a SqlTable return false.
        /// </summary>
        internal static bool GetColumnIsInFk(OnlineDatabaseContext context, SqlColumn column)
        {
            var parent = column.Parent as SqlTable;
            if (parent == null)
            {
                return false;
            }

            foreach (SqlForeignKey fk in parent.ForeignKeys)
            {
                foreach (SqlReferenceColumn fkColumn in fk.FKColumns)
                {
                    if (column.Name.Equals(fkColumn.Name))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Strips every square bracket from the column list, so [A], [B] reads as A, B. A
        /// sub-object that is not an indexed constraint gives an empty string.
        /// </summary>
        internal static string GetColumnName(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.ColList.Replace("[", string.Empty).Replace("]", string.Empty);
        }
        /// <summary>
        /// Returns the name only for computed columns; non-computed columns give an empty string.
        /// </summary>
        internal static string GetComputedColumnName(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            if (sqlObject.IsComputed)
            {
                return sqlObject.Name;
            }

            return string.Empty;
        }
        /// <summary>
        /// Computed text for any SqlColumn, without checking IsComputed.
        /// </summary>
        internal static string GetComputedDefinition(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.ComputedText;
        }
        /// <summary>
        /// CreateDate is read from the base SqlObject, so no cast is needed.
        /// </summary>
        internal static string GetCreationDate(SqlObject obj)
        {
            return GeneralHelper.FormatDate(obj.CreateDate);
        }
        /// <summary>
        /// Identity of a server credential.
        /// </summary>
        internal static string GetCredentialIdentity(ServerObject obj)
        {
            return obj.Credential.Identity;
        }
        /// <summary>
        /// Resolves the type's assembly by AssemblyId through the datasource and labels the link
        /// with AssemblyName.
        /// </summary>
        internal static ObjectLink GetDatatypeAssembly(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Type;
            if (null != sqlObject)
            {
                return new ObjectLink(database.GetAssemblyById(sqlObject.AssemblyId), name: sqlObject.AssemblyName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// User type ids under 256 show the native type name, and 256 or above show the user type
        /// name. Exactly 256 is then rewritten by GetSysnameFullName. The link target is looked up
        /// by the same id.
        /// </summary>
        internal static ObjectLink GetDataTypeForFunctionSubObject(IDatabaseDatasource database, DocOptions options, ColumnedSubObject subObject)
        {
            var datatypeName = subObject.UserTypeId < 256 ? subObject.NativeTypeName : subObject.UserTypeName;
            if (subObject.UserTypeId == 256)
            {
                datatypeName = GetSysnameFullName(datatypeName, options);
            }

            return new ObjectLink(database.GetDataTypeById(subObject.UserTypeId), datatypeName, true, false);
        }
        /// <summary>
        /// Columns and parameters are handled alike: ids under 256 take NativeTypeName, and others
        /// take UserTypeName qualified through options. For a column with UserTypeId 100,
        /// NativeTypeName is shown and GetDataTypeById(100) becomes the link target.
        /// </summary>
        internal static ObjectLink GetDataTypeForSubObject(IDatabaseDatasource database, DocOptions options, SqlSubObject col)
        {
            string columnTypeName = null;
            int userTypeId = -1;

            var sqlColumn = col as SqlColumn;
            if (null != sqlColumn)
            {
                columnTypeName = sqlColumn.UserTypeId < 256 ? sqlColumn.NativeTypeName : GeneralHelper.GetQualifiedName(sqlColumn.UserTypeName, options);
                userTypeId = sqlColumn.UserTypeId;
            }
            else
            {
                var sqlParameter = col as SqlParameter;
                if (null != sqlParameter)
                {
                    columnTypeName = sqlParameter.UserTypeId < 256 ? sqlParameter.NativeTypeName : GeneralHelper.GetQualifiedName(sqlParameter.UserTypeName, options);
                    userTypeId = sqlParameter.UserTypeId;
                }
            }

            // Exactly 256 is rewritten by GetSysnameFullName after the qualified name has been
            // built.
            if (userTypeId == 256)
            {
                columnTypeName = GetSysnameFullName(columnTypeName, options);
            }

            // -1 is the starting value, left unchanged when the sub-object is neither a column nor
            // a parameter. That case gets a name-only link with a null name and no data-type
            // lookup.
            if (userTypeId == -1)
            {
                return new ObjectLink(null, columnTypeName, true);
            }
            return new ObjectLink(database.GetDataTypeById(userTypeId), columnTypeName, true, false);
        }
        /// <summary>
        /// A default constraint takes precedence: its Body text is shown with no linked object.
        /// Otherwise the link points at the column's bound Default, cast to SqlObject.
        /// </summary>
        internal static ObjectLink GetDefaultForColumn(IDatabaseDatasource scripting, DocOptions options, SqlSubObject col)
        {
            var sqlColumn = col as SqlColumn;
            if (null != sqlColumn)
            {
                if (null != sqlColumn.DefaultConstraint)
                {
                    return new ObjectLink(null, sqlColumn.DefaultConstraint.Body, true);
                }

                return new ObjectLink(sqlColumn.Default as SqlObject);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Looks up the default bound to the data type by BoundDefaultId.
        /// </summary>
        internal static ObjectLink GetDefaultObject(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as SqlDataType;
            if (null != sqlObject)
            {
                return new ObjectLink(database.GetDefaultById(sqlObject.BoundDefaultId));
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Asks the datasource by object id rather than reading a property of obj.
        /// </summary>
        internal static bool GetDeterministic(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return context.Database.IsDeterministicFunction(obj.Id);
        }
        /// <summary>
        /// Durability text of a Sql2014Table; other objects give an empty string.
        /// </summary>
        internal static string GetDurability(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2014Table;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.Durability;
        }
        /// <summary>
        /// Reads IsEncripted through ISqlCommentedObject; other objects read as false.
        /// </summary>
        internal static bool GetEncrypted(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as ISqlCommentedObject;
            return null != sqlObject && sqlObject.IsEncripted;
        }
        /// <summary>
        /// Event-notification getters cast to Sql2005EventNotification and give an empty string or
        /// false otherwise.
        /// </summary>
        internal static string GetEventNotificationBrokerInstance(SqlObject obj)
        {
            var sqlObject = obj as Sql2005EventNotification;
            if (null != sqlObject)
            {
                return sqlObject.BrokerInstance;
            }

            return string.Empty;
        }
        internal static bool GetEventNotificationFanIn(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005EventNotification;
            return null != sqlObject && sqlObject.IsFanIn;
        }
        internal static string GetEventNotificationService(SqlObject obj)
        {
            var sqlObject = obj as Sql2005EventNotification;
            if (null != sqlObject)
            {
                return sqlObject.ServiceName;
            }

            return string.Empty;
        }
        /// <summary>
        /// A null event type gives an empty string.
        /// </summary>
        internal static string GetEventTypeName(Sql2005EventType type)
        {
            if (null != type)
            {
                return type.Name;
            }

            return string.Empty;
        }
        /// <summary>
        /// Only commented objects have a body. The inner Body text goes through
        /// GeneralHelper.GetSimpleDefinition before display.
        /// </summary>
        internal static string GetExpression(SqlObject obj)
        {
            var sqlObject = obj as SqlCommentedObject;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return GeneralHelper.GetSimpleDefinition(sqlObject.Body.Body);
        }
        /// <summary>
        /// context is not read.
        /// </summary>
        internal static string GetExtendedPropertyName(IDatabaseContext<IDatabaseDatasource> context, SqlExProperty obj)
        {
            return obj.Name;
        }
        /// <summary>
        /// A null value gives an empty string; other values use their own ToString.
        /// </summary>
        internal static string GetExtendedPropertyValue(IDatabaseContext<IDatabaseDatasource> context, SqlExProperty obj)
        {
            if (obj.Value == null)
            {
                return string.Empty;
            }

            return obj.Value.ToString();
        }
        /// <summary>
        /// Falls back to PRIMARY both for objects that are not catalogs and for catalogs whose
        /// FileGroupName is null or empty.
        /// </summary>
        internal static string GetFilegroupNameFullTextCatalog(SqlObject obj)
        {
            var sqlObject = obj as Sql2005FulltextCatalog;
            if (sqlObject != null && !string.IsNullOrEmpty(sqlObject.FileGroupName))
            {
                return sqlObject.FileGroupName;
            }

            return PRIMARY_FILEGROUP_NAME;
        }
        /// <summary>
        /// The filetable getters read Sql2012Table properties; other objects give an empty string.
        /// </summary>
        internal static string GetFiletableCollate(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FiletableCollation;
        }
        /// <summary>
        /// Filetable directory name as stored.
        /// </summary>
        internal static string GetFiletableDirectory(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FiletableDirectory;
        }
        /// <summary>
        /// Name of the unique constraint on the full path.
        /// </summary>
        internal static string GetFiletableFullPathUnique(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FullPathUniqueConstraintName;
        }
        /// <summary>
        /// Primary-key constraint name of the filetable.
        /// </summary>
        internal static string GetFiletablePrimaryKey(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.PrimaryKeyName;
        }
        /// <summary>
        /// Name of the unique constraint on the stream id.
        /// </summary>
        internal static string GetFiletableStreamIdUnique(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.StreamIdUniqueConstraintName;
        }
        /// <summary>
        /// FillFactor is printed with the current culture's ToString here. GetIndexFillFactor uses
        /// the invariant culture and gives 0 instead of an empty string for non-indexed objects.
        /// </summary>
        internal static string GetFillFactor(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FillFactor.ToString();
        }
        /// <summary>
        /// Filter definition of a Sql2008Unique; other sub-objects give an empty string.
        /// </summary>
        internal static string GetFilterDefinition(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008Unique;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FilterDefinition;
        }
        /// <summary>
        /// Finds the SqlForeignKey on the referencing table that has the same Id as the reference.
        /// text is the reference's name on every path, including the null returns for a
        /// non-reference, a FKTable that is not a table, or no id match.
        /// </summary>
        internal static SqlSubObject GetForeignKeyByReference(IDatabaseDatasource database, SqlSubObject obj, out string text)
        {
            text = obj.Name;

            var sqlObject = obj as SqlReference;
            if (null == sqlObject)
            {
                return null;
            }

            var parentTable = sqlObject.FKTable as SqlTable;
            if (null == parentTable)
            {
                return null;
            }

            foreach (SqlForeignKey fk in parentTable.ForeignKeys)
            {
                if (fk.Id == sqlObject.Id)
                {
                    return fk;
                }
            }

            return null;
        }
        /// <summary>
        /// True only for a foreign key marked NOT FOR REPLICATION.
        /// </summary>
        internal static bool GetForeignNotForReplication(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlForeignKey;
            return null != sqlObject && sqlObject.NotForReplication;
        }
        /// <summary>
        /// For a SqlReference, links to the referencing table with the reference name as caption;
        /// otherwise only the name is linked.
        /// </summary>
        internal static ObjectLink GetForeignTableByReference(IDatabaseDatasource database, DocOptions options, SqlSubObject obj)
        {
            var sqlObject = obj as SqlReference;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.FKTable as SqlObject, obj.Name, true);
            }

            return new ObjectLink(obj.Name);
        }
        /// <summary>
        /// Links to the catalog of a full-text index, labelled with FulltextCatalogName.
        /// </summary>
        internal static ObjectLink GetFulltextCatalogByIndex(IDatabaseDatasource database, DocOptions options, SqlSubObject obj)
        {
            var sqlObject = obj as SqlFulltextIndex;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.FulltextCatalog, name: sqlObject.FulltextCatalogName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// True only for an active Sql2005FulltextIndex.
        /// </summary>
        internal static bool GetFulltextIndexActive(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005FulltextIndex;
            return null != sqlObject && sqlObject.IsActive;
        }
        /// <summary>
        /// Change-tracking state text; other sub-objects give an empty string.
        /// </summary>
        internal static string GetFullTextIndexChangeTracking(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005FulltextIndex;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.ChangeTrackingStateText;
        }
        /// <summary>
        /// True only for an enabled Sql2005FulltextIndex.
        /// </summary>
        internal static bool GetFulltextIndexEnabled(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005FulltextIndex;
            return null != sqlObject && sqlObject.IsEnabled;
        }
        /// <summary>
        /// Returns the full-text index's unique key index as a sub-object. text is always empty.
        /// </summary>
        internal static SqlSubObject GetFulltextIndexKey(IDatabaseDatasource database, SqlSubObject obj, out string text)
        {
            text = string.Empty;
            var sqlObject = obj as SqlFulltextIndex;
            if (null == sqlObject)
            {
                return null;
            }

            return sqlObject.UniqueIndex as SqlSubObject;
        }
        /// <summary>
        /// Links to the search property list of a Sql2012FulltextIndex, labelled with its name.
        /// </summary>
        internal static ObjectLink GetFulltextIndexSearchPropertyList(IDatabaseDatasource database, DocOptions options, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2012FulltextIndex;
            if (null == sqlObject)
            {
                return new ObjectLink();
            }

            return new ObjectLink(sqlObject.SearchPropertyList, name: sqlObject.SearchPropertyListName);
        }
        /// <summary>
        /// Stop-word language id formatted invariantly.
        /// </summary>
        internal static string GetFulltextLanguageId(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008StopWord;
            if (null != sqlObject)
            {
                return sqlObject.LanguageId.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }
        /// <summary>
        /// Stop-word text; other sub-objects give an empty string.
        /// </summary>
        internal static string GetFulltextStopword(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008StopWord;
            if (null != sqlObject)
            {
                return sqlObject.StopWord;
            }

            return string.Empty;
        }
        /// <summary>
        /// Maps ObjectClassCodeEx to a function-kind label through a chain of equality tests. Each
        /// tested value is a single bit, and a code that equals none of them gives an empty string.
        /// </summary>
        internal static string GetFunctionType(SqlObject obj)
        {
            if (obj.ObjectClassCodeEx == 1)
            {
                return "CLR aggregate function";
            }
            if (obj.ObjectClassCodeEx == 4)
            {
                return "CLR function";
            }
            if (obj.ObjectClassCodeEx == 16)
            {
                return "CLR table function";
            }
            if (obj.ObjectClassCodeEx == 64)
            {
                return "Inline";
            }
            if (obj.ObjectClassCodeEx == 128)
            {
                return "Scalar";
            }
            if (obj.ObjectClassCodeEx == 256)
            {
                return "Table";
            }
            return string.Empty;
        }
        /// <summary>
        /// Object id formatted invariantly.
        /// </summary>
        internal static string GetId(SqlObject obj)
        {
            return obj.Id.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Identity increment of a column, formatted invariantly.
        /// </summary>
        internal static string GetIdentityIncrement(SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            if (null != sqlObject)
            {
                return sqlObject.IdentIncr.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }
        /// <summary>
        /// True only for an identity column marked NOT FOR REPLICATION.
        /// </summary>
        internal static bool GetIdentityNotForReplication(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            return null != sqlObject && sqlObject.IsIdentityNotForReplication;
        }
        /// <summary>
        /// Identity seed of a column, formatted invariantly.
        /// </summary>
        internal static string GetIdentitySeed(SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            if (null != sqlObject)
            {
                return sqlObject.IdentSeed.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }
        /// <summary>
        /// Output parameters get the input/output image and all others the input image.
        /// </summary>
        internal static ImageType GetImageTypeParameter(OnlineDatabaseContext context, SqlParameter parameter)
        {
            if (parameter.IsOutput)
            {
                return ImageType.InputOutputParam;
            }

            return ImageType.InputParam;
        }
        /// <summary>
        /// The CLR checks run before the SqlCommentedObject test, so the CLR label wins for any
        /// object that matches both.
        /// </summary>
        internal static string GetImplementationType(SqlObject obj)
        {
            if (obj is Sql2005Aggregate
                || obj is Sql2005CLRFunction
                || obj is Sql2005CLRTableValuedFunction
                || obj is Sql2005CLRProcedure)
            {
                return "CLR";
            }

            if (obj is SqlCommentedObject)
            {
                return "Transact SQL";
            }

            return string.Empty;
        }
        /// <summary>
        /// Checks index, then primary key, then unique constraint. The first type that matches
        /// supplies AllowPageLocks, and none matching gives false.
        /// </summary>
        internal static bool GetIndexAllowPageLocks(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005Index;
            if (null != sqlObject)
            {
                return sqlObject.AllowPageLocks;
            }

            var sqlPk = obj as Sql2005PrimaryKey;
            if (null != sqlPk)
            {
                return sqlPk.AllowPageLocks;
            }

            var sqlUnique = obj as Sql2005Unique;
            return null != sqlUnique && sqlUnique.AllowPageLocks;
        }
        /// <summary>
        /// Same approach as GetIndexAllowPageLocks, but unique constraints are tested before
        /// primary keys.
        /// </summary>
        internal static bool GetIndexAllowRowLocks(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005Index;
            if (null != sqlObject)
            {
                return sqlObject.AllowRowLocks;
            }

            var sqlUnique = obj as Sql2005Unique;
            if (null != sqlUnique)
            {
                return sqlUnique.AllowRowLocks;
            }

            var sqlPk = obj as Sql2005PrimaryKey;
            return null != sqlPk && sqlPk.AllowRowLocks;
        }

        /// <summary>
        /// True only for a SqlIndex with NoRecompute set.
        /// </summary>
        internal static bool GetIndexDontRecompute(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndex;
            return null != sqlObject && sqlObject.NoRecompute;
        }
        /// <summary>
        /// FILESTREAM filegroup of a Sql2008Index.
        /// </summary>
        internal static string GetIndexFileStreamFileGroup(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008Index;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FileStreamFileGroup;
        }
        /// <summary>
        /// FILESTREAM partition scheme of a Sql2008Index.
        /// </summary>
        internal static string GetIndexFileStreamPartitionScheme(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008Index;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.FileStreamPartitionScheme;
        }
        /// <summary>
        /// Sub-objects that are not indexed constraints give 0.
        /// </summary>
        internal static string GetIndexFillFactor(SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return "0";
            }

            return sqlObject.FillFactor.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// True only for a filtered Sql2008Index.
        /// </summary>
        internal static bool GetIndexHasFilter(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008Index;
            return null != sqlObject && sqlObject.HasFilter;
        }
        /// <summary>
        /// Index id formatted invariantly; non-indexed sub-objects give an empty string.
        /// </summary>
        internal static string GetIndexId(SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.Id.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// True only when the indexed constraint ignores duplicate keys.
        /// </summary>
        internal static bool GetIndexIgnoreDuplicates(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            return null != sqlObject && sqlObject.IgnoreDupKeys;
        }
        /// <summary>
        /// A null FileGroup is reported as PRIMARY; a sub-object that is not an indexed constraint
        /// gives an empty string.
        /// </summary>
        internal static string GetIndexLocatedOn(SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            if (null == sqlObject.FileGroup)
            {
                return PRIMARY_FILEGROUP_NAME;
            }

            return sqlObject.FileGroup.Name;
        }
        /// <summary>
        /// True only for a Sql2008Index with PAD_INDEX on.
        /// </summary>
        internal static bool GetIndexPadIndex(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008Index;
            return null != sqlObject && sqlObject.IsPadIndex;
        }
        /// <summary>
        /// Size comes from the datasource, keyed by the parent object's id and the index id, so
        /// obj.Parent has to be set. Non-indexed sub-objects report 0.
        /// </summary>
        internal static string GetIndexSize(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            if (null == sqlObject)
            {
                return "0";
            }

            return context.Database.GetIndexSize(obj.Parent.Id, sqlObject.Id).ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The statistics getters have three cases. No statistics object gives an empty string, a
        /// statistic without a value prints NULL, and a present value is formatted with the
        /// invariant culture.
        /// </summary>
        internal static string GetIndexStatAverageKeyLength(IndexStatistics statistics)
        {
            if (null == statistics)
            {
                return string.Empty;
            }

            if (!statistics.AverageKeyLength.HasValue)
            {
                return DB_NULL;
            }

            return statistics.AverageKeyLength.Value.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Density follows the same empty, NULL or value rule.
        /// </summary>
        internal static string GetIndexStatDensity(IndexStatistics statistics)
        {
            if (null == statistics)
            {
                return string.Empty;
            }

            if (!statistics.Density.HasValue)
            {
                return DB_NULL;
            }

            return statistics.Density.Value.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Histogram step count, with the same empty, NULL or value rule.
        /// </summary>
        internal static string GetIndexStatDistributionSteps(IndexStatistics statistics)
        {
            if (null == statistics)
            {
                return string.Empty;
            }

            if (!statistics.Steps.HasValue)
            {
                return DB_NULL;
            }

            return statistics.Steps.Value.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Row count from the statistics, NULL when absent.
        /// </summary>
        internal static string GetIndexStatRowsInTable(IndexStatistics statistics)
        {
            if (null == statistics)
            {
                return string.Empty;
            }

            if (!statistics.Rows.HasValue)
            {
                return DB_NULL;
            }

            return statistics.Rows.Value.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Sampled row count, NULL when absent.
        /// </summary>
        internal static string GetIndexStatRowsSampledForStatisticsData(IndexStatistics statistics)
        {
            if (null == statistics)
            {
                return string.Empty;
            }

            if (!statistics.RowsSampled.HasValue)
            {
                return DB_NULL;
            }

            return statistics.RowsSampled.Value.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The updated date goes through GeneralHelper.FormatDate rather than invariant number
        /// formatting.
        /// </summary>
        internal static string GetIndexStatUpdated(IndexStatistics statistics)
        {
            if (null == statistics)
            {
                return string.Empty;
            }

            if (!statistics.Updated.HasValue)
            {
                return DB_NULL;
            }

            return GeneralHelper.FormatDate(statistics.Updated.Value);
        }
        /// <summary>
        /// XML indexes are labelled Primary Xml index or Xml index by IsPrimary; every other
        /// sub-object uses its ObjectClassName.
        /// </summary>
        internal static string GetIndexType(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005XmlIndex;
            if (null == sqlObject)
            {
                return obj.ObjectClassName;
            }
            else if (!sqlObject.IsPrimary)
            {
                return "Xml index";
            }

            return "Primary Xml index";
        }
        /// <summary>
        /// Non-Sql2005Type objects give false.
        /// </summary>
        internal static bool GetIsAssemblyType(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Type;
            if (null == sqlObject)
            {
                return false;
            }

            return sqlObject.IsAssemblyType;
        }
        /// <summary>
        /// True only for a clustered indexed constraint.
        /// </summary>
        internal static bool GetIsClusteredIndex(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            return null != sqlObject && sqlObject.IsClustered;
        }
        /// <summary>
        /// True only for a Sql2012Index that is a columnstore index.
        /// </summary>
        internal static bool GetIsColumnstoreIndex(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2012Index;
            return null != sqlObject && sqlObject.IsColumnstoreIndex;
        }
        /// <summary>
        /// Both non-columns and non-computed columns give false.
        /// </summary>
        internal static bool GetIsComputed(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            if (null == sqlObject)
            {
                return false;
            }

            if (!sqlObject.IsComputed)
            {
                return false;
            }

            return sqlObject.IsComputed;
        }
        /// <summary>
        /// True only for the default full-text catalog.
        /// </summary>
        internal static bool GetIsDefaultFullTextCatalog(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005FulltextCatalog;
            return null != sqlObject && sqlObject.IsDefault;
        }
        /// <summary>
        /// Requires both IsFileTable and IsFiletableEnabled, whereas GetTableIsFiletable checks
        /// only IsFileTable.
        /// </summary>
        internal static bool GetIsFiletableEnabled(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            return null != sqlObject && sqlObject.IsFileTable && sqlObject.IsFiletableEnabled;
        }
        /// <summary>
        /// A type test only; the index's state is not read.
        /// </summary>
        internal static bool GetIsFullTextIndex(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            return obj is SqlFulltextIndex;
        }
        /// <summary>
        /// True only for a ROWGUIDCOL column.
        /// </summary>
        internal static bool GetIsRowGuidColForColumn(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            return null != sqlObject && sqlObject.IsRowGuidCol;
        }
        /// <summary>
        /// Reports accent sensitivity of a full-text catalog.
        /// </summary>
        internal static bool GetIsSensitiveFullTextCatalog(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005FulltextCatalog;
            return null != sqlObject && sqlObject.IsAccentSensitivityOn;
        }
        /// <summary>
        /// True only for a sparse Sql2008Column.
        /// </summary>
        internal static bool GetIsSparseForColumn(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as Sql2008Column;
            return null != sqlObject && sqlObject.IsSparse;
        }
        /// <summary>
        /// True only for a spatial Sql2008Index.
        /// </summary>
        internal static bool GetIsSpatialIndex(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008Index;
            return null != sqlObject && sqlObject.IsSpatialIndex;
        }
        /// <summary>
        /// True only for a Sql2012FulltextIndexColumn with statistical semantics.
        /// </summary>
        internal static bool GetIsStatisticalSemantics(IDatabaseContext<IDatabaseDatasource> context, SqlFulltextIndexColumn column)
        {
            var sqlObject = column as Sql2012FulltextIndexColumn;
            return null != sqlObject && sqlObject.StatisticalSemantics;
        }
        /// <summary>
        /// Reads IsSystemLogin directly from the wrapped login.
        /// </summary>
        internal static bool GetIsSystemServerLogin(ServerContext context, ServerObject obj)
        {
            return obj.Login.IsSystemLogin;
        }
        /// <summary>
        /// Non-Sql2008Type objects give false.
        /// </summary>
        internal static bool GetIsTabledType(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2008Type;
            if (null == sqlObject)
            {
                return false;
            }

            return sqlObject.IsTableType;
        }
        /// <summary>
        /// The job getters read obj.Job directly; level values are turned into text by
        /// SqlObjectUtil.
        /// </summary>
        internal static string GetJobCategory(ServerObject obj)
        {
            return obj.Job.Category;
        }
        internal static string GetJobCreationDate(ServerObject obj)
        {
            return GeneralHelper.FormatDate(obj.Job.CreateDate);
        }
        /// <summary>
        /// Delete level text from SqlObjectUtil.
        /// </summary>
        internal static string GetJobDeleteLevel(ServerObject obj)
        {
            return SqlObjectUtil.JobDeleteLevelString(obj.Job.DeleteLevel);
        }
        internal static string GetJobDescription(ServerObject obj)
        {
            return obj.Job.Description;
        }
        /// <summary>
        /// When GeneralHelper.IsMaxDate accepts the end date, the schedule is shown as having No
        /// date.
        /// </summary>
        internal static string GetJobDurationEndDate(JobSchedule obj)
        {
            if (!GeneralHelper.IsMaxDate(obj.ActiveEndDate))
            {
                return GeneralHelper.FormatDate(obj.ActiveEndDate);
            }

            return "No date";
        }
        /// <summary>
        /// A start date accepted by GeneralHelper.IsMinDate also prints No date.
        /// </summary>
        internal static string GetJobDurationStartDate(JobSchedule obj)
        {
            if (!GeneralHelper.IsMinDate(obj.ActiveStartDate))
            {
                return GeneralHelper.FormatDate(obj.ActiveStartDate);
            }

            return "No date";
        }
        /// <summary>
        /// E-mail notification level text from SqlObjectUtil.
        /// </summary>
        internal static string GetJobEmailLevel(ServerObject obj)
        {
            return SqlObjectUtil.JobEmailLevelString(obj.Job.EmailLevel);
        }
        /// <summary>
        /// A null or empty operator name skips the context lookup and returns null. name still
        /// carries that value to the caller as the caption.
        /// </summary>
        internal static ServerObject GetJobEmailOperator(ServerContext context, ServerObject obj, out string name)
        {
            name = obj.Job.EmailOperator;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return context.GetOperatorByName(name);
        }
        internal static bool GetJobEnabled(ServerContext context, ServerObject obj)
        {
            return obj.Job.Enabled;
        }
        /// <summary>
        /// Event-log notification level text from SqlObjectUtil.
        /// </summary>
        internal static string GetJobEventLogNotifyLevel(ServerObject obj)
        {
            return SqlObjectUtil.JobLogEntryString(obj.Job.EventLogNotifyLevel);
        }
        internal static bool GetJobHasSchedule(ServerContext context, ServerObject obj)
        {
            return obj.Job.HasSchedule;
        }
        /// <summary>
        /// JobId is returned as stored, already a string.
        /// </summary>
        internal static string GetJobId(ServerObject obj)
        {
            return obj.Job.JobId;
        }
        internal static string GetJobLastModifiedDate(ServerObject obj)
        {
            return GeneralHelper.FormatDate(obj.Job.DateLastModified);
        }
        /// <summary>
        /// A date accepted by GeneralHelper.IsDate1900 is treated as never run and shown as a dash.
        /// </summary>
        internal static string GetJobLastRunDate(ServerObject obj)
        {
            if (GeneralHelper.IsDate1900(obj.Job.LastRunDateTime))
            {
                return "-";
            }

            return GeneralHelper.FormatDate(obj.Job.LastRunDateTime);
        }
        /// <summary>
        /// LastRunOutcome prints its own ToString.
        /// </summary>
        internal static string GetJobLastRunStatus(ServerObject obj)
        {
            return obj.Job.LastRunOutcome.ToString();
        }
        /// <summary>
        /// Net-send notification level text from SqlObjectUtil.
        /// </summary>
        internal static string GetJobNetsendLevel(ServerObject obj)
        {
            return SqlObjectUtil.JobNetSendLevelString(obj.Job.NetsendLevel);
        }
        /// <summary>
        /// Same null-or-empty rule as GetJobEmailOperator.
        /// </summary>
        internal static ServerObject GetJobNetsendOperator(ServerContext context, ServerObject obj, out string name)
        {
            name = obj.Job.NetsendOperator;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return context.GetOperatorByName(name);
        }
        internal static string GetJobOriginatingServer(ServerObject obj)
        {
            return obj.Job.Server;
        }
        internal static string GetJobOwner(ServerObject obj)
        {
            return obj.Job.Owner;
        }
        /// <summary>
        /// Pager notification level text from SqlObjectUtil.
        /// </summary>
        internal static string GetJobPageLevel(ServerObject obj)
        {
            return SqlObjectUtil.JobPageLevelString(obj.Job.PageLevel);
        }
        /// <summary>
        /// Same null-or-empty rule as GetJobEmailOperator, for the page operator.
        /// </summary>
        internal static ServerObject GetJobPageNotification(ServerContext context, ServerObject obj, out string name)
        {
            name = obj.Job.PageOperator;
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            return context.GetOperatorByName(name);
        }
        internal static string GetJobScheduleDateCreated(JobSchedule obj)
        {
            return GeneralHelper.FormatDate(obj.DateCreated);
        }
        /// <summary>
        /// Rewrites raw date and time tokens inside the stored schedule description into formatted
        /// text. Once schedules get their start time and start date replaced. Daily, weekly,
        /// monthly and monthly-relative schedules get start and end times replaced, and every other
        /// frequency returns the description unchanged.
        /// </summary>
        internal static string GetJobScheduleDescription(JobSchedule obj)
        {
            string text = obj.Description;
            switch (obj.FrequencyType)
            {
                case JobScheduleFrequencyType.Once:
                    ReplaceDescriptionTime(ref text, obj.ActiveStartTimeOfDay);
                    ReplaceDescriptionDate(ref text, obj.ActiveStartDate);
                    break;
                case JobScheduleFrequencyType.Daily:
                case JobScheduleFrequencyType.Weekly:
                case JobScheduleFrequencyType.Monthly:
                case JobScheduleFrequencyType.MonthlyRelative:
                    ReplaceDescriptionTime(ref text, obj.ActiveStartTimeOfDay);
                    // The end time is replaced after the start time; when both times are equal,
                    // the first call has already replaced every matching token.
                    ReplaceDescriptionTime(ref text, obj.ActiveEndTimeOfDay);
                    break;
            }
            return text;
        }
        internal static bool GetJobScheduleEnabled(ServerContext context, JobSchedule obj)
        {
            return obj.Enabled;
        }
        internal static string GetJobScheduleEndingAt(JobSchedule obj)
        {
            // End time of day in the format GeneralHelper.FormatTimeToSystemFormat produces.
            return GeneralHelper.FormatTimeToSystemFormat(obj.ActiveEndTimeOfDay);
        }
        internal static string GetJobScheduleId(JobSchedule obj)
        {
            return obj.ScheduleId.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetJobScheduleName(JobSchedule obj)
        {
            return obj.Name;
        }
        /// <summary>
        /// Starts with the numeric interval and appends a unit. Unknown, Once and Minutes all print
        /// minute(s), Hours prints hour(s), and any other FrequencySubDay value leaves just the
        /// number. An interval of 15 with Minutes gives 15 minute(s).
        /// </summary>
        internal static string GetJobScheduleOccursEvery(JobSchedule obj)
        {
            var result = new StringBuilder();
            result.Append(obj.FrequencySubDayInterval);
            switch (obj.FrequencySubDay)
            {
                case FrequencySubDayType.Unknown:
                case FrequencySubDayType.Once:
                case FrequencySubDayType.Minutes:
                    result.Append(" minute(s)");
                    break;
                case FrequencySubDayType.Hours:
                    result.Append(" hour(s)");
                    break;
            }
            return result.ToString();

        }
        /// <summary>
        /// Date and time of a one-time schedule, joined by a single space.
        /// </summary>
        internal static string GetJobScheduleOneTimeOccurrence(JobSchedule obj)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1}", GeneralHelper.FormatDate(obj.ActiveStartDate), GeneralHelper.FormatTimeToSystemFormat(obj.ActiveStartTimeOfDay));
        }
        /// <summary>
        /// FrequencyInterval is read as a bit mask of weekdays, from Sunday 1 to Saturday 64.
        /// SortedDictionary orders keys alphabetically, so names come out Friday, Monday, Saturday,
        /// Sunday, Thursday, Tuesday, Wednesday rather than in week order.
        /// </summary>
        internal static string GetJobScheduleRecurseOn(JobSchedule obj)
        {
            StringBuilder result = new StringBuilder();
            int frequencyInterval = obj.FrequencyInterval;
            SortedDictionary<string, int> dayTypes = new SortedDictionary<string, int>
            {
                { "Sunday", 1 },
                { "Monday", 2 },
                { "Tuesday", 4 },
                { "Wednesday", 8 },
                { "Thursday", 16 },
                { "Friday", 32 },
                { "Saturday", 64}
            };
            // An interval of 34 has the Monday (2) and Friday (32) bits set and produces Friday;
            // Monday. A value of 0 gives an empty string.
            foreach (var weekDay in dayTypes)
            {
                if ((frequencyInterval & weekDay.Value) > 0)
                {
                    if (result.Length > 0)
                    {
                        result.Append("; ");
                    }

                    result.Append(weekDay.Key);
                }
            }
            return result.ToString();
        }
        /// <summary>
        /// Builds the recurrence phrase for each frequency type. Daily uses FrequencyInterval as
        /// the day count, weekly and monthly use FrequencyRecurrenceFactor, and monthly also prints
        /// FrequencyInterval as the day. Daily with interval 3 gives 3 day(s); monthly with factor
        /// 2 and interval 15 gives 2 month(s) on day 15 of that month.
        /// </summary>
        internal static string GetJobScheduleRecursEvery(JobSchedule obj)
        {
            switch (obj.FrequencyType)
            {
                case JobScheduleFrequencyType.Daily:
                    return string.Format(CultureInfo.InvariantCulture, "{0} day(s)", obj.FrequencyInterval);
                case JobScheduleFrequencyType.Monthly:
                    return string.Format(CultureInfo.InvariantCulture, "{0} month(s) on day {1} of that month", obj.FrequencyRecurrenceFactor, obj.FrequencyInterval);
                case JobScheduleFrequencyType.MonthlyRelative:
                    // An Unknown relative interval has no ordinal to print, so the whole phrase is
                    // dropped rather than shown half empty.
                    if (obj.FrequencyRelativeInterval == RelativeInterval.Unknown)
                    {
                        return string.Empty;
                    }

                    // The enum member name is lower-cased so it reads naturally inside the
                    // sentence.
                    var interval = obj.FrequencyRelativeInterval.ToString().ToLowerInvariant();
                    // GeneralHelper.GetWeekDay turns FrequencyInterval into a day name. An empty
                    // result drops the whole phrase, as an Unknown interval does.
                    var day = GeneralHelper.GetWeekDay(obj.FrequencyInterval);
                    if (string.IsNullOrEmpty(day))
                    {
                        return string.Empty;
                    }

                    return string.Format(CultureInfo.InvariantCulture, "{0} {1} of every {2} month(s)", interval, day, obj.FrequencyRecurrenceFactor);
                case JobScheduleFrequencyType.Weekly:
                    return string.Format(CultureInfo.InvariantCulture, "{0} week(s)", obj.FrequencyRecurrenceFactor);
                default:
                    return string.Empty;
            }
        }
        internal static string GetJobScheduleStartingAt(JobSchedule obj)
        {
            return GeneralHelper.FormatTimeToSystemFormat(obj.ActiveStartTimeOfDay);
        }
        /// <summary>
        /// Enum values are spelled out one by one; an unlisted value gives an empty string.
        /// </summary>
        internal static string GetJobScheduleType(JobSchedule obj)
        {
            switch (obj.FrequencyType)
            {
                case JobScheduleFrequencyType.Daily:
                    return "Daily";
                case JobScheduleFrequencyType.Monthly:
                    return "Monthly";
                case JobScheduleFrequencyType.MonthlyRelative:
                    return "MonthlyRelative";
                case JobScheduleFrequencyType.Once:
                    return "Once";
                case JobScheduleFrequencyType.OnIdle:
                    return "OnIdle";
                case JobScheduleFrequencyType.RunServiceStarts:
                    return "RunServiceStarts";
                case JobScheduleFrequencyType.Weekly:
                    return "Weekly";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Start step id formatted invariantly.
        /// </summary>
        internal static string GetJobStartStepId(ServerObject obj)
        {
            return obj.Job.StartStepId.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The step getters return JobStep fields as stored; only the numeric fields are formatted.
        /// </summary>
        internal static string GetJobStepDatabase(JobStep step)
        {
            return step.DatabaseName;
        }
        internal static string GetJobStepId(JobStep step)
        {
            return step.StepId.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetJobStepName(JobStep step)
        {
            return step.Name;
        }
        internal static string GetJobStepOnFailAction(JobStep step)
        {
            return step.OnFailAction;
        }
        internal static string GetJobStepOnSuccessAction(JobStep step)
        {
            return step.OnSuccessAction;
        }
        internal static string GetJobStepOutputFile(JobStep step)
        {
            return step.OutputFileName;
        }
        internal static string GetJobStepRetryAttempts(JobStep step)
        {
            return step.RetryAttempts.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetJobStepRetryInterval(JobStep step)
        {
            return step.RetryInterval.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The run-as value is the step's DatabaseUserName.
        /// </summary>
        internal static string GetJobStepRunAs(JobStep step)
        {
            return step.DatabaseUserName;
        }
        /// <summary>
        /// The subsystem is shown as the step type.
        /// </summary>
        internal static string GetJobStepType(JobStep step)
        {
            return step.Subsystem;
        }
        /// <summary>
        /// Returns the raw enum name, whereas GetJobTypeForOutput gives a caption.
        /// </summary>
        internal static string GetJobType(ServerObject obj)
        {
            return obj.Job.Type.ToString();
        }
        /// <summary>
        /// Local and multi-server get captions; any other value prints Unknown job type.
        /// </summary>
        internal static string GetJobTypeForOutput(ServerObject obj)
        {
            switch (obj.Job.Type)
            {
                case JobType.Local:
                    return "Local job";
                case JobType.Multiserver:
                    return "Multi-server job";
                default:
                    return "Unknown job type";
            }
        }
        internal static string GetJobVersionNumber(ServerObject obj)
        {
            return obj.Job.Version.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The linked-server getters read obj.LinkedServer directly with no null check.
        /// </summary>
        internal static string GetLinkedServerCatalog(ServerObject obj)
        {
            return obj.LinkedServer.Catalog;
        }
        internal static string GetLinkedServerCollation(ServerObject obj)
        {
            return obj.LinkedServer.CollationName;
        }
        internal static bool GetLinkedServerCollationCompatible(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.CollationCompatible;
        }
        internal static string GetLinkedServerConnectionTimeout(ServerObject obj)
        {
            // Timeout formatted invariantly with no unit.
            return obj.LinkedServer.ConnectionTimeout.ToString(CultureInfo.InvariantCulture);
        }
        internal static bool GetLinkedServerDataAccess(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.DataAccess;
        }
        internal static string GetLinkedServerDatasource(ServerObject obj)
        {
            return obj.LinkedServer.DataSource;
        }
        internal static string GetLinkedServerId(ServerObject obj)
        {
            return obj.LinkedServer.Id.ToString(CultureInfo.InvariantCulture);
        }
        internal static bool GetLinkedServerIsDistributor(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.Distributor;
        }
        internal static bool GetLinkedServerIsPublisher(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.Publisher;
        }
        internal static bool GetLinkedServerIsSubscriber(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.Subscriber;
        }
        internal static string GetLinkedServerLastModifiedDate(ServerObject obj)
        {
            return GeneralHelper.FormatDate(obj.LinkedServer.DateLastModified);
        }
        internal static string GetLinkedServerLocation(ServerObject obj)
        {
            return obj.LinkedServer.Location;
        }
        internal static string GetLinkedServerProvider(ServerObject obj)
        {
            return obj.LinkedServer.ProviderName;
        }
        /// <summary>
        /// Returns the same ProviderName as GetLinkedServerProvider.
        /// </summary>
        internal static string GetLinkedServerProviderName(ServerObject obj)
        {
            return obj.LinkedServer.ProviderName;
        }
        internal static string GetLinkedServerProviderString(ServerObject obj)
        {
            return obj.LinkedServer.ProviderString;
        }
        internal static string GetLinkedServerQueryTimeout(ServerObject obj)
        {
            return obj.LinkedServer.QueryTimeout.ToString(CultureInfo.InvariantCulture);
        }
        internal static bool GetLinkedServerRpc(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.Rpc;
        }
        internal static bool GetLinkedServerRpcOut(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.RpcOut;
        }
        internal static bool GetLinkedServerUseRemoteCollation(ServerContext context, ServerObject obj)
        {
            return obj.LinkedServer.UseRemoteCollation;
        }
        /// <summary>
        /// Copies the members into a typed list. Each item is cast to SqlObject, and a null
        /// collection gives an empty list.
        /// </summary>
        internal static IEnumerable<SqlObject> GetListRoleDependencies(IDatabaseDatasource database, SqlObject obj)
        {
            // GetRoleDependencies returns null for a role whose Members collection is null.
            ICollection collection = GetRoleDependencies(database, obj);
            List<SqlObject> result = new List<SqlObject>();
            if (collection == null)
            {
                return result;
            }
            // Null items pass the cast and are added as null.
            foreach (SqlObject item in collection)
            {
                result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// text echoes the login name before the lookup, so the caller has a caption even when no
        /// login is found.
        /// </summary>
        internal static ServerObject GetLoginByName(ServerContext context, string loginName, out string text)
        {
            text = loginName;
            return context.GetLoginByName(text);
        }
        internal static string GetLoginDefaultDatabase(ServerObject obj)
        {
            return obj.Login.DefaultDatabase;
        }
        /// <summary>
        /// The value shown is the login's LanguageAlias.
        /// </summary>
        internal static string GetLoginFriendlyName(ServerObject obj)
        {
            return obj.Login.LanguageAlias;
        }
        internal static bool GetLoginIsDenyWindowsAuthentication(ServerContext context, ServerObject obj)
        {
            return obj.Login.DenyLogin;
        }
        internal static string GetLoginLanguage(ServerObject obj)
        {
            return obj.Login.Language;
        }
        internal static string GetLoginPermission(ServerObject obj)
        {
            return obj.Login.LoginAccessType;
        }
        /// <summary>
        /// A non-empty CertificateName overrides LoginType with a fixed certificate-based label.
        /// </summary>
        internal static string GetLoginType(ServerObject obj)
        {
            if (!string.IsNullOrEmpty(obj.Login.CertificateName))
            {
                return "Certificate-based SQL Server Logins";
            }
            return obj.Login.LoginType;
        }
        /// <summary>
        /// Splits a mapping into its database and user names for a two-part cell.
        /// </summary>
        internal static void GetMappingUserData(UserMapping user, out string dbName, out string userName)
        {
            dbName = user.Database;
            userName = user.User;
        }
        /// <summary>
        /// For a Sql2005Type, table types report 0 and other types pass NativeType and MaxLength
        /// through NormalyzeColumnLength. Only objects that are SqlDataType but not Sql2005Type
        /// fall back to Precision; anything else prints 0.
        /// </summary>
        internal static string GetMaxLength(SqlObject obj)
        {
            int length = 0;
            bool lengthSet = false;

            var sqlColumn = obj as Sql2005Type;
            if (null != sqlColumn)
            {
                var sqlType = sqlColumn as Sql2008Type;
                length = (null != sqlType && sqlType.IsTableType) ? 0 : NormalyzeColumnLength(sqlColumn.NativeType, sqlColumn.MaxLength);
                lengthSet = true;
            }

            var sqlDataType = obj as SqlDataType;
            if (!lengthSet && null != sqlDataType)
            {
                length = sqlDataType.Precision;
            }
            return length.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Normalizes the sub-object's length by its native type name.
        /// </summary>
        internal static string GetMaxLengthForFunctionSubObject(IDatabaseContext<IDatabaseDatasource> context, ColumnedSubObject subObject)
        {
            return NormalyzeColumnLength(subObject.NativeTypeName, subObject.Length).ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Tries a column, then a Sql2005Parameter, then a SqlParameter. lengthSet stops a later
        /// branch from overwriting an earlier match, and an empty string is returned when none
        /// applies.
        /// </summary>
        internal static string GetMaxLengthForSubObject(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            int length = 0;
            bool lengthSet = false;

            var sqlColumn = col as SqlColumn;
            if (null != sqlColumn)
            {
                // Columns whose parent is a procedure keep their raw Length; other columns are
                // normalized, so an nvarchar column of 100 bytes shows 50.
                length = (sqlColumn.Parent is SqlProcedure) ? sqlColumn.Length : NormalyzeColumnLength(sqlColumn.NativeTypeName, sqlColumn.Length);
                lengthSet = true;
            }

            var sql2005Parameter = col as Sql2005Parameter;
            if (!lengthSet && null != sql2005Parameter)
            {
                // The parameter's type is looked up to detect table types, which report a length
                // of 0.
                var sqlDataType = context.Database.GetDataTypeById(sql2005Parameter.UserTypeId) as Sql2008Type;
                length = (null != sqlDataType && sqlDataType.IsTableType) ? 0 : NormalyzeColumnLength(sql2005Parameter.NativeTypeName, sql2005Parameter.MaxLength);
                lengthSet = true;
            }

            var sqlParameter = col as SqlParameter;
            if (!lengthSet && null != sqlParameter)
            {
                // For parameters of functions and procedures, the length is fetched from the
                // datasource by parent id and column id, then normalized. Other parameters show
                // Precision.
                length = (sqlParameter.Parent is SqlFunction || sqlParameter.Parent is SqlProcedure) ?
                    NormalyzeColumnLength(sqlParameter.NativeTypeName, context.Database.GetParameterLength(sqlParameter.Parent.Id, sqlParameter.ColumnId)) : sqlParameter.Precision;
                lengthSet = true;
            }

            if (!lengthSet)
            {
                return string.Empty;
            }
            return length.ToString(CultureInfo.InvariantCulture);

        }
        /// <summary>
        /// Links to the message type, labelled with the pairing's Name.
        /// </summary>
        internal static ObjectLink GetMessageType(IDatabaseDatasource database, DocOptions options, Sql2005MessageTypeInContract obj)
        {
            return new ObjectLink(obj.MessageType, name: obj.Name);
        }
        /// <summary>
        /// Both flags set gives SENT BY ANY, and neither gives an empty string.
        /// </summary>
        internal static string GetMessageTypeSentBy(Sql2005MessageTypeInContract obj)
        {
            if (obj.IsSentByInitiator && obj.IsSentByTarget)
            {
                return "SENT BY ANY";
            }

            if (obj.IsSentByInitiator)
            {
                return "SENT BY INITIATOR";
            }

            if (obj.IsSentByTarget)
            {
                return "SENT BY TARGET";
            }

            return string.Empty;
        }
        /// <summary>
        /// Name getters for each object shape, all returning Name unchanged.
        /// </summary>
        internal static string GetName(SqlSubObject subObject)
        {
            return subObject.Name;
        }
        internal static string GetName(SqlObject sqlObject)
        {
            return sqlObject.Name;
        }
        internal static string GetName(ColumnedSubObject subObject)
        {
            return subObject.Name;
        }
        /// <summary>
        /// Fixed N/A whatever the object.
        /// </summary>
        internal static string GetNotAvailable(SqlObject obj)
        {
            return "N/A";
        }

        /// <summary>
        /// True only for a nullable SqlColumn.
        /// </summary>
        internal static bool GetNullableForColumn(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as SqlColumn;
            return null != sqlObject && sqlObject.IsNullable;
        }
        /// <summary>
        /// Picks the row image through GeneralHelper.GetImageType.
        /// </summary>
        internal static ImageType GetObjectImageType(OnlineDatabaseContext context, SqlObject obj)
        {
            return GeneralHelper.GetImageType(obj);
        }
        /// <summary>
        /// ObjectClass is compared as a long against 4096, which is labelled Datatype; every other
        /// class uses ObjectClassName.
        /// </summary>
        internal static string GetObjectTypeName(SqlObject obj)
        {
            if ((long)obj.ObjectClass == 4096)
            {
                return "Datatype";
            }

            return obj.ObjectClassName;
        }
        /// <summary>
        /// Delete action text of a foreign key.
        /// </summary>
        internal static string GetOnDeleteAction(SqlSubObject subObj)
        {
            var sqlObject = subObj as SqlForeignKey;
            if (null != sqlObject)
            {
                return sqlObject.DeleteActionText;
            }

            return string.Empty;
        }
        /// <summary>
        /// Update action text of a foreign key.
        /// </summary>
        internal static string GetOnUpdateAction(SqlSubObject subObj)
        {
            var sqlObject = subObj as SqlForeignKey;
            if (null != sqlObject)
            {
                return sqlObject.UpdateActionText;
            }

            return string.Empty;
        }
        /// <summary>
        /// The operator getters read obj.OperatorObj directly.
        /// </summary>
        internal static string GetOperatorCategory(ServerObject obj)
        {
            return obj.OperatorObj.CategoryName;
        }
        internal static string GetOperatorEmail(ServerObject obj)
        {
            return obj.OperatorObj.EmailAddress;
        }
        internal static bool GetOperatorEnabled(ServerContext context, ServerObject obj)
        {
            return obj.OperatorObj.Enabled;
        }
        internal static string GetOperatorId(ServerObject obj)
        {
            return obj.OperatorObj.OperatorId.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetOperatorNetSendAddress(ServerObject obj)
        {
            return obj.OperatorObj.NetsendAddress;
        }
        /// <summary>
        /// Returns PagerAddress.
        /// </summary>
        internal static string GetOperatorPagerName(ServerObject obj)
        {
            return obj.OperatorObj.PagerAddress;
        }
        /// <summary>
        /// Sequences report their own Order; anything else is read as SqlDataType.
        /// </summary>
        internal static string GetOrder(SqlObject obj)
        {
            if (obj is Sql2012Sequence)
            {
                return (obj as Sql2012Sequence).Order.ToString(CultureInfo.InvariantCulture);
            }
            return (obj as SqlDataType).Order.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Joins the function's order columns, each quoted by its own Formater, with comma-space
        /// separators. Objects that are not a Sql2008Function give an empty string.
        /// </summary>
        internal static string GetOrderColumns(SqlObject obj)
        {
            var sqlFunction = obj as Sql2008Function;
            var result = new StringBuilder();
            if (null != sqlFunction)
            {                
                foreach (Sql2008OrderColumn column in sqlFunction.OrderColumns)
                {
                    if (result.Length > 0)
                    {
                        result.Append(", ");
                    }

                    result.Append(column.Formater.SqlQuoted(column.Name));
                }
            }

            return result.ToString();
        }
        /// <summary>
        /// The owner name comes from GeneralHelper.GetOwnerName and is looked up as a user or role;
        /// the name labels the link in both cases.
        /// </summary>
        internal static ObjectLink GetOwnerObject(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            string userName = GeneralHelper.GetOwnerName(database, obj);
            return new ObjectLink(database.GetUserOrRole(userName), name: userName);
        }
        internal static string GetPackagePath(SsisPackage obj)
        {
            return obj.PackagePath;
        }
        /// <summary>
        /// Returns null, not an empty string, for objects that are not partition functions.
        /// </summary>
        internal static string GetParameterTypeOfPartitionFunction(SqlObject obj)
        {
            var partitionFunction = obj as Sql2005PartitionFunction;
            if (null != partitionFunction)
            {
                return partitionFunction.SystemTypeName;
            }

            return null;
        }
        /// <summary>
        /// Only triggers get a parent link here, built from the parent object, the trigger's Owner
        /// and ParentName.
        /// </summary>
        internal static ObjectLink GetParent(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var trigger = obj as SqlTrigger;
            if (null != trigger)
            {
                return new ObjectLink(trigger.Parent, trigger.Owner, trigger.ParentName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Prefers the resolved Parent. When it is null, the link is built from ParentOwnerName and
        /// ParentName instead.
        /// </summary>
        internal static ObjectLink GetParentObject(IDatabaseDatasource dataSource, DocOptions options, SqlSubObject obj)
        {
            if (null == obj)
            {
                return new ObjectLink();
            }

            if (null != obj.Parent)
            {
                return new ObjectLink(obj.Parent as SqlObject);
            }

            return new ObjectLink(obj.ParentOwnerName, obj.ParentName);
        }
        /// <summary>
        /// Falls back to a name-only link when the scheme's function object is not resolved.
        /// </summary>
        internal static ObjectLink GetPartitionFunction(IDatabaseDatasource scripting, DocOptions options, SqlObject obj)
        {
            var scheme = obj as Sql2005PartitionScheme;
            if (null != scheme)
            {
                if (null == scheme.PartitionFunction)
                {
                    return new ObjectLink(scheme.PartitionFunctionName);
                }

                return new ObjectLink(scheme.PartitionFunction);
            }
            return new ObjectLink();
        }
        /// <summary>
        /// Catalog path of a SqlFulltextCatalog.
        /// </summary>
        internal static string GetPathFullTextCatalog(SqlObject obj)
        {
            var sqlObject = obj as SqlFulltextCatalog;
            if (null != sqlObject)
            {
                return sqlObject.FulltextCatalogPath;
            }

            return string.Empty;
        }
        /// <summary>
        /// Documented objects may be SqlObjects or plain strings. A string becomes a name-only
        /// link, and any other type passes null as the name.
        /// </summary>
        internal static ObjectLink GetPermissionsObject(IDatabaseDatasource database, DocOptions options, UserPermissions obj)
        {
            var sqlObject = obj.DocumentedObject as SqlObject;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject);
            }

            return new ObjectLink(obj.DocumentedObject as string);
        }
        /// <summary>
        /// Sequences report their own Precision; anything else is read as SqlDataType.
        /// </summary>
        internal static string GetPrecision(SqlObject obj)
        {
            if (obj is Sql2012Sequence)
            {
                return (obj as Sql2012Sequence).Precision.ToString(CultureInfo.InvariantCulture);
            }
            return (obj as SqlDataType).Precision.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns the first key covering exactly the given columns, in any order. Primary keys are
        /// tried first, then unique constraints, then indexes that are unique; a null table returns
        /// null.
        /// </summary>
        internal static SqlSubObject GetPrimaryOrUniqueByColumns(SqlTable table, List<string> columnNames)
        {
            if (null == table)
            {
                return null;
            }
            foreach (SqlIndexedConstraint pk in table.PrimaryKeys)
            {
                if (CheckIndexConstraintColumns(pk, columnNames))
                {
                    return pk;
                }
            }

            foreach (SqlIndexedConstraint unique in table.Uniques)
            {
                if (CheckIndexConstraintColumns(unique, columnNames))
                {
                    return unique;
                }
            }

            foreach (SqlIndexedConstraint index in table.Indexes)
            {
                // Plain indexes qualify only when IsUnique is set.
                if (CheckIndexConstraintColumns(index, columnNames) && index.IsUnique)
                {
                    return index;
                }
            }

            return null;
        }
        /// <summary>
        /// Collects the foreign key's referenced column names and looks for the matching key on the
        /// referenced table. text is the foreign key's name on every path.
        /// </summary>
        internal static SqlSubObject GetPrimaryOrUniqueByForeign(IDatabaseDatasource database, SqlSubObject obj, out string text)
        {
            text = obj.Name;

            var sqlObject = obj as SqlForeignKey;
            if (null == sqlObject)
            {
                return null;
            }

            var columnNames = new List<string>();
            foreach (SqlReferenceColumn columnRef in sqlObject.RefColumns)
            {
                columnNames.Add(columnRef.Name);
            }

            return GetPrimaryOrUniqueByColumns(sqlObject.RefTable as SqlTable, columnNames);
        }
        /// <summary>
        /// Runs the same search as GetPrimaryOrUniqueByForeign, starting from a SqlReference.
        /// </summary>
        internal static SqlSubObject GetPrimaryOrUniqueByReference(IDatabaseDatasource database, SqlSubObject obj, out string text)
        {
            text = obj.Name;

            var sqlObject = obj as SqlReference;
            if (null == sqlObject)
            {
                return null;
            }

            var columnNames = new List<string>();
            foreach (SqlReferenceColumn columnRef in sqlObject.RefColumns)
            {
                columnNames.Add(columnRef.Name);
            }

            return GetPrimaryOrUniqueByColumns(sqlObject.RefTable as SqlTable, columnNames);
        }
        /// <summary>
        /// Counts the parameters that are not output; GetProcedureOutput counts the rest, so the
        /// two add up to the parameter count.
        /// </summary>
        internal static string GetProcedureInput(SqlObject obj)
        {
            var sqlObject = obj as SqlProcedure;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            int input = 0;
            foreach (SqlParameter parameter in sqlObject.Parameters)
            {
                if (!parameter.IsOutput)
                {
                    input++;
                }
            }

            return input.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Counts output parameters of a procedure.
        /// </summary>
        internal static string GetProcedureOutput(SqlObject obj)
        {
            var sqlObject = obj as SqlProcedure;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            int output = 0;
            foreach (SqlParameter parameter in sqlObject.Parameters)
            {
                if (parameter.IsOutput)
                {
                    output++;
                }
            }

            return output.ToString(CultureInfo.InvariantCulture);

        }
        /// <summary>
        /// CLR procedures are checked before commented objects, so the CLR label wins.
        /// </summary>
        internal static string GetProcedureType(SqlObject obj)
        {
            if  (obj is Sql2005CLRProcedure)
            {
                return "CLR stored procedure";
            }

            if (obj is SqlCommentedObject)
            {
                return "Standard T-SQL";
            }

            return string.Empty;
        }
        internal static string GetPropertyName(Property property)
        {
            return property.Name;
        }
        /// <summary>
        /// LocaleID values become the culture's English name and SqlStatementSourceType values a
        /// text from SqlObjectUtil. If either conversion yields nothing, and for any other
        /// property, the raw value's ToString is returned; a null value gives an empty string.
        /// </summary>
        internal static string GetPropertyValue(Property property)
        {
            if (null == property.Value)
            {
                return string.Empty;
            }
            switch (property.Name)
            {
                case "LocaleID":
                    try
                    {
                        // The property value is unboxed as an int and used as a culture
                        // identifier.
                        var culture = new CultureInfo((int)property.Value);
                        return culture.EnglishName;
                    }
                    catch (ArgumentOutOfRangeException)
                    { }
                    catch (ArgumentException)
                    { }
                    break;
                case "SqlStatementSourceType":
                    // An empty or null text from SqlObjectUtil falls through to the raw value.
                    var sourceValue = SqlObjectUtil.GetSqlStatementSourceType((int)property.Value);
                    if (!string.IsNullOrEmpty(sourceValue))
                    {
                        return sourceValue;
                    }
                    break;               
            }
            return property.Value.ToString();
        }
        /// <summary>
        /// Non-commented objects read as OFF.
        /// </summary>
        internal static string GetQuotedIdentifierOn(SqlObject obj)
        {
            var sqlObject = obj as SqlCommentedObject;
            if (null != sqlObject && sqlObject.IsQuotedIdentifierOn)
            {
                return "ON";
            }

            return "OFF";
        }
        /// <summary>
        /// Returns QualifiedName as the quoted name.
        /// </summary>
        internal static string GetQuotedName(SqlObject sqlObject)
        {
            return sqlObject.QualifiedName;
        }
        /// <summary>
        /// BoundaryValueOnRight false gives LEFT and true gives RIGHT; objects that are not
        /// partition functions give an empty string.
        /// </summary>
        internal static string GetRangeOfPartitionFunction(SqlObject obj)
        {
            var sqlObject = obj as Sql2005PartitionFunction;
            if (null != sqlObject)
            {
                if (!sqlObject.BoundaryValueOnRight)
                {
                    return "LEFT";
                }

                return "RIGHT";
            }

            return string.Empty;
        }
        /// <summary>
        /// True only for a read-only Sql2008Parameter.
        /// </summary>
        internal static bool GetReadOnlyForSubObject(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject col)
        {
            var sqlObject = col as Sql2008Parameter;
            return null != sqlObject && sqlObject.IsReadOnly;
        }
        /// <summary>
        /// For a foreign key, links to the referenced table with the key name as caption; otherwise
        /// only the name is linked.
        /// </summary>
        internal static ObjectLink GetRefTable(IDatabaseDatasource database, DocOptions options, SqlSubObject obj)
        {
            var sqlObject = obj as SqlForeignKey;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.RefTable as SqlObject, obj.Name, true);
            }

            return new ObjectLink(obj.Name);
        }
        /// <summary>
        /// Objects that are not roles return an empty ArrayList, and a role that
        /// GeneralHelper.RoleIsPublic accepts returns all users of the datasource. A role with null
        /// Members returns null; otherwise each member's Value is resolved to a user or role.
        /// </summary>
        internal static ICollection GetRoleDependencies(IDatabaseDatasource database, SqlObject obj)
        {
            var role = obj as SqlRole;
            if (null == role)
            {
                return new ArrayList(0);
            }

            if (GeneralHelper.RoleIsPublic(role))
            {
                return database.AllUsers;
            }

            if (role.Members == null)
            {
                return null;
            }

            // Capacity matches the member count, and items are added in the order Members
            // enumerates them.
            var result = new ArrayList(role.Members.Count);
            foreach (var user in role.Members)
            {
                result.Add(database.GetUserOrRole(user.Value));
            }

            return result;
        }
        /// <summary>
        /// Class 512 is labelled ApplicationRole before the SqlRole cast, so it need not be a
        /// SqlRole. Among SqlRoles, IsSystemRole chooses between built-in and user-defined.
        /// </summary>
        internal static string GetRoleType(SqlObject obj)
        {
            if ((long)obj.ObjectClass == 512)
            {
                return "ApplicationRole";
            }

            var sqlRole = obj as SqlRole;
            if (null == sqlRole)
            {
                return string.Empty;
            }

            if (IsSystemRole(obj))
            {
                return "Standard role (built-in)";
            }

            return "User-defined role";
        }
        /// <summary>
        /// Looks up the rule bound to the data type by BoundRuleId.
        /// </summary>
        internal static ObjectLink GetRuleObject(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as SqlDataType;
            if (null != sqlObject)
            {
                return new ObjectLink(database.GetRuleById(sqlObject.BoundRuleId));
            }

            return new ObjectLink();
        }
        /// <summary>
        /// Sequences report their own Scale; anything else is read as SqlDataType.
        /// </summary>
        internal static string GetScale(SqlObject obj)
        {
            if (obj is Sql2012Sequence)
            {
                return (obj as Sql2012Sequence).Scale.ToString(CultureInfo.InvariantCulture);
            }
            return (obj as SqlDataType).Scale.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// True only for a schema-bound module.
        /// </summary>
        internal static bool GetSchemaBound(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as ISql2005ModuleObject;
            return null != sqlObject && sqlObject.IsSchemaBound;
        }
        /// <summary>
        /// Schema-scoped objects link to their Schema, or to SchemaName alone when the schema is
        /// not resolved.
        /// </summary>
        internal static ObjectLink GetSchemaObject(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as ISql2005SchemaScopedObject;
            if (null != sqlObject)
            {
                if (null == sqlObject.Schema)
                {
                    return new ObjectLink(sqlObject.SchemaName);
                }

                return new ObjectLink(sqlObject.Schema as SqlObject);
            }
            return new ObjectLink();
        }
        /// <summary>
        /// The search-property getters give an empty string for other sub-objects.
        /// </summary>
        internal static string GetSearchPropertyDescription(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2012SearchProperty;
            if (null != sqlObject)
            {
                return sqlObject.Description;
            }

            return string.Empty;
        }
        /// <summary>
        /// PropertyGuid uses its parameterless ToString.
        /// </summary>
        internal static string GetSearchPropertyGuid(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2012SearchProperty;
            if (null != sqlObject)
            {
                return sqlObject.PropertyGuid.ToString();
            }

            return string.Empty;
        }
        internal static string GetSearchPropertyId(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2012SearchProperty;
            if (null != sqlObject)
            {
                return sqlObject.IntId.ToString(CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }
        internal static string GetSearchPropertyName(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2012SearchProperty;
            if (null != sqlObject)
            {
                return sqlObject.Name;
            }

            return string.Empty;
        }
        /// <summary>
        /// Only secondary XML indexes have a primary XML index to link; primary ones and non-XML
        /// sub-objects return null. text is always empty.
        /// </summary>
        internal static SqlSubObject GetSecondaryXmlIndexPrimaryXmlIndex(IDatabaseDatasource database, SqlSubObject obj, out string text)
        {
            text = string.Empty;
            var sqlObject = obj as Sql2005XmlIndex;
            if (null == sqlObject || sqlObject.IsPrimary)
            {
                return null;
            }

            return sqlObject.XmlPrimaryIndex;
        }
        /// <summary>
        /// Secondary type name; primary and non-XML indexes give an empty string.
        /// </summary>
        internal static string GetSecondaryXmlIndexType(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as Sql2005XmlIndex;
            if (null == sqlObject || sqlObject.IsPrimary)
            {
                return string.Empty;
            }

            return sqlObject.SecondaryTypeName;
        }
        /// <summary>
        /// Identity getters for each row shape; the ServerObject form also sets text to null.
        /// </summary>
        internal static ObjectLink GetSelf(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            return new ObjectLink(obj);
        }
        internal static ServerObject GetSelf(ServerContext context, ServerObject obj, out string text)
        {
            text = null;
            return obj;
        }
        internal static SsisDataSource GetSelf(SsisDataSource obj)
        {
            return obj;
        }
        internal static SsisPackage GetSelf(SsisPackage obj)
        {
            return obj;
        }
        internal static SsisElement GetSelf(SsisElement element)
        {
            return element;
        }
        /// <summary>
        /// A CacheSize of 0 shows AUTO, and objects that are not sequences show 0.
        /// </summary>
        internal static string GetSequenceCache(SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            if (null != sqlObject)
            {
                return sqlObject.CacheSize == 0 ? AUTO : sqlObject.CacheSize.ToString(CultureInfo.InvariantCulture);
            }

            return 0.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// True only for a cycling Sql2012Sequence.
        /// </summary>
        internal static bool GetSequenceCycle(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            return null != sqlObject && sqlObject.IsCycling;
        }
        internal static bool GetSequenceExhausted(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            return null != sqlObject && sqlObject.IsExhausted;
        }
        /// <summary>
        /// The numeric sequence getters print 0 for objects that are not sequences.
        /// </summary>
        internal static string GetSequenceIncrement(SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            if (null != sqlObject)
            {
                return sqlObject.Increment.ToString(CultureInfo.InvariantCulture);
            }

            return 0.ToString(CultureInfo.InvariantCulture);
        }
        internal static bool GetSequenceIsCache(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            return null != sqlObject && sqlObject.IsCached;
        }
        internal static string GetSequenceMaxValue(SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            if (null != sqlObject)
            {
                return sqlObject.MaximumValue.ToString(CultureInfo.InvariantCulture);
            }

            return 0.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetSequenceMinValue(SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            if (null != sqlObject)
            {
                return sqlObject.MinimumValue.ToString(CultureInfo.InvariantCulture);
            }

            return 0.ToString(CultureInfo.InvariantCulture);
        }
        internal static string GetSequenceStart(SqlObject obj)
        {
            var sqlObject = obj as Sql2012Sequence;
            if (null != sqlObject)
            {
                return sqlObject.StartValue.ToString(CultureInfo.InvariantCulture);
            }

            return 0.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Uses the same type-name logic as GetDataTypeForSubObject, but the user type name is
        /// qualified with its own schema name.
        /// </summary>
        internal static ObjectLink GetSequenceType(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            string typeName = null;
            int userTypeId = -1;
            var sqlSequence = obj as Sql2012Sequence;
            if (null != sqlSequence)
            {
                typeName = sqlSequence.UserTypeId < 256 ? sqlSequence.NativeTypeName : GeneralHelper.GetQualifiedName(sqlSequence.UserTypeSchemaName, sqlSequence.UserTypeName, options);
                userTypeId = sqlSequence.UserTypeId;
            }

            if (userTypeId == 256)
            {
                typeName = GetSysnameFullName(typeName, options);
            }

            if (userTypeId == -1)
            {
                return new ObjectLink(null, typeName, true);
            }
            return new ObjectLink(database.GetDataTypeById(userTypeId), typeName, true, false);
        }
        /// <summary>
        /// Description of a server role.
        /// </summary>
        internal static string GetServerRoleDescription(ServerObject obj)
        {
            return obj.ServerRole.Description;
        }
        /// <summary>
        /// Non-index columns give an empty string.
        /// </summary>
        internal static string GetSortDirectionIndexColumn(IColumn col)
        {
            var sqlObject = col as SqlIndexColumn;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            if (!sqlObject.IsDescending)
            {
                return "ascending";
            }

            return "descending";
        }
        internal static string GetSortNameIndexColumn(IColumn col)
        {
            return col.Name;
        }
        /// <summary>
        /// Convenience overload that discards the columnstore index.
        /// </summary>
        internal static List<SqlSubObject> GetSqlIndexes(IIndexedObject indexedObject)
        {
            List<SqlSubObject> indexes;
            Sql2012Index columnstoreIndex;
            GetSqlIndexes(indexedObject, out indexes, out columnstoreIndex);
            return indexes;
        }
        /// <summary>
        /// Collects a table's primary keys and unique constraints, then every non-columnstore index
        /// of any indexed object, then a Sql2005Table's XML indexes, in that order. Columnstore
        /// indexes are kept out of the list; when there are several, the last one seen is returned
        /// in columnstoreIndex.
        /// </summary>
        internal static void GetSqlIndexes(IIndexedObject indexedObject, out List<SqlSubObject> indexes, out Sql2012Index columnstoreIndex)
        {
            indexes = new List<SqlSubObject>();
            columnstoreIndex = null;
            var table = indexedObject as SqlTable;
            if (null != table)
            {
                foreach (SqlPrimaryKey pk in table.PrimaryKeys)
                {
                    indexes.Add(pk);
                }

                foreach (SqlUnique unique in table.Uniques)
                {
                    indexes.Add(unique);
                }
            }

            foreach (SqlSubObject index in indexedObject.Indexes)
            {
                var sqlIndex = index as Sql2012Index;
                if (null == sqlIndex || !sqlIndex.IsColumnstoreIndex)
                {
                    indexes.Add(index);
                }
                else
                {
                    columnstoreIndex = sqlIndex;
                }
            }

            var table2005 = indexedObject as Sql2005Table;
            if (null != table2005)
            {
                foreach (Sql2005XmlIndex index in table2005.XmlIndexes)
                {
                    indexes.Add(index);
                }
            }
        }
        /// <summary>
        /// Description text of an SSIS element.
        /// </summary>
        internal static string GetSsisElementDescription(SsisElement element)
        {
            return element.Description;
        }
        /// <summary>
        /// The element's CollectionName is used as its type.
        /// </summary>
        internal static string GetSsisElementType(SsisElement element)
        {
            return element.CollectionName;
        }
        /// <summary>
        /// True only for statistics with NoRecompute set.
        /// </summary>
        internal static bool GetStatisticDontRecompute(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlStatistics;
            return null != sqlObject && sqlObject.NoRecompute;
        }
        /// <summary>
        /// Stop list name of a Sql2008FulltextIndex.
        /// </summary>
        internal static string GetStopListName(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008FulltextIndex;
            if (null != sqlObject)
            {
                return sqlObject.StopListName;
            }
            return string.Empty;
        }
        /// <summary>
        /// Stop list option of a Sql2008FulltextIndex.
        /// </summary>
        internal static string GetStopListOption(SqlSubObject obj)
        {
            var sqlObject = obj as Sql2008FulltextIndex;
            if (null != sqlObject)
            {
                return sqlObject.StopListOption;
            }
            return string.Empty;
        }
        /// <summary>
        /// Assembly types show their AssemblyClass; everything else shows NativeType read as
        /// SqlDataType.
        /// </summary>
        internal static string GetStorageType(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Type;
            if (null == sqlObject || (!sqlObject.IsAssemblyType))
            {
                return (obj as SqlDataType).NativeType;
            }
            return sqlObject.AssemblyClass;
        }
        /// <summary>
        /// Returns the sub-object itself, with its name as the caption.
        /// </summary>
        internal static SqlSubObject GetSubObject(IDatabaseDatasource database, SqlSubObject obj, out string text)
        {
            text = obj.Name;
            return obj;
        }
        /// <summary>
        /// Compared with == false, so any value other than false prints ON.
        /// </summary>
        internal static string GetTableAnsiNulls(SqlObject obj)
        {
            if ((obj as SqlTable).IsAnsiNullsOn == false)
            {
                return "OFF";
            }
            return "ON";
        }
        internal static string GetTableAnsiPadding(SqlObject obj)
        {
            if ((obj as SqlTable).IsAnsiPaddingOn == false)
            {
                return "OFF";
            }
            return "ON";
        }
        /// <summary>
        /// True only for a Sql2008Table with change tracking enabled.
        /// </summary>
        internal static bool GetTableChangeTracking(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2008Table;
            return null != sqlObject && sqlObject.ChangeTrackingEnabled;
        }
        /// <summary>
        /// Columns in the primary key get the primary-key field image.
        /// </summary>
        internal static ImageType GetTableColumnImageType(OnlineDatabaseContext context, SqlColumn sqlColumn)
        {
            if (sqlColumn.InPrimaryKey)
            {
                return ImageType.FieldNewPrimary;
            }

            return ImageType.FieldNew;
        }
        /// <summary>
        /// Column count of a table; other objects give an empty string.
        /// </summary>
        internal static string GetTableColumnsCount(SqlObject obj)
        {
            var sqlObject = obj as SqlTable;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.Columns.Count.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Data size text comes from the datasource, for tables only.
        /// </summary>
        internal static string GetTableDataSize(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as SqlTable;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return context.Database.GetTableDataSize(sqlObject);
        }
        /// <summary>
        /// A table on a partition scheme links to the scheme object, and a table on an ordinary
        /// filegroup gets a name-only link. No table or no FileGroup gives an empty link.
        /// </summary>
        internal static ObjectLink GetTableFileGroup(IDatabaseDatasource scripting, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as SqlTable;
            if (null == sqlObject || null == sqlObject.FileGroup)
            {
                return new ObjectLink();
            }

            if (sqlObject.FileGroup is Sql2005PartitionScheme)
            {
                return new ObjectLink(sqlObject.FileGroup, sqlObject.FileGroupName, true, false);
            }

            return new ObjectLink(null, sqlObject.FileGroupName, true);
        }
        /// <summary>
        /// FILESTREAM filegroup of a Sql2008Table.
        /// </summary>
        internal static string GetTableFileStreamFileGroupName(SqlObject obj)
        {
            var sqlObject = obj as Sql2008Table;
            if (null != sqlObject)
            {
                return sqlObject.FileStreamFileGroup;
            }

            return string.Empty;
        }
        /// <summary>
        /// Takes the first non-empty FileStreamPartitionScheme among the table's Sql2008Index
        /// indexes, in index order, or an empty string.
        /// </summary>
        internal static string GetTableFileStreamPartitionScheme(SqlObject obj)
        {
            var sqlObject = obj as Sql2008Table;
            if (null != sqlObject)
            {
                return sqlObject.Indexes.OfType<Sql2008Index>().Select(i => i.FileStreamPartitionScheme).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? string.Empty;
            }

            return string.Empty;
        }
        /// <summary>
        /// The identity flag decides whether the identity image is used.
        /// </summary>
        internal static bool GetTableIdentityColumnImageType(OnlineDatabaseContext context, SqlColumn sqlColumn)
        {
            return sqlColumn.IsIdentity;
        }
        /// <summary>
        /// Index size text comes from the datasource, for tables only.
        /// </summary>
        internal static string GetTableIndexSize(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as SqlTable;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return context.Database.GetTableIndexSize(sqlObject);
        }
        /// <summary>
        /// Always OFF; obj is not read.
        /// </summary>
        internal static string GetTableInsertRowLock(SqlObject obj)
        {
            return "OFF";
        }
        /// <summary>
        /// True for any Sql2012Table that is a filetable.
        /// </summary>
        internal static bool GetTableIsFiletable(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012Table;
            return null != sqlObject && sqlObject.IsFileTable;
        }
        /// <summary>
        /// Non-Sql2005Table objects read as OFF.
        /// </summary>
        internal static string GetTableLargeValueTypes(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Table;
            if (null != sqlObject && sqlObject.LargeValueTypesOutOfRow)
            {
                return "ON";
            }

            return "OFF";
        }
        /// <summary>
        /// Lock escalation text of a Sql2008Table.
        /// </summary>
        internal static string GetTableLockEscalation(SqlObject obj)
        {
            var sqlObject = obj as Sql2008Table;
            if (null != sqlObject)
            {
                return sqlObject.LockEscalation;
            }

            return string.Empty;
        }
        /// <summary>
        /// Non-Sql2005Table objects read as OFF.
        /// </summary>
        internal static string GetTableLockOnBulk(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Table;
            if (null != sqlObject && sqlObject.LockOnBulkLoad)
            {
                return "ON";
            }

            return "OFF";
        }
        /// <summary>
        /// The pinned state is asked from the datasource by id; a null obj reads as OFF.
        /// </summary>
        internal static string GetTablePinTable(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            if (null != obj && context.Database.TableIsPinned(obj.Id))
            {
                return "ON";
            }

            return "OFF";
        }
        /// <summary>
        /// Any value other than false prints ON.
        /// </summary>
        internal static string GetTableQuoted(SqlObject obj)
        {
            if ((obj as SqlTable).IsQuotedIdentifierOn == false)
            {
                return "OFF";
            }
            return "ON";
        }
        /// <summary>
        /// True only for a replicated Sql2005Table.
        /// </summary>
        internal static bool GetTableReplicated(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2005Table;
            return null != sqlObject && sqlObject.IsReplicated;
        }
        /// <summary>
        /// Row count text comes from the datasource, for tables only.
        /// </summary>
        internal static string GetTableRowsCount(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as SqlTable;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return  context.Database.GetTableRowsCount(sqlObject);
        }
        /// <summary>
        /// Non-Sql2005Table objects print 0.
        /// </summary>
        internal static string GetTableTextInRow(SqlObject obj)
        {
            var sqlObject = obj as Sql2005Table;
            if (null == sqlObject)
            {
                return "0";
            }

            return sqlObject.TextInRowLimit.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// True only when column-update tracking is enabled on a Sql2008Table.
        /// </summary>
        internal static bool GetTableTrackColumnsUpdatedEnabled(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2008Table;
            return null != sqlObject && sqlObject.TrackColumnsUpdatedEnabled;
        }

        /// <summary>
        /// Any value other than false prints ON.
        /// </summary>
        internal static string GetTriggerAnsiNulls(SqlObject obj)
        {
            if ((obj as SqlTrigger).IsAnsiNullsOn == false)
            {
                return "OFF";
            }
            return "ON";
        }
        internal static bool GetTriggerDisabled(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return (obj as SqlTrigger).IsDisabled;
        }
        /// <summary>
        /// CLR DML and DDL triggers are labelled CLR, and every other object Transact SQL.
        /// </summary>
        internal static string GetTriggerImplementationType(SqlObject obj)
        {
            if (obj is Sql2005CLRTrigger || obj is Sql2005CLRDDLTrigger)
            {
                return "CLR";
            }
            return "Transact SQL";
        }
        internal static bool GetTriggerInstead(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return (obj as SqlTrigger).IsInsteadOfTrigger;
        }
        internal static string GetTriggerQuoted(SqlObject obj)
        {
            if ((obj as SqlTrigger).IsQuotedIdentifierOn == false)
            {
                return "OFF";
            }
            return "ON";
        }
        /// <summary>
        /// Output parameters are labelled Input/Output or Output, all others Input.
        /// </summary>
        internal static string GetTypeParameter(SqlParameter parameter)
        {
            if (parameter.IsOutput)
            {
                return "Input/Output or Output";
            }

            return "Input";
        }
        /// <summary>
        /// Type table object id of a Sql2008Type; other objects give an empty string.
        /// </summary>
        internal static string GetTypeTableObjectId(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2008Type;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.TypeTableObjectId.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Maps the AuthenticationType code to a resource string. Codes outside the four handled,
        /// and objects that are not a Sql2012User, give an empty string.
        /// </summary>
        internal static string GetUserAuthenticationType(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012User;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            switch (sqlObject.AuthenticationType)
            {
                case 0:
                    return Resources.USER_AUTHENTICATION_TYPE_NONE;
                case 3:
                    return Resources.USER_AUTHENTICATION_TYPE_WINDOWS;
                case 1:
                    return Resources.USER_AUTHENTICATION_TYPE_INSTANCE;
                case 2:
                    return Resources.USER_AUTHENTICATION_TYPE_DATABASE;
            }

            return string.Empty;
        }
        /// <summary>
        /// Default language name of a Sql2012User.
        /// </summary>
        internal static string GetUserDefaultLanguage(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2012User;
            if (null == sqlObject)
            {
                return string.Empty;
            }

            return sqlObject.DefaultLanguageName;
        }
        /// <summary>
        /// Objects that are not users give null with null text. For users, text is the Login name
        /// and a new ServerContext over context.Server resolves it.
        /// </summary>
        internal static ServerObject GetUserLogin(OnlineDatabaseContext context, SqlObject obj, out string text)
        {
            var sqlObject = obj as SqlUser;
            if (null == sqlObject)
            {
                text = null;
                return null;
            }

            text = sqlObject.Login;
            return new ServerContext(context.Server).GetLoginByName(text);
        }
        internal static string GetUserMappingDatabase(UserMapping user)
        {
            return user.Database;
        }
        /// <summary>
        /// Validation text of a message type.
        /// </summary>
        internal static string GetValidation(SqlObject obj)
        {
            var sqlObject = obj as Sql2005MessageType;
            if (null != sqlObject)
            {
                return sqlObject.ValidationText;
            }

            return string.Empty;
        }
        /// <summary>
        /// Links to the message type's XML schema collection using the object, its schema name and
        /// its name.
        /// </summary>
        internal static ObjectLink GetXmlSchemaCollectionForMesageType(IDatabaseDatasource database, DocOptions options, SqlObject obj)
        {
            var sqlObject = obj as Sql2005MessageType;
            if (null != sqlObject)
            {
                return new ObjectLink(sqlObject.XmlSchemaCollection, sqlObject.XmlSchemaCollectionSchemaName, sqlObject.XmlSchemaCollectionName);
            }

            return new ObjectLink();
        }
        /// <summary>
        /// True only for an indexed constraint marked as a hash index.
        /// </summary>
        internal static bool IsHashIndex(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            var sqlObject = obj as SqlIndexedConstraint;
            return null != sqlObject && sqlObject.IsHashIndex;
        }
        /// <summary>
        /// Whether the login is enabled is asked from the context by login name.
        /// </summary>
        internal static bool IsLoginEnabled(ServerContext context, ServerObject obj)
        {
            return context.CheckIfLoginEnabled(obj.Login.Name);
        }
        /// <summary>
        /// True only for a memory-optimized Sql2014Table.
        /// </summary>
        internal static bool IsMemoryOptimized(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            var sqlObject = obj as Sql2014Table;
            return null != sqlObject && sqlObject.IsMemoryOptimized;
        }
        /// <summary>
        /// True only for a natively compiled Sql2014Procedure.
        /// </summary>
        internal static bool IsNativeCompiled(SqlObject obj)
        {
            var sqlObject = obj as Sql2014Procedure;
            return null != sqlObject && sqlObject.UsesNativeCompilation;
        }
        internal static bool IsSqlIndexesPrimary(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            return obj is SqlPrimaryKey;
        }
        /// <summary>
        /// A SqlUnique counts as unique outright; other indexed constraints use IsUnique.
        /// </summary>
        internal static bool IsSqlIndexesUnique(IDatabaseContext<IDatabaseDatasource> context, SqlSubObject obj)
        {
            if (obj is SqlUnique)
            {
                return true;
            }

            var sqlObject = obj as SqlIndexedConstraint;
            return null != sqlObject && sqlObject.IsUnique;
        }
        internal static bool IsTriggerDelete(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return (obj as SqlTrigger).IsDelete;
        }
        internal static bool IsTriggerInsert(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return (obj as SqlTrigger).IsInsert;
        }
        internal static bool IsTriggerUpdate(IDatabaseContext<IDatabaseDatasource> context, SqlObject obj)
        {
            return (obj as SqlTrigger).IsUpdate;
        }
        /// <summary>
        /// Compares the key's columns with the names as multisets: the counts must match, then each
        /// key column removes one matching name from a copy. Key A,B against names B,A matches; key
        /// A,B against A,A leaves one A unused and fails.
        /// </summary>
        private static bool CheckIndexConstraintColumns(ISqlIndexedConstraint indexConstraint, ICollection<string> columnNames)
        {
            if (indexConstraint.Columns.Count != columnNames.Count)
            {
                return false;
            }
            else
            {
                // The copy leaves the caller's list intact while names are removed.
                var list = new List<string>();
                list.AddRange(columnNames);
                var count = 0;
                foreach (SqlIndexColumn column in indexConstraint.Columns)
                {
                    var pos = list.IndexOf(column.Name);
                    if (pos >= 0)
                    {
                        list.RemoveAt(pos);
                        count++;
                    }
                }
                return (list.Count == 0 && count == indexConstraint.Columns.Count);
            }
        }
        /// <summary>
        /// Splits PerformanceCondition on the pipe character and returns the part at index. A
        /// missing condition or too few parts give an empty string; a|b|c gives c for index 2 and
        /// an empty string for index 3.
        /// </summary>
        private static string GetAlertSubCondition(ServerObject alertObj, int index)
        {
            if (!string.IsNullOrEmpty(alertObj.Alert.PerformanceCondition))
            {
                string[] left = alertObj.Alert.PerformanceCondition.Split('|');
                if (left.Length <= index)
                {
                    return string.Empty;
                }

                return left[index];
            }
            return string.Empty;
        }
        /// <summary>
        /// Private-key encryption codes shared by asymmetric keys and certificates; an unknown code
        /// gives an empty string.
        /// </summary>
        private static string GetEncryptedAlgorithmDescription(string algorithm)
        {
            switch (algorithm)
            {
                case "NA":
                    return "NO PRIVATE KEY";
                case "MK":
                    return "ENCRYPTED BY MASTER KEY";
                case "PW":
                    return "ENCRYPTED BY PASSWORD";
                case "SK":
                    return "ENCRYPTED BY SERVICE MASTER KEY";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Parses the type name with Internal.ObjectName, keeps only its Name part and passes that
        /// to GeneralHelper.GetSquaredName with options.
        /// </summary>
        private static string GetSysnameFullName(string typeName, DocOptions options)
        {
            var name = new Internal.ObjectName(typeName);
            return GeneralHelper.GetSquaredName(name.Name, options);
        }
        /// <summary>
        /// System objects count as built-in roles, as does any id from 16384 to 16393 inclusive.
        /// </summary>
        private static bool IsSystemRole(ISqlObject obj)
        {
            if (obj.IsSystemObject)
            {
                return true;
            }
            if (16384 <= obj.Id && obj.Id <= 16393)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Turns stored lengths into displayed ones. xml, varchar and varbinary show -1 as
        /// int.MaxValue; text and image always show int.MaxValue; ntext always shows 1073741823.
        /// nchar halves the length, and nvarchar halves it too except that -1 becomes 1073741823;
        /// other types pass through unchanged.
        /// </summary>
        private static int NormalyzeColumnLength(string columnType, int columnLength)
        {
            switch (columnType)
            {
                case "xml":
                case "varchar":
                case "varbinary":
                    return columnLength == -1 ? int.MaxValue : columnLength;
                case "text":
                case "image":
                    return int.MaxValue;
                case "ntext":
                    return 1073741823;
                case "nchar":
                    // Integer division, so an odd length such as 21 rounds down to 10.
                    return columnLength / 2;
                case "nvarchar":
                    return columnLength == -1 ? 1073741823 : columnLength / 2;
                default:
                    return columnLength;
            }
        }
        /// <summary>
        /// Searches for the date written as an eight-digit yyyyMMdd token and replaces each
        /// whole-token occurrence with the date in GeneralHelper.DateFormat. The \b anchors stop it
        /// from matching inside a longer run of digits.
        /// </summary>
        private static void ReplaceDescriptionDate(ref string text, DateTime dateTime)
        {
            var regexText = dateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            var regex = new System.Text.RegularExpressions.Regex(string.Format(CultureInfo.InvariantCulture, "\\b{0}\\b", regexText));
            var dateFormat = GeneralHelper.DateFormat;
            text = regex.Replace(text, dateTime.ToString(dateFormat, CultureInfo.InvariantCulture));
        }
        private static void ReplaceDescriptionTime(ref string text, DateTime dateTime)
        {
            // A time of exactly midnight is searched as the single token 0. Other times use H with
            // no leading zero, so 9:05:00 is searched as 90500 and 14:05:30 as 140530.
            var regexText = dateTime.TimeOfDay.Ticks == 0 ? "0" : dateTime.ToString("Hmmss", CultureInfo.InvariantCulture);
            var regex = new System.Text.RegularExpressions.Regex(string.Format(CultureInfo.InvariantCulture, "\\b{0}\\b", regexText));
            // The pattern comes from the current culture, while the invariant culture supplies the
            // symbols used to fill it in.
            var timeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            text = regex.Replace(text, dateTime.ToString(timeFormat, CultureInfo.InvariantCulture));
        }
    }
}
