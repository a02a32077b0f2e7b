/*
 * Exposes a SQL Server database's settings, child collections and scripts through one set of
 * read-only properties, whether the data comes from a live SMO object or from a saved XML
 * snapshot. Every getter first calls InternalLoad with the lazy-load template options. When a
 * snapshot reader is attached, that call loads every keyed value and child object once, and the
 * getter then reads its own key through XmlSerializationHelper; with no reader, it reads the
 * wrapped SMO object through GetProperty. FromXml attaches the reader, and ToXml writes the
 * database as attributes followed by child objects tagged with UniqId. A value survives a round
 * trip only if its getter, ToXml and InternalLoad use the same string key.
 */
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Inside this namespace the class name Database hides the SMO type of the same name, which is
    /// why the base type argument and every SMO type in the live branches below are written with
    /// the full Microsoft.SqlServer.Management.Smo prefix.
    /// </summary>
    public class Database : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Database>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO database under its parent node. Nothing here sets m_reader, so getters
        /// take the GetProperty branch unless FromXml attaches a reader later.
        /// </summary>
        internal Database(Microsoft.SqlServer.Management.Smo.Database OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Builds an instance without an SMO object. Its getters can serve snapshot data only after
        /// FromXml has stored a reader, because InternalLoad reports false while m_reader is null.
        /// </summary>
        public Database()
        {
        }

        /// <summary>
        /// Number of open connections, as an int. In snapshot mode it is read from the
        /// "ActiveConnections" key that ToXml wrote, so it is the count at the time the snapshot
        /// was taken, not the current count.
        /// </summary>
        public int ActiveConnections
        {
            get
            {
                // InternalLoad returns true exactly when m_reader is non-null, and on its first
                // such call it also reads every key. So this test both chooses snapshot mode and
                // makes sure the snapshot values are loaded before the cached lookup below.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActiveConnections", true);
                else
                    return GetProperty<int>(x => x.ActiveConnections);
            }
        }

        /// <summary>
        /// Boolean setting stored under "AnsiNullDefault". The same literal appears in ToXml and
        /// InternalLoad, and changing it in only one of the three places stops this value from
        /// round-tripping while leaving the others intact.
        /// </summary>
        public bool AnsiNullDefault
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullDefault", true);
                else
                    return GetProperty<bool>(x => x.AnsiNullDefault);
            }
        }

        /// <summary>
        /// Read as a bool in both modes. The snapshot lookup passes
        /// SnapOptions.OptionsTemplateLazyLoad rather than any options given to FromXml, so a
        /// snapshot loaded lazily is read with the template options.
        /// </summary>
        public bool AnsiNullsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsEnabled", true);
                else
                    return GetProperty<bool>(x => x.AnsiNullsEnabled);
            }
        }

        /// <summary>
        /// Boolean flag. The live branch builds a lambda over the SMO database, and GetProperty
        /// decides how to apply it to the wrapped object; the snapshot branch never touches that
        /// object.
        /// </summary>
        public bool AnsiPaddingEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiPaddingEnabled", true);
                else
                    return GetProperty<bool>(x => x.AnsiPaddingEnabled);
            }
        }

        /// <summary>
        /// Boolean flag keyed "AnsiWarningsEnabled"; ToXml writes it as an attribute through
        /// GetValueSafe, and InternalLoad requests it among the scalar keys before any child
        /// objects.
        /// </summary>
        public bool AnsiWarningsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiWarningsEnabled", true);
                else
                    return GetProperty<bool>(x => x.AnsiWarningsEnabled);
            }
        }

        /// <summary>
        /// In snapshot mode this passes null where InternalLoad passed a factory building an empty
        /// ApplicationRoleCollection with no SMO object. InternalLoad runs before this lookup, so
        /// the factory-backed request for the same key has always been made first. In live mode a
        /// new wrapper is built on every access, so two reads give two distinct objects.
        /// </summary>
        public ApplicationRoleCollection ApplicationRoles
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ApplicationRoleCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ApplicationRoles", null);
                else
                    return new ApplicationRoleCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ApplicationRoleCollection>(x => x.ApplicationRoles), this);
            }
        }

        /// <summary>
        /// Boolean read either from the "ArithmeticAbortEnabled" key or from the SMO property of
        /// the same name; the branch chosen depends only on whether a reader is attached.
        /// </summary>
        public bool ArithmeticAbortEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ArithmeticAbortEnabled", true);
                else
                    return GetProperty<bool>(x => x.ArithmeticAbortEnabled);
            }
        }

        /// <summary>
        /// Assembly collection. ToXml writes it under SnapObjectType.SQLASSEMBLY, while the key
        /// used here and in InternalLoad is "Assemblies", so the type flag and the key name differ.
        /// </summary>
        public SqlAssemblyCollection Assemblies
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SqlAssemblyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Assemblies", null);
                else
                    return new SqlAssemblyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.SqlAssemblyCollection>(x => x.Assemblies), this);
            }
        }

        /// <summary>
        /// Live mode wraps the SMO asymmetric key collection together with this database as parent.
        /// Snapshot mode reads the object stored under "AsymmetricKeys", whose empty default
        /// InternalLoad creates with a null SMO collection.
        /// </summary>
        public AsymmetricKeyCollection AsymmetricKeys
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<AsymmetricKeyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AsymmetricKeys", null);
                else
                    return new AsymmetricKeyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.AsymmetricKeyCollection>(x => x.AsymmetricKeys), this);
            }
        }

        /// <summary>
        /// Boolean flag; a snapshot written with the attribute present restores it here without any
        /// server connection, because this branch reads only from m_reader.
        /// </summary>
        public bool AutoClose
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoClose", true);
                else
                    return GetProperty<bool>(x => x.AutoClose);
            }
        }

        /// <summary>
        /// Boolean read under "AutoCreateIncrementalStatisticsEnabled"; the key string must match
        /// the attribute name in ToXml character for character, since nothing derives it from the
        /// property name.
        /// </summary>
        public bool AutoCreateIncrementalStatisticsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoCreateIncrementalStatisticsEnabled", true);
                else
                    return GetProperty<bool>(x => x.AutoCreateIncrementalStatisticsEnabled);
            }
        }

        /// <summary>
        /// Boolean statistics flag, resolved like the other scalar settings: cached snapshot key if
        /// a reader exists, otherwise the SMO property.
        /// </summary>
        public bool AutoCreateStatisticsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoCreateStatisticsEnabled", true);
                else
                    return GetProperty<bool>(x => x.AutoCreateStatisticsEnabled);
            }
        }

        /// <summary>
        /// Boolean flag. InternalLoad reads it with the options it was first called with; after
        /// that m_loaded blocks reloading, so later option changes do not affect this value.
        /// </summary>
        public bool AutoShrink
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoShrink", true);
                else
                    return GetProperty<bool>(x => x.AutoShrink);
            }
        }

        /// <summary>
        /// Boolean flag keyed "AutoUpdateStatisticsAsync", requested in InternalLoad right after
        /// "AutoShrink", in the same order ToXml writes the attributes.
        /// </summary>
        public bool AutoUpdateStatisticsAsync
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoUpdateStatisticsAsync", true);
                else
                    return GetProperty<bool>(x => x.AutoUpdateStatisticsAsync);
            }
        }

        /// <summary>
        /// Boolean flag. In live mode each read goes back to GetProperty, so nothing on this
        /// wrapper holds the value between calls.
        /// </summary>
        public bool AutoUpdateStatisticsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoUpdateStatisticsEnabled", true);
                else
                    return GetProperty<bool>(x => x.AutoUpdateStatisticsEnabled);
            }
        }

        /// <summary>
        /// The live branch casts the SMO enum to the unqualified
        /// AvailabilityDatabaseSynchronizationState type, while the snapshot branch reads that
        /// unqualified type directly. The cast keeps the two branches returning the same declared
        /// type.
        /// </summary>
        public AvailabilityDatabaseSynchronizationState AvailabilityDatabaseSynchronizationState
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<AvailabilityDatabaseSynchronizationState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityDatabaseSynchronizationState", true);
                else
                    return (AvailabilityDatabaseSynchronizationState)GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityDatabaseSynchronizationState>(x => x.AvailabilityDatabaseSynchronizationState);
            }
        }

        /// <summary>
        /// Availability group name as a string. In snapshot mode the result is whatever ToXml
        /// stored for this key, which is the getter's string at write time.
        /// </summary>
        public string AvailabilityGroupName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityGroupName", true);
                else
                    return GetProperty<string>(x => x.AvailabilityGroupName);
            }
        }

        /// <summary>
        /// Boolean flag read from "BrokerEnabled" or from SMO. It is separate from the
        /// ServiceBroker child object and from ServiceBrokerGuid, each of which has its own key.
        /// </summary>
        public bool BrokerEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BrokerEnabled", true);
                else
                    return GetProperty<bool>(x => x.BrokerEnabled);
            }
        }

        /// <summary>
        /// Boolean flag. In snapshot mode it reflects the source database at capture time and is
        /// not recomputed from Collation.
        /// </summary>
        public bool CaseSensitive
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CaseSensitive", true);
                else
                    return GetProperty<bool>(x => x.CaseSensitive);
            }
        }

        /// <summary>
        /// Certificate collection. In snapshot mode the object for "Certificates" comes from the
        /// reader, defaulting to an empty wrapper; ToXml writes it only when
        /// SnapObjectType.CERTIFICATE is not ignored.
        /// </summary>
        public CertificateCollection Certificates
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<CertificateCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Certificates", null);
                else
                    return new CertificateCollection(GetProperty<Microsoft.SqlServer.Management.Smo.CertificateCollection>(x => x.Certificates), this);
            }
        }

        /// <summary>
        /// Boolean change-tracking flag, one of three change-tracking keys (with
        /// ChangeTrackingEnabled and ChangeTrackingRetentionPeriod) that InternalLoad reads one
        /// after another.
        /// </summary>
        public bool ChangeTrackingAutoCleanUp
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ChangeTrackingAutoCleanUp", true);
                else
                    return GetProperty<bool>(x => x.ChangeTrackingAutoCleanUp);
            }
        }

        /// <summary>
        /// Boolean flag under "ChangeTrackingEnabled". Each key is read independently, so a
        /// snapshot missing this attribute still yields the other change-tracking values.
        /// </summary>
        public bool ChangeTrackingEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ChangeTrackingEnabled", true);
                else
                    return GetProperty<bool>(x => x.ChangeTrackingEnabled);
            }
        }

        /// <summary>
        /// Retention length as an int, without its unit. It only has meaning together with
        /// ChangeTrackingRetentionPeriodUnits: a value of 2 means two of whatever unit that
        /// property gives.
        /// </summary>
        public int ChangeTrackingRetentionPeriod
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ChangeTrackingRetentionPeriod", true);
                else
                    return GetProperty<int>(x => x.ChangeTrackingRetentionPeriod);
            }
        }

        /// <summary>
        /// Unit paired with ChangeTrackingRetentionPeriod. The snapshot branch reads the
        /// unqualified RetentionPeriodUnits type, while the live branch names the SMO enum
        /// explicitly and returns it without a cast.
        /// </summary>
        public RetentionPeriodUnits ChangeTrackingRetentionPeriodUnits
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<RetentionPeriodUnits>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ChangeTrackingRetentionPeriodUnits", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.RetentionPeriodUnits>(x => x.ChangeTrackingRetentionPeriodUnits);
            }
        }

        /// <summary>
        /// Boolean cursor setting taken from the "CloseCursorsOnCommitEnabled" key or from SMO.
        /// </summary>
        public bool CloseCursorsOnCommitEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CloseCursorsOnCommitEnabled", true);
                else
                    return GetProperty<bool>(x => x.CloseCursorsOnCommitEnabled);
            }
        }

        /// <summary>
        /// Collation name as a string. CaseSensitive is stored as its own key rather than being
        /// parsed from this string.
        /// </summary>
        public string Collation
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation", true);
                else
                    return GetProperty<string>(x => x.Collation);
            }
        }

        /// <summary>
        /// In live mode the SMO CompatibilityLevel enum is cast to int, so a member whose
        /// underlying value is 150 returns 150. The snapshot branch reads "CompatibilityLevel" as
        /// an int, matching what ToXml wrote from this same getter.
        /// </summary>
        public int CompatibilityLevel
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CompatibilityLevel", true);
                else
                    return (int)GetProperty<Microsoft.SqlServer.Management.Smo.CompatibilityLevel>(x => x.CompatibilityLevel);
            }
        }

        /// <summary>
        /// Boolean setting keyed "ConcatenateNullYieldsNull"; like every scalar here, the snapshot
        /// read passes true as its last argument, which only UniqId's read in InternalLoad does
        /// not.
        /// </summary>
        public bool ConcatenateNullYieldsNull
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConcatenateNullYieldsNull", true);
                else
                    return GetProperty<bool>(x => x.ConcatenateNullYieldsNull);
            }
        }

        /// <summary>
        /// Containment type. The snapshot branch reads the unqualified type, and the live branch
        /// returns the SMO enum directly, relying on the two being the same type or convertible.
        /// </summary>
        public ContainmentType ContainmentType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<ContainmentType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ContainmentType", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.ContainmentType>(x => x.ContainmentType);
            }
        }

        /// <summary>
        /// Creation timestamp as a DateTime. The snapshot value is whatever text form ToXml wrote
        /// for it, parsed back by XmlSerializationHelper.
        /// </summary>
        public System.DateTime CreateDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                else
                    return GetProperty<System.DateTime>(x => x.CreateDate);
            }
        }

        /// <summary>
        /// Database audit specifications. ToXml writes them under
        /// SnapObjectType.DATABASEAUDITSPECIFICATION. The live wrapper receives this database as
        /// parent, which ties its items back to this node.
        /// </summary>
        public DatabaseAuditSpecificationCollection DatabaseAuditSpecifications
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseAuditSpecificationCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseAuditSpecifications", null);
                else
                    return new DatabaseAuditSpecificationCollection(GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecificationCollection>(x => x.DatabaseAuditSpecifications), this);
            }
        }

        /// <summary>
        /// A single key object rather than a collection, yet it follows the same pattern: snapshot
        /// lookup under "DatabaseEncryptionKey" with an empty default from InternalLoad, or a new
        /// wrapper around the SMO key in live mode.
        /// </summary>
        public DatabaseEncryptionKey DatabaseEncryptionKey
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseEncryptionKey>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseEncryptionKey", null);
                else
                    return new DatabaseEncryptionKey(GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseEncryptionKey>(x => x.DatabaseEncryptionKey), this);
            }
        }

        /// <summary>
        /// Database GUID. In snapshot mode it is parsed from the stored key, so two snapshots of
        /// the same database can be matched on it without a connection.
        /// </summary>
        public System.Guid DatabaseGuid
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseGuid", true);
                else
                    return GetProperty<System.Guid>(x => x.DatabaseGuid);
            }
        }

        /// <summary>
        /// The DatabaseOptions wrapper, which is distinct from the SMO type of the same name. In
        /// snapshot mode it is the first child ToXml writes after ExtendedProperties and Urn, and
        /// InternalLoad requests it in that same position.
        /// </summary>
        public DatabaseOptions DatabaseOptions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseOptions>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseOptions", null);
                else
                    return new DatabaseOptions(GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseOptions>(x => x.DatabaseOptions), this);
            }
        }

        /// <summary>
        /// Boolean flag. In ToXml it is written near the end, after the identity and version keys,
        /// and InternalLoad reads it in the matching position.
        /// </summary>
        public bool DatabaseOwnershipChaining
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseOwnershipChaining", true);
                else
                    return GetProperty<bool>(x => x.DatabaseOwnershipChaining);
            }
        }

        /// <summary>
        /// Name of the source database when this one is a snapshot, as a string. It is related to
        /// IsDatabaseSnapshot, but each is stored under its own key.
        /// </summary>
        public string DatabaseSnapshotBaseName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseSnapshotBaseName", true);
                else
                    return GetProperty<string>(x => x.DatabaseSnapshotBaseName);
            }
        }

        /// <summary>
        /// Data space figure as a double, read from "DataSpaceUsage" or from SMO. No unit
        /// conversion is applied in either branch.
        /// </summary>
        public double DataSpaceUsage
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataSpaceUsage", true);
                else
                    return GetProperty<double>(x => x.DataSpaceUsage);
            }
        }

        /// <summary>
        /// Boolean flag resolved by the shared snapshot-or-live pattern.
        /// </summary>
        public bool DateCorrelationOptimization
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateCorrelationOptimization", true);
                else
                    return GetProperty<bool>(x => x.DateCorrelationOptimization);
            }
        }

        /// <summary>
        /// Boolean flag keyed "DboLogin". It is read-only here, like every property on this class,
        /// since no setter exists.
        /// </summary>
        public bool DboLogin
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DboLogin", true);
                else
                    return GetProperty<bool>(x => x.DboLogin);
            }
        }

        /// <summary>
        /// Default filegroup name as a string. It is a plain value, separate from the FileGroups
        /// collection, which is stored under its own key.
        /// </summary>
        public string DefaultFileGroup
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultFileGroup", true);
                else
                    return GetProperty<string>(x => x.DefaultFileGroup);
            }
        }

        /// <summary>
        /// FILESTREAM default filegroup name, stored as a string under its own key next to
        /// DefaultFileGroup.
        /// </summary>
        public string DefaultFileStreamFileGroup
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultFileStreamFileGroup", true);
                else
                    return GetProperty<string>(x => x.DefaultFileStreamFileGroup);
            }
        }

        /// <summary>
        /// Name of the default full-text catalog as a string. The FullTextCatalogs collection is
        /// stored separately, so this name is not checked against it.
        /// </summary>
        public string DefaultFullTextCatalog
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultFullTextCatalog", true);
                else
                    return GetProperty<string>(x => x.DefaultFullTextCatalog);
            }
        }

        /// <summary>
        /// Uses GetPropertyObjectCachedSub with UniqId, unlike the other object properties, and
        /// shares the DefaultLanguage type with DefaultLanguage below; the key
        /// "DefaultFullTextLanguage" is what tells the two apart. ToXml passes that key as an
        /// explicit element name.
        /// </summary>
        public DefaultLanguage DefaultFullTextLanguage
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCachedSub<DefaultLanguage>(m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultFullTextLanguage", null);
                else
                    return new DefaultLanguage(GetProperty<Microsoft.SqlServer.Management.Smo.DefaultLanguage>(x => x.DefaultFullTextLanguage), this);
            }
        }

        /// <summary>
        /// Second DefaultLanguage-typed property, looked up by the key "DefaultLanguage" under this
        /// database's UniqId. InternalLoad sets UniqId before making the matching request, so the
        /// id is valid by the time this runs.
        /// </summary>
        public DefaultLanguage DefaultLanguage
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCachedSub<DefaultLanguage>(m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultLanguage", null);
                else
                    return new DefaultLanguage(GetProperty<Microsoft.SqlServer.Management.Smo.DefaultLanguage>(x => x.DefaultLanguage), this);
            }
        }

        /// <summary>
        /// Defaults collection. In snapshot mode it falls back to the empty DefaultCollection that
        /// InternalLoad creates when the reader has no stored object under "Defaults".
        /// </summary>
        public DefaultCollection Defaults
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DefaultCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Defaults", null);
                else
                    return new DefaultCollection(GetProperty<Microsoft.SqlServer.Management.Smo.DefaultCollection>(x => x.Defaults), this);
            }
        }

        /// <summary>
        /// Default schema name as a string. It is separate from the Schemas collection and is not
        /// checked against it.
        /// </summary>
        public string DefaultSchema
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultSchema", true);
                else
                    return GetProperty<string>(x => x.DefaultSchema);
            }
        }

        /// <summary>
        /// Delayed durability setting. The snapshot branch reads the unqualified type and the live
        /// branch returns the SMO enum without a cast.
        /// </summary>
        public DelayedDurability DelayedDurability
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DelayedDurability>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DelayedDurability", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.DelayedDurability>(x => x.DelayedDurability);
            }
        }

        /// <summary>
        /// Boolean encryption flag, stored independently of the DatabaseEncryptionKey child object,
        /// so one can be present in a snapshot without the other.
        /// </summary>
        public bool EncryptionEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EncryptionEnabled", true);
                else
                    return GetProperty<bool>(x => x.EncryptionEnabled);
            }
        }

        /// <summary>
        /// Extended properties collection. ToXml writes it first among the children, after Urn,
        /// unless SnapObjectType.EXTENDEDPROPERTY is ignored.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                else
                    return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
            }
        }

        /// <summary>
        /// The live wrapper gets !IsSystemObject as its third argument, so for a system database it
        /// receives false. That read runs InternalLoad again, which costs nothing more once loaded.
        /// The snapshot default built in InternalLoad always passes false.
        /// </summary>
        public ExtendedStoredProcedureCollection ExtendedStoredProcedures
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedStoredProcedureCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedStoredProcedures", null);
                else
                    return new ExtendedStoredProcedureCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedureCollection>(x => x.ExtendedStoredProcedures), this, !IsSystemObject);
            }
        }

        /// <summary>
        /// Filegroups collection; in snapshot mode it is the object stored under "FileGroups",
        /// otherwise a new wrapper around the SMO collection with this database as parent.
        /// </summary>
        public FileGroupCollection FileGroups
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<FileGroupCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileGroups", null);
                else
                    return new FileGroupCollection(GetProperty<Microsoft.SqlServer.Management.Smo.FileGroupCollection>(x => x.FileGroups), this);
            }
        }

        /// <summary>
        /// FILESTREAM directory name as a string, read from its key or from SMO.
        /// </summary>
        public string FilestreamDirectoryName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FilestreamDirectoryName", true);
                else
                    return GetProperty<string>(x => x.FilestreamDirectoryName);
            }
        }

        /// <summary>
        /// Note the mismatch between names: the key is "FilestreamNonTransactedAccess" but the type
        /// is FilestreamNonTransactedAccessType. ToXml and InternalLoad both use the key, not the
        /// type name.
        /// </summary>
        public FilestreamNonTransactedAccessType FilestreamNonTransactedAccess
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<FilestreamNonTransactedAccessType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FilestreamNonTransactedAccess", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.FilestreamNonTransactedAccessType>(x => x.FilestreamNonTransactedAccess);
            }
        }

        /// <summary>
        /// Full-text catalogs, written by ToXml only when SnapObjectType.FULLTEXTCATALOG is not in
        /// the ignore list.
        /// </summary>
        public FullTextCatalogCollection FullTextCatalogs
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<FullTextCatalogCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullTextCatalogs", null);
                else
                    return new FullTextCatalogCollection(GetProperty<Microsoft.SqlServer.Management.Smo.FullTextCatalogCollection>(x => x.FullTextCatalogs), this);
            }
        }

        /// <summary>
        /// Full-text stop lists collection, stored under "FullTextStopLists" and written after the
        /// catalogs.
        /// </summary>
        public FullTextStopListCollection FullTextStopLists
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<FullTextStopListCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullTextStopLists", null);
                else
                    return new FullTextStopListCollection(GetProperty<Microsoft.SqlServer.Management.Smo.FullTextStopListCollection>(x => x.FullTextStopLists), this);
            }
        }

        /// <summary>
        /// Boolean flag read through the common snapshot-or-live branch.
        /// </summary>
        public bool HasFileInCloud
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasFileInCloud", true);
                else
                    return GetProperty<bool>(x => x.HasFileInCloud);
            }
        }

        /// <summary>
        /// Boolean flag. The related memory figures are separate double keys further down, so this
        /// flag is not derived from them.
        /// </summary>
        public bool HasMemoryOptimizedObjects
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasMemoryOptimizedObjects", true);
                else
                    return GetProperty<bool>(x => x.HasMemoryOptimizedObjects);
            }
        }

        /// <summary>
        /// Boolean broker priority flag keyed "HonorBrokerPriority".
        /// </summary>
        public bool HonorBrokerPriority
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HonorBrokerPriority", true);
                else
                    return GetProperty<bool>(x => x.HonorBrokerPriority);
            }
        }

        /// <summary>
        /// Database id as an int. It is not UniqId: UniqId is the snapshot node id used to link
        /// children, while this is the value read from the "ID" key or from SMO.
        /// </summary>
        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty<int>(x => x.ID);
            }
        }

        /// <summary>
        /// Index space figure as a double, stored beside DataSpaceUsage and read independently of
        /// it.
        /// </summary>
        public double IndexSpaceUsage
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IndexSpaceUsage", true);
                else
                    return GetProperty<double>(x => x.IndexSpaceUsage);
            }
        }

        /// <summary>
        /// Boolean flag. In snapshot mode it reports accessibility at capture time, regardless of
        /// the server's current state.
        /// </summary>
        public bool IsAccessible
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsAccessible", true);
                else
                    return GetProperty<bool>(x => x.IsAccessible);
            }
        }

        /// <summary>
        /// Boolean flag; paired with IsDatabaseSnapshotBase and DatabaseSnapshotBaseName, each with
        /// its own key.
        /// </summary>
        public bool IsDatabaseSnapshot
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDatabaseSnapshot", true);
                else
                    return GetProperty<bool>(x => x.IsDatabaseSnapshot);
            }
        }

        /// <summary>
        /// Boolean flag keyed "IsDatabaseSnapshotBase", read immediately after IsDatabaseSnapshot
        /// in both ToXml and InternalLoad.
        /// </summary>
        public bool IsDatabaseSnapshotBase
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDatabaseSnapshotBase", true);
                else
                    return GetProperty<bool>(x => x.IsDatabaseSnapshotBase);
            }
        }

        /// <summary>
        /// Boolean role-membership flag. This is the first of a run of IsDb* flags that share the
        /// same getter pattern and appear in the same order in ToXml and InternalLoad.
        /// </summary>
        public bool IsDbAccessAdmin
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbAccessAdmin", true);
                else
                    return GetProperty<bool>(x => x.IsDbAccessAdmin);
            }
        }

        /// <summary>
        /// Boolean role-membership flag read from "IsDbBackupOperator" or from SMO.
        /// </summary>
        public bool IsDbBackupOperator
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbBackupOperator", true);
                else
                    return GetProperty<bool>(x => x.IsDbBackupOperator);
            }
        }

        /// <summary>
        /// Boolean role-membership flag. The key spelling "IsDbDatareader", with a lowercase r,
        /// must be kept exactly as it is in all three places.
        /// </summary>
        public bool IsDbDatareader
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbDatareader", true);
                else
                    return GetProperty<bool>(x => x.IsDbDatareader);
            }
        }

        /// <summary>
        /// Boolean flag keyed "IsDbDatawriter", lowercase w, matching the ToXml attribute.
        /// </summary>
        public bool IsDbDatawriter
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbDatawriter", true);
                else
                    return GetProperty<bool>(x => x.IsDbDatawriter);
            }
        }

        /// <summary>
        /// Boolean role-membership flag under "IsDbDdlAdmin".
        /// </summary>
        public bool IsDbDdlAdmin
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbDdlAdmin", true);
                else
                    return GetProperty<bool>(x => x.IsDbDdlAdmin);
            }
        }

        /// <summary>
        /// Boolean deny-reader flag. It is stored separately from IsDbDatareader, so both can be
        /// true in a snapshot if they were both true at capture time.
        /// </summary>
        public bool IsDbDenyDatareader
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbDenyDatareader", true);
                else
                    return GetProperty<bool>(x => x.IsDbDenyDatareader);
            }
        }

        /// <summary>
        /// Boolean deny-writer flag under "IsDbDenyDatawriter".
        /// </summary>
        public bool IsDbDenyDatawriter
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbDenyDatawriter", true);
                else
                    return GetProperty<bool>(x => x.IsDbDenyDatawriter);
            }
        }

        /// <summary>
        /// Boolean flag. Unlike the neighbouring IsDb* flags, ToXml writes it near the end of the
        /// attribute list, after Version, and InternalLoad reads it there too.
        /// </summary>
        public bool IsDbManager
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbManager", true);
                else
                    return GetProperty<bool>(x => x.IsDbManager);
            }
        }

        /// <summary>
        /// Boolean ownership flag under "IsDbOwner".
        /// </summary>
        public bool IsDbOwner
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbOwner", true);
                else
                    return GetProperty<bool>(x => x.IsDbOwner);
            }
        }

        /// <summary>
        /// Boolean flag keyed "IsDbSecurityAdmin", the last of the grouped role flags in ToXml.
        /// </summary>
        public bool IsDbSecurityAdmin
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDbSecurityAdmin", true);
                else
                    return GetProperty<bool>(x => x.IsDbSecurityAdmin);
            }
        }

        /// <summary>
        /// Boolean full-text flag, independent of the FullTextCatalogs and DefaultFullTextCatalog
        /// keys.
        /// </summary>
        public bool IsFullTextEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFullTextEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsFullTextEnabled);
            }
        }

        /// <summary>
        /// Boolean flag. ToXml writes it after IsDbManager, and InternalLoad reads it in the same
        /// late position.
        /// </summary>
        public bool IsLoginManager
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsLoginManager", true);
                else
                    return GetProperty<bool>(x => x.IsLoginManager);
            }
        }

        /// <summary>
        /// Boolean flag read from "IsMailHost" or from SMO.
        /// </summary>
        public bool IsMailHost
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsMailHost", true);
                else
                    return GetProperty<bool>(x => x.IsMailHost);
            }
        }

        /// <summary>
        /// Boolean flag keyed "IsManagementDataWarehouse".
        /// </summary>
        public bool IsManagementDataWarehouse
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsManagementDataWarehouse", true);
                else
                    return GetProperty<bool>(x => x.IsManagementDataWarehouse);
            }
        }

        /// <summary>
        /// Boolean mirroring flag. The detailed mirroring values below each have their own key and
        /// are read whether or not this is true.
        /// </summary>
        public bool IsMirroringEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsMirroringEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsMirroringEnabled);
            }
        }

        /// <summary>
        /// Boolean parameterization flag under "IsParameterizationForced".
        /// </summary>
        public bool IsParameterizationForced
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsParameterizationForced", true);
                else
                    return GetProperty<bool>(x => x.IsParameterizationForced);
            }
        }

        /// <summary>
        /// Boolean flag. It is separate from SnapshotIsolationState, which is an enum stored under
        /// its own key.
        /// </summary>
        public bool IsReadCommittedSnapshotOn
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsReadCommittedSnapshotOn", true);
                else
                    return GetProperty<bool>(x => x.IsReadCommittedSnapshotOn);
            }
        }

        /// <summary>
        /// Boolean flag that other code here depends on: ToXml uses it to skip system databases
        /// when IgnoreSystemObject is set, and the live branches of ExtendedStoredProcedures,
        /// StoredProcedures, UserDefinedFunctions and Views pass its negation to their wrappers.
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                else
                    return GetProperty<bool>(x => x.IsSystemObject);
            }
        }

        /// <summary>
        /// Boolean flag read from "IsUpdateable" or from SMO.
        /// </summary>
        public bool IsUpdateable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsUpdateable", true);
                else
                    return GetProperty<bool>(x => x.IsUpdateable);
            }
        }

        /// <summary>
        /// Boolean storage-format flag; ToXml writes it as the last settings attribute before Name.
        /// </summary>
        public bool IsVarDecimalStorageFormatEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsVarDecimalStorageFormatEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsVarDecimalStorageFormatEnabled);
            }
        }

        /// <summary>
        /// Last full backup time as a DateTime. It is one of three backup timestamps, each stored
        /// separately.
        /// </summary>
        public System.DateTime LastBackupDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastBackupDate", true);
                else
                    return GetProperty<System.DateTime>(x => x.LastBackupDate);
            }
        }

        /// <summary>
        /// Differential backup time as a DateTime under "LastDifferentialBackupDate".
        /// </summary>
        public System.DateTime LastDifferentialBackupDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastDifferentialBackupDate", true);
                else
                    return GetProperty<System.DateTime>(x => x.LastDifferentialBackupDate);
            }
        }

        /// <summary>
        /// Log backup time as a DateTime under "LastLogBackupDate".
        /// </summary>
        public System.DateTime LastLogBackupDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastLogBackupDate", true);
                else
                    return GetProperty<System.DateTime>(x => x.LastLogBackupDate);
            }
        }

        /// <summary>
        /// Boolean cursor default flag keyed "LocalCursorsDefault".
        /// </summary>
        public bool LocalCursorsDefault
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocalCursorsDefault", true);
                else
                    return GetProperty<bool>(x => x.LocalCursorsDefault);
            }
        }

        /// <summary>
        /// Log files collection, written by ToXml just before FileGroups unless
        /// SnapObjectType.LOGFILE is ignored.
        /// </summary>
        public LogFileCollection LogFiles
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<LogFileCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LogFiles", null);
                else
                    return new LogFileCollection(GetProperty<Microsoft.SqlServer.Management.Smo.LogFileCollection>(x => x.LogFiles), this);
            }
        }

        /// <summary>
        /// Log reuse wait reason. The snapshot branch reads the unqualified type and the live
        /// branch returns the SMO enum.
        /// </summary>
        public LogReuseWaitStatus LogReuseWaitStatus
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<LogReuseWaitStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LogReuseWaitStatus", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.LogReuseWaitStatus>(x => x.LogReuseWaitStatus);
            }
        }

        /// <summary>
        /// Single master key object. In snapshot mode it comes from "MasterKey" with an empty
        /// default from InternalLoad; ToXml writes it near the end of the children, before
        /// Triggers.
        /// </summary>
        public MasterKey MasterKey
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<MasterKey>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MasterKey", null);
                else
                    return new MasterKey(GetProperty<Microsoft.SqlServer.Management.Smo.MasterKey>(x => x.MasterKey), this);
            }
        }

        /// <summary>
        /// Allocated memory for memory-optimized objects as a double. The unit is only in the name;
        /// neither branch converts the number.
        /// </summary>
        public double MemoryAllocatedToMemoryOptimizedObjectsInKB
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MemoryAllocatedToMemoryOptimizedObjectsInKB", true);
                else
                    return GetProperty<double>(x => x.MemoryAllocatedToMemoryOptimizedObjectsInKB);
            }
        }

        /// <summary>
        /// Used memory for memory-optimized objects as a double, stored separately from the
        /// allocated figure above.
        /// </summary>
        public double MemoryUsedByMemoryOptimizedObjectsInKB
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MemoryUsedByMemoryOptimizedObjectsInKB", true);
                else
                    return GetProperty<double>(x => x.MemoryUsedByMemoryOptimizedObjectsInKB);
            }
        }

        /// <summary>
        /// Read as decimal in both branches; ToXml writes it from this getter, so the decimal's
        /// text form is what the snapshot holds.
        /// </summary>
        public decimal MirroringFailoverLogSequenceNumber
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringFailoverLogSequenceNumber", true);
                else
                    return GetProperty<decimal>(x => x.MirroringFailoverLogSequenceNumber);
            }
        }

        /// <summary>
        /// Mirroring GUID, parsed from its key in snapshot mode.
        /// </summary>
        public System.Guid MirroringID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringID", true);
                else
                    return GetProperty<System.Guid>(x => x.MirroringID);
            }
        }

        /// <summary>
        /// Mirroring partner as a string under "MirroringPartner".
        /// </summary>
        public string MirroringPartner
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringPartner", true);
                else
                    return GetProperty<string>(x => x.MirroringPartner);
            }
        }

        /// <summary>
        /// Partner instance name as a string, stored next to MirroringPartner.
        /// </summary>
        public string MirroringPartnerInstance
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringPartnerInstance", true);
                else
                    return GetProperty<string>(x => x.MirroringPartnerInstance);
            }
        }

        /// <summary>
        /// Redo queue limit as an int under "MirroringRedoQueueMaxSize".
        /// </summary>
        public int MirroringRedoQueueMaxSize
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringRedoQueueMaxSize", true);
                else
                    return GetProperty<int>(x => x.MirroringRedoQueueMaxSize);
            }
        }

        /// <summary>
        /// Role sequence number as an int.
        /// </summary>
        public int MirroringRoleSequence
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringRoleSequence", true);
                else
                    return GetProperty<int>(x => x.MirroringRoleSequence);
            }
        }

        /// <summary>
        /// Safety level. The snapshot branch reads the unqualified type and the live branch returns
        /// the SMO enum.
        /// </summary>
        public MirroringSafetyLevel MirroringSafetyLevel
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<MirroringSafetyLevel>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringSafetyLevel", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.MirroringSafetyLevel>(x => x.MirroringSafetyLevel);
            }
        }

        /// <summary>
        /// Safety sequence number as an int, stored apart from MirroringSafetyLevel.
        /// </summary>
        public int MirroringSafetySequence
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringSafetySequence", true);
                else
                    return GetProperty<int>(x => x.MirroringSafetySequence);
            }
        }

        /// <summary>
        /// Mirroring status; an enum read under "MirroringStatus".
        /// </summary>
        public MirroringStatus MirroringStatus
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<MirroringStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringStatus", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.MirroringStatus>(x => x.MirroringStatus);
            }
        }

        /// <summary>
        /// Timeout as an int. It is stored as-is, with no unit scaling in either branch.
        /// </summary>
        public int MirroringTimeout
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringTimeout", true);
                else
                    return GetProperty<int>(x => x.MirroringTimeout);
            }
        }

        /// <summary>
        /// Witness name as a string under "MirroringWitness".
        /// </summary>
        public string MirroringWitness
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringWitness", true);
                else
                    return GetProperty<string>(x => x.MirroringWitness);
            }
        }

        /// <summary>
        /// Witness status enum, the last mirroring key in both ToXml and InternalLoad.
        /// </summary>
        public MirroringWitnessStatus MirroringWitnessStatus
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<MirroringWitnessStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringWitnessStatus", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.MirroringWitnessStatus>(x => x.MirroringWitnessStatus);
            }
        }

        /// <summary>
        /// Boolean trigger setting keyed "NestedTriggersEnabled".
        /// </summary>
        public bool NestedTriggersEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NestedTriggersEnabled", true);
                else
                    return GetProperty<bool>(x => x.NestedTriggersEnabled);
            }
        }

        /// <summary>
        /// Boolean flag read from "NumericRoundAbortEnabled" or from SMO.
        /// </summary>
        public bool NumericRoundAbortEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericRoundAbortEnabled", true);
                else
                    return GetProperty<bool>(x => x.NumericRoundAbortEnabled);
            }
        }

        /// <summary>
        /// Owner name as a string. In snapshot mode it is the name recorded at capture time.
        /// </summary>
        public string Owner
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
                else
                    return GetProperty<string>(x => x.Owner);
            }
        }

        /// <summary>
        /// Page verify option; an enum read under "PageVerify".
        /// </summary>
        public PageVerify PageVerify
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<PageVerify>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PageVerify", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.PageVerify>(x => x.PageVerify);
            }
        }

        /// <summary>
        /// Partition functions collection, written after XmlSchemaCollections and before
        /// PartitionSchemes.
        /// </summary>
        public PartitionFunctionCollection PartitionFunctions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<PartitionFunctionCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionFunctions", null);
                else
                    return new PartitionFunctionCollection(GetProperty<Microsoft.SqlServer.Management.Smo.PartitionFunctionCollection>(x => x.PartitionFunctions), this);
            }
        }

        /// <summary>
        /// Partition schemes, each child of this database; stored under "PartitionSchemes".
        /// </summary>
        public PartitionSchemeCollection PartitionSchemes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<PartitionSchemeCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PartitionSchemes", null);
                else
                    return new PartitionSchemeCollection(GetProperty<Microsoft.SqlServer.Management.Smo.PartitionSchemeCollection>(x => x.PartitionSchemes), this);
            }
        }

        /// <summary>
        /// Plan guides collection, written after FileGroups unless SnapObjectType.PLANGUIDE is
        /// ignored.
        /// </summary>
        public PlanGuideCollection PlanGuides
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<PlanGuideCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PlanGuides", null);
                else
                    return new PlanGuideCollection(GetProperty<Microsoft.SqlServer.Management.Smo.PlanGuideCollection>(x => x.PlanGuides), this);
            }
        }

        /// <summary>
        /// Primary file path as a string. In snapshot mode it is only recorded text and is not
        /// checked against the file system.
        /// </summary>
        public string PrimaryFilePath
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PrimaryFilePath", true);
                else
                    return GetProperty<string>(x => x.PrimaryFilePath);
            }
        }

        /// <summary>
        /// Boolean flag keyed "QuotedIdentifiersEnabled".
        /// </summary>
        public bool QuotedIdentifiersEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifiersEnabled", true);
                else
                    return GetProperty<bool>(x => x.QuotedIdentifiersEnabled);
            }
        }

        /// <summary>
        /// Boolean flag; the key "ReadOnly" is the same in all three places.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReadOnly", true);
                else
                    return GetProperty<bool>(x => x.ReadOnly);
            }
        }

        /// <summary>
        /// Recovery fork GUID, stored separately from DatabaseGuid.
        /// </summary>
        public System.Guid RecoveryForkGuid
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecoveryForkGuid", true);
                else
                    return GetProperty<System.Guid>(x => x.RecoveryForkGuid);
            }
        }

        /// <summary>
        /// Recovery model. The snapshot branch reads the unqualified type and the live branch
        /// returns the SMO enum.
        /// </summary>
        public RecoveryModel RecoveryModel
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<RecoveryModel>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecoveryModel", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.RecoveryModel>(x => x.RecoveryModel);
            }
        }

        /// <summary>
        /// Boolean trigger setting keyed "RecursiveTriggersEnabled".
        /// </summary>
        public bool RecursiveTriggersEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecursiveTriggersEnabled", true);
                else
                    return GetProperty<bool>(x => x.RecursiveTriggersEnabled);
            }
        }

        /// <summary>
        /// Fetched with GetPropertyCached, the scalar form, not the object form, so it is stored as
        /// one attribute value rather than as a child element.
        /// </summary>
        public ReplicationOptions ReplicationOptions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<ReplicationOptions>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReplicationOptions", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.ReplicationOptions>(x => x.ReplicationOptions);
            }
        }

        /// <summary>
        /// Database roles collection under the key "Roles"; ToXml writes it unless
        /// SnapObjectType.DATABASEROLE is ignored.
        /// </summary>
        public DatabaseRoleCollection Roles
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseRoleCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Roles", null);
                else
                    return new DatabaseRoleCollection(GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseRoleCollection>(x => x.Roles), this);
            }
        }

        /// <summary>
        /// Rules collection, read from "Rules" or wrapped from SMO.
        /// </summary>
        public RuleCollection Rules
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<RuleCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Rules", null);
                else
                    return new RuleCollection(GetProperty<Microsoft.SqlServer.Management.Smo.RuleCollection>(x => x.Rules), this);
            }
        }

        /// <summary>
        /// Schemas collection. It is separate from DefaultSchema, which holds only a name.
        /// </summary>
        public SchemaCollection Schemas
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SchemaCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schemas", null);
                else
                    return new SchemaCollection(GetProperty<Microsoft.SqlServer.Management.Smo.SchemaCollection>(x => x.Schemas), this);
            }
        }

        /// <summary>
        /// Search property lists collection under "SearchPropertyLists".
        /// </summary>
        public SearchPropertyListCollection SearchPropertyLists
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SearchPropertyListCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SearchPropertyLists", null);
                else
                    return new SearchPropertyListCollection(GetProperty<Microsoft.SqlServer.Management.Smo.SearchPropertyListCollection>(x => x.SearchPropertyLists), this);
            }
        }

        /// <summary>
        /// Sequences collection. ToXml writes it right after Synonyms and before Tables.
        /// </summary>
        public SequenceCollection Sequences
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SequenceCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Sequences", null);
                else
                    return new SequenceCollection(GetProperty<Microsoft.SqlServer.Management.Smo.SequenceCollection>(x => x.Sequences), this);
            }
        }

        /// <summary>
        /// The live branch takes the SMO type from the Microsoft.SqlServer.Management.Smo.Broker
        /// namespace. The wrapper is a single object, written last among the children except
        /// Properties.
        /// </summary>
        public ServiceBroker ServiceBroker
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceBroker>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceBroker", null);
                else
                    return new ServiceBroker(GetProperty<Microsoft.SqlServer.Management.Smo.Broker.ServiceBroker>(x => x.ServiceBroker), this);
            }
        }

        /// <summary>
        /// Service broker GUID as a scalar key, separate from the ServiceBroker child object.
        /// </summary>
        public System.Guid ServiceBrokerGuid
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceBrokerGuid", true);
                else
                    return GetProperty<System.Guid>(x => x.ServiceBrokerGuid);
            }
        }

        /// <summary>
        /// Size as a double. Neither branch converts between units, so the snapshot keeps the same
        /// number the live getter returned.
        /// </summary>
        public double Size
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Size", true);
                else
                    return GetProperty<double>(x => x.Size);
            }
        }

        /// <summary>
        /// Snapshot isolation state; an enum under "SnapshotIsolationState".
        /// </summary>
        public SnapshotIsolationState SnapshotIsolationState
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SnapshotIsolationState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SnapshotIsolationState", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.SnapshotIsolationState>(x => x.SnapshotIsolationState);
            }
        }

        /// <summary>
        /// Free space as a double, stored independently of Size, so a snapshot holds both figures
        /// as captured rather than recomputing one from the other.
        /// </summary>
        public double SpaceAvailable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SpaceAvailable", true);
                else
                    return GetProperty<double>(x => x.SpaceAvailable);
            }
        }

        /// <summary>
        /// Database status, read under the key "Status" from the snapshot or from SMO.
        /// </summary>
        public DatabaseStatus Status
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DatabaseStatus>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Status", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseStatus>(x => x.Status);
            }
        }

        /// <summary>
        /// The live wrapper receives !IsSystemObject; for a user database that is true. The
        /// snapshot default built in InternalLoad passes false whatever the stored flag is.
        /// </summary>
        public StoredProcedureCollection StoredProcedures
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<StoredProcedureCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StoredProcedures", null);
                else
                    return new StoredProcedureCollection(GetProperty<Microsoft.SqlServer.Management.Smo.StoredProcedureCollection>(x => x.StoredProcedures), this, !IsSystemObject);
            }
        }

        /// <summary>
        /// Symmetric keys collection, written between Certificates and AsymmetricKeys in ToXml.
        /// </summary>
        public SymmetricKeyCollection SymmetricKeys
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SymmetricKeyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SymmetricKeys", null);
                else
                    return new SymmetricKeyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.SymmetricKeyCollection>(x => x.SymmetricKeys), this);
            }
        }

        /// <summary>
        /// Synonyms collection, the first collection ToXml writes after DatabaseOptions.
        /// </summary>
        public SynonymCollection Synonyms
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<SynonymCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Synonyms", null);
                else
                    return new SynonymCollection(GetProperty<Microsoft.SqlServer.Management.Smo.SynonymCollection>(x => x.Synonyms), this);
            }
        }

        /// <summary>
        /// Tables collection. When SnapObjectType.TABLE is not ignored, ToXml delegates writing all
        /// tables to this collection's own ToXml, passing UniqId as their parent id.
        /// </summary>
        public TableCollection Tables
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<TableCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Tables", null);
                else
                    return new TableCollection(GetProperty<Microsoft.SqlServer.Management.Smo.TableCollection>(x => x.Tables), this);
            }
        }

        /// <summary>
        /// Recovery time target as an int, read from "TargetRecoveryTime".
        /// </summary>
        public int TargetRecoveryTime
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TargetRecoveryTime", true);
                else
                    return GetProperty<int>(x => x.TargetRecoveryTime);
            }
        }

        /// <summary>
        /// Boolean full-text setting keyed "TransformNoiseWords".
        /// </summary>
        public bool TransformNoiseWords
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TransformNoiseWords", true);
                else
                    return GetProperty<bool>(x => x.TransformNoiseWords);
            }
        }

        /// <summary>
        /// The key is "Triggers" but the type is DatabaseDdlTriggerCollection, and ToXml guards it
        /// with SnapObjectType.DATABASEDDLTRIGGER.
        /// </summary>
        public DatabaseDdlTriggerCollection Triggers
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<DatabaseDdlTriggerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Triggers", null);
                else
                    return new DatabaseDdlTriggerCollection(GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseDdlTriggerCollection>(x => x.Triggers), this);
            }
        }

        /// <summary>
        /// Boolean flag read from "Trustworthy" or from SMO.
        /// </summary>
        public bool Trustworthy
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Trustworthy", true);
                else
                    return GetProperty<bool>(x => x.Trustworthy);
            }
        }

        /// <summary>
        /// Cutoff year as an int. A stored value such as 2049 comes back as 2049, since neither
        /// branch transforms it.
        /// </summary>
        public int TwoDigitYearCutoff
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TwoDigitYearCutoff", true);
                else
                    return GetProperty<int>(x => x.TwoDigitYearCutoff);
            }
        }

        /// <summary>
        /// User access mode. The key "UserAccess" differs from the type name DatabaseUserAccess.
        /// </summary>
        public DatabaseUserAccess UserAccess
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DatabaseUserAccess>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserAccess", true);
                else
                    return GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseUserAccess>(x => x.UserAccess);
            }
        }

        /// <summary>
        /// User-defined aggregates collection, written after UserDefinedTypes.
        /// </summary>
        public UserDefinedAggregateCollection UserDefinedAggregates
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedAggregateCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedAggregates", null);
                else
                    return new UserDefinedAggregateCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedAggregateCollection>(x => x.UserDefinedAggregates), this);
            }
        }

        /// <summary>
        /// User-defined data types; this collection is stored separately from UserDefinedTypes and
        /// UserDefinedTableTypes, each under its own key.
        /// </summary>
        public UserDefinedDataTypeCollection UserDefinedDataTypes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedDataTypeCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedDataTypes", null);
                else
                    return new UserDefinedDataTypeCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedDataTypeCollection>(x => x.UserDefinedDataTypes), this);
            }
        }

        /// <summary>
        /// Like Views and StoredProcedures, the live wrapper gets !IsSystemObject while the
        /// snapshot default passes false.
        /// </summary>
        public UserDefinedFunctionCollection UserDefinedFunctions
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedFunctionCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedFunctions", null);
                else
                    return new UserDefinedFunctionCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedFunctionCollection>(x => x.UserDefinedFunctions), this, !IsSystemObject);
            }
        }

        /// <summary>
        /// Table types collection under "UserDefinedTableTypes".
        /// </summary>
        public UserDefinedTableTypeCollection UserDefinedTableTypes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedTableTypeCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedTableTypes", null);
                else
                    return new UserDefinedTableTypeCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedTableTypeCollection>(x => x.UserDefinedTableTypes), this);
            }
        }

        /// <summary>
        /// User-defined types collection, written after Assemblies.
        /// </summary>
        public UserDefinedTypeCollection UserDefinedTypes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserDefinedTypeCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedTypes", null);
                else
                    return new UserDefinedTypeCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedTypeCollection>(x => x.UserDefinedTypes), this);
            }
        }

        /// <summary>
        /// User name as a string. It is separate from the Users collection.
        /// </summary>
        public string UserName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserName", true);
                else
                    return GetProperty<string>(x => x.UserName);
            }
        }

        /// <summary>
        /// Users collection. ToXml writes it after Views unless SnapObjectType.USER is ignored.
        /// </summary>
        public UserCollection Users
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<UserCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Users", null);
                else
                    return new UserCollection(GetProperty<Microsoft.SqlServer.Management.Smo.UserCollection>(x => x.Users), this);
            }
        }

        /// <summary>
        /// Version as an int, read from "Version" or from SMO; it is not related to
        /// CompatibilityLevel's conversion.
        /// </summary>
        public int Version
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Version", true);
                else
                    return GetProperty<int>(x => x.Version);
            }
        }

        /// <summary>
        /// Views collection. In live mode, passing !IsSystemObject means a system database gives
        /// false here, the same value the snapshot factory hard-codes.
        /// </summary>
        public ViewCollection Views
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ViewCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Views", null);
                else
                    return new ViewCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ViewCollection>(x => x.Views), this, !IsSystemObject);
            }
        }

        /// <summary>
        /// XML schema collections; the doubled "Collection" in the type name is the wrapper around
        /// SMO's XmlSchemaCollectionCollection.
        /// </summary>
        public XmlSchemaCollectionCollection XmlSchemaCollections
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<XmlSchemaCollectionCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "XmlSchemaCollections", null);
                else
                    return new XmlSchemaCollectionCollection(GetProperty<Microsoft.SqlServer.Management.Smo.XmlSchemaCollectionCollection>(x => x.XmlSchemaCollections), this);
            }
        }

        /// <summary>
        /// Overrides the base Name so it follows the same snapshot-or-live rule; ToString and the
        /// "Name" attribute in ToXml both read through here.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return GetProperty<string>(x => x.Name);
            }
        }

        /// <summary>
        /// Produces the script for this database by delegating to GenerateScript. ToXml calls this
        /// overload when IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return this.GenerateScript();
        }

        /// <summary>
        /// Same as Script(), but forwards the caller's options to GenerateScript.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return this.GenerateScript(Options);
        }

        /// <summary>
        /// Stores the reader and parent id and loads nothing else unless ForceLoad is set. Without
        /// it, the first getter call triggers the load using the template options instead of the
        /// ones passed here.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Setting m_reader switches every getter to snapshot mode. m_loaded is not cleared
            // here, so if this object has already loaded from a reader, the new reader's values
            // are not read.
            m_reader = reader;
            m_parentId = parentId;

            // With ForceLoad, InternalLoad runs now using the caller's options, and m_loaded then
            // stops later getters from reloading with the template options.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Returns Name, so in snapshot mode this reads the stored "Name" key and can trigger the
        /// initial load.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Writes this database as one element of attributes, then the optional script, the Urn,
        /// each child object in a fixed order and finally Properties. Every child is given UniqId
        /// as its parent id.
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // This check reads IsSystemObject, which itself goes through InternalLoad. Returning
            // here also skips every child object, so a skipped system database leaves nothing in
            // the output.
            if (options.IgnoreSystemObject && IsSystemObject)
                return;

            // Opens the element for this node with the parent id from the caller; the attribute
            // calls that follow attach to it.
            WriteStartElement(w, parentId);
            // Each value is passed as a lambda, so GetValueSafe decides when to run the getter.
            // The getter may take either branch, so re-writing an object loaded from a snapshot
            // writes the snapshot's values.
            XmlSerializationHelper.WriteAttributeString(w, "ActiveConnections", GetValueSafe(() => ActiveConnections));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullDefault", GetValueSafe(() => AnsiNullDefault));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsEnabled", GetValueSafe(() => AnsiNullsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiPaddingEnabled", GetValueSafe(() => AnsiPaddingEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiWarningsEnabled", GetValueSafe(() => AnsiWarningsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ArithmeticAbortEnabled", GetValueSafe(() => ArithmeticAbortEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AutoClose", GetValueSafe(() => AutoClose));
            XmlSerializationHelper.WriteAttributeString(w, "AutoCreateIncrementalStatisticsEnabled", GetValueSafe(() => AutoCreateIncrementalStatisticsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AutoCreateStatisticsEnabled", GetValueSafe(() => AutoCreateStatisticsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AutoShrink", GetValueSafe(() => AutoShrink));
            XmlSerializationHelper.WriteAttributeString(w, "AutoUpdateStatisticsAsync", GetValueSafe(() => AutoUpdateStatisticsAsync));
            XmlSerializationHelper.WriteAttributeString(w, "AutoUpdateStatisticsEnabled", GetValueSafe(() => AutoUpdateStatisticsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AvailabilityDatabaseSynchronizationState", GetValueSafe(() => AvailabilityDatabaseSynchronizationState));
            XmlSerializationHelper.WriteAttributeString(w, "AvailabilityGroupName", GetValueSafe(() => AvailabilityGroupName));
            XmlSerializationHelper.WriteAttributeString(w, "BrokerEnabled", GetValueSafe(() => BrokerEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "CaseSensitive", GetValueSafe(() => CaseSensitive));
            XmlSerializationHelper.WriteAttributeString(w, "ChangeTrackingAutoCleanUp", GetValueSafe(() => ChangeTrackingAutoCleanUp));
            XmlSerializationHelper.WriteAttributeString(w, "ChangeTrackingEnabled", GetValueSafe(() => ChangeTrackingEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ChangeTrackingRetentionPeriod", GetValueSafe(() => ChangeTrackingRetentionPeriod));
            XmlSerializationHelper.WriteAttributeString(w, "ChangeTrackingRetentionPeriodUnits", GetValueSafe(() => ChangeTrackingRetentionPeriodUnits));
            XmlSerializationHelper.WriteAttributeString(w, "CloseCursorsOnCommitEnabled", GetValueSafe(() => CloseCursorsOnCommitEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "Collation", GetValueSafe(() => Collation));
            XmlSerializationHelper.WriteAttributeString(w, "CompatibilityLevel", GetValueSafe(() => CompatibilityLevel));
            XmlSerializationHelper.WriteAttributeString(w, "ConcatenateNullYieldsNull", GetValueSafe(() => ConcatenateNullYieldsNull));
            XmlSerializationHelper.WriteAttributeString(w, "ContainmentType", GetValueSafe(() => ContainmentType));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseGuid", GetValueSafe(() => DatabaseGuid));
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseSnapshotBaseName", GetValueSafe(() => DatabaseSnapshotBaseName));
            XmlSerializationHelper.WriteAttributeString(w, "DataSpaceUsage", GetValueSafe(() => DataSpaceUsage));
            XmlSerializationHelper.WriteAttributeString(w, "DateCorrelationOptimization", GetValueSafe(() => DateCorrelationOptimization));
            XmlSerializationHelper.WriteAttributeString(w, "DboLogin", GetValueSafe(() => DboLogin));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultFileGroup", GetValueSafe(() => DefaultFileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultFileStreamFileGroup", GetValueSafe(() => DefaultFileStreamFileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultFullTextCatalog", GetValueSafe(() => DefaultFullTextCatalog));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultSchema", GetValueSafe(() => DefaultSchema));
            XmlSerializationHelper.WriteAttributeString(w, "DelayedDurability", GetValueSafe(() => DelayedDurability));
            XmlSerializationHelper.WriteAttributeString(w, "EncryptionEnabled", GetValueSafe(() => EncryptionEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "FilestreamDirectoryName", GetValueSafe(() => FilestreamDirectoryName));
            XmlSerializationHelper.WriteAttributeString(w, "FilestreamNonTransactedAccess", GetValueSafe(() => FilestreamNonTransactedAccess));
            XmlSerializationHelper.WriteAttributeString(w, "HasFileInCloud", GetValueSafe(() => HasFileInCloud));
            XmlSerializationHelper.WriteAttributeString(w, "HasMemoryOptimizedObjects", GetValueSafe(() => HasMemoryOptimizedObjects));
            XmlSerializationHelper.WriteAttributeString(w, "HonorBrokerPriority", GetValueSafe(() => HonorBrokerPriority));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IndexSpaceUsage", GetValueSafe(() => IndexSpaceUsage));
            XmlSerializationHelper.WriteAttributeString(w, "IsAccessible", GetValueSafe(() => IsAccessible));
            XmlSerializationHelper.WriteAttributeString(w, "IsDatabaseSnapshot", GetValueSafe(() => IsDatabaseSnapshot));
            XmlSerializationHelper.WriteAttributeString(w, "IsDatabaseSnapshotBase", GetValueSafe(() => IsDatabaseSnapshotBase));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbAccessAdmin", GetValueSafe(() => IsDbAccessAdmin));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbBackupOperator", GetValueSafe(() => IsDbBackupOperator));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbDatareader", GetValueSafe(() => IsDbDatareader));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbDatawriter", GetValueSafe(() => IsDbDatawriter));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbDdlAdmin", GetValueSafe(() => IsDbDdlAdmin));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbDenyDatareader", GetValueSafe(() => IsDbDenyDatareader));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbDenyDatawriter", GetValueSafe(() => IsDbDenyDatawriter));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbOwner", GetValueSafe(() => IsDbOwner));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbSecurityAdmin", GetValueSafe(() => IsDbSecurityAdmin));
            XmlSerializationHelper.WriteAttributeString(w, "IsFullTextEnabled", GetValueSafe(() => IsFullTextEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsMailHost", GetValueSafe(() => IsMailHost));
            XmlSerializationHelper.WriteAttributeString(w, "IsManagementDataWarehouse", GetValueSafe(() => IsManagementDataWarehouse));
            XmlSerializationHelper.WriteAttributeString(w, "IsMirroringEnabled", GetValueSafe(() => IsMirroringEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsParameterizationForced", GetValueSafe(() => IsParameterizationForced));
            XmlSerializationHelper.WriteAttributeString(w, "IsReadCommittedSnapshotOn", GetValueSafe(() => IsReadCommittedSnapshotOn));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "IsUpdateable", GetValueSafe(() => IsUpdateable));
            XmlSerializationHelper.WriteAttributeString(w, "LastBackupDate", GetValueSafe(() => LastBackupDate));
            XmlSerializationHelper.WriteAttributeString(w, "LastDifferentialBackupDate", GetValueSafe(() => LastDifferentialBackupDate));
            XmlSerializationHelper.WriteAttributeString(w, "LastLogBackupDate", GetValueSafe(() => LastLogBackupDate));
            XmlSerializationHelper.WriteAttributeString(w, "LocalCursorsDefault", GetValueSafe(() => LocalCursorsDefault));
            XmlSerializationHelper.WriteAttributeString(w, "LogReuseWaitStatus", GetValueSafe(() => LogReuseWaitStatus));
            XmlSerializationHelper.WriteAttributeString(w, "MemoryAllocatedToMemoryOptimizedObjectsInKB", GetValueSafe(() => MemoryAllocatedToMemoryOptimizedObjectsInKB));
            XmlSerializationHelper.WriteAttributeString(w, "MemoryUsedByMemoryOptimizedObjectsInKB", GetValueSafe(() => MemoryUsedByMemoryOptimizedObjectsInKB));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringFailoverLogSequenceNumber", GetValueSafe(() => MirroringFailoverLogSequenceNumber));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringID", GetValueSafe(() => MirroringID));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringPartner", GetValueSafe(() => MirroringPartner));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringPartnerInstance", GetValueSafe(() => MirroringPartnerInstance));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringRedoQueueMaxSize", GetValueSafe(() => MirroringRedoQueueMaxSize));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringRoleSequence", GetValueSafe(() => MirroringRoleSequence));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringSafetyLevel", GetValueSafe(() => MirroringSafetyLevel));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringSafetySequence", GetValueSafe(() => MirroringSafetySequence));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringStatus", GetValueSafe(() => MirroringStatus));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringTimeout", GetValueSafe(() => MirroringTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringWitness", GetValueSafe(() => MirroringWitness));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringWitnessStatus", GetValueSafe(() => MirroringWitnessStatus));
            XmlSerializationHelper.WriteAttributeString(w, "NestedTriggersEnabled", GetValueSafe(() => NestedTriggersEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "NumericRoundAbortEnabled", GetValueSafe(() => NumericRoundAbortEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "PageVerify", GetValueSafe(() => PageVerify));
            XmlSerializationHelper.WriteAttributeString(w, "PrimaryFilePath", GetValueSafe(() => PrimaryFilePath));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifiersEnabled", GetValueSafe(() => QuotedIdentifiersEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ReadOnly", GetValueSafe(() => ReadOnly));
            XmlSerializationHelper.WriteAttributeString(w, "RecoveryForkGuid", GetValueSafe(() => RecoveryForkGuid));
            XmlSerializationHelper.WriteAttributeString(w, "RecoveryModel", GetValueSafe(() => RecoveryModel));
            XmlSerializationHelper.WriteAttributeString(w, "RecursiveTriggersEnabled", GetValueSafe(() => RecursiveTriggersEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ReplicationOptions", GetValueSafe(() => ReplicationOptions));
            XmlSerializationHelper.WriteAttributeString(w, "ServiceBrokerGuid", GetValueSafe(() => ServiceBrokerGuid));
            XmlSerializationHelper.WriteAttributeString(w, "Size", GetValueSafe(() => Size));
            XmlSerializationHelper.WriteAttributeString(w, "SnapshotIsolationState", GetValueSafe(() => SnapshotIsolationState));
            XmlSerializationHelper.WriteAttributeString(w, "SpaceAvailable", GetValueSafe(() => SpaceAvailable));
            XmlSerializationHelper.WriteAttributeString(w, "Status", GetValueSafe(() => Status));
            XmlSerializationHelper.WriteAttributeString(w, "TargetRecoveryTime", GetValueSafe(() => TargetRecoveryTime));
            XmlSerializationHelper.WriteAttributeString(w, "TransformNoiseWords", GetValueSafe(() => TransformNoiseWords));
            XmlSerializationHelper.WriteAttributeString(w, "Trustworthy", GetValueSafe(() => Trustworthy));
            XmlSerializationHelper.WriteAttributeString(w, "TwoDigitYearCutoff", GetValueSafe(() => TwoDigitYearCutoff));
            XmlSerializationHelper.WriteAttributeString(w, "UserAccess", GetValueSafe(() => UserAccess));
            XmlSerializationHelper.WriteAttributeString(w, "UserName", GetValueSafe(() => UserName));
            XmlSerializationHelper.WriteAttributeString(w, "Version", GetValueSafe(() => Version));
            XmlSerializationHelper.WriteAttributeString(w, "IsDbManager", GetValueSafe(() => IsDbManager));
            XmlSerializationHelper.WriteAttributeString(w, "IsLoginManager", GetValueSafe(() => IsLoginManager));
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseOwnershipChaining", GetValueSafe(() => DatabaseOwnershipChaining));
            XmlSerializationHelper.WriteAttributeString(w, "IsVarDecimalStorageFormatEnabled", GetValueSafe(() => IsVarDecimalStorageFormatEnabled));
            // Name is written near the end, after the settings attributes; InternalLoad reads
            // "Name" in the matching position.
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            // State and UserData are not declared in this class and are read from the base type;
            // InternalLoad reads them back under the same keys, as SQLState and object.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before any child is written, so children are linked to this
            // database through UniqId rather than by sitting inside its element.
            WriteEndElement(w);

            // The script from Script() is written under the name "AxScript" and tied to UniqId.
            // GenerateScript runs only when IncludeScript is true.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            // The ?. means a null Urn writes nothing. InternalLoad requests "Urn" with no factory,
            // unlike the child collections, which get empty defaults.
            Urn?.ToXml(w, UniqId, options);

            // Each child is guarded by its SnapObjectType entry in IgnoreObjectType, and the ?.
            // skips null values. Reading the property here runs that property's own
            // snapshot-or-live branch.
            if (!options.IgnoreObjectType[SnapObjectType.EXTENDEDPROPERTY])
                ExtendedProperties?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.DATABASEOPTIONS])
                DatabaseOptions?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SYNONYM])
                Synonyms?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SEQUENCE])
                Sequences?.ToXml(w, UniqId, options);
            // Tables are passed the same options, so their own IgnoreSystemObject and
            // IgnoreObjectType checks apply within the collection's ToXml.
            if (!options.IgnoreObjectType[SnapObjectType.TABLE])
                Tables?.ToXml(w, UniqId, options);
            // Reading StoredProcedures in live mode evaluates IsSystemObject again for the
            // wrapper's third argument.
            if (!options.IgnoreObjectType[SnapObjectType.STOREDPROCEDURE])
                StoredProcedures?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SQLASSEMBLY])
                Assemblies?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDTYPE])
                UserDefinedTypes?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDAGGREGATE])
                UserDefinedAggregates?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.FULLTEXTCATALOG])
                FullTextCatalogs?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.FULLTEXTSTOPLIST])
                FullTextStopLists?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SEARCHPROPERTYLIST])
                SearchPropertyLists?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.CERTIFICATE])
                Certificates?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SYMMETRICKEY])
                SymmetricKeys?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.ASYMMETRICKEY])
                AsymmetricKeys?.ToXml(w, UniqId, options);
            // DatabaseEncryptionKey and MasterKey are single objects, but they are written through
            // the same ToXml(w, UniqId, options) call as the collections.
            if (!options.IgnoreObjectType[SnapObjectType.DATABASEENCRYPTIONKEY])
                DatabaseEncryptionKey?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.EXTENDEDSTOREDPROCEDURE])
                ExtendedStoredProcedures?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDFUNCTION])
                UserDefinedFunctions?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.VIEW])
                Views?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USER])
                Users?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.DATABASEAUDITSPECIFICATION])
                DatabaseAuditSpecifications?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.SCHEMA])
                Schemas?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.DATABASEROLE])
                Roles?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.APPLICATIONROLE])
                ApplicationRoles?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.LOGFILE])
                LogFiles?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.FILEGROUP])
                FileGroups?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.PLANGUIDE])
                PlanGuides?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.DEFAULT])
                Defaults?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.RULE])
                Rules?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDDATATYPE])
                UserDefinedDataTypes?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.USERDEFINEDTABLETYPE])
                UserDefinedTableTypes?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.XMLSCHEMACOLLECTION])
                XmlSchemaCollections?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.PARTITIONFUNCTION])
                PartitionFunctions?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.PARTITIONSCHEME])
                PartitionSchemes?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.MASTERKEY])
                MasterKey?.ToXml(w, UniqId, options);
            if (!options.IgnoreObjectType[SnapObjectType.DATABASEDDLTRIGGER])
                Triggers?.ToXml(w, UniqId, options);
            // Both language objects share one type, so the element name is passed explicitly as
            // the fourth argument, matching the keys used by the getters and by InternalLoad.
            if (!options.IgnoreObjectType[SnapObjectType.DEFAULTLANGUAGE])
                DefaultLanguage?.ToXml(w, UniqId, options, "DefaultLanguage");
            DefaultFullTextLanguage?.ToXml(w, UniqId, options, "DefaultFullTextLanguage");
            if (!options.IgnoreObjectType[SnapObjectType.SERVICEBROKER])
                ServiceBroker?.ToXml(w, UniqId, options);
            // Properties is not declared in this class; InternalLoad supplies an empty
            // SqlPropertyCollection default for it, and it is written last.
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Loads every snapshot value for this database the first time it runs with a non-null
        /// reader. It returns true whenever a reader exists, which is what every getter uses to
        /// choose snapshot mode.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is nothing to load, and false sends the calling getter to its
            // live GetProperty branch.
            if (reader == null)
                return false;

            // The load runs once. Later calls, including those with different options, skip
            // straight to returning true.
            if (!m_loaded)
            {
                // The flag is set before any read, so an InternalLoad call made during the reads
                // below returns true without starting the load again. If a read throws, the flag
                // stays set and the load is not retried.
                m_loaded = true;

                // UniqId must be assigned first, because the two GetPropertyObjectCachedSub calls
                // near the end pass it, and ToXml also uses it as the parent id for children. It
                // is the only read here that passes false as the last argument.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The scalar keys are requested in the same order ToXml writes its attributes,
                // with the same literal names that the getters use.
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ActiveConnections", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullDefault", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiPaddingEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiWarningsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ArithmeticAbortEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoClose", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoCreateIncrementalStatisticsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoCreateStatisticsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoShrink", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoUpdateStatisticsAsync", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoUpdateStatisticsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<AvailabilityDatabaseSynchronizationState>(reader, this, options, "AvailabilityDatabaseSynchronizationState", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AvailabilityGroupName", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "BrokerEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "CaseSensitive", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ChangeTrackingAutoCleanUp", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ChangeTrackingEnabled", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ChangeTrackingRetentionPeriod", true);
                XmlSerializationHelper.GetPropertyCached<RetentionPeriodUnits>(reader, this, options, "ChangeTrackingRetentionPeriodUnits", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "CloseCursorsOnCommitEnabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CompatibilityLevel", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ConcatenateNullYieldsNull", true);
                XmlSerializationHelper.GetPropertyCached<ContainmentType>(reader, this, options, "ContainmentType", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "DatabaseGuid", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DatabaseSnapshotBaseName", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "DataSpaceUsage", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DateCorrelationOptimization", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DboLogin", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultFileGroup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultFileStreamFileGroup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultFullTextCatalog", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultSchema", true);
                XmlSerializationHelper.GetPropertyCached<DelayedDurability>(reader, this, options, "DelayedDurability", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "EncryptionEnabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FilestreamDirectoryName", true);
                XmlSerializationHelper.GetPropertyCached<FilestreamNonTransactedAccessType>(reader, this, options, "FilestreamNonTransactedAccess", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasFileInCloud", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasMemoryOptimizedObjects", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HonorBrokerPriority", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "IndexSpaceUsage", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsAccessible", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDatabaseSnapshot", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDatabaseSnapshotBase", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbAccessAdmin", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbBackupOperator", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbDatareader", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbDatawriter", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbDdlAdmin", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbDenyDatareader", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbDenyDatawriter", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbOwner", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbSecurityAdmin", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFullTextEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMailHost", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsManagementDataWarehouse", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMirroringEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsParameterizationForced", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsReadCommittedSnapshotOn", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsUpdateable", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastBackupDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastDifferentialBackupDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastLogBackupDate", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "LocalCursorsDefault", true);
                XmlSerializationHelper.GetPropertyCached<LogReuseWaitStatus>(reader, this, options, "LogReuseWaitStatus", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "MemoryAllocatedToMemoryOptimizedObjectsInKB", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "MemoryUsedByMemoryOptimizedObjectsInKB", true);
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "MirroringFailoverLogSequenceNumber", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "MirroringID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MirroringPartner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MirroringPartnerInstance", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MirroringRedoQueueMaxSize", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MirroringRoleSequence", true);
                XmlSerializationHelper.GetPropertyCached<MirroringSafetyLevel>(reader, this, options, "MirroringSafetyLevel", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MirroringSafetySequence", true);
                XmlSerializationHelper.GetPropertyCached<MirroringStatus>(reader, this, options, "MirroringStatus", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MirroringTimeout", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MirroringWitness", true);
                XmlSerializationHelper.GetPropertyCached<MirroringWitnessStatus>(reader, this, options, "MirroringWitnessStatus", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NestedTriggersEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NumericRoundAbortEnabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<PageVerify>(reader, this, options, "PageVerify", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PrimaryFilePath", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifiersEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ReadOnly", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "RecoveryForkGuid", true);
                XmlSerializationHelper.GetPropertyCached<RecoveryModel>(reader, this, options, "RecoveryModel", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "RecursiveTriggersEnabled", true);
                XmlSerializationHelper.GetPropertyCached<ReplicationOptions>(reader, this, options, "ReplicationOptions", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "ServiceBrokerGuid", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "Size", true);
                XmlSerializationHelper.GetPropertyCached<SnapshotIsolationState>(reader, this, options, "SnapshotIsolationState", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "SpaceAvailable", true);
                XmlSerializationHelper.GetPropertyCached<DatabaseStatus>(reader, this, options, "Status", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "TargetRecoveryTime", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TransformNoiseWords", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Trustworthy", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "TwoDigitYearCutoff", true);
                XmlSerializationHelper.GetPropertyCached<DatabaseUserAccess>(reader, this, options, "UserAccess", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "UserName", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Version", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDbManager", true);
                // "IsFederationMember" is requested here even though this class has no property or
                // ToXml attribute for it.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFederationMember", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsLoginManager", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DatabaseOwnershipChaining", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsVarDecimalStorageFormatEnabled", true);
                // "Name" is requested with the other scalar keys, so the Name override can be
                // served from the reader.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn is requested with a null factory, unlike the child objects below, which
                // receive empty defaults.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Each child object is requested with a factory that builds an empty wrapper with
                // a null SMO object and this database as parent. This gives the getters, which
                // pass null, an object to return for keys the reader may not hold.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DatabaseOptions>(reader, this, options, "DatabaseOptions", () => new DatabaseOptions(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SynonymCollection>(reader, this, options, "Synonyms", () => new SynonymCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SequenceCollection>(reader, this, options, "Sequences", () => new SequenceCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<TableCollection>(reader, this, options, "Tables", () => new TableCollection(null, this));
                // The snapshot default for StoredProcedures hard-codes false as its third argument
                // instead of reading IsSystemObject.
                XmlSerializationHelper.GetPropertyObjectCached<StoredProcedureCollection>(reader, this, options, "StoredProcedures", () => new StoredProcedureCollection(null, this, false));
                XmlSerializationHelper.GetPropertyObjectCached<SqlAssemblyCollection>(reader, this, options, "Assemblies", () => new SqlAssemblyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedTypeCollection>(reader, this, options, "UserDefinedTypes", () => new UserDefinedTypeCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedAggregateCollection>(reader, this, options, "UserDefinedAggregates", () => new UserDefinedAggregateCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<FullTextCatalogCollection>(reader, this, options, "FullTextCatalogs", () => new FullTextCatalogCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<FullTextStopListCollection>(reader, this, options, "FullTextStopLists", () => new FullTextStopListCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SearchPropertyListCollection>(reader, this, options, "SearchPropertyLists", () => new SearchPropertyListCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<CertificateCollection>(reader, this, options, "Certificates", () => new CertificateCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SymmetricKeyCollection>(reader, this, options, "SymmetricKeys", () => new SymmetricKeyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<AsymmetricKeyCollection>(reader, this, options, "AsymmetricKeys", () => new AsymmetricKeyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DatabaseEncryptionKey>(reader, this, options, "DatabaseEncryptionKey", () => new DatabaseEncryptionKey(null, this));
                // ExtendedStoredProcedures, UserDefinedFunctions and Views also pass false here,
                // which the live getters would pass only for system databases.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedStoredProcedureCollection>(reader, this, options, "ExtendedStoredProcedures", () => new ExtendedStoredProcedureCollection(null, this, false));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedFunctionCollection>(reader, this, options, "UserDefinedFunctions", () => new UserDefinedFunctionCollection(null, this, false));
                XmlSerializationHelper.GetPropertyObjectCached<ViewCollection>(reader, this, options, "Views", () => new ViewCollection(null, this, false));
                XmlSerializationHelper.GetPropertyObjectCached<UserCollection>(reader, this, options, "Users", () => new UserCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DatabaseAuditSpecificationCollection>(reader, this, options, "DatabaseAuditSpecifications", () => new DatabaseAuditSpecificationCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SchemaCollection>(reader, this, options, "Schemas", () => new SchemaCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DatabaseRoleCollection>(reader, this, options, "Roles", () => new DatabaseRoleCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ApplicationRoleCollection>(reader, this, options, "ApplicationRoles", () => new ApplicationRoleCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<LogFileCollection>(reader, this, options, "LogFiles", () => new LogFileCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<FileGroupCollection>(reader, this, options, "FileGroups", () => new FileGroupCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<PlanGuideCollection>(reader, this, options, "PlanGuides", () => new PlanGuideCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DefaultCollection>(reader, this, options, "Defaults", () => new DefaultCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<RuleCollection>(reader, this, options, "Rules", () => new RuleCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedDataTypeCollection>(reader, this, options, "UserDefinedDataTypes", () => new UserDefinedDataTypeCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<UserDefinedTableTypeCollection>(reader, this, options, "UserDefinedTableTypes", () => new UserDefinedTableTypeCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<XmlSchemaCollectionCollection>(reader, this, options, "XmlSchemaCollections", () => new XmlSchemaCollectionCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<PartitionFunctionCollection>(reader, this, options, "PartitionFunctions", () => new PartitionFunctionCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<PartitionSchemeCollection>(reader, this, options, "PartitionSchemes", () => new PartitionSchemeCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<MasterKey>(reader, this, options, "MasterKey", () => new MasterKey(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<DatabaseDdlTriggerCollection>(reader, this, options, "Triggers", () => new DatabaseDdlTriggerCollection(null, this));
                // The two language objects are requested through the Sub variant with UniqId.
                // Their key names, not their shared type, are what keep them apart.
                XmlSerializationHelper.GetPropertyObjectCachedSub<DefaultLanguage>(reader, this, UniqId, options, "DefaultLanguage", () => new DefaultLanguage(null, this));
                XmlSerializationHelper.GetPropertyObjectCachedSub<DefaultLanguage>(reader, this, UniqId, options, "DefaultFullTextLanguage", () => new DefaultLanguage(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServiceBroker>(reader, this, options, "ServiceBroker", () => new ServiceBroker(null, this));
                // SqlPropertyCollection takes this object first and null second, the reverse of
                // the argument order used by the other factories.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new Common.ServerLoader.SqlPropertyCollection(this, null));
            }

            // Reached on every call with a non-null reader, whether or not the load ran this time.
            return true;
        }
    }
}
