/*
 * Builds, once per process, the table name and SQL command text for each mapped entity type and
 * keeps them in shared dictionaries keyed by type. The static constructor registers each type with
 * its TABLE_NAME, then derives column lists and SELECT, INSERT and DELETE commands from property
 * attributes, plus UPDATE where any property allows it. Init has an empty body: calling it forces
 * the static constructor to run, so the tables are filled before first use. Resolve returns only
 * the table name.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    public static class PocoTableNameResolver
    {
        #region Fields

        /// <summary>
        /// Maps type to table name. Every other dictionary is built from these keys, so a type gets
        /// SQL only if it is registered here.
        /// </summary>
        public static ConcurrentDictionary<Type, string> s_resolutionTable = new ConcurrentDictionary<Type, string>();
        /// <summary>
        /// The properties that become columns, in the same order as the INSERT column and value
        /// lists and s_typeColumns.
        /// </summary>
        public static ConcurrentDictionary<Type, PropertyInfo[]> s_typeProperties = new ConcurrentDictionary<Type, PropertyInfo[]>();
        /// <summary>
        /// This and the other string dictionaries hold complete SQL command text for each type, not
        /// type names.
        /// </summary>
        public static ConcurrentDictionary<Type, string> s_typeInsertTypes = new ConcurrentDictionary<Type, string>();
        public static ConcurrentDictionary<Type, System.Collections.Generic.List<string>> s_typeColumns = new ConcurrentDictionary<Type, System.Collections.Generic.List<string>>();
        /// <summary>
        /// Has entries only for types with at least one Updatable property, so an indexer lookup
        /// for any other type throws KeyNotFoundException.
        /// </summary>
        public static ConcurrentDictionary<Type, string> s_typeUpdateTypes = new ConcurrentDictionary<Type, string>();
        public static ConcurrentDictionary<Type, string> s_typeDeleteTypes = new ConcurrentDictionary<Type, string>();
        public static ConcurrentDictionary<Type, string> s_typeSelectTypes = new ConcurrentDictionary<Type, string>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A new entity type needs a line here. Without it, Resolve throws for the type and no
        /// command text is generated.
        /// </summary>
        static PocoTableNameResolver()
        {
            s_resolutionTable[typeof(MonitorAlert)] = MonitorAlert.TABLE_NAME;
            s_resolutionTable[typeof(MonitorDeadlock)] = MonitorDeadlock.TABLE_NAME;
            s_resolutionTable[typeof(MonitorAlertView)] = MonitorAlertView.TABLE_NAME;
            s_resolutionTable[typeof(MonitorDatabase)] = MonitorDatabase.TABLE_NAME;
            s_resolutionTable[typeof(MonitorSourceDesc)] = MonitorSourceDesc.TABLE_NAME;
            s_resolutionTable[typeof(MonitorGroup)] = MonitorGroup.TABLE_NAME;
            s_resolutionTable[typeof(MonitorMachine)] = MonitorMachine.TABLE_NAME;
            s_resolutionTable[typeof(MonitorMeasuredValue)] = MonitorMeasuredValue.TABLE_NAME;
            s_resolutionTable[typeof(MonitorMeasurement)] = MonitorMeasurement.TABLE_NAME;
			s_resolutionTable[typeof(MonitorCustomReportsTypes)] = MonitorCustomReportsTypes.TABLE_NAME;
			s_resolutionTable[typeof(MonitorMeasurementConfig)] = MonitorMeasurementConfig.TABLE_NAME;
            s_resolutionTable[typeof(MonitorServer)] = MonitorServer.TABLE_NAME;
            s_resolutionTable[typeof(MonitorMaintenancePeriod)] = MonitorMaintenancePeriod.TABLE_NAME;
            s_resolutionTable[typeof(MonitorDevices)] = MonitorDevices.TABLE_NAME;
            s_resolutionTable[typeof(MonitorSmtpSettings)] = MonitorSmtpSettings.TABLE_NAME;
            s_resolutionTable[typeof(MonitorEmailProfile)] = MonitorEmailProfile.TABLE_NAME;
            s_resolutionTable[typeof(MonitorQueryValue)] = MonitorQueryValue.TABLE_NAME;
			s_resolutionTable[typeof(MonitorAlertAction)] = MonitorAlertAction.TABLE_NAME;
			s_resolutionTable[typeof(MonitorAlertActionProfile)] = MonitorAlertActionProfile.TABLE_NAME;
            s_resolutionTable[typeof(MonitorBaselineValue)] = MonitorBaselineValue.TABLE_NAME;
            s_resolutionTable[typeof(MonitorBaselineConfig)] = MonitorBaselineConfig.TABLE_NAME;
            s_resolutionTable[typeof(MonitorWaitType)] = MonitorWaitType.TABLE_NAME;
            s_resolutionTable[typeof(MonitorQueryLookupInfo)] = MonitorQueryLookupInfo.TABLE_NAME;
            s_resolutionTable[typeof(MonitorQueryPlan)] = MonitorQueryPlan.TABLE_NAME;
            s_resolutionTable[typeof(MonitorQueryText)] = MonitorQueryText.TABLE_NAME;
            s_resolutionTable[typeof(MonitorQueryWaits)] = MonitorQueryWaits.TABLE_NAME;
			s_resolutionTable[typeof(MonitorReport)] = MonitorReport.TABLE_NAME;
			s_resolutionTable[typeof(MonitorReportCategory)] = MonitorReportCategory.TABLE_NAME;
			s_resolutionTable[typeof(MonitorUser)] = MonitorUser.TABLE_NAME;
			s_resolutionTable[typeof(MonitorSources)] = MonitorSources.TABLE_NAME;
			s_resolutionTable[typeof(MonitorIndex)] = MonitorIndex.TABLE_NAME;
			s_resolutionTable[typeof(MonitorIndexSettings)] = MonitorIndexSettings.TABLE_NAME;
			s_resolutionTable[typeof(MonitorSnmpSettings)] = MonitorSnmpSettings.TABLE_NAME;
			s_resolutionTable[typeof(MonitorWsfcCluster)] = MonitorWsfcCluster.TABLE_NAME;
			s_resolutionTable[typeof(MonitorWsfcNode)] = MonitorWsfcNode.TABLE_NAME;
			s_resolutionTable[typeof(MonitorAvailabilityGroup)] = MonitorAvailabilityGroup.TABLE_NAME;
			s_resolutionTable[typeof(MonitorAvailabilityListener)] = MonitorAvailabilityListener.TABLE_NAME;
			s_resolutionTable[typeof(MonitorAvailabilityReplica)] = MonitorAvailabilityReplica.TABLE_NAME;
			s_resolutionTable[typeof(MonitorAvailabilityDatabase)] = MonitorAvailabilityDatabase.TABLE_NAME;
			s_resolutionTable[typeof(MonitorServerClusterNodes)] = MonitorServerClusterNodes.TABLE_NAME;
			s_resolutionTable[typeof(MonitorScheduler)] = MonitorScheduler.TABLE_NAME;
			s_resolutionTable[typeof(MonitorPurgingTime)] = MonitorPurgingTime.TABLE_NAME;

			// Must come after the registrations, since it walks s_resolutionTable to build the
			// commands.
			InitialziePropertyTable();
        }

        #endregion Constructors

        #region Methods

        public static void Init()
        {
        }

        private static void InitialziePropertyTable()
        {
            foreach (var tableInformation in s_resolutionTable)
            {
                var type = tableInformation.Key;

                // Columns are public properties marked DataMember and not IgnoreBulk. The Where is
                // re-run for each use below over the same GetProperties array, so all lists share
                // one order.
                var properties = type.GetProperties().Where(prop => prop.GetCustomAttribute<DataMemberAttribute>(false) != null &&
                                                                    prop.GetCustomAttribute<IgnoreBulkAttribute>(false) == null);

                // UPDATE columns need Updatable and not IgnoreBulk. They need not be DataMember,
                // so they can differ from the insert columns.
                var updatableProperties = type.GetProperties().Where(prop => prop.IsDefined(typeof(UpdatableAttribute), false) &&
                                                                       !prop.IsDefined(typeof(IgnoreBulkAttribute), false));

                s_typeProperties[type] = properties.ToArray();
                var tableName = tableInformation.Value;

                // For properties Id and Name this gives "[Id],[Name]" and "@Id,@Name", so callers
                // must name parameters after the properties.
                string columns = string.Join(",", properties.Select(x => "[" + x.Name + "]").ToArray());
                string values = string.Join(",", properties.Select(x => "@" + x.Name).ToArray());

                // Selects every table column, not only the mapped ones.
                s_typeSelectTypes[type] = string.Format("SELECT * FROM {0}", tableName);

                s_typeColumns[type] = properties.Select(x => x.Name).ToList();

                string insertCommand = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", tableName, columns, values);
                s_typeInsertTypes[type] = insertCommand;

                // Requires the table to have an Id column and the caller to supply an @Id
                // parameter.
                string deleteCommand = string.Format("DELETE FROM {0} WHERE Id=@Id", tableName);
                s_typeDeleteTypes[type] = deleteCommand;

                // When no property is Updatable, no UPDATE command is stored for the type.
                if(!updatableProperties.IsNullOrEmpty())
                {
                    // With Name and Value marked Updatable, this gives UPDATE t SET
                    // [Name]=@Name,[Value]=@Value WHERE Id=@Id. Id itself is set only if it is
                    // marked Updatable.
                    values = string.Join(",", updatableProperties.Select(x => "[" + x.Name + "]=@" + x.Name).ToArray());

                    string updateCommand = string.Format("UPDATE {0} SET {1} WHERE Id=@Id", tableName, values);
                    s_typeUpdateTypes[type] = updateCommand;
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unregistered type rather than returning null.
        /// </summary>
        public static string Resolve(Type pocoType)
        {
            return s_resolutionTable[pocoType];
        }

        #endregion Methods
    }
}
