/*
 * Compares two loaded servers and collects every outcome into the result set carried by the
 * options. CompareServers first builds the root entry for the server itself, then runs a fixed
 * series of comparers for the server's sections and for each object-type collection, appending
 * each outcome in that order. The options must already carry a result set, which
 * ServerComparerEngine.Compare provides, and the method returns that set's item list rather than
 * building a list of its own.
 */
using System;
using System.Collections.Generic;
using SM = SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    internal class ServerComparer : BaseComparer<SM.Loader>
    {
        /// <summary>
        /// Reuses the base null handling to set Master, Target or Equal, then adds a Name check
        /// that honors IgnoreTextCase; a differing name turns the result to Different.
        /// </summary>
        public override ComparedObject CompareObjects(SM.Loader master, SM.Loader target, ComparisonOptions options)
        {
            ComparedObject res = base.CompareObjects(master, target, options);
            BaseComparer<SM.Loader>.CompareString("Name", res, options);
            return res;
        }

        /// <summary>
        /// Both loaders must be non-null, because their sections are read directly through master
        /// and target.
        /// </summary>
        public List<ComparedObject> CompareServers(SM.Loader master, SM.Loader target, ComparisonOptions options)
        {
            //root object
            ComparedObject res = CompareObjects(master, target, options);
            res.Type = ObjectType.SERVER;

            // Language is compared before the root entry is added, so the entry already holds
            // every root-level difference when it enters the result set, where it comes first.
            BaseComparer<SM.Loader>.CompareString("Language", res, options);
            options.Resultset.Add(res);

            // User options, information, settings and configuration are compared without any
            // IgnoreObjectType check. Each uses its own comparer that returns a single entry,
            // hence Add rather than AddRange.
            UserOptionsComparer listUserOptionsComparer = new UserOptionsComparer();
            options.Resultset.Add(listUserOptionsComparer.CompareObjects(master.UserOptions, target.UserOptions, options));

            InformationComparer listServerInformationComparer = new InformationComparer();
            options.Resultset.Add(listServerInformationComparer.CompareObjects(master.Information, target.Information, options));

            SettingsComparer listServerSettingsComparer = new SettingsComparer();
            options.Resultset.Add(listServerSettingsComparer.CompareObjects(master.Settings, target.Settings, options));

            ConfigurationComparer listServerConfigurationComparer = new ConfigurationComparer();
            options.Resultset.Add(listServerConfigurationComparer.CompareObjects(master.Configuration, target.Configuration, options));

            // Mail is the only collection compared without an IgnoreObjectType check. Collection
            // comparers come from ComparerFactory by type and return several entries, hence
            // AddRange.
            options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.SqlMail)).CompareObjects(master.Mail, target.Mail, options));

            // The ComparisonOptions constructor puts every ObjectType in this dictionary as false,
            // so each section below runs unless a caller sets its flag to true. A dictionary
            // replaced through the setter must still hold every key, or the indexer throws
            // KeyNotFoundException.
            if (!options.IgnoreObjectType[ObjectType.FULLTEXTSERVICE])
            {
                // Full-text service, service master key and job server are single objects, so
                // their one entry is added with Add.
                options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(SM.FullTextService)).CompareObjects(master.FullTextService, target.FullTextService, options));
            }

            if (!options.IgnoreObjectType[ObjectType.SERVICEMASTERKEY])
            {
                options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(SM.ServiceMasterKey)).CompareObjects(master.ServiceMasterKey, target.ServiceMasterKey, options));
            }

            if (!options.IgnoreObjectType[ObjectType.JOBSERVER])
            {
                options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(SM.JobServer)).CompareObjects(master.JobServer, target.JobServer, options));
            }

            if (!options.IgnoreObjectType[ObjectType.LOGIN])
            {
                // From here on, each enabled object type is a collection compared as a whole by
                // the factory's collection comparer, and its entries are appended in the order of
                // these checks.
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.LoginCollection)).CompareObjects(master.Logins, target.Logins, options));
            }

            if (!options.IgnoreObjectType[ObjectType.SERVERROLE])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.ServerRoleCollection)).CompareObjects(master.Roles, target.Roles, options));
            }

            if (!options.IgnoreObjectType[ObjectType.SERVERDDLTRIGGER])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.DdlTriggerCollection)).CompareObjects(master.Triggers, target.Triggers, options));
            }

            if (!options.IgnoreObjectType[ObjectType.USERDEFINEDMESSAGE])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.UserDefinedMessageCollection)).CompareObjects(master.UserDefinedMessages, target.UserDefinedMessages, options));
            }

            if (!options.IgnoreObjectType[ObjectType.SYSTEMDATATYPE])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.SystemDataTypeCollection)).CompareObjects(master.SystemDataTypes, target.SystemDataTypes, options));
            }

            if (!options.IgnoreObjectType[ObjectType.DATABASE])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.DatabaseCollection)).CompareObjects(master.Databases, target.Databases, options));
            }

            if (!options.IgnoreObjectType[ObjectType.ENDPOINT])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.EndpointCollection)).CompareObjects(master.Endpoints, target.Endpoints, options));
            }

            if (!options.IgnoreObjectType[ObjectType.AVAILABILITYGROUP])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.AvailabilityGroupCollection)).CompareObjects(master.AvailabilityGroups, target.AvailabilityGroups, options));
            }

            if (!options.IgnoreObjectType[ObjectType.COLLATION])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.CollationCollection)).CompareObjects(master.Collations, target.Collations, options));
            }

            if (!options.IgnoreObjectType[ObjectType.LANGUAGE])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.LanguageCollection)).CompareObjects(master.Languages, target.Languages, options));
            }

            if (!options.IgnoreObjectType[ObjectType.CRYPTOGRAPHICPROVIDER])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.CryptographicProviderCollection)).CompareObjects(master.CryptographicProviders, target.CryptographicProviders, options));
            }

            if (!options.IgnoreObjectType[ObjectType.CREDENTIAL])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.CredentialCollection)).CompareObjects(master.Credentials, target.Credentials, options));
            }

            if (!options.IgnoreObjectType[ObjectType.SERVERAUDITSPECIFICATION])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.ServerAuditSpecificationCollection)).CompareObjects(master.ServerAuditSpecifications, target.ServerAuditSpecifications, options));
            }

            if (!options.IgnoreObjectType[ObjectType.AUDIT])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.AuditCollection)).CompareObjects(master.Audits, target.Audits, options));
            }

            if (!options.IgnoreObjectType[ObjectType.LINKEDSERVER])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.LinkedServerCollection)).CompareObjects(master.LinkedServers, target.LinkedServers, options));
            }

            if (!options.IgnoreObjectType[ObjectType.BACKUPDEVICE])
            {
                options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SM.BackupDeviceCollection)).CompareObjects(master.BackupDevices, target.BackupDevices, options));
            }
            
            // The returned list comes from options.Resultset, the same set that every step above
            // added to.
            return options.Resultset.ResultItems;
        }
    }
}
