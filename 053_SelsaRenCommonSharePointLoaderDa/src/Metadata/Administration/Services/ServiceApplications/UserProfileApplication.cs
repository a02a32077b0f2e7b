/*
 * Captures a User Profile service application's My Site settings, profile count, audiences,
 * profile subtypes, connections and Active Directory import property mappings. All of it is read
 * in the constructor by reflection on the version-matched user profile assembly. Every manager
 * object is created from a service context obtained through the application's proxy group. A
 * failure anywhere stops the remaining reads and is swallowed, so earlier values stay and later
 * ones remain at defaults or empty lists. LoadDatabases separately rebuilds Databases from three
 * named databases.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Adapter;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Servers;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.OfficialFileSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.ServiceModel;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class UserProfileApplication : IisWebServiceApplication
    {
        public UserProfileApplication(object spObject) : base(spObject)
        {
            // The lists are created before the try, so a failed read still leaves non-null
            // collections.
            Audiences = new List<Audience>();
            ProfileSubtypes = new List<ProfileSubtype>();
            PropertyMapping = new List<UserProfileADImportPropertyMapping>();
            Connections = new List<Connection>();

            try
            {
                string assemblyString =
                    "Microsoft.Office.Server.UserProfiles, Version={0}.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c";
                SPFarm farm = SPFarm.Local;
                string assemblyName = string.Format(assemblyString, farm.BuildVersion.Major);

                // The proxy group, read by reflection, combines with the subscription identifier
                // on the next line to give the SPServiceContext that every manager below is
                // created from.
                SPServiceApplicationProxyGroup pgroup = spObject.GetType().GetProperty("ServiceApplicationProxyGroup", BindingFlags.Instance | BindingFlags.Public).GetValue(spObject, null) as SPServiceApplicationProxyGroup;
                SPSiteSubscriptionIdentifier fakeId = new SPSiteSubscriptionIdentifier(Guid.Empty);
                SPServiceContext serviceContext = SPServiceContext.GetContext(pgroup, fakeId);

                // The assembly name is formatted as in the search application: major build 16
                // gives Version=16.0.0.0.
                Assembly profiles = Assembly.Load(assemblyName);
                object pmInstance =
                  Activator.CreateInstance(
                      profiles.GetType("Microsoft.Office.Server.UserProfiles.UserProfileManager"),
                      new[] { serviceContext });

                PropertyInfo propertyInfo = pmInstance.GetType().GetProperty("MySiteHostUrl", BindingFlags.Instance | BindingFlags.Public);
                MySiteHost = propertyInfo.GetValue(pmInstance, null) as string;

                propertyInfo = pmInstance.GetType().GetProperty("PersonalSiteFormat",
                    BindingFlags.Instance | BindingFlags.Public);
                // ToString throws if PersonalSiteFormat is null, which ends the whole load through
                // the catch below.
                SiteNamingFormat =
                    propertyInfo.GetValue(pmInstance, null).ToString();

                propertyInfo = pmInstance.GetType().GetProperty("IsPersonalSiteMultipleLanguage",
                    BindingFlags.Instance | BindingFlags.Public);
                // Convert.ToBoolean here and Convert.ToInt32 for Count turn a null value into
                // false and 0 rather than throwing.
                Multilingual = Convert.ToBoolean(propertyInfo.GetValue(pmInstance, null));

                propertyInfo = pmInstance.GetType().GetProperty("PersonalSiteReaders",
                    BindingFlags.Instance | BindingFlags.Public);
                ReadPermissionsLevel = propertyInfo.GetValue(pmInstance, null) as string;


                propertyInfo = pmInstance.GetType().GetProperty("MySiteEmailSenderName", BindingFlags.Instance | BindingFlags.Public);
                SenderEmailAddress = propertyInfo.GetValue(pmInstance, null) as string;

                propertyInfo = pmInstance.GetType().GetProperty("PersonalSiteInclusion", BindingFlags.Instance | BindingFlags.Public);
                MySiteManagedPath = propertyInfo.GetValue(pmInstance, null) as string;

                propertyInfo = pmInstance.GetType().GetProperty("Count", BindingFlags.Instance | BindingFlags.Public);
                CountOfUserProfiles = Convert.ToInt32(propertyInfo.GetValue(pmInstance, null));

                //audiences
                Type audiencesType = profiles.GetType("Microsoft.Office.Server.Audience.AudienceManager");
                object audManager = Activator.CreateInstance(audiencesType, new[] { serviceContext });
                object audiences =
                    audiencesType.GetProperty("Audiences",
                        BindingFlags.Instance | BindingFlags.Public)
                                 .GetValue(audManager, null);

                // A null Audiences value is skipped, so the load still continues to subtypes and
                // connections.
                if (audiences != null)
                {
                    foreach (object tempAudience in (IEnumerable)audiences)
                    {
                        Audiences.Add(new Audience(tempAudience));
                    }
                }

                Type psManagerType = profiles.GetType("Microsoft.Office.Server.UserProfiles.ProfileSubtypeManager");
                // ProfileSubtypeManager is obtained from its static Get overload, chosen by its
                // single SPServiceContext parameter, rather than from a constructor.
                var psManager =
                    psManagerType.GetMethod("Get",
                        BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(SPServiceContext) }, null)
                                            .Invoke(
                                                null,
                                                new object[] { serviceContext });

                // GetSubtypesForProfileType is invoked with the integer 1 as its only argument,
                // and each returned subtype is wrapped.
                foreach (object prSubtype in
                         (IEnumerable)
                         psManagerType.GetMethod("GetSubtypesForProfileType",
                             BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Instance).Invoke(psManager, new object[] { 1 }))
                {
                    ProfileSubtypes.Add(new ProfileSubtype(prSubtype));
                }

                //connections
                Type upConfigManagerType = profiles.GetType("Microsoft.Office.Server.UserProfiles.UserProfileConfigManager");
                // The ConnectionManager property of this configuration manager is enumerated to
                // reach each connection.
                object machineConfigManager =
                    Activator.CreateInstance(
                        upConfigManagerType,
                        new[] { serviceContext });
                object connectionManager =
                    upConfigManagerType.GetProperty("ConnectionManager",
                        BindingFlags.Instance | BindingFlags.Public)
                                       .GetValue(machineConfigManager, null);

                foreach (object conn in (IEnumerable)connectionManager)
                {
                    // Every connection is recorded; only those whose runtime type's full name is
                    // ActiveDirectoryImportConnection also contribute property mappings.
                    Connections.Add(new Connection(conn));

                    if (conn.GetType().FullName == "Microsoft.Office.Server.UserProfiles.ActiveDirectoryImportConnection")
                    {
                        //property mapping
                        object test = conn.GetType()
                                          .GetMethod("ADImportPropertyMappings", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod)
                                          .Invoke(conn, null);
                        // The mapping collection comes from a non-public method and exposes its
                        // connection name through a non-public property. Each mapping is tagged
                        // with that name and the direction Import, so mappings from several
                        // connections stay distinguishable in PropertyMapping.
                        string connectionName = test.GetType().GetProperty("ConnectionName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(test, null).ToString();

                        foreach (object attMapping in (IEnumerable)test)
                        {
                            PropertyMapping.Add(new UserProfileADImportPropertyMapping(attMapping) { ConnectionName = connectionName, Direction = "Import" });
                        }
                    }
                }
            }
            catch
            {
                //this means that User Profile service is not provisioned
            }
        }

        public List<Audience> Audiences { get; internal set; }
        public List<Connection> Connections { get; internal set; }
        public int CountOfUserProfiles { get; internal set; }
        public bool Multilingual { get; internal set; }
        public string MySiteHost { get; internal set; }
        public string MySiteManagedPath { get; internal set; }
        public bool NetBIOSDomainNamesEnabled { get; internal set; }
        public List<ProfileSubtype> ProfileSubtypes { get; internal set; }
        public List<UserProfileADImportPropertyMapping> PropertyMapping { get; internal set; }
        public string ReadPermissionsLevel { get; internal set; }
        public PersonalSitePagesRemoteStatus RemotePersonalSitePages { get; internal set; }
        public string SenderEmailAddress { get; internal set; }
        public string SiteNamingFormat { get; internal set; }


        /// <summary>
        /// Replaces Databases with a new list, so repeated calls do not duplicate entries. It then
        /// looks up the profile, social and synchronization databases in that order, skipping any
        /// that come back null. An exception stops the remaining lookups, keeps those already
        /// added, and is logged rather than rethrown.
        /// </summary>
        public override void LoadDatabases(Guid serviceId)
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                DatabaseMetadata database = ServiceHelper.InitDatabase(serviceId, Id, "ProfileDatabase");

                if (database != null)
                {
                    Databases.Add(database);
                }

                database = ServiceHelper.InitDatabase(serviceId, Id, "SocialDatabase");

                if (database != null)
                {
                    Databases.Add(database);
                }

                database = ServiceHelper.InitDatabase(serviceId, Id, "SynchronizationDatabase");

                if (database != null)
                {
                    Databases.Add(database);
                }

            }
            catch (Exception e)
            {
                Logger.Error("Failed to load databases for UserProfileApplication");
                Logger.Exception(e);
            }
        }
    }
}
