/*
 * Copies an Excel trusted location's settings from a source object into typed properties. These
 * cover data-access flags, throttling sample times, chart and workbook size limits, session
 * timeouts, cache lifetimes and calculation mode. Each value is read by reflection from a public
 * or non-public instance property of the same name, except TheLocationType, which comes from
 * LocationType. All reads share one try and run top to bottom, so the first failure is logged and
 * leaves that field and every later one at its default.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public class TrustedLocation : BaseMetadata
    {
        #region Properties

        public AllowExternalData AllowExternalData { get; internal set; }
        public bool AllowExternalDataRestAPI { get; internal set; }
        public bool AllowUdfs { get; internal set; }
        public TimeSpan ChartThrottlingSampleTime { get; internal set; }
        public TimeSpan CpuThrottlingSampleTime { get; internal set; }
        public string Description { get; internal set; }
        public bool GranularExtDataErrors { get; internal set; }
        public bool IncludeChildren { get; internal set; }
        public string Location { get; internal set; }
        public int ManualExtDataCacheLifetime { get; internal set; }
        public int MaxChartRenderDuration { get; internal set; }
        /// <summary>
        /// MaxChartSize and MaxChartSizeMb are read separately as long and int. Nothing here
        /// derives one from the other, so they mirror whatever the source holds, even if the two
        /// disagree.
        /// </summary>
        public long MaxChartSize { get; internal set; }
        public int MaxChartSizeMb { get; internal set; }
        public int MaxConcurrentDataRequestsPerSession { get; internal set; }
        public int MaxRequestDuration { get; internal set; }
        public int MaxSessionMemory { get; internal set; }
        public TimeSpan MaxSiteCollectionChartTime { get; internal set; }
        public TimeSpan MaxSiteCollectionCpu { get; internal set; }
        public int MaxSiteCollectionMemory { get; internal set; }
        public long MaxWorkbookSize { get; internal set; }
        public int MaxWorkbookSizeMb { get; internal set; }
        public int NewWorkbookSessionTimeout { get; internal set; }
        public int PeriodicExtDataCacheLifetime { get; internal set; }
        public int SessionTimeout { get; internal set; }
        public int ShortSessionTimeout { get; internal set; }
        public bool StaticView { get; internal set; }
        public bool StopOpenOnRefreshFailure { get; internal set; }
        /// <summary>
        /// The property is named TheLocationType but is filled from the source property
        /// LocationType.
        /// </summary>
        public LocationType TheLocationType { get; internal set; }
        public int VolatileFunctionCacheLifetime { get; internal set; }
        public bool WarnOnDataRefresh { get; internal set; }
        public DefaultWorkbookCalcMode WorkbookCalcMode { get; internal set; }

        #endregion

        #region Constructor

        public TrustedLocation(object spObject) : base(spObject)
        {
            // GetType runs before the try, so a null spObject throws out of the constructor
            // instead of being logged.
            Type metadataType = spObject.GetType();

            // Order matters because the first exception abandons every later assignment. If the
            // source lacks MaxChartSize, the eleven fields before it already hold values while
            // MaxChartSize through WorkbookCalcMode keep their defaults. Reordering these lines
            // changes which fields survive a failure.
            try
            {
                // Enums are converted through text: ToString on the source value, then a
                // case-insensitive Enum.Parse into the local AllowExternalData type. Only member
                // names need to match, and a null source value throws NullReferenceException.
                this.AllowExternalData = (AllowExternalData)Enum.Parse(typeof(AllowExternalData), metadataType.GetProperty("AllowExternalData", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
                // Value types are unboxed with a direct cast, which needs the exact boxed type. A
                // bool works, but a boxed int throws InvalidCastException, and a null value throws
                // NullReferenceException.
                this.AllowExternalDataRestAPI = (bool)metadataType.GetProperty("AllowExternalDataRestAPI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.AllowUdfs = (bool)metadataType.GetProperty("AllowUdfs", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // TimeSpan fields are unboxed the same way, so the source must hold a TimeSpan
                // rather than a plain number of seconds or minutes.
                this.ChartThrottlingSampleTime = (TimeSpan)metadataType.GetProperty("ChartThrottlingSampleTime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.CpuThrottlingSampleTime = (TimeSpan)metadataType.GetProperty("CpuThrottlingSampleTime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.Description = (string)metadataType.GetProperty("Description", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.GranularExtDataErrors = (bool)metadataType.GetProperty("GranularExtDataErrors", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.IncludeChildren = (bool)metadataType.GetProperty("IncludeChildren", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // A cast to string accepts null, so a null Location value does not stop later
                // reads. A property that does not exist still throws, because GetValue is called
                // on a null PropertyInfo.
                this.Location = (string)metadataType.GetProperty("Location", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.ManualExtDataCacheLifetime = (int)metadataType.GetProperty("ManualExtDataCacheLifetime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxChartRenderDuration = (int)metadataType.GetProperty("MaxChartRenderDuration", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // Long fields must come back as a boxed long; a boxed int fails this unboxing cast
                // even though widening would be lossless.
                this.MaxChartSize = (long)metadataType.GetProperty("MaxChartSize", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxChartSizeMb = (int)metadataType.GetProperty("MaxChartSizeMb", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxConcurrentDataRequestsPerSession = (int)metadataType.GetProperty("MaxConcurrentDataRequestsPerSession", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxRequestDuration = (int)metadataType.GetProperty("MaxRequestDuration", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxSessionMemory = (int)metadataType.GetProperty("MaxSessionMemory", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxSiteCollectionChartTime = (TimeSpan)metadataType.GetProperty("MaxSiteCollectionChartTime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxSiteCollectionCpu = (TimeSpan)metadataType.GetProperty("MaxSiteCollectionCpu", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxSiteCollectionMemory = (int)metadataType.GetProperty("MaxSiteCollectionMemory", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxWorkbookSize = (long)metadataType.GetProperty("MaxWorkbookSize", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.MaxWorkbookSizeMb = (int)metadataType.GetProperty("MaxWorkbookSizeMb", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.NewWorkbookSessionTimeout = (int)metadataType.GetProperty("NewWorkbookSessionTimeout", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.PeriodicExtDataCacheLifetime = (int)metadataType.GetProperty("PeriodicExtDataCacheLifetime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // SessionTimeout and ShortSessionTimeout are plain ints copied as they are; no
                // unit conversion happens here.
                this.SessionTimeout = (int)metadataType.GetProperty("SessionTimeout", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.ShortSessionTimeout = (int)metadataType.GetProperty("ShortSessionTimeout", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.StaticView = (bool)metadataType.GetProperty("StaticView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.StopOpenOnRefreshFailure = (bool)metadataType.GetProperty("StopOpenOnRefreshFailure", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // Reads the source property LocationType, not TheLocationType, then parses it by
                // name like the other enums.
                this.TheLocationType = (LocationType)Enum.Parse(typeof(LocationType), metadataType.GetProperty("LocationType", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
                this.VolatileFunctionCacheLifetime = (int)metadataType.GetProperty("VolatileFunctionCacheLifetime", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.WarnOnDataRefresh = (bool)metadataType.GetProperty("WarnOnDataRefresh", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                // This is the last assignment, so it is the field left at its default after any
                // earlier failure.
                this.WorkbookCalcMode = (DefaultWorkbookCalcMode)Enum.Parse(typeof(DefaultWorkbookCalcMode), metadataType.GetProperty("WorkbookCalcMode", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null).ToString(), true);
            }
            catch (Exception ex)
            {
                // Logs a fixed Info line naming the class, then the exception itself. The
                // constructor then returns normally with a partly filled object.
                Logger.Info("Failed get properties for TrustedLocation");
                Logger.Exception(ex);
            }
        }

        #endregion
    }
}
