/*
 * Wraps an SMO availability replica so that each of its properties can come from either of two
 * sources: the live SMO object, or a stored XML snapshot. It can also write those properties back
 * out as XML. Every getter first asks InternalLoad whether a snapshot reader is attached. If one
 * is, the getter reads the named value through XmlSerializationHelper; if not, it gives the base
 * GetProperty a lambda that picks the value off the SMO AvailabilityReplica. FromXml must run
 * before the snapshot path can be taken, because it stores the reader in m_reader; InternalLoad
 * then does a one-time bulk read guarded by m_loaded. ToXml writes one element whose attributes
 * follow the same order as that bulk read, then the optional script, the Urn, the property
 * collection and the routing list, each tied to this object through UniqId.
 */
namespace SelsaRen.Common.ServerLoader {
    using System;
    using System.Collections.Specialized;
    using System.Xml;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;
    using Microsoft.SqlServer.Management.Smo.Agent;
    using Microsoft.SqlServer.Management.Smo.Broker;
    using SelsaRen.Common.Core.Shared;


    /// <summary>
    /// Each property below follows the same two-way pattern, and ToXml and InternalLoad each list
    /// the same names in the same order. When adding a property, add it to the getters, to the
    /// attribute writes in ToXml and to the bulk read in InternalLoad together, using the same
    /// string key, or a snapshot written by ToXml will not be read back under that name.
    /// </summary>
    public class AvailabilityReplica : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.AvailabilityReplica>, ISqlObject, ISqlScriptableObject {
      /// <summary>
      /// Used when wrapping a live SMO replica; the SMO object and the parent are handed to the
      /// base class, and values come from the SMO side for as long as no reader has been set
      /// through FromXml.
      /// </summary>
      internal  AvailabilityReplica(Microsoft.SqlServer.Management.Smo.AvailabilityReplica OriginalObject, SqlObjectBase Parent) : 
              base(OriginalObject, Parent) {
      }
      /// <summary>
      /// Creates an instance with no SMO object passed in; such an instance is meant to be filled
      /// from a snapshot through FromXml, after which the getters take the reader path.
      /// </summary>
      public AvailabilityReplica() {
      }
      /// <summary>
      /// The snapshot branch and the SMO branch return the same type, so callers cannot tell which
      /// source a value came from.
      /// </summary>
      public AvailabilityReplicaAvailabilityMode AvailabilityMode { 
          get {
            // InternalLoad returns true whenever m_reader is non-null, even when the bulk read
            // already ran, so this test really asks "is a snapshot attached?". The lazy-load
            // template options are used here, so if FromXml did not force a load, the first getter
            // call does the bulk read with these options instead of the caller's.
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaAvailabilityMode>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityMode", true);
            }
            // Reached only while m_reader is null; the lambda is not run here but passed to the
            // base GetProperty, which decides how to apply it to the wrapped SMO object.
            return this.GetProperty<AvailabilityReplicaAvailabilityMode>(((x) => {
                return (AvailabilityReplicaAvailabilityMode)x.AvailabilityMode;
            }));
          }
      }
      /// <summary>
      /// Same two-way read as AvailabilityMode. Example: after FromXml(reader, options with
      /// ForceLoad false, 5), the first read of BackupPriority calls InternalLoad, which sets
      /// m_loaded, sets UniqId and reads every property, then returns true. The getter then asks
      /// for "BackupPriority" again by name. A second read skips the bulk block and goes straight
      /// to the named lookup.
      /// </summary>
      public int BackupPriority { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BackupPriority", true);
            }
            return this.GetProperty<int>(((x) => {
                return x.BackupPriority;
            }));
          }
      }
      public AvailabilityReplicaConnectionModeInPrimaryRole ConnectionModeInPrimaryRole { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaConnectionModeInPrimaryRole>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConnectionModeInPrimaryRole", true);
            }
            return this.GetProperty<AvailabilityReplicaConnectionModeInPrimaryRole>(((x) => {
                return (AvailabilityReplicaConnectionModeInPrimaryRole)x.ConnectionModeInPrimaryRole;
            }));
          }
      }
      public AvailabilityReplicaConnectionModeInSecondaryRole ConnectionModeInSecondaryRole { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaConnectionModeInSecondaryRole>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConnectionModeInSecondaryRole", true);
            }
            return this.GetProperty<AvailabilityReplicaConnectionModeInSecondaryRole>(((x) => {
                return (AvailabilityReplicaConnectionModeInSecondaryRole)x.ConnectionModeInSecondaryRole;
            }));
          }
      }
      public AvailabilityReplicaConnectionState ConnectionState { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaConnectionState>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConnectionState", true);
            }
            return this.GetProperty<AvailabilityReplicaConnectionState>(((x) => {
                return (AvailabilityReplicaConnectionState)x.ConnectionState;
            }));
          }
      }
      public DateTime CreateDate { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
            }
            return this.GetProperty<DateTime>(((x) => {
                return x.CreateDate;
            }));
          }
      }
      public DateTime DateLastModified { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
            }
            return this.GetProperty<DateTime>(((x) => {
                return x.DateLastModified;
            }));
          }
      }
      public string EndpointUrl { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndpointUrl", true);
            }
            return this.GetProperty<string>(((x) => {
                return x.EndpointUrl;
            }));
          }
      }
      public AvailabilityReplicaFailoverMode FailoverMode { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaFailoverMode>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FailoverMode", true);
            }
            return this.GetProperty<AvailabilityReplicaFailoverMode>(((x) => {
                return (AvailabilityReplicaFailoverMode)x.FailoverMode;
            }));
          }
      }
      public AvailabilityReplicaJoinState JoinState { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaJoinState>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JoinState", true);
            }
            return this.GetProperty<AvailabilityReplicaJoinState>(((x) => {
                return (AvailabilityReplicaJoinState)x.JoinState;
            }));
          }
      }
      public string LastConnectErrorDescription { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastConnectErrorDescription", true);
            }
            return this.GetProperty<string>(((x) => {
                return x.LastConnectErrorDescription;
            }));
          }
      }
      public int LastConnectErrorNumber { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastConnectErrorNumber", true);
            }
            return this.GetProperty<int>(((x) => {
                return x.LastConnectErrorNumber;
            }));
          }
      }
      public DateTime LastConnectErrorTimestamp { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastConnectErrorTimestamp", true);
            }
            return this.GetProperty<DateTime>(((x) => {
                return x.LastConnectErrorTimestamp;
            }));
          }
      }
      public ClusterMemberState MemberState { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<ClusterMemberState>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MemberState", true);
            }
            return this.GetProperty<ClusterMemberState>(((x) => {
                return x.MemberState;
            }));
          }
      }
      public AvailabilityReplicaOperationalState OperationalState { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaOperationalState>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OperationalState", true);
            }
            return this.GetProperty<AvailabilityReplicaOperationalState>(((x) => {
                return (AvailabilityReplicaOperationalState)x.OperationalState;
            }));
          }
      }
      public string Owner { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
            }
            return this.GetProperty<string>(((x) => {
                return x.Owner;
            }));
          }
      }
      public int QuorumVoteCount { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuorumVoteCount", true);
            }
            return this.GetProperty<int>(((x) => {
                return x.QuorumVoteCount;
            }));
          }
      }
      public string ReadonlyRoutingConnectionUrl { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReadonlyRoutingConnectionUrl", true);
            }
            return this.GetProperty<string>(((x) => {
                return x.ReadonlyRoutingConnectionUrl;
            }));
          }
      }
      /// <summary>
      /// Unlike the scalar properties, this collection is not part of InternalLoad's bulk read and
      /// is not written as an attribute; it is stored as a separate string collection keyed by
      /// UniqId.
      /// </summary>
      public System.Collections.Specialized.StringCollection ReadonlyRoutingList { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                // Looks the collection up by this object's UniqId, which is only set once
                // InternalLoad has run. The condition above calls InternalLoad first, so UniqId is
                // in place before this line.
                return XmlSerializationHelper.FromXmlStringCollection(this.m_reader, this, this.UniqId, "ReadonlyRoutingList");
            }
            return this.GetProperty<StringCollection>(((x) => {
                return x.ReadonlyRoutingList;
            }));
          }
      }
      public AvailabilityReplicaRole Role { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRole>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Role", true);
            }
            return this.GetProperty<AvailabilityReplicaRole>(((x) => {
                return (AvailabilityReplicaRole)x.Role;
            }));
          }
      }
      public AvailabilityReplicaRollupRecoveryState RollupRecoveryState { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRollupRecoveryState>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RollupRecoveryState", true);
            }
            return this.GetProperty<AvailabilityReplicaRollupRecoveryState>(((x) => {
                return (AvailabilityReplicaRollupRecoveryState)x.RollupRecoveryState;
            }));
          }
      }
      public AvailabilityReplicaRollupSynchronizationState RollupSynchronizationState { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRollupSynchronizationState>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RollupSynchronizationState", true);
            }
            return this.GetProperty<AvailabilityReplicaRollupSynchronizationState>(((x) => {
                return (AvailabilityReplicaRollupSynchronizationState)x.RollupSynchronizationState;
            }));
          }
      }
      public int SessionTimeout { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SessionTimeout", true);
            }
            return this.GetProperty<int>(((x) => {
                return x.SessionTimeout;
            }));
          }
      }
      /// <summary>
      /// The SMO UniqueId Guid is a replica property carried in the snapshot like any other; it is
      /// distinct from the integer UniqId used to link child XML sections to this element.
      /// </summary>
      public System.Guid UniqueId { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<Guid>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UniqueId", true);
            }
            return this.GetProperty<Guid>(((x) => {
                return x.UniqueId;
            }));
          }
      }
      /// <summary>
      /// Overrides the base Name so that it too can come from the snapshot; ToXml writes it under
      /// the "Name" attribute near the end of the list.
      /// </summary>
      public override string Name { 
          get {
            if ((this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad) == true)) {
                return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
            }
            return this.GetProperty<string>(((x) => {
                return x.Name;
            }));
          }
      }
      /// <summary>
      /// Both overloads pass straight through to the base GenerateScript; ToXml calls the
      /// parameterless one when IncludeScript is set.
      /// </summary>
      public System.Collections.Specialized.StringCollection Script() {
          return this.GenerateScript();
      }
      /// <summary>
      /// Same as the overload above, but the caller's ScriptGeneratorOptions go to GenerateScript.
      /// </summary>
      public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options) {
          return this.GenerateScript(Options);
      }
      /// <summary>
      /// Only records the reader and the parent id; nothing is read from the snapshot unless
      /// ForceLoad is set. Without ForceLoad, reading is deferred until the first getter call.
      /// </summary>
      public override void FromXml(SnapReader reader, SnapOptions options, int parentId) {
          this.m_reader = reader;
          this.m_parentId = parentId;
          // With ForceLoad the bulk read runs now with the caller's options. Without it, the later
          // lazy load uses SnapOptions.OptionsTemplateLazyLoad instead.
          if ((options.ForceLoad == true)) {
              this.InternalLoad(this.m_reader, options);
          }
      }
      /// <summary>
      /// Writes one element for this replica under parentId, then the sections that hang off
      /// UniqId. Because every value is read through the public getters, an object loaded from a
      /// snapshot writes back what it read, and a live object writes what SMO reports.
      /// </summary>
      public override void ToXml(XmlWriter w, int parentId, SnapOptions options) {
          // WriteStartElement takes the parent id, so the element is linked to its parent object
          // before any attribute is added.
          this.WriteStartElement(w, parentId);
          // Each getter call is wrapped in GetValueSafe rather than being called directly. The
          // attribute order from here down matches the order of the reads in InternalLoad.
          XmlSerializationHelper.WriteAttributeString(w, "AvailabilityMode", this.GetValueSafe(() => {
              return this.AvailabilityMode;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "BackupPriority", this.GetValueSafe(() => {
              return this.BackupPriority;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "ConnectionModeInPrimaryRole", this.GetValueSafe(() => {
              return this.ConnectionModeInPrimaryRole;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "ConnectionModeInSecondaryRole", this.GetValueSafe(() => {
              return this.ConnectionModeInSecondaryRole;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "ConnectionState", this.GetValueSafe(() => {
              return this.ConnectionState;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => {
              return this.CreateDate;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => {
              return this.DateLastModified;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "EndpointUrl", this.GetValueSafe(() => {
              return this.EndpointUrl;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "FailoverMode", this.GetValueSafe(() => {
              return this.FailoverMode;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "JoinState", this.GetValueSafe(() => {
              return this.JoinState;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "LastConnectErrorDescription", this.GetValueSafe(() => {
              return this.LastConnectErrorDescription;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "LastConnectErrorNumber", this.GetValueSafe(() => {
              return this.LastConnectErrorNumber;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "LastConnectErrorTimestamp", this.GetValueSafe(() => {
              return this.LastConnectErrorTimestamp;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "MemberState", this.GetValueSafe(() => {
              return this.MemberState;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "OperationalState", this.GetValueSafe(() => {
              return this.OperationalState;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => {
              return this.Owner;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "QuorumVoteCount", this.GetValueSafe(() => {
              return this.QuorumVoteCount;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "ReadonlyRoutingConnectionUrl", this.GetValueSafe(() => {
              return this.ReadonlyRoutingConnectionUrl;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "Role", this.GetValueSafe(() => {
              return this.Role;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "RollupRecoveryState", this.GetValueSafe(() => {
              return this.RollupRecoveryState;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "RollupSynchronizationState", this.GetValueSafe(() => {
              return this.RollupSynchronizationState;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "SessionTimeout", this.GetValueSafe(() => {
              return this.SessionTimeout;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "UniqueId", this.GetValueSafe(() => {
              return this.UniqueId;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => {
              return this.Name;
          }));
          // State and UserData are not declared in this class; they come from the base and are
          // read back in InternalLoad as SQLState and object.
          XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => {
              return this.State;
          }));
          XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => {
              return this.UserData;
          }));
          // The attributes must all be written before the element is closed. Everything after this
          // point is written as a separate section keyed by UniqId, not nested as attributes.
          this.WriteEndElement(w);
          // The generated script is stored only when the options ask for it, under the "AxScript"
          // name; a snapshot written without IncludeScript has no script section for this object.
          if ((options.IncludeScript == true)) {
              XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
          }
          // Urn and Properties are written only when non-null; on load, Urn is read with no
          // factory while Properties is given one.
          if ((this.Urn != null)) {
              this.Urn.ToXml(w, this.UniqId, options);
          }
          // The property collection writes its own XML using UniqId as the parent id, so it can be
          // matched to this object later.
          if ((this.Properties != null)) {
              this.Properties.ToXml(w, this.UniqId, options);
          }
          // Written with no null check of its own, after all other sections, using the same
          // "ReadonlyRoutingList" name and UniqId that the getter uses to read it back.
          XmlSerializationHelper.ToXmlStringCollection(w, this.ReadonlyRoutingList, "ReadonlyRoutingList", this.UniqId);
      }
      /// <summary>
      /// Returns false only when there is no reader, which sends every getter to the SMO branch.
      /// For any non-null reader it returns true, and the bulk read inside runs at most once per
      /// instance.
      /// </summary>
      protected override bool InternalLoad(SnapReader reader, SnapOptions options) {
          // A null reader means the object is backed by SMO rather than a snapshot.
          if ((reader == null)) {
              return false;
          }
          // The m_loaded flag keeps the bulk read from repeating on every property access. It is
          // not tied to a particular reader, so a later FromXml with a different reader does not
          // cause another bulk read on its own.
          if ((this.m_loaded == false)) {
              // The flag is set before the reads, so if one of them throws, the flag stays set and
              // later calls skip this block.
              this.m_loaded = true;
              // UniqId is read first and is the only value assigned here. It is also the only read
              // whose last argument is false. Later lookups of ReadonlyRoutingList and the
              // sections written by ToXml are keyed by it.
              this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
              // The values returned by this and the following reads are discarded; the calls are
              // made here for their effect on this object through XmlSerializationHelper. Getters
              // later ask for the same names again.
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaAvailabilityMode>(reader, this, options, "AvailabilityMode", true);
              XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "BackupPriority", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaConnectionModeInPrimaryRole>(reader, this, options, "ConnectionModeInPrimaryRole", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaConnectionModeInSecondaryRole>(reader, this, options, "ConnectionModeInSecondaryRole", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaConnectionState>(reader, this, options, "ConnectionState", true);
              XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
              XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
              XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "EndpointUrl", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaFailoverMode>(reader, this, options, "FailoverMode", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaJoinState>(reader, this, options, "JoinState", true);
              XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "LastConnectErrorDescription", true);
              XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LastConnectErrorNumber", true);
              XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastConnectErrorTimestamp", true);
              XmlSerializationHelper.GetPropertyCached<ClusterMemberState>(reader, this, options, "MemberState", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaOperationalState>(reader, this, options, "OperationalState", true);
              XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
              XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "QuorumVoteCount", true);
              XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ReadonlyRoutingConnectionUrl", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRole>(reader, this, options, "Role", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRollupRecoveryState>(reader, this, options, "RollupRecoveryState", true);
              XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRollupSynchronizationState>(reader, this, options, "RollupSynchronizationState", true);
              XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "SessionTimeout", true);
              XmlSerializationHelper.GetPropertyCached<Guid>(reader, this, options, "UniqueId", true);
              XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
              // State and UserData belong to the base class but are read in the same pass,
              // matching the attributes ToXml writes for them.
              XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
              XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
              // Urn and Properties are read as objects, not attribute values. Urn passes no
              // factory, while Properties passes one.
              XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
              // The factory builds an empty SqlPropertyCollection owned by this object, with null
              // as its second argument.
              XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => {
                  return new SqlPropertyCollection(this, null);
              });
          }
          // Reached both right after the bulk read and on every later call. The true result only
          // means a reader is attached, not that any particular property was found in it.
          return true;
      }
    }
}
