/*
 * Exposes the state of one database replica, taken either from a live SMO DatabaseReplicaState or
 * from an XML snapshot written earlier, and writes that state back out as XML. Every property
 * getter first calls InternalLoad with the shared m_reader. When a reader is present, the value
 * comes from XmlSerializationHelper's snapshot cache; otherwise GetProperty reads it from the
 * wrapped SMO object. Snapshot mode depends on FromXml, the only method here that sets m_reader
 * and m_parentId. InternalLoad reads every key in one pass on its first successful call, so that
 * call's options govern the pass, and ToXml reads values back through the same getters.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;
using System;
using System.Xml;
using System.Data.SqlClient;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerLoader 
{
    /// <summary>
    /// This is a snapshot-capable wrapper around the SMO type of the same name. The generic
    /// argument ties the base class's GetProperty lambdas to that SMO type, and the full namespace
    /// is needed because this class shares its name.
    /// </summary>
    public class DatabaseReplicaState : 
        SqlScriptableObject<Microsoft.SqlServer.Management.Smo.DatabaseReplicaState>
    {
        /// <summary>
        /// Wraps an existing SMO object under its parent. Until FromXml supplies a reader, every
        /// getter falls back to GetProperty on this object.
        /// </summary>
        internal DatabaseReplicaState(Microsoft.SqlServer.Management.Smo.DatabaseReplicaState OriginalObject, SqlObjectBase Parent) 
            : base(OriginalObject, Parent) { }

        /// <summary>
        /// Creates an instance without passing any SMO object in. Its values come from a snapshot
        /// only after FromXml has set a reader.
        /// </summary>
        public DatabaseReplicaState()
            : base() { }

        /// <summary>
        /// This getter shows the path every getter shares. If m_reader is null, InternalLoad
        /// returns false and the lambda reads the SMO property. With a reader and m_loaded false,
        /// the first call makes 42 reads (UniqId, 39 attribute keys, Urn, Properties), returns
        /// true, and this key is then fetched from the cache. Later getters go straight to their
        /// cached key.
        /// </summary>
        public string AvailabilityDatabaseName { 
            get 
            {
                // Getters pass the lazy-load template rather than the options FromXml received. If
                // a getter triggers the first load, this template is what the whole one-pass read
                // runs with.
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // This key must match the attribute name ToXml writes and the name
                    // InternalLoad reads. If they differ, the value does not survive a write and
                    // reload.
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityDatabaseName");
                }
                else return GetProperty<string>(x => x.AvailabilityDatabaseName);
            }
        }

        /// <summary>
        /// The name AvailabilityDateabaseId is used as it stands in the getter key, the SMO lambda,
        /// ToXml and InternalLoad. All four must stay identical for the value to round-trip.
        /// </summary>
        public Guid AvailabilityDateabaseId { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityDateabaseId");
                }
                else return GetProperty<Guid>(x => x.AvailabilityDateabaseId);
            }
        }

        public Guid AvailabilityGroupId { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityGroupId");
                }
                else return GetProperty<Guid>(x => x.AvailabilityGroupId);
            }
        }

        public string AvailabilityGroupName { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityGroupName");
                }
                else return GetProperty<string>(x => x.AvailabilityGroupName);
            }
        }

        public Guid AvailabilityReplicaId { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityReplicaId");
                }
                else return GetProperty<Guid>(x => x.AvailabilityReplicaId);
            }
        }

        public string AvailabilityReplicaServerName { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityReplicaServerName");
                }
                else return GetProperty<string>(x => x.AvailabilityReplicaServerName);
            }
        }

        /// <summary>
        /// DatabaseId and EstimatedDataLoss are the only int values. Each uses int as its type
        /// argument in all three places that handle its key.
        /// </summary>
        public int DatabaseId { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseId");
                }
                else return GetProperty<int>(x => x.DatabaseId);
            }
        }

        /// <summary>
        /// LSNs are typed decimal in this getter, in ToXml's GetValueSafe call and in InternalLoad.
        /// </summary>
        public decimal EndOfLogLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndOfLogLSN");
                }
                else return GetProperty<decimal>(x => x.EndOfLogLSN);
            }
        }

        public int EstimatedDataLoss { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EstimatedDataLoss");
                }
                else return GetProperty<int>(x => x.EstimatedDataLoss);
            }
        }

        /// <summary>
        /// EstimatedRecoveryTime and SynchronizationPerformance are the two double values, and
        /// their type arguments agree wherever their keys are handled.
        /// </summary>
        public double EstimatedRecoveryTime { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EstimatedRecoveryTime");
                }
                else return GetProperty<double>(x => x.EstimatedRecoveryTime);
            }
        }

        /// <summary>
        /// Rates and queue sizes are typed long, here and in LogSendQueueSize, LogSendRate,
        /// RedoQueueSize and RedoRate.
        /// </summary>
        public long FileStreamSendRate { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileStreamSendRate");
                }
                else return GetProperty<long>(x => x.FileStreamSendRate);
            }
        }

        public bool IsFailoverReady { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFailoverReady");
                }
                else return GetProperty<bool>(x => x.IsFailoverReady);
            }
        }

        public bool IsJoined { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsJoined");
                }
                else return GetProperty<bool>(x => x.IsJoined);
            }
        }

        public bool IsLocal { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsLocal");
                }
                else return GetProperty<bool>(x => x.IsLocal);
            }
        }

        public bool IsSuspended { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSuspended");
                }
                else return GetProperty<bool>(x => x.IsSuspended);
            }
        }

        /// <summary>
        /// From here, each LSN property is followed by a DateTime property for the same stage:
        /// commit, hardened, received, redone and sent. Each value in a pair is fetched by its own
        /// key.
        /// </summary>
        public decimal LastCommitLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastCommitLSN");
                }
                else return GetProperty<decimal>(x => x.LastCommitLSN);
            }
        }

        public DateTime LastCommitTime { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastCommitTime");
                }
                else return GetProperty<DateTime>(x => x.LastCommitTime);
            }
        }

        public decimal LastHardenedLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastHardenedLSN");
                }
                else return GetProperty<decimal>(x => x.LastHardenedLSN);
            }
        }

        public DateTime LastHardenedTime { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastHardenedTime");
                }
                else return GetProperty<DateTime>(x => x.LastHardenedTime);
            }
        }

        public decimal LastReceivedLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastReceivedLSN");
                }
                else return GetProperty<decimal>(x => x.LastReceivedLSN);
            }
        }

        public DateTime LastReceivedTime { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastReceivedTime");
                }
                else return GetProperty<DateTime>(x => x.LastReceivedTime);
            }
        }

        public decimal LastRedoneLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRedoneLSN");
                }
                else return GetProperty<decimal>(x => x.LastRedoneLSN);
            }
        }

        public DateTime LastRedoneTime { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRedoneTime");
                }
                else return GetProperty<DateTime>(x => x.LastRedoneTime);
            }
        }

        public decimal LastSentLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastSentLSN");
                }
                else return GetProperty<decimal>(x => x.LastSentLSN);
            }
        }

        public DateTime LastSentTime { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastSentTime");
                }
                else return GetProperty<DateTime>(x => x.LastSentTime);
            }
        }

        public long LogSendQueueSize { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LogSendQueueSize");
                }
                else return GetProperty<long>(x => x.LogSendQueueSize);
            }
        }

        public long LogSendRate { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LogSendRate");
                }
                else return GetProperty<long>(x => x.LogSendRate);
            }
        }

        public decimal RecoveryLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecoveryLSN");
                }
                else return GetProperty<decimal>(x => x.RecoveryLSN);
            }
        }

        public long RedoQueueSize { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RedoQueueSize");
                }
                else return GetProperty<long>(x => x.RedoQueueSize);
            }
        }

        public long RedoRate { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RedoRate");
                }
                else return GetProperty<long>(x => x.RedoRate);
            }
        }

        /// <summary>
        /// On the live path, the SMO value is cast to the declared enum type. The snapshot path
        /// asks the helper for that type directly. ReplicaRole and SynchronizationState follow the
        /// same pattern.
        /// </summary>
        public AvailabilityReplicaAvailabilityMode ReplicaAvailabilityMode { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaAvailabilityMode>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReplicaAvailabilityMode");
                }
                else return GetProperty<AvailabilityReplicaAvailabilityMode>(x => (AvailabilityReplicaAvailabilityMode)x.ReplicaAvailabilityMode);
            }
        }

        public AvailabilityReplicaRole ReplicaRole { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRole>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReplicaRole");
                }
                else return GetProperty<AvailabilityReplicaRole>(x => (AvailabilityReplicaRole)x.ReplicaRole);
            }
        }

        /// <summary>
        /// Unlike the neighbouring enum properties, the live path returns the SMO value without a
        /// cast, so its type already matches the declared return type.
        /// </summary>
        public DatabaseReplicaSuspendReason SuspendReason { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DatabaseReplicaSuspendReason>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SuspendReason");
                }
                else return GetProperty<DatabaseReplicaSuspendReason>(x => x.SuspendReason);
            }
        }

        /// <summary>
        /// From here down the lambda parameter is named X. It is still the wrapped SMO object that
        /// GetProperty passes in.
        /// </summary>
        public double SynchronizationPerformance { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SynchronizationPerformance");
                }
                else return GetProperty<double>(X => X.SynchronizationPerformance);
            }
        }

        public AvailabilityDatabaseSynchronizationState SynchronizationState { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<AvailabilityDatabaseSynchronizationState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SynchronizationState");
                }
                else return GetProperty<AvailabilityDatabaseSynchronizationState>(X => (AvailabilityDatabaseSynchronizationState)X.SynchronizationState);
            }
        }

        public decimal TruncationLSN { 
            get 
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TruncationLSN");
                }
                else return GetProperty<decimal>(X => X.TruncationLSN);
            }
        }

        /// <summary>
        /// With a snapshot, Name returns the stored Name attribute. On the live path it never
        /// consults the SMO object and always gives the fixed text DatabaseReplicaState. That fixed
        /// text is also what ToXml writes as Name for a live object.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }
                else return "DatabaseReplicaState";
            }
        }

        /// <summary>
        /// Produces the script through the base GenerateScript. ToXml calls this parameterless form
        /// when its options ask for the script.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }
        /// <summary>
        /// Passes caller-chosen generator options through to GenerateScript unchanged.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Binds this object to a snapshot. Unless ForceLoad is set, this only stores the reader
        /// and parentId, and the values are read on first property access.
        /// </summary>
        public override void FromXml(SnapReader reader,
                             SnapOptions options,
                             int parentId)
        {
            // Setting m_reader is what moves every getter from the live SMO path to the snapshot
            // path.
            this.m_reader = reader;
            this.m_parentId = parentId;
            // With ForceLoad, the one-pass load runs now with the caller's options. Because
            // m_loaded then blocks further passes, the getters' lazy-load template is used only
            // for their individual key reads.
            if (options.ForceLoad) InternalLoad(this.m_reader, options);
        }

        /// <summary>
        /// Writes one element under parentId, then optional entries tied to UniqId. Values go
        /// through the public getters, so a snapshot-bound object re-serializes its cached values
        /// and a live one queries SMO.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
                // Each lambda defers the getter call into GetValueSafe, so the getter runs inside
                // that helper rather than before the helper is called.
                XmlSerializationHelper.WriteAttributeString(w, "AvailabilityDatabaseName", 
                    this.GetValueSafe<string>(() => AvailabilityDatabaseName));


                XmlSerializationHelper.WriteAttributeString(w, "AvailabilityDateabaseId", 
                    this.GetValueSafe<Guid>(() => AvailabilityDateabaseId));


                XmlSerializationHelper.WriteAttributeString(w, "AvailabilityGroupId", 
                    this.GetValueSafe<Guid>(() => AvailabilityGroupId));


                XmlSerializationHelper.WriteAttributeString(w, "AvailabilityGroupName", 
                    this.GetValueSafe<string>(() => AvailabilityGroupName));


                XmlSerializationHelper.WriteAttributeString(w, "AvailabilityReplicaId", 
                    this.GetValueSafe<Guid>(() => AvailabilityReplicaId));


                XmlSerializationHelper.WriteAttributeString(w, "AvailabilityReplicaServerName", 
                    this.GetValueSafe<string>(() => AvailabilityReplicaServerName));


                XmlSerializationHelper.WriteAttributeString(w, "DatabaseId", 
                    this.GetValueSafe<int>(() => DatabaseId));


                XmlSerializationHelper.WriteAttributeString(w, "EndOfLogLSN", 
                    this.GetValueSafe<decimal>(() => EndOfLogLSN));


                XmlSerializationHelper.WriteAttributeString(w, "EstimatedDataLoss", 
                    this.GetValueSafe<int>(() => EstimatedDataLoss));


                XmlSerializationHelper.WriteAttributeString(w, "EstimatedRecoveryTime", 
                    this.GetValueSafe<double>(() => EstimatedRecoveryTime));


                XmlSerializationHelper.WriteAttributeString(w, "FileStreamSendRate", 
                    this.GetValueSafe<long>(() => FileStreamSendRate));


                XmlSerializationHelper.WriteAttributeString(w, "IsFailoverReady", 
                    this.GetValueSafe<bool>(() => IsFailoverReady));


                XmlSerializationHelper.WriteAttributeString(w, "IsJoined", 
                    this.GetValueSafe<bool>(() => IsJoined));


                XmlSerializationHelper.WriteAttributeString(w, "IsLocal", 
                    this.GetValueSafe<bool>(() => IsLocal));


                XmlSerializationHelper.WriteAttributeString(w, "IsSuspended", 
                    this.GetValueSafe<bool>(() => IsSuspended));


                XmlSerializationHelper.WriteAttributeString(w, "LastCommitLSN", 
                    this.GetValueSafe<decimal>(() => LastCommitLSN));


                XmlSerializationHelper.WriteAttributeString(w, "LastCommitTime", 
                    this.GetValueSafe<DateTime>(() => LastCommitTime));


                XmlSerializationHelper.WriteAttributeString(w, "LastHardenedLSN", 
                    this.GetValueSafe<decimal>(() => LastHardenedLSN));


                XmlSerializationHelper.WriteAttributeString(w, "LastHardenedTime", 
                    this.GetValueSafe<DateTime>(() => LastHardenedTime));


                XmlSerializationHelper.WriteAttributeString(w, "LastReceivedLSN", 
                    this.GetValueSafe<decimal>(() => LastReceivedLSN));


                XmlSerializationHelper.WriteAttributeString(w, "LastReceivedTime", 
                    this.GetValueSafe<DateTime>(() => LastReceivedTime));


                XmlSerializationHelper.WriteAttributeString(w, "LastRedoneLSN", 
                    this.GetValueSafe<decimal>(() => LastRedoneLSN));


                XmlSerializationHelper.WriteAttributeString(w, "LastRedoneTime", 
                    this.GetValueSafe<DateTime>(() => LastRedoneTime));


                XmlSerializationHelper.WriteAttributeString(w, "LastSentLSN", 
                    this.GetValueSafe<decimal>(() => LastSentLSN));


                XmlSerializationHelper.WriteAttributeString(w, "LastSentTime", 
                    this.GetValueSafe<DateTime>(() => LastSentTime));


                XmlSerializationHelper.WriteAttributeString(w, "LogSendQueueSize", 
                    this.GetValueSafe<long>(() => LogSendQueueSize));


                XmlSerializationHelper.WriteAttributeString(w, "LogSendRate", 
                    this.GetValueSafe<long>(() => LogSendRate));


                XmlSerializationHelper.WriteAttributeString(w, "RecoveryLSN", 
                    this.GetValueSafe<decimal>(() => RecoveryLSN));


                XmlSerializationHelper.WriteAttributeString(w, "RedoQueueSize", 
                    this.GetValueSafe<long>(() => RedoQueueSize));


                XmlSerializationHelper.WriteAttributeString(w, "RedoRate", 
                    this.GetValueSafe<long>(() => RedoRate));


                XmlSerializationHelper.WriteAttributeString(w, "ReplicaAvailabilityMode", 
                    this.GetValueSafe<AvailabilityReplicaAvailabilityMode>(() => ReplicaAvailabilityMode));


                XmlSerializationHelper.WriteAttributeString(w, "ReplicaRole", 
                    this.GetValueSafe<AvailabilityReplicaRole>(() => ReplicaRole));


                XmlSerializationHelper.WriteAttributeString(w, "SuspendReason", 
                    this.GetValueSafe<DatabaseReplicaSuspendReason>(() => SuspendReason));


                XmlSerializationHelper.WriteAttributeString(w, "SynchronizationPerformance", 
                    this.GetValueSafe<double>(() => SynchronizationPerformance));


                XmlSerializationHelper.WriteAttributeString(w, "SynchronizationState", 
                    this.GetValueSafe<AvailabilityDatabaseSynchronizationState>(() => SynchronizationState));


                XmlSerializationHelper.WriteAttributeString(w, "TruncationLSN", 
                    this.GetValueSafe<decimal>(() => TruncationLSN));


                // For a live object, Name yields the fixed text from its override, not a value
                // read from SMO.
                XmlSerializationHelper.WriteAttributeString(w, "Name", 
                    this.GetValueSafe<string>(() => Name));


                // State and UserData are inherited members with no getters in this class. They are
                // written here and read back by InternalLoad under these same keys.
                XmlSerializationHelper.WriteAttributeString(w, "State", 
                    this.GetValueSafe<SQLState>(() => State));


                XmlSerializationHelper.WriteAttributeString(w, "UserData", 
                    this.GetValueSafe<Object>(() => UserData));
            // The script, Urn and Properties are written after this element closes and are linked
            // to it through UniqId.
            WriteEndElement(w);

            // Script lines are stored under the AxScript key. They are generated with the default
            // options, whatever other settings options carries.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            // The null-conditional calls skip Urn or Properties when either is absent, so nothing
            // is written for it.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when reader is null, which sends the calling getter to the live SMO
        /// path. Otherwise it returns true, loading first if it has not loaded yet.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;

            // m_loaded makes the bulk read happen at most once per object, whatever options later
            // calls pass.
            if (this.m_loaded == false)
            {
                // The flag is set before any read. A call that re-enters while the reads are in
                // progress therefore returns true at once instead of starting another pass.
                m_loaded = true;
                
                // UniqId is read first and stored on the object. ToXml uses it as the parent id
                // for the script, Urn and Properties entries.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // These reads cover each attribute ToXml writes, in the same order. Their return
                // values are discarded because each getter fetches its value again by key.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AvailabilityDatabaseName");
                XmlSerializationHelper.GetPropertyCached<Guid>(reader, this, options, "AvailabilityDateabaseId");
                XmlSerializationHelper.GetPropertyCached<Guid>(reader, this, options, "AvailabilityGroupId");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AvailabilityGroupName");
                XmlSerializationHelper.GetPropertyCached<Guid>(reader, this, options, "AvailabilityReplicaId");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AvailabilityReplicaServerName");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "DatabaseId");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "EndOfLogLSN");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "EstimatedDataLoss");
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "EstimatedRecoveryTime");
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "FileStreamSendRate");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFailoverReady");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsJoined");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsLocal");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSuspended");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "LastCommitLSN");
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastCommitTime");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "LastHardenedLSN");
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastHardenedTime");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "LastReceivedLSN");
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastReceivedTime");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "LastRedoneLSN");
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastRedoneTime");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "LastSentLSN");
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastSentTime");
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "LogSendQueueSize");
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "LogSendRate");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "RecoveryLSN");
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "RedoQueueSize");
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "RedoRate");
                XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaAvailabilityMode>(reader, this, options, "ReplicaAvailabilityMode");
                XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRole>(reader, this, options, "ReplicaRole");
                XmlSerializationHelper.GetPropertyCached<DatabaseReplicaSuspendReason>(reader, this, options, "SuspendReason");
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "SynchronizationPerformance");
                XmlSerializationHelper.GetPropertyCached<AvailabilityDatabaseSynchronizationState>(reader, this, options, "SynchronizationState");
                XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "TruncationLSN");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData");
                // Urn and Properties are objects rather than attributes, so they go through the
                // object variant of the helper.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                // The factory creates a SqlPropertyCollection bound to this object. The helper
                // alone decides whether and when to call it.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
            }
            // Returning true also covers the already-loaded case, so every getter after the first
            // goes straight to its cached key.
            return true;
        }
    }
}
