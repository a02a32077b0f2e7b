/*
 * Exposes a business-intelligence monitoring service application whose settings, secure store link
 * and trusted location lists are pulled out of an untyped source object by reflection in the
 * constructor. The constructor runs four independent try blocks, each swallowing its own failures,
 * so one missing member does not stop the rest from loading. Most typed properties are not stored.
 * Each getter looks up its key in Settings on every read and converts the string value, falling
 * back to 0, false or an empty string when the key is absent.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BIMonitoring;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class BIMonitoringServiceApplication : IisWebServiceApplication
    {
        /// <summary>
        /// Filled from GetContentTrustedLocations in the constructor; it is empty, not null, when
        /// that call fails before any item is added.
        /// </summary>
        public List<TrustedLocation> ContentTrustedLocations { get; internal set; }

        /// <summary>
        /// Keys are matched with case-sensitive ordinal equality, and the first match wins on
        /// duplicates. A value of "120" yields 120, a missing key yields 0, and text that is not an
        /// integer makes int.Parse throw FormatException out of the getter.
        /// </summary>
        public int DataSourceQueryTimeout
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "DataSourceQueryTimeout").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        /// <summary>
        /// Convert.ToBoolean accepts "True" or "false" in any letter case, so "TRUE" gives true; a
        /// missing key gives false, and any other text throws FormatException from the getter.
        /// </summary>
        public bool DataSourceTrustedLocationsRestricted
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "DataSourceTrustedLocationsRestricted").FirstOrDefault();
                return setting != null ? Convert.ToBoolean(setting.Value) : false;
            }
        }

        public int DecompositionTreeMaximum
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "DecompositionTreeMaximum").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        public bool EnableAnnotation
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "EnableAnnotation").FirstOrDefault();
                return setting != null ? Convert.ToBoolean(setting.Value) : false;
            }
        }

        public int FilterRememberUserSelectionsDays
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "FilterRememberUserSelectionsDays").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        public int IndicatorImageCacheTime
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "IndicatorImageCacheTime").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        public int MaxAnnotationAllowed
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "MaxAnnotationAllowed").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        public bool SdLargeEnableLimit
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SdLargeEnableLimit").FirstOrDefault();
                return setting != null ? Convert.ToBoolean(setting.Value) : false;
            }
        }

        public int SdLargeRowLimit
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SdLargeRowLimit").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        public int SdSmallRowLimit
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SdSmallRowLimit").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        /// <summary>
        /// Display name of the secure store proxy found in the constructor; it stays null when no
        /// proxy is returned or the lookup fails.
        /// </summary>
        public string SecureStoreServiceApplication { get; internal set; }

        /// <summary>
        /// Read after the display name, so a failure here can leave the name set while this keeps
        /// its default value.
        /// </summary>
        public Guid SecureStoreServiceApplicationId { get; internal set; }

        public int SelectMeasureMaximum
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SelectMeasureMaximum").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        /// <summary>
        /// Created as an empty list before the constructor's first reflection call, so the getters
        /// that scan it by key never see null after construction; each read is a linear search over
        /// the list.
        /// </summary>
        public List<BIMonitoringSetting> Settings { get; internal set; }
        /// <summary>
        /// Unlike the numeric and flag getters, the text settings need no conversion and return
        /// string.Empty rather than null when their key is absent.
        /// </summary>
        public string SharedIdentityTargetAppId
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SharedIdentityTargetAppId").FirstOrDefault();
                if (setting != null)
                {
                    return setting.Value;
                }
                return string.Empty;
            }
        }

        public bool SharedIdentityTargetAppIdEnabled
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SharedIdentityTargetAppIdEnabled").FirstOrDefault();
                return setting != null ? Convert.ToBoolean(setting.Value) : false;
            }
        }

        public string SharedIdentityUsername
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "SharedIdentityUsername").FirstOrDefault();
                if (setting != null)
                {
                    return setting.Value;
                }
                return string.Empty;
            }
        }

        public int TreeViewControlMaxNumRecordsToRender
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "TreeViewControlMaxNumRecordsToRender").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        public int TreeViewControlMaxNumSearchResults
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "TreeViewControlMaxNumSearchResults").FirstOrDefault();
                if (setting != null)
                {
                    return int.Parse(setting.Value);
                }
                return 0;
            }
        }

        /// <summary>
        /// Filled from GetDataSourceTrustedLocations, kept apart from ContentTrustedLocations
        /// although both lists hold TrustedLocation items.
        /// </summary>
        public List<TrustedLocation> TrustedLocations { get; internal set; }

        public bool UseEffectiveUserName
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "UseEffectiveUserName").FirstOrDefault();
                return setting != null ? Convert.ToBoolean(setting.Value) : false;
            }
        }

        public bool WorkspaceTrustedLocationsRestricted
        {
            get
            {
                var setting = Settings.Where(s => s.Key == "WorkspaceTrustedLocationsRestricted").FirstOrDefault();
                return setting != null ? Convert.ToBoolean(setting.Value) : false;
            }
        }

        /// <summary>
        /// Each of the four blocks catches every exception and discards it, so construction does
        /// not fail here; a failed step just leaves its target empty or at its default.
        /// </summary>
        public BIMonitoringServiceApplication(object spObject) : base(spObject)
        {
            Settings = new List<BIMonitoringSetting>();
            try
            {
                // Looks up a public instance GetSettings method. If it is absent, GetMethod
                // returns null and the Invoke call throws, which the catch swallows, leaving
                // Settings empty. If enumeration fails partway, settings already added remain, so
                // for example three of five items can survive.
                var settings = (IEnumerable)spObject.GetType().GetMethod("GetSettings", 
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod).Invoke(spObject, null);
                foreach (var setting in settings)
                {
                    Settings.Add(new BIMonitoringSetting(setting));
                }
            }
            catch
            {
            }

            try
            {
                // The proxy property is non-public, hence the NonPublic flag; a null result skips
                // both assignments and leaves the name null.
                var target = spObject.GetType().GetProperty("AdministrationSecureStoreServiceApplicationProxy", 
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod).GetValue(spObject, null);

                if (target != null)
                {
                    SecureStoreServiceApplication = target.GetType().GetProperty("DisplayName", 
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(target, null).ToString();

                    // The boxed value is unboxed with a direct cast, which throws
                    // InvalidCastException if the property is not a Guid; the catch swallows it.
                    SecureStoreServiceApplicationId = (Guid)target.GetType().GetProperty("Id",
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(target, null);
                }
            }
            catch
            {
            }

            // Allocated before the try for the same reason as Settings: callers get an empty list,
            // not null, when the reflected call fails.
            TrustedLocations = new List<TrustedLocation>();
            try
            {
                var strustedLocations = (IEnumerable)spObject.GetType().GetMethod("GetDataSourceTrustedLocations",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod).Invoke(spObject, null);
                foreach (var strustedLocation in strustedLocations)
                {
                    TrustedLocations.Add(new TrustedLocation(strustedLocation));
                }
            }
            catch
            {
            }

            // Follows the same pattern as the data source locations, but reads content locations
            // into a separate list.
            ContentTrustedLocations = new List<TrustedLocation>();
            try
            {
                var scontentTrustedLocations = (IEnumerable)spObject.GetType().GetMethod("GetContentTrustedLocations",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod).Invoke(spObject, null);
                foreach (var scontentTrustedLocation in scontentTrustedLocations)
                {
                    ContentTrustedLocations.Add(new TrustedLocation(scontentTrustedLocation));
                }
            }
            catch
            {
            }
        }
    }
}
