/*
 * Builds Excel Services metadata by reading the wrapped object through reflection. The constructor
 * creates four empty lists, then fetches the non-public Settings object. From Settings it reads
 * four non-public list properties and wraps each element in TrustedLocation, SafeDataProvider,
 * DataConnectionLibrary or UserDefinedFunction. Each list is read in its own try block, so a
 * failure in one is logged and the others still load. The string settings are not read in this
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class ExcelServerServiceApplication : IisWebServiceApplication
    {
        /// <summary>
        /// The lists are created before any reflection, so they are never null afterwards, even
        /// when every read below fails.
        /// </summary>
        public ExcelServerServiceApplication(object spObject) : base(spObject)
        {
            TrustedLocations = new List<TrustedLocation>();
            SafeDataProviders = new List<SafeDataProvider>();
            DataConnectionLibraries = new List<DataConnectionLibrary>();
            UserDefinedFunctions = new List<UserDefinedFunction>();

            Type spType = spObject.GetType();
            try
            {
                // If Settings is not found, GetProperty returns null and the GetValue call throws.
                // The outer catch logs it, and all four lists stay empty.
                object settings = spType.GetProperty("Settings",
                                                          BindingFlags.NonPublic | BindingFlags.Instance)
                                                          .GetValue(spObject , null);

                // All four blocks reuse this variable, and each one reassigns it before use, so a
                // value left over from an earlier block is never read.
                PropertyInfo propertyInfo = null;

                try
                {
                    propertyInfo = settings.GetType().GetProperty("TrustedLocationList",
                                                                 BindingFlags.NonPublic | BindingFlags.Instance);

                    // A missing TrustedLocationList property leaves propertyInfo null here, so
                    // this call throws and the catch just below logs it.
                    object TrustedLocationList = propertyInfo.GetValue(settings , null);
                    // A null list adds nothing, and a value that is not IEnumerable fails the cast
                    // and is logged.
                    if (TrustedLocationList != null)
                    {
                        foreach (object trustedLocation in (IEnumerable) TrustedLocationList)
                        {
                            // If a wrapper constructor throws partway through, the items already
                            // added stay in the list and the remaining ones are skipped.
                            TrustedLocations.Add(new TrustedLocation(trustedLocation));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }

                // Safe data providers are read with the same pattern, and this block runs even if
                // the trusted location block failed.
                try
                {
                    propertyInfo = settings.GetType().GetProperty("SafeDataProvidersList",
                                                                 BindingFlags.NonPublic | BindingFlags.Instance);

                    object SafeDataProvidersList = propertyInfo.GetValue(settings , null);
                    if (SafeDataProvidersList != null)
                    {
                        foreach (object safeDataProvider in (IEnumerable) SafeDataProvidersList)
                        {
                            SafeDataProviders.Add(new SafeDataProvider(safeDataProvider));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }

                // Data connection libraries are read the same way, with each element wrapped in a
                // DataConnectionLibrary.
                try
                {
                    propertyInfo = settings.GetType().GetProperty("DataConnectionLibraryList",
                                                                 BindingFlags.NonPublic | BindingFlags.Instance);

                    object DataConnectionLibraryList = propertyInfo.GetValue(settings , null);
                    if (DataConnectionLibraryList != null)
                    {
                        foreach (object DataConnection in (IEnumerable) DataConnectionLibraryList)
                        {
                            DataConnectionLibraries.Add(new DataConnectionLibrary(DataConnection));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }

                // This is the last list block, and no further settings are read after it.
                try
                {
                    propertyInfo = settings.GetType().GetProperty("UserDefinedFunctionList",
                                                                 BindingFlags.NonPublic | BindingFlags.Instance);

                    object UserDefinedFunctionList = propertyInfo.GetValue(settings , null);
                    if (UserDefinedFunctionList != null)
                    {
                        foreach (object userDefinedFunction in (IEnumerable) UserDefinedFunctionList)
                        {
                            UserDefinedFunctions.Add(new UserDefinedFunction(userDefinedFunction));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
            catch ( Exception ex )
            {
                // This catch is reached only for failures outside the four inner blocks, such as
                // reading Settings; the lists stay as they were at that point.
                Logger.Exception(ex);
            }
        }

#region Properties

        /// <summary>
        /// These string settings get no value in this constructor; only assembly code can set them,
        /// through the internal setters.
        /// </summary>
        public string CachingOfUnusedFilesEnable { get; internal set; }

        public string CrossDomainAccessAllowed { get; internal set; }

        public List<DataConnectionLibrary> DataConnectionLibraries { get; internal set; }

        public string EncryptedUserConnectionRequired { get; internal set; }

        public string ExternalDataConnectionLifetime { get; internal set; }

        public string FileAccessMethod { get; internal set; }

        public string LoadBalancingScheme { get; internal set; }

        public string MemoryCacheThreshold { get; internal set; }

        public string PrivateBytesMax { get; internal set; }

        public List<SafeDataProvider> SafeDataProviders { get; internal set; }

        public string SessionsPerUserMax { get; internal set; }

        public List<TrustedLocation> TrustedLocations { get; internal set; }

        public string UnattendedAccountApplicationId { get; internal set; }

        public string UnusedObjectAgeMax { get; internal set; }

        public List<UserDefinedFunction> UserDefinedFunctions { get; internal set; }

        public string WorkbookCache { get; internal set; }

        public string WorkbookCacheSizeMax { get; internal set; }

#endregion 
    }
}
