/*
 * Serves index monitoring data to the presentation layer by querying Communication.Invoke and
 * reshaping the results into view models and chart series. A server is first checked for usable
 * index data, giving an ErrorModel whose StatusCode tells which check stopped it. Index lists and
 * single-index details are built from server, database and index lookups. Chart requests funnel
 * through one helper that turns a set of measurement ids into one named series each. Exceptions
 * caught here are logged by message and turned into null or an empty list rather than rethrown.
 */
using SelsaRen.BusinessLayer.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Monitor.Web.Model.PresentationModel;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.BusinessLayer.Consts;
using SelsaRen.BusinessLayer.IManagers;
using SelsaRen.Monitor.Web.Model.PresentationModel.Indexes;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.DotNet;
using SelsaRen.Monitor.Shared.Properties;
using Communication = SelsaRen.Monitor.Communication;

namespace SelsaRen.BusinessLayer.Managers
{
    public class IndexesManager : IIndexesManager
    {
        #region Public methods

        /// <summary>
        /// Runs the checks in a fixed order and returns at the first that fails: missing settings
        /// or disabled monitoring gives StatusCode 2, no indexes or no IndexMetrics configs gives
        /// 3, and no index above MinimumIndexSize gives 4. When every check passes, the model still
        /// has IsError true but with empty text and StatusCode 0. An exception yields null.
        /// </summary>
        public ErrorModel IndexesExistForServer(Guid serverId)
        {
            try
            {
                var server = Communication.Communication.Invoke.GetServerById(serverId);
                var databaseIds = Communication.Communication.Invoke.GetAllDatabasesForServer(server).Select(i => i.Id).ToList();
                var indexSettings = Communication.Communication.Invoke.GetIndexSettingsForServer(serverId);
                // Settings are tested first, so a null settings object returns here before
                // MinimumIndexSize is read at the size check.
                if (indexSettings == null || !indexSettings.IndexMonitoringEnabled)
                    return new ErrorModel {
                        IsError = true,
                        ErrorText = GuiStrings.IndexMonitoringIsDisabled + " " + GuiStrings.EnableIndexMonitoring,
                        IsMessageComplete = true,
                        StatusCode = 2
                    };
                if (!Communication.Communication.Invoke.HasIndexesForDatabases(databaseIds))
                    return new ErrorModel {
                        IsError = true,
                        ErrorText = GuiStrings.NoAvailableIndexes,
                        IsMessageComplete = false,
                        StatusCode = 3
                    };
                var measurmentConfigs = Communication.Communication.Invoke.GetMonitorMeasurementConfigs(server.Id, MeasurementGuid.IndexMetrics);
                // A null or empty config sequence is treated like having no indexes, with the same
                // text and StatusCode 3.
                if (measurmentConfigs == null || measurmentConfigs.Count() == 0)
                    return new ErrorModel {
                        IsError = true,
                        ErrorText = GuiStrings.NoAvailableIndexes,
                        IsMessageComplete = false,
                        StatusCode = 3
                    };
                var indexCount = Communication.Communication.Invoke.GetIndexCountLargerThanSpecifiedSizeForServer(server.Id, indexSettings.MinimumIndexSize);
                // StatusParams uses collection-initializer syntax, which adds the pair to the
                // collection ErrorModel already holds rather than assigning a new one.
                if (indexCount == 0)
                    return new ErrorModel {
                        IsError = true,
                        ErrorText = string.Format(GuiStrings.NoAvailableIndexesWithSpecifiedSize + " " + GuiStrings.SetDifferentMinimumIndexSize, indexSettings.MinimumIndexSize),
                        IsMessageComplete = true,
                        StatusCode = 4,
                        StatusParams =
                        {
                            new KeyValuePair<string, string>("MinimumIndexSize", indexSettings.MinimumIndexSize.ToString(CultureInfo.CurrentCulture))
                        }
                    };
                return new ErrorModel {IsError = true, ErrorText = string.Empty, IsMessageComplete = false, StatusCode = 0};
            }
            catch (Exception e)
            {
                Logger.Error($"An error ocurred while checking if indexes exist: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Collects the server's database ids and fetches their indexes. Each index is mapped to an
        /// IndexViewModel with its enum description as type text and its size, or GuiStrings.NA
        /// when no size comes back.
        /// </summary>
        public IEnumerable<IndexViewModel> GetIndexesForServer(SearchIndexesQueryModel query)
        {
            try
            {
                var server = Communication.Communication.Invoke.GetServerById(query.ServerId);
                var databaseIds = Communication.Communication.Invoke.GetAllDatabasesForServer(server).Select(i => i.Id).ToList();
                var indexes = Communication.Communication.Invoke.GetIndexesWithSpecifiedSizeForDatabases(databaseIds).ToList();
                // Select is deferred, so the per-index GetIndexSize call runs only when the result
                // is enumerated, after this method has returned and outside its try block.
                return indexes.Select(x =>
                {
                    var indexSize = Communication.Communication.Invoke.GetIndexSize(x.Id);
                    return new IndexViewModel
                    {
                        Id = x.Id,
                        DatabaseName = x.DatabaseName,
                        IndexName = x.IndexName,
                        IndexType = x.IndexType.GetEnumDescription(),
                        IsPrimaryKey = x.IsPrimaryKey,
                        IsUnique = x.IsUnique,
                        TableName = x.TableName,
                        DataSpaceType = x.DataSpaceType,
                        IndexSize = indexSize == null ? GuiStrings.NA : indexSize.RoundValue(0).ToString()
                    };
                });
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting indexes for server: {0}", e.Message);
                return new List<IndexViewModel>();
            }
        }

        /// <summary>
        /// Row count and fill factor fall back to GuiStrings.NA when null or empty, and
        /// IndexSizeData is null when either space value is missing. If the index lookup returns
        /// null, the member accesses throw and the catch returns null.
        /// </summary>
        public IndexViewModel GetIndexById(Guid id)
        {
            try
            {
                var index = Communication.Communication.Invoke.GetIndexById(id);
                var rowCount = Communication.Communication.Invoke.GetIndexDetails(index, MeasurementGuid.NumberOfRows);
                var fillFactor = Communication.Communication.Invoke.GetIndexDetails(index, MeasurementGuid.FillFactor);
                var model = new IndexViewModel
                {
                    Id = index.Id,
                    DatabaseName = index.DatabaseName,
                    IndexName = index.IndexName,
                    IndexType = index.IndexType.GetEnumDescription(),
                    IndexTypeValue = index.IndexType,
                    IsPrimaryKey = index.IsPrimaryKey,
                    IsUnique = index.IsUnique,
                    TableName = index.TableName,
                    DataSpaceType = index.DataSpaceType,
                    RowCount = rowCount.IsNullOrEmpty() ? GuiStrings.NA : rowCount,
                    FillFactor = fillFactor.IsNullOrEmpty() ? GuiStrings.NA : fillFactor,
                    IndexSizeData = GetIndexSizeData(id)
                };
                return model;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting index: {0}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds a two-slice pie from the latest used and unused space values, using the UsedSpace
        /// measurement's unit for both labels. Returns null unless both values exist.
        /// </summary>
        private List<PieChartData> GetIndexSizeData(Guid id)
        {
            var measurement = Communication.Communication.Invoke.GetMeasurmentById(MeasurementGuid.UsedSpace);
            var usedSpace = Communication.Communication.Invoke.GetLastMeasuredValueForMeasurement(id, MeasurementGuid.UsedSpace);
            var unsedSpace = Communication.Communication.Invoke.GetLastMeasuredValueForMeasurement(id, MeasurementGuid.UnusedSpace);

            if (usedSpace == null || unsedSpace == null)
            {
                return null;
            }

            var context = new List<PieChartData>
            {
                new PieChartData
                {
                    // The label rounds to one decimal and breaks the line with HTML, while Y keeps
                    // the unrounded value; 12.345 shows as 12.3 with Y 12.345.
                    Name = $"Used space<br/>{Math.Round(usedSpace.Value.Value, 1)} {measurement.UnitOfMeasurement}",
                    Y = Convert.ToDecimal(usedSpace.Value)
                },
                new PieChartData
                {
                    Name = $"Unused space<br/>{Math.Round(unsedSpace.Value.Value, 1)} {measurement.UnitOfMeasurement}",
                    Y = Convert.ToDecimal(unsedSpace.Value)
                }
            };
            return context;
        }

        /// <summary>
        /// The three chart methods differ only in the measurement ids they pass: fragmentation uses
        /// a single id, the other two use predefined arrays.
        /// </summary>
        public List<ChartElement> GetAverageFragmentation(IndexChartRequest request)
        {
            return GetIndexCharts(request, new[] { PublicConsts.AvgFragmentationInPercent });
        }

        public List<ChartElement> GetSpaceUsage(IndexChartRequest request)
        {
            return GetIndexCharts(request, PublicConsts.SpaceUsageIds);
        }

        public List<ChartElement> GetActivity(IndexChartRequest request)
        {
            return GetIndexCharts(request, PublicConsts.ActivityIds);
        }

        /// <summary>
        /// Converts the date range once, then builds one ChartElement per measurement id, in array
        /// order, named by the measurement caption. An empty array gives an empty list, and any
        /// exception discards all series and returns null.
        /// </summary>
        private List<ChartElement> GetIndexCharts(IndexChartRequest request, Guid[] measurementIds)
        {
            try
            {
                var dateFrom = request.DateFrom.ToServiceDateTimeOffset();
                var dateTo = request.DateTo.ToServiceDateTimeOffset();
                var resultElements = new List<ChartElement>();

                foreach (Guid id in measurementIds)
                {
                    var measurement = Communication.Communication.Invoke.GetMeasurmentById(id);
                    var measuredValues = Communication.Communication.Invoke.GetMeasuredValuesByFilter(request.IndexId, measurement.Id, new DateFilter(dateFrom, dateTo), false).ToList();
                    List<ChartValue> chartValues = new List<ChartValue>();
                    foreach (var measuredValue in measuredValues)
                    {
                        // Null values are skipped rather than plotted as zero, so a series may
                        // have fewer points than measured values, or none.
                        if (measuredValue.Value != null)
                        {
                            // LocalDateTime converts the offset-aware timestamp to the time zone
                            // of the machine running this code.
                            chartValues.Add(new ChartValue
                            {
                                Date = measuredValue.MeasuredAt.LocalDateTime,
                                Value = measuredValue.Value.RoundValue(0)
                            });
                        }
                    }
                    resultElements.Add(new ChartElement
                    {
                        Name = measurement.Caption,
                        ChartValues = chartValues
                    });
                }
                return resultElements;
            }
            catch (Exception e)
            {
                Logger.Error("Error while getting index charts: {0}", e.Message);
                return null;
            }
        }

        #endregion
    }
}
