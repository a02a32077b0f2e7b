/*
 * Base class for the framework installed in a linked database, with a version check and hooks that
 * subclasses override to create, delete and upgrade it. Model picks the dedicated or shared
 * subclass from the database model, and IsDatabaseLinked detects an existing link.
 * IsFrameworkObject recognizes the framework's own schema and objects.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Properties;
using System;


namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework
{
    public class Framework
    {
        public const decimal VERSION = 2020.0M;

        protected readonly LinkDatabaseInfo LinkDatabaseInfo;

        protected Framework(LinkDatabaseInfo linkDatabaseInfo)
        {
            LinkDatabaseInfo = linkDatabaseInfo;
        }

        public virtual void Create()
        {
        }

        public virtual void Delete()
        {
        }

        public virtual decimal GetFrameworkVersion()
        {
            return VERSION;
        }

        /// <summary>
        /// Dedicated is checked first; null means neither framework is found.
        /// </summary>
        public static DatabaseModel? IsDatabaseLinked(MsSQLConnectionInfo currentSession)
        {
            if (FrameworkDedicated.IsAlreadyLinked(currentSession))
                return DatabaseModel.Dedicated;

            if (FrameworkShared.IsAlreadyLinked(currentSession))
                return DatabaseModel.Shared;

            return null;
        }

        public static bool IsFrameworkObject(string schemaName, string objectName)
        {
            objectName = objectName ?? string.Empty;
            // A null name counts as empty, so only the schema test can match it.
            return schemaName == SQLStrings.SHARED_SCHEMA_NAME || objectName.Contains(Resources.UNIQUE_FO_NAME_VALUE);
        }

        public bool NeedsToUpgrade()
        {
            // A subclass reports the installed version; the base returns VERSION, so this is false
            // unless overridden.
            return VERSION > GetFrameworkVersion();
        }

        public virtual void Upgrade()
        {
        }

        internal static Framework Model(LinkDatabaseInfo linkDatabaseInfo)
        {
            // Any model other than Dedicated gets the shared framework.
            if (linkDatabaseInfo.DatabaseInfo.DatabaseModel == DatabaseModel.Dedicated)
                return new FrameworkDedicated(linkDatabaseInfo);
            return new FrameworkShared(linkDatabaseInfo);
        }
    }
}
