/*
 * Builds, for a measurement id, the list of numeric values and display descriptions that a status
 * chart can show. GetMetricValueConverter accepts only ids in MeasurementGuid.StatusMetrics or the
 * alert severity id, and returns an empty list for any other id. GetStatusMetricAllDIsplayValues
 * maps each known id to one enum type. GenerateValueConverters turns each member of that enum into
 * a value and its description, and MetricValueConverter is the serializable pair that is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Shared.Classes
{
    public static class ChartHelper
    {
        /// <summary>
        /// An id that is not listed yields an empty list, never null.
        /// </summary>
        public static List<MetricValueConverter> GetMetricValueConverter(Guid measurementId)
        {
            if (MeasurementGuid.StatusMetrics.Contains(measurementId) ||
                measurementId == MeasurementGuid.AlertSeverityStatistics)
            {
                // An id that is in StatusMetrics but has no branch below still gets an empty list.
                return GetStatusMetricAllDIsplayValues(measurementId);
            }

            return new List<MetricValueConverter>();
        }

        /// <summary>
        /// This method is public, so callers can reach it without the StatusMetrics check. Branches
        /// are tested from top to bottom and only the first match adds values. An id with no
        /// matching branch returns an empty list.
        /// </summary>
        public static List<MetricValueConverter> GetStatusMetricAllDIsplayValues(Guid measurementId)
        {
            List<MetricValueConverter> metricValueConv = new List<MetricValueConverter>();

            if (measurementId == MeasurementGuid.PcAvailability)
            {
                metricValueConv.AddRange(GenerateValueConverters<SystemAvailability>());
            }
            else if (measurementId == MeasurementGuid.SqlServerAvailability)
            {
                metricValueConv.AddRange(GenerateValueConverters<ServerAvailability>());
            }
            else if (measurementId == MeasurementGuid.SqlServerAgentStatus)
            {
                metricValueConv.AddRange(GenerateValueConverters<ServerAgentStatus>());
            }
            else if (measurementId == MeasurementGuid.DbDatabaseStatus ||
                     measurementId == MeasurementGuid.AvailabilityDatabaseState)
            {
                // Database status and availability-database state share the DatabaseStatus enum,
                // so both charts show the same labels.
                metricValueConv.AddRange(GenerateValueConverters<DatabaseStatus>());
            }
            else if (measurementId == MeasurementGuid.AlwaysOnNodeRoleChange)
            {
                metricValueConv.AddRange(GenerateValueConverters<AlwaysOnStatusChange>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityDatabaseSynchronizationHealth)
            {
                metricValueConv.AddRange(GenerateValueConverters<DatabaseSynchronizationHealth>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityDatabaseSynchronizationState)
            {
                metricValueConv.AddRange(GenerateValueConverters<DatabaseSynchronizationState>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaAvailabilityMode)
            {
                metricValueConv.AddRange(GenerateValueConverters<AvailabilityMode>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaConnectedState)
            {
                metricValueConv.AddRange(GenerateValueConverters<ReplicaConnectedState>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaFailoverMode)
            {
                metricValueConv.AddRange(GenerateValueConverters<FailoverMode>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaOperationalState)
            {
                metricValueConv.AddRange(GenerateValueConverters<ReplicaOperationalState>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaRecoveryHealth)
            {
                metricValueConv.AddRange(GenerateValueConverters<ReplicaRecoveryHealth>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaRole)
            {
                metricValueConv.AddRange(GenerateValueConverters<ReplicaRole>());
            }
            else if (measurementId == MeasurementGuid.AvailabilityReplicaSynchronizationHealth)
            {
                metricValueConv.AddRange(GenerateValueConverters<ReplicaSynchronizationHealth>());
            }
            else if (measurementId == MeasurementGuid.AlertSeverityStatistics)
            {
                metricValueConv.AddRange(GenerateValueConverters<AlertSeverityStatistics>());
            }

            return metricValueConv;
        }

        /// <summary>
        /// T must be an enum whose underlying type is int. Enum.GetValues throws for a type that is
        /// not an enum, and the unboxing cast (int)(object)item throws InvalidCastException for any
        /// other underlying type.
        /// </summary>
        private static List<MetricValueConverter> GenerateValueConverters<T>()
        {
            var toRet = new List<MetricValueConverter>();
            var enumvalues = Enum.GetValues(typeof(T)).Cast<T>().ToList();
            foreach (var item in enumvalues)
            {
                // Example: an enum member whose value is 2 becomes Value 2.0, with its text from
                // GetEnumDescription.
                toRet.Add(new MetricValueConverter
                {
                    Value = (int) (object) item,
                    Description = item.GetEnumDescription()
                });
            }

            return toRet;
        }
    }

    [Serializable]
    public class MetricValueConverter
    {
        /// <summary>
        /// Value is held as a double, so the int enum values from GenerateValueConverters are
        /// widened when assigned.
        /// </summary>
        public double Value { get; set; }
        public string Description { get; set; }
    }
}
