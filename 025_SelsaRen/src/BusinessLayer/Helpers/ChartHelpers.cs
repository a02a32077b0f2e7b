/*
 * Builds chart metadata for measurements. This covers legend titles that join a cluster node name
 * with a device name, value-to-label converters for failover and status metrics, and baseline
 * threshold and axis-maximum values derived from baseline averages and standard deviations.
 * Machine data comes from Communication.Invoke and SharedHelpers, and the fallback name comes from
 * MeasurementHelpers.
 */
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Communication;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Helpers
{
    public static class ChartHelpers
    {
        public static string GetLegendTitle(MonitorMeasurement mm, Guid sourceId, MonitorDevices device)
        {
            var result = string.Empty;
            MonitorMachine cluster = null;

            // Only memory measurements look up a machine: the device's parent when a device is
            // given, otherwise the source itself. Its name is used only when its Id is a cluster
            // node.
            if (mm.Type == MeasurementType.Memory)
            {
                if (device != null)
                {
                    cluster = Communication.Invoke.GetMachineById(device.ParentId);
                }
                else
                {
                    cluster = Communication.Invoke.GetMachineById(sourceId);
                }

            }

            if (cluster != null && cluster.Id.IsClusterNode())
            {
                result = cluster.MachineName;
            }

            if (device != null)
            {
                // For example, node "N1" with operating-system device "C:" gives "N1: Disk C:".
                var deviceName = mm.Group == MeasurementGroup.OperatingSystem
                                     ? String.Format("Disk {0}", device.DeviceName)
                                     : String.Format("{0}", device.DeviceName);

                return result.IsNullOrEmpty() ? deviceName : string.Format("{0}: {1}", result, deviceName);
            }

            // Without a node or device name, the title falls back to "Caption [unit]".
            return !result.IsNullOrEmpty() ? result : MeasurementHelpers.GetMeasurementName(mm);
        }

        public static List<MetricValueConverter> GetMetricValueConverter(Guid measurementId, Guid sourceId)
        {

            // For failover, each value is a node's index in name order, so 0 labels the
            // alphabetically first node of the server's cluster.
            if (measurementId == MeasurementGuid.Failover)
            {
                var values = new List<MetricValueConverter>();
                var clusters =
                    SharedHelpers.GetAllClusterNodesByServer(sourceId).OrderBy(x => x.MachineName).ToList();

                for (var i = 0; i < clusters.Count(); i++)
                {
                    values.Add(new MetricValueConverter() { Value = i, Description = clusters[i].MachineName });
                }

                return values;
            }
            if (MeasurementGuid.StatusMetrics.Contains(measurementId))
            {
                return ChartHelper.GetStatusMetricAllDIsplayValues(measurementId);
            }

            return new List<MetricValueConverter>();
        }


        /// <summary>
        /// For a minimum (operator not '&gt;'), the result is average minus stdDev deviations,
        /// replaced by LogAxisMinValue when that is not positive; with '&gt;' it is 0. For a
        /// maximum (operator not '&gt;'), the result is 1.2 × maxValue, or int.MaxValue when
        /// maxValue is 0; with '&gt;' it is average plus stdDev deviations. For example, average
        /// 50, deviation 10 and stdDev 2 give 30 and 70.
        /// </summary>
        public static double? GetBaselineThreshold(MonitorMeasurement mm, MonitorBaselineValue cd, int stdDev, bool isMinValue = false, double maxValue = 0)
        {
            if (isMinValue)
            {
                return mm.AlertOperator != '>' ? (!(cd.Average - (cd.StdDeviation * stdDev) > 0) ? PublicConsts.LogAxisMinValue : (cd.Average - (cd.StdDeviation * stdDev)).RoundValue(0)) : (0);
            }

            return mm.AlertOperator != '>'
                       ? (maxValue == 0 ? int.MaxValue : maxValue * 1.2)
                       : (cd.Average + (cd.StdDeviation * stdDev)).RoundValue(0);
        }

        /// <summary>
        /// Returns 0 unless both lists are non-empty and the operator is '&lt;', and returns 100
        /// for percent scales. Null chart values are ignored by substituting the opposite extreme.
        /// </summary>
        public static double CalculateBaselineMaxValueForLessOperator(MonitorMeasurement measurement, List<double?> configChartValues, List<MonitorBaselineValue> baselines)
        {
            if (configChartValues.Any() && baselines.Any() && measurement.AlertOperator == '<')
            {
                if (measurement.UsePercentScale)
                {
                    return 100;
                }
                var minConfigValue = configChartValues.Min(mmv => mmv ?? Double.MaxValue);
                var maxConfigValue = configChartValues.Max(mmv => mmv ?? Double.MinValue);

                // The markers are the lower three-sigma bounds. LINQ Min and Max over nullable
                // values skip nulls and return null only when all are null.
                var baselineMinMarker = baselines.Select(i => i.Average - (i.StdDeviation * 3)).Min();
                var baselineMaxMarker = baselines.Select(i => i.Average - (i.StdDeviation * 3)).Max();
                if (baselineMinMarker != null && (baselineMinMarker < minConfigValue))
                    minConfigValue = baselineMinMarker.Value;

                if (baselineMaxMarker != null && (baselineMaxMarker > maxConfigValue))
                    maxConfigValue = baselineMaxMarker.Value;

                // Traced example: bounds 10 and 50 give a range of 40, a margin minimum of 9.2 and
                // a maximum of 400 × 40.8 / 390 + 9.2 ≈ 51.05. The top value therefore sits at
                // 390/400 of the axis height above the minimum.
                var range = maxConfigValue - minConfigValue;
                var marginValue = minConfigValue - range * 0.02;
                var minValue = (marginValue < 0) ? 0 : marginValue;
                var maxValue = 400 * (maxConfigValue - minValue) / 390 + minValue;

                return maxValue;
            }

            return 0;
        }
    }
}
