/*
 * Turns custom-metric view models from the UI into MonitorMeasurement objects and back, and hands
 * them to the static Communication.Invoke to list, store, delete and test. Add, update and export
 * build the measurement the same way. CalculateMeasurementsSettings maps the chosen return type to
 * a MeasurementSettings value, and GetEnabledInstances collects the ids the measurement is enabled
 * on. Export and import move measurements as XML of a MonitorMeasurementCollection through
 * XmlSerializer. Import expects the XML split across the string array, with a trailing
 * "true"/"false" override flag as the last element. Most public methods catch exceptions, log the
 * message and return an error result, an empty list or null rather than throwing.
 */
using SelsaRen.BusinessLayer.Helpers;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace SelsaRen.BusinessLayer.Managers
{
    /// <summary>
    /// Holds no fields, so calls share no state here; every read or write goes through
    /// Communication.Invoke.
    /// </summary>
    public class CustomMetricsManager : ICustomMetricsManager
    {
        /// <summary>
        /// Builds the counter picker. Each dictionary key becomes a TypeName and its value the
        /// MetricList, and both levels are sorted with the default string comparer. TypeList
        /// receives a lazy ordered query over the dictionary already fetched, so the projection
        /// runs when the caller enumerates it. If fetching fails, the model comes back with
        /// TypeList still holding whatever the constructor set.
        /// </summary>
        public MetricTypesViewModel GetCounters()
        {
            MetricTypesViewModel metricsList = new MetricTypesViewModel();
            try
            {
                Dictionary<string, List<string>> counterList = Communication.Invoke.GetCounters();
                metricsList.TypeList = counterList.Select(x => new MetricTypeModel
                {
                    TypeName = x.Key,
                    MetricList = x.Value.OrderBy(i => i).ToList()
                }).OrderBy(i => i.TypeName);
                return metricsList;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting counters for custom metric: {0}", new object[] { ex.Message });
                return metricsList;
            }
        }

        public HubActionResult AddCustomMetric(CustomMetricViewModel query)
        {
            try
            {
                // For performance counters, Name is the chosen counter (Metric) and Tag is its
                // category (Type). For other categories, Name is the caption with spaces removed
                // and Tag holds the query text, so "Open Sessions" gives Name "OpenSessions".
                // AlertOperator is '>' for position 1 and '<' otherwise, and stays '>' when alerts
                // are off. The thresholds are nulled when alerts are off, but
                // AlertThresholdCounter copies AlertPeriod either way. Settings is computed by
                // CalculateMeasurementsSettings, which may also overwrite query.MetricReturnType.
                var measurement = new MonitorMeasurement
                {
                    Id = Guid.NewGuid(),
                    Type = (MeasurementType)query.Category,
                    Group = MeasurementGroup.CustomCategory,
                    Name = query.Category == (int)MeasurementType.PerformanceCounter ? query.Metric : query.MetricName.Replace(" ", string.Empty),
                    Caption = query.MetricName,
                    Description = query.Description,
                    Tag = query.Category == (int)MeasurementType.PerformanceCounter ? query.Type : query.QueryText,
                    UnitOfMeasurement = query.Unit,
                    IsSimple = true,
                    TriggersAlert = query.TriggerAlerts,
                    AlertEnabled = query.TriggerAlerts,
                    AlertOperator = query.TriggerAlerts ? query.TriggerAlertsPositon == 1 ? '>' : '<' : '>',
                    AlertThresholdCounter = query.AlertPeriod,
                    AlertThresholdValueLow = query.TriggerAlerts ? query.AlertThresholdValueLow : null,
                    AlertThresholdValueMedium = query.TriggerAlerts ? query.AlertThresholdValueMedium : null,
                    AlertThresholdValueHigh = query.TriggerAlerts ? query.AlertThresholdValueHigh : null,
                    DefaultPeriod = query.Period,
                    ReturnType = MeasurementReturnType.Simple,
                    Settings = CalculateMeasurementsSettings(query),
                    IsCustom = true,
                    UsePercentScale = query.UsePersentScale,
                    AlertUsingBaselines = false                 
                };

                // A selected group replaces the empty list with its whole subtree, and a selected
                // server is then appended, so both can contribute and duplicates are not removed.
                // A malformed id makes Guid.Parse throw, and the catch below turns that into an
                // error result.
                List<Guid> instanceList = new List<Guid>();
                if (!string.IsNullOrEmpty(query.SelectedGroup))
                {
                    var seletedGroup = Communication.Invoke.GetGroupById(Guid.Parse(query.SelectedGroup));
                    instanceList = GetEnabledInstances(null, seletedGroup, measurement);
                }

                if (!string.IsNullOrEmpty(query.SelectedServer))
                {
                    var server = Communication.Invoke.GetServerById(Guid.Parse(query.SelectedServer));
                    instanceList.AddRange(GetEnabledInstances(server, null, measurement));
                }

                // The third argument is the same flag that ImportCustomMetric passes as its
                // override choice; here it is always true.
                var uploadActionResult = Communication.Invoke.AddOrUpdateCustomMeasurement(measurement, instanceList, true);
                // A failed result is passed back unchanged; only an Ok result goes through
                // IfStatusOkAddSuccess.
                if (uploadActionResult.ResultCode != HubActionResultCode.Ok)
                {
                    return uploadActionResult;
                }

                return HubActionResultHelper.IfStatusOkAddSuccess(uploadActionResult);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while adding custom metric: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Keeps Id, Group, IsCustom, IsSimple, ReturnType and AlertUsingBaselines from the stored
        /// measurement and takes everything else from the form. If the lookup yields null, reading
        /// its Id throws and the catch returns an error result.
        /// </summary>
        public HubActionResult UpdateCustomMetric(CustomMetricViewModel query)
        {
            try
            {
                var originalMeasurement = Communication.Invoke.GetMeasurmentById(query.MetricId);
                // Mapping matches AddCustomMetric except that AlertThresholdCounter is reset to 0
                // when alerts are off, instead of keeping AlertPeriod.
                var measurement = new MonitorMeasurement
                {
                    Id = originalMeasurement.Id,
                    AlertUsingBaselines = originalMeasurement.AlertUsingBaselines,
                    Group = originalMeasurement.Group,
                    IsCustom = originalMeasurement.IsCustom,
                    IsSimple = originalMeasurement.IsSimple,
                    ReturnType = originalMeasurement.ReturnType,
                    Type = (MeasurementType)query.Category,
                    Name = query.Category == (int)MeasurementType.PerformanceCounter ? query.Metric : query.MetricName.Replace(" ", string.Empty),
                    Caption = query.MetricName,
                    Description = query.Description,
                    Tag = query.Category == (int)MeasurementType.PerformanceCounter ? query.Type : query.QueryText,
                    UnitOfMeasurement = query.Unit,
                    TriggersAlert = query.TriggerAlerts,
                    AlertEnabled = query.TriggerAlerts,
                    AlertOperator = query.TriggerAlerts ? query.TriggerAlertsPositon == 1 ? '>' : '<' : '>',
                    AlertThresholdCounter = query.TriggerAlerts ? query.AlertPeriod : 0,
                    AlertThresholdValueLow = query.TriggerAlerts ? query.AlertThresholdValueLow : null,
                    AlertThresholdValueMedium = query.TriggerAlerts ? query.AlertThresholdValueMedium : null,
                    AlertThresholdValueHigh = query.TriggerAlerts ? query.AlertThresholdValueHigh : null,
                    DefaultPeriod = query.Period,
                    Settings = CalculateMeasurementsSettings(query),
                    UsePercentScale = query.UsePersentScale                
                };

                // Instance ids are rebuilt from the current group and server selection in the same
                // order as on add: the group subtree first, then the server.
                List<Guid> instanceIds = new List<Guid>();
                if (!string.IsNullOrEmpty(query.SelectedGroup))
                {
                    var seletedGroup = Communication.Invoke.GetGroupById(Guid.Parse(query.SelectedGroup));
                    instanceIds = GetEnabledInstances(null, seletedGroup, measurement);
                }

                if (!string.IsNullOrEmpty(query.SelectedServer))
                {
                    var server = Communication.Invoke.GetServerById(Guid.Parse(query.SelectedServer));
                    instanceIds.AddRange(GetEnabledInstances(server, null, measurement));
                }

                var updateActionResult = Communication.Invoke.AddOrUpdateCustomMeasurement(measurement, instanceIds, true);
                if (updateActionResult.ResultCode != HubActionResultCode.Ok)
                {
                    return updateActionResult;
                }

                return HubActionResultHelper.IfStatusOkAddSuccess(updateActionResult);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while updating custom metric: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// True only for a performance counter with a category set whose name maps to a device type
        /// other than None, or is exactly "Processor" or "Paging File". For example, a query
        /// category returns false, and "Processor" returns true even if GetDeviceType gives None.
        /// </summary>
        public bool HaMultipleInstances(CustomMetricViewModel query)
        {
            if (query.Category != (int)MeasurementType.PerformanceCounter || query.Type == null)
                return false;

            if (SharedHelpers.GetDeviceType(query.Type) == MonitorDeviceType.None &&
                query.Type != "Processor" && query.Type != "Paging File")
                return false;

            return true;
        }

        /// <summary>
        /// Keeps only measurements with IsCustom set, ordered by caption, and copies just four
        /// fields. The fetch runs now, but the filter and projection are deferred until
        /// enumeration, which is why the import methods call ToList before looping.
        /// </summary>
        public IEnumerable<CustomMetricViewModel> GetAllCustomMeasurements()
        {
            try
            {
                return Communication.Invoke.GetAllSupportedMeasurements().Where(x => x.IsCustom)
                    .OrderBy(x => x.Caption)
                    .Select(x => new CustomMetricViewModel
                    {
                        Category = (int)x.Type,
                        MetricName = x.Caption,
                        MetricId = x.Id,
                        Description = x.Description
                    });
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all custom metrics: {0}", new object[] { ex.Message });
                return new List<CustomMetricViewModel>();
            }

        }

        /// <summary>
        /// Only MetricId from the model is used. As with add and update, a non-Ok result is
        /// returned untouched.
        /// </summary>
        public HubActionResult DeleteCustomMeasurement(MetricsViewModel measurement)
        {
            try
            {
                var deleteActionResult = Communication.Invoke.DeleteCustomMeasurement(measurement.MetricId);
                if (deleteActionResult.ResultCode != HubActionResultCode.Ok)
                {
                    return deleteActionResult;
                }

                return HubActionResultHelper.IfStatusOkAddSuccess(deleteActionResult);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while deleting custom metric: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Reverses the mapping used on add. TriggerAlertsPositon is 1 for '&gt;' and 2 for any
        /// other operator, and Period is cast to int. For non-counters, Tag goes back to QueryText
        /// and MetricReturnType is decoded from Settings; performance counters always report
        /// RawValue. Returns null on any failure.
        /// </summary>
        public CustomMetricViewModel GetCustomMeasurementForEdit(Guid measurementId)
        {
            try
            {
                var monitorMeasurement = Communication.Invoke.GetMeasurmentById(measurementId);
                var measurement = new CustomMetricViewModel
                {
                    MetricId = monitorMeasurement.Id,
                    Description = monitorMeasurement.Description,
                    Category = (int)monitorMeasurement.Type,
                    MetricName = monitorMeasurement.Caption,
                    Type = monitorMeasurement.Type == MeasurementType.PerformanceCounter ? monitorMeasurement.Tag : null,
                    Metric = monitorMeasurement.Type == MeasurementType.PerformanceCounter ? monitorMeasurement.Name : null,
                    Unit = monitorMeasurement.UnitOfMeasurement,
                    TriggerAlerts = monitorMeasurement.TriggersAlert,
                    TriggerAlertsPositon = monitorMeasurement.AlertOperator == '>' ? 1 : 2,
                    AlertPeriod = monitorMeasurement.AlertThresholdCounter,
                    AlertThresholdValueHigh = monitorMeasurement.AlertThresholdValueHigh,
                    AlertThresholdValueMedium = monitorMeasurement.AlertThresholdValueMedium,
                    AlertThresholdValueLow = monitorMeasurement.AlertThresholdValueLow,
                    Period = (int)monitorMeasurement.DefaultPeriod,
                    UsePersentScale = monitorMeasurement.UsePercentScale,
                    QueryText = monitorMeasurement.Type == MeasurementType.PerformanceCounter ? null : monitorMeasurement.Tag,
                    MetricReturnType = monitorMeasurement.Type == MeasurementType.PerformanceCounter ? 
                    (int)MetricReturnType.RawValue : (int)GetMetricReturnType(monitorMeasurement.Settings)
        };

                // The counter list is fetched for every type but only read for performance
                // counters.
                var counterList = Communication.Invoke.GetCounters();
                if (monitorMeasurement.Type == MeasurementType.PerformanceCounter)
                {
                    // The category is replaced by the first key, in dictionary enumeration order,
                    // whose counter list contains the stored name. If no list contains it,
                    // FirstOrDefault yields a default pair and Type becomes null.
                    measurement.Type = counterList.FirstOrDefault(x => x.Value.Contains(measurement.Metric)).Key;
                }

                return measurement;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting custom metric for edit: {0}", new object[] { ex.Message });
                return null;
            }
        }

        /// <summary>
        /// Runs the query with the test parameter values against the chosen server. Only on Ok is
        /// Result replaced by a two-line message carrying the returned value; a null value formats
        /// as an empty string.
        /// </summary>
        public HubActionResult TestCustomMetric(TestCustomMetricModel customMetric)
        {
            try
            {
                double? resultValue;
                HubActionResult result = Communication.Invoke.TestQuery(customMetric.QueryText,
                     customMetric.TestParamValues, out resultValue, customMetric.TestServerId);
                if (result.ResultCode == HubActionResultCode.Ok)
                {
                    result.Result = string.Format("Custom metric test executed successfully {0}The query returned value: {1}",
                        Environment.NewLine, resultValue);
                }

                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while testing custom metric: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        public HubActionResult ExportCustomMetric(CustomMetricViewModel query)
        {
            // Starts as Ok so that IfStatusOkAddToResult attaches the XML; the catch replaces it
            // with an error result.
            HubActionResult result = new HubActionResult(HubActionResultCode.Ok);
            try
            {
                // Built exactly as in AddCustomMetric, including a fresh Guid, so the exported
                // copy does not carry the id of any stored measurement.
                var measurement = new MonitorMeasurement
                {
                    Id = Guid.NewGuid(),
                    Type = (MeasurementType)query.Category,
                    Group = MeasurementGroup.CustomCategory,
                    Name = query.Category == (int)MeasurementType.PerformanceCounter ? query.Metric : query.MetricName.Replace(" ", string.Empty),
                    Caption = query.MetricName,
                    Description = query.Description,
                    Tag = query.Category == (int)MeasurementType.PerformanceCounter ? query.Type : query.QueryText,
                    UnitOfMeasurement = query.Unit,
                    IsSimple = true,
                    TriggersAlert = query.TriggerAlerts,
                    AlertEnabled = query.TriggerAlerts,
                    AlertOperator = query.TriggerAlerts ? query.TriggerAlertsPositon == 1 ? '>' : '<' : '>',
                    AlertThresholdCounter = query.AlertPeriod,
                    AlertThresholdValueLow = query.TriggerAlerts ? query.AlertThresholdValueLow : null,
                    AlertThresholdValueMedium = query.TriggerAlerts ? query.AlertThresholdValueMedium : null,
                    AlertThresholdValueHigh = query.TriggerAlerts ? query.AlertThresholdValueHigh : null,
                    DefaultPeriod = query.Period,
                    ReturnType = MeasurementReturnType.Simple,
                    Settings = CalculateMeasurementsSettings(query),
                    IsCustom = true,
                    UsePercentScale = query.UsePersentScale,
                    AlertUsingBaselines = false
                };

                List<Guid> instanceList = new List<Guid>();
                if (!string.IsNullOrEmpty(query.SelectedGroup))
                {
                    var seletedGroup = Communication.Invoke.GetGroupById(Guid.Parse(query.SelectedGroup));
                    instanceList = GetEnabledInstances(null, seletedGroup, measurement);
                }

                if (!string.IsNullOrEmpty(query.SelectedServer))
                {
                    var server = Communication.Invoke.GetServerById(Guid.Parse(query.SelectedServer));
                    instanceList.AddRange(GetEnabledInstances(server, null, measurement));
                }

                // Wraps the single measurement in a collection so the XML has the same root shape
                // that ExportCustomMetricById writes and the import methods read.
                var measurementCollection = new MonitorMeasurementCollection();
                measurementCollection.MonitorMeasurementList.Add(measurement);
                var serializedProfiles = SerializeCustomMetrics(measurementCollection);
                
                HubActionResultHelper.IfStatusOkAddToResult(result, serializedProfiles);
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while exporting custom metric: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Loads each id in the given order and serializes all of them into one collection, so a
        /// repeated id appears twice in the XML. A failed lookup aborts the whole export with an
        /// error result.
        /// </summary>
        public HubActionResult ExportCustomMetricById(CustomMetricsMeasurements measurementIds)
        {
            try
            {
                HubActionResult result = new HubActionResult(HubActionResultCode.Ok);
                var measurementCollection = new MonitorMeasurementCollection();
                foreach (var measurementId in measurementIds.Ids)
                {
                    var measurement = Communication.Invoke.GetMeasurmentById(measurementId);
                    measurementCollection.MonitorMeasurementList.Add(measurement);
                }

                HubActionResultHelper.IfStatusOkAddToResult(result, SerializeCustomMetrics(measurementCollection));
                return result;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while exporting custom metric by id: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Joins the fragments with no separator, so they may split the XML at any point. Returns
        /// Ok with true as soon as any incoming measurement Id equals the MetricId of an existing
        /// custom metric, otherwise false. Unreadable XML makes Deserialize throw, and the catch
        /// returns an Error result carrying the message.
        /// </summary>
        public HubActionResult CheckForExistingCustomMetrics(string[] profiles)
        {
            bool isExisting = false;
            try
            {
                MonitorMeasurementCollection customMeasurements;
                XmlSerializer deserializer = new XmlSerializer(typeof(MonitorMeasurementCollection));
                using (StringReader reader = new StringReader(string.Join(string.Empty, profiles)))
                {
                    customMeasurements = (MonitorMeasurementCollection)deserializer.Deserialize(reader);
                }
                var instanceList = new List<Guid>();
                // Materialized once so the per-measurement lookups do not re-run the query.
                var allSupportedMeasurements = GetAllCustomMeasurements().ToList();

                foreach (var measurement in customMeasurements.MonitorMeasurementList)
                {
                    if (allSupportedMeasurements.FirstOrDefault(m => m.MetricId == measurement.Id) != null)
                    {
                        isExisting = true;
                        break;
                    }
                }

                return new HubActionResult(HubActionResultCode.Ok, isExisting);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while importing custom metric: {0}", new object[] { ex.Message });
                return new HubActionResult(HubActionResultCode.Error, ex.Message);
            }
        }

        public HubActionResult ImportCustomMetric(string[] profiles)
        {
            // This parsing sits outside the try, so a last element that bool.Parse rejects throws
            // to the caller. For ["<part1", "part2>", "false"], override is false and the XML is
            // the first two pieces joined. For an empty array, the flag defaults to true, Take(-1)
            // yields nothing, and deserializing the empty string throws inside the try.
            var importOverride = profiles.Count() > 0 ? bool.Parse(profiles.ElementAt(profiles.Count() - 1)) : true;
            profiles = profiles.Take(profiles.Count() - 1).ToArray();
            HubActionResult importActionResult = new HubActionResult(HubActionResultCode.Ok);
            try
            {
                MonitorMeasurementCollection customMeasurements;
                XmlSerializer deserializer = new XmlSerializer(typeof(MonitorMeasurementCollection));
                using (StringReader reader = new StringReader(string.Join(string.Empty, profiles)))
                {
                    customMeasurements = (MonitorMeasurementCollection)deserializer.Deserialize(reader);
                }
                var instanceList = new List<Guid>();
                var allSupportedMeasurements = GetAllCustomMeasurements().ToList();

                foreach (var measurement in customMeasurements.MonitorMeasurementList)
                {
                    // Renaming happens only when not overriding and some custom metrics already
                    // exist. An incoming measurement matches when both its Id and its caption
                    // equal an existing one; its caption then gets " - Copy", so "Open Sessions"
                    // becomes "Open Sessions - Copy". A matching Id with a different caption is
                    // left as it is, and the Id itself is never changed.
                    if(!importOverride && allSupportedMeasurements.Count != 0)
                    {
                        if (allSupportedMeasurements.FirstOrDefault(m => m.MetricId == measurement.Id) != null
                            && allSupportedMeasurements.FirstOrDefault(m => m.MetricId == measurement.Id).MetricName == measurement.Caption)
                        {
                            measurement.Caption += " - Copy";
                        }
                        
                    }
                    // Each measurement is upserted with an empty instance list, so imported
                    // metrics are stored without enabling them anywhere. The first failure stops
                    // the loop and returns that result, and measurements stored before it stay
                    // stored.
                    var upsertActionResult = Communication.Invoke.AddOrUpdateCustomMeasurement(measurement, instanceList, importOverride);
                    if (upsertActionResult.ResultCode != HubActionResultCode.Ok)
                    {
                        return upsertActionResult;
                    }
                }
                // The helper adds the success message to importActionResult, which was created Ok,
                // so the same object is returned.
                HubActionResultHelper.IfStatusOkAddSuccess(importActionResult);
                return importActionResult;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while importing custom metric: {0}", new object[] { ex.Message });
                return HubActionResultHelper.ErrorAction(ex.Message);
            }
        }

        /// <summary>
        /// Writes through a StringWriter, whose encoding is UTF-16, so the XML declaration names
        /// utf-16. The import methods read the text back with a StringReader, which does not need
        /// that declaration to match bytes.
        /// </summary>
        private string SerializeCustomMetrics(MonitorMeasurementCollection measurements)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MonitorMeasurementCollection));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, measurements);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Mutates the caller's model: for performance counters, MetricReturnType is forced to
        /// RawValue before the checks, so such counters never map to the first three settings.
        /// BasicPerSec maps to CalculatePerSecond, NumericValue to RawValue, and
        /// PercentageUtilization to CalculatePercentages. Anything else falls through to the
        /// multi-instance check, e.g. a "Processor" counter yields HasMultipleInstances; otherwise
        /// the result is Simple.
        /// </summary>
        private MeasurementSettings CalculateMeasurementsSettings(CustomMetricViewModel metric)
        {
            if (metric.Category == (int)MeasurementType.PerformanceCounter)
            {
                metric.MetricReturnType = (int)MetricReturnType.RawValue;
            }

            if (metric.MetricReturnType == (int)MetricReturnType.BasicPerSec)
            {
                return MeasurementSettings.CalculatePerSecond;
            }
            else if (metric.MetricReturnType == (int)MetricReturnType.NumericValue)
            {
                return MeasurementSettings.RawValue;
            }
            else if (metric.MetricReturnType == (int)MetricReturnType.PercentageUtilization)
            {
                return MeasurementSettings.CalculatePercentages;
            }
            else if (HaMultipleInstances(metric))
            {
                return MeasurementSettings.HasMultipleInstances;
            }

            return MeasurementSettings.Simple;
        }

        /// <summary>
        /// Inverse of CalculateMeasurementsSettings for query-based metrics. For example,
        /// NumericValue goes to MeasurementSettings.RawValue and back to NumericValue. Simple,
        /// HasMultipleInstances and any other setting all map to MetricReturnType.RawValue.
        /// </summary>
        private MetricReturnType GetMetricReturnType(MeasurementSettings settings)
        {
            if (settings == MeasurementSettings.CalculatePerSecond)
                return MetricReturnType.BasicPerSec;

            if (settings == MeasurementSettings.RawValue)
                return MetricReturnType.NumericValue;

            if (settings == MeasurementSettings.CalculatePercentages)
                return MetricReturnType.PercentageUtilization;

            //for backward compatibility
            return MetricReturnType.RawValue;
        }

        /// <summary>
        /// Server takes precedence: when both are given, only the server branch runs, and with
        /// neither the list stays empty. Any exception is logged and the ids gathered so far are
        /// returned. Because each recursive call has its own catch, a failing child contributes
        /// only what it collected before the failure.
        /// </summary>
        private List<Guid> GetEnabledInstances(MonitorServer server, IIdentifier group, MonitorMeasurement measurement)
        {
            List<Guid> instanceList = new List<Guid>();
            try
            {
                if (server != null)
                {
                    instanceList.Add(server.Id);
                    // At this point the list holds only the server's own id, so the parent is
                    // skipped only when ParentId equals that id.
                    if (!instanceList.Contains(server.ParentId))
                    {
                        instanceList.Add(server.ParentId);
                    }

                    // Devices are looked up under the parent id and filtered to the device type
                    // derived from the counter category stored in Tag; the HasMultipleInstances
                    // flag on the measurement decides whether this runs.
                    if (measurement.Type == MeasurementType.PerformanceCounter && measurement.HasMultipleInstances)
                    {
                        var deviceType = SharedHelpers.GetDeviceType(measurement.Tag);
                        var ids = Communication.Invoke.GetDevicesMachine(server.ParentId, false).
                            Where(i => i.DeviceType == deviceType).ToList();
                        instanceList.AddRange(ids.Select(i => i.Id));
                    }

                    // Query-wait metrics are also enabled on every database of the server.
                    if (measurement.Type == MeasurementType.QueryWaits)
                    {
                        var databases = Communication.Invoke.GetAllDatabasesForServer(server);
                        instanceList.AddRange(databases.Select(i => i.Id));
                    }
                }
                else if (group != null)
                {
                    //enable instances from all child groups
                    instanceList.Add(group.Id);
                    // The group's id is added first, then each child group is recursed into, so
                    // nested groups contribute their own ids, subgroups and servers. Ids reached
                    // by more than one path are not de-duplicated.
                    var groups = Communication.Invoke.GetGroupsByGroupId(group.Id);
                    foreach (var child in groups)
                    {
                        instanceList.AddRange(GetEnabledInstances(null, child, measurement));
                    }

                    //then all child instances
                    var servers = Communication.Invoke.GetServersByGroupId(group.Id, false);
                    // Each server directly in the group goes through the server branch, adding its
                    // id, its parent and any devices or databases that apply.
                    foreach (var child in servers)
                    {
                        instanceList.AddRange(GetEnabledInstances(child, null, measurement));
                    }
                }

                return instanceList;

            }
            catch (Exception ex)
            {
                Logger.Error("Error while getting all instances that should be enabled: {0}", new object[] { ex.Message });
                return instanceList;
            }
           
        }

    }
}
