/*
 * Wraps a SQL Server Agent job server so the same object can be read either from a live SMO object
 * or from a saved XML snapshot, and can write itself back to that snapshot. Every public property
 * asks InternalLoad whether a snapshot reader is attached: with no reader it reads the wrapped SMO
 * object through GetProperty, and with a reader it reads the value cached from the snapshot.
 * FromXml attaches the reader and parent id, and InternalLoad fills the cache from it once, on
 * first need or at once when ForceLoad is set. ToXml writes the scalar values as attributes of one
 * element, then writes the child collections after it, keyed by UniqId.
 */
using System.Collections.Specialized;
using System.Xml;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Scalar values and child collections share one switch: the reader in m_reader, together with
	/// the m_loaded flag that InternalLoad sets.
	/// </summary>
	public class JobServer : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Agent.JobServer>, ISqlScriptableObject, ISqlObject
	{
		/// <summary>
		/// Live mode: the object wraps an existing SMO job server under the given parent, and while
		/// m_reader stays null every property reads from that SMO object.
		/// </summary>
		internal JobServer(Microsoft.SqlServer.Management.Smo.Agent.JobServer OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Leaves the object without a wrapped SMO object; values come from a snapshot only after
		/// FromXml has attached a reader.
		/// </summary>
		public JobServer()
		{
		}

		/// <summary>
		/// The reader test comes first on every access, so a getter never touches the SMO object
		/// once a snapshot is attached. After the first load, InternalLoad only checks m_loaded, so
		/// the test costs little on later reads.
		/// </summary>
		public string AgentDomainGroup => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.AgentDomainGroup) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AgentDomainGroup");
		public AgentLogLevels AgentLogLevel => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? (AgentLogLevels)this.GetProperty(x => x.AgentLogLevel) : XmlSerializationHelper.GetPropertyCached<AgentLogLevels>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AgentLogLevel");
		public AgentMailType AgentMailType => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? (AgentMailType)this.GetProperty(x => x.AgentMailType) : XmlSerializationHelper.GetPropertyCached<AgentMailType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AgentMailType");
		public int AgentShutdownWaitTime => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.AgentShutdownWaitTime) : XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AgentShutdownWaitTime");
		/// <summary>
		/// In live mode each access builds a new collection wrapper around the SMO collection, so
		/// two reads return different wrapper instances. In snapshot mode the cached collection
		/// object is returned instead.
		/// </summary>
		public AlertCategoryCollection AlertCategories => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new AlertCategoryCollection(this.GetProperty(X => X.AlertCategories), this) : XmlSerializationHelper.GetPropertyObjectCached<AlertCategoryCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AlertCategories", null);
		public AlertCollection Alerts => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new AlertCollection(this.GetProperty(x => x.Alerts), this) : XmlSerializationHelper.GetPropertyObjectCached<AlertCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Alerts", null);
		public AlertSystem AlertSystem => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new AlertSystem(this.GetProperty(x => x.AlertSystem), this) : XmlSerializationHelper.GetPropertyObjectCached<AlertSystem>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AlertSystem", null);

		public string DatabaseMailProfile => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.DatabaseMailProfile) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseMailProfile");
		public string ErrorLogFile => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.ErrorLogFile) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ErrorLogFile");
		public string HostLoginName => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.HostLoginName) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HostLoginName");
		public int IdleCpuDuration => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.IdleCpuDuration) : XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IdleCpuDuration");
		public int IdleCpuPercentage => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.IdleCpuPercentage) : XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IdleCpuPercentage");
		public bool IsCpuPollingEnabled => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.IsCpuPollingEnabled) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsCpuPollingEnabled");
		public JobCategoryCollection JobCategories => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new JobCategoryCollection(this.GetProperty(X => X.JobCategories), this) : XmlSerializationHelper.GetPropertyObjectCached<JobCategoryCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobCategories", null);
		public JobCollection Jobs => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new JobCollection(this.GetProperty(x => x.Jobs), this) : XmlSerializationHelper.GetPropertyObjectCached<JobCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Jobs", null);
		public JobServerType JobServerType => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.JobServerType) : XmlSerializationHelper.GetPropertyCached<JobServerType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobServerType");
		public string LocalHostAlias => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.LocalHostAlias) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocalHostAlias");
		/// <summary>
		/// The condition is written the other way round from its neighbours, but the outcome is the
		/// same: the snapshot value when a reader is attached, otherwise the SMO value.
		/// </summary>
		public int LoginTimeout => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LoginTimeout") : this.GetProperty(x => x.LoginTimeout);
		public int MaximumHistoryRows => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.MaximumHistoryRows) : XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumHistoryRows");
		public int MaximumJobHistoryRows => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.MaximumJobHistoryRows) : XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaximumJobHistoryRows");
		public string MsxAccountCredentialName => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.MsxAccountCredentialName) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MsxAccountCredentialName");
		public string MsxAccountName => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.MsxAccountName) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MsxAccountName");
		public string MsxServerName => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.MsxServerName) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MsxServerName");
		public string NetSendRecipient => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.NetSendRecipient) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NetSendRecipient");
		public OperatorCategoryCollection OperatorCategories => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new OperatorCategoryCollection(this.GetProperty(X => X.OperatorCategories), this) : XmlSerializationHelper.GetPropertyObjectCached<OperatorCategoryCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OperatorCategories", null);
		public OperatorCollection Operators => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new OperatorCollection(this.GetProperty(x => x.Operators), this) : XmlSerializationHelper.GetPropertyObjectCached<OperatorCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Operators", null);
		public ProxyAccountCollection ProxyAccounts => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new ProxyAccountCollection(this.GetProperty(x => x.ProxyAccounts), this) : XmlSerializationHelper.GetPropertyObjectCached<ProxyAccountCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProxyAccounts", null);
		public bool ReplaceAlertTokensEnabled => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.ReplaceAlertTokensEnabled) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReplaceAlertTokensEnabled");
		public bool SaveInSentFolder => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.SaveInSentFolder) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SaveInSentFolder");
		public string ServiceAccount => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.ServiceAccount) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceAccount");
		public Microsoft.SqlServer.Management.Smo.ServiceStartMode ServiceStartMode => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.ServiceStartMode) : XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ServiceStartMode>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceStartMode");
		public JobScheduleCollection SharedSchedules => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new JobScheduleCollection(this.GetProperty(X => X.SharedSchedules), this) : XmlSerializationHelper.GetPropertyObjectCached<JobScheduleCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SharedSchedules", null);
		public bool SqlAgentAutoStart => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.SqlAgentAutoStart) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlAgentAutoStart");
		public string SqlAgentMailProfile => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.SqlAgentMailProfile) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlAgentMailProfile");
		public bool SqlAgentRestart => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.SqlAgentRestart) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlAgentRestart");
		public bool SqlServerRestart => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.SqlServerRestart) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlServerRestart");
		public bool SysAdminOnly => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.SysAdminOnly) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SysAdminOnly");
		public TargetServerGroupCollection TargetServerGroups => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new TargetServerGroupCollection(this.GetProperty(X => X.TargetServerGroups), this) : XmlSerializationHelper.GetPropertyObjectCached<TargetServerGroupCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TargetServerGroups", null);
		public TargetServerCollection TargetServers => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? new TargetServerCollection(this.GetProperty(X => X.TargetServers), this) : XmlSerializationHelper.GetPropertyObjectCached<TargetServerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TargetServers", null);
		public bool WriteOemErrorLog => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.WriteOemErrorLog) : XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "WriteOemErrorLog");

		/// <summary>
		/// Name goes through the same reader check, so ToString and the Name attribute in ToXml can
		/// set off the whole snapshot load.
		/// </summary>
		public override string Name => !InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? this.GetProperty(x => x.Name) : XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");

		/// <summary>
		/// Uses the script options from the base class.
		/// </summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}

		/// <summary>
		/// Leaves script generation to the base class, with caller-supplied options.
		/// </summary>
		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}

		/// <summary>
		/// Only stores the reader and the parent id, so loading is deferred: the first property
		/// read calls InternalLoad with OptionsTemplateLazyLoad, not with the options given here.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// The options passed to FromXml take effect only on this forced path. Since
			// InternalLoad sets m_loaded, later getters will not load again under the lazy
			// template.
			if (options.ForceLoad) InternalLoad(m_reader, options);
		}

		/// <summary>
		/// Returning Name means that in snapshot mode, printing or debugging the object can set off
		/// the full load from the reader.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Writes one element holding the scalar attributes, then writes each child object as its
		/// own entry. Each child receives UniqId as its parent id, so the snapshot links parent and
		/// children by ids rather than by nesting.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// The element is tied to the caller's parentId, which is the value FromXml later hands
			// back as m_parentId.
			WriteStartElement(w, parentId);
			// GetValueSafe wraps every read in a lambda, so one property that fails to read cannot
			// stop the remaining attributes from being written.
			XmlSerializationHelper.WriteAttributeString(w, "AgentDomainGroup", this.GetValueSafe(() => AgentDomainGroup));
			XmlSerializationHelper.WriteAttributeString(w, "AgentLogLevel", this.GetValueSafe(() => AgentLogLevel));
			XmlSerializationHelper.WriteAttributeString(w, "AgentMailType", this.GetValueSafe(() => AgentMailType));
			XmlSerializationHelper.WriteAttributeString(w, "AgentShutdownWaitTime", this.GetValueSafe(() => AgentShutdownWaitTime));
			XmlSerializationHelper.WriteAttributeString(w, "DatabaseMailProfile", this.GetValueSafe(() => DatabaseMailProfile));
			XmlSerializationHelper.WriteAttributeString(w, "ErrorLogFile", this.GetValueSafe(() => ErrorLogFile));
			XmlSerializationHelper.WriteAttributeString(w, "HostLoginName", this.GetValueSafe(() => HostLoginName));
			XmlSerializationHelper.WriteAttributeString(w, "IdleCpuDuration", this.GetValueSafe(() => IdleCpuDuration));
			XmlSerializationHelper.WriteAttributeString(w, "IdleCpuPercentage", this.GetValueSafe(() => IdleCpuPercentage));
			XmlSerializationHelper.WriteAttributeString(w, "IsCpuPollingEnabled", this.GetValueSafe(() => IsCpuPollingEnabled));
			XmlSerializationHelper.WriteAttributeString(w, "JobServerType", this.GetValueSafe(() => JobServerType));
			XmlSerializationHelper.WriteAttributeString(w, "LocalHostAlias", this.GetValueSafe(() => LocalHostAlias));
			XmlSerializationHelper.WriteAttributeString(w, "LoginTimeout", this.GetValueSafe(() => LoginTimeout));
			XmlSerializationHelper.WriteAttributeString(w, "MaximumHistoryRows", this.GetValueSafe(() => MaximumHistoryRows));
			XmlSerializationHelper.WriteAttributeString(w, "MaximumJobHistoryRows", this.GetValueSafe(() => MaximumJobHistoryRows));
			XmlSerializationHelper.WriteAttributeString(w, "MsxAccountCredentialName", this.GetValueSafe(() => MsxAccountCredentialName));
			XmlSerializationHelper.WriteAttributeString(w, "MsxAccountName", this.GetValueSafe(() => MsxAccountName));
			XmlSerializationHelper.WriteAttributeString(w, "MsxServerName", this.GetValueSafe(() => MsxServerName));
			XmlSerializationHelper.WriteAttributeString(w, "NetSendRecipient", this.GetValueSafe(() => NetSendRecipient));
			XmlSerializationHelper.WriteAttributeString(w, "ReplaceAlertTokensEnabled", this.GetValueSafe(() => ReplaceAlertTokensEnabled));
			XmlSerializationHelper.WriteAttributeString(w, "SaveInSentFolder", this.GetValueSafe(() => SaveInSentFolder));
			XmlSerializationHelper.WriteAttributeString(w, "ServiceAccount", this.GetValueSafe(() => ServiceAccount));
			XmlSerializationHelper.WriteAttributeString(w, "ServiceStartMode", this.GetValueSafe(() => ServiceStartMode));
			XmlSerializationHelper.WriteAttributeString(w, "SqlAgentAutoStart", this.GetValueSafe(() => SqlAgentAutoStart));
			XmlSerializationHelper.WriteAttributeString(w, "SqlAgentMailProfile", this.GetValueSafe(() => SqlAgentMailProfile));
			XmlSerializationHelper.WriteAttributeString(w, "SqlAgentRestart", this.GetValueSafe(() => SqlAgentRestart));
			XmlSerializationHelper.WriteAttributeString(w, "SqlServerRestart", this.GetValueSafe(() => SqlServerRestart));
			XmlSerializationHelper.WriteAttributeString(w, "WriteOemErrorLog", this.GetValueSafe(() => WriteOemErrorLog));
			XmlSerializationHelper.WriteAttributeString(w, "SysAdminOnly", this.GetValueSafe(() => SysAdminOnly));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
			// State and UserData come from the base class. InternalLoad reads them back under the
			// same attribute names.
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
			// The element is closed before any child is written, so the script, Urn, collections
			// and Properties all follow it and are not written inside it.
			WriteEndElement(w);
			// Only when the options ask for it are the generated script lines stored, under the
			// name AxScript and keyed by UniqId.
			if (options.IncludeScript) XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			Urn?.ToXml(w, UniqId, options);
			// Each kind of child can be left out through IgnoreObjectType. The null-conditional
			// skips a collection whose getter returns null. The children are written in the same
			// order in which InternalLoad reads them back.
			if (!options.IgnoreObjectType[SnapObjectType.JOBCATEGORY]) JobCategories?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.OPERATORCATEGORY]) OperatorCategories?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.ALERTCATEGORY]) AlertCategories?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.ALERTSYSTEM]) AlertSystem?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.ALERT]) Alerts?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.OPERATOR]) Operators?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.TARGETSERVER]) TargetServers?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.TARGETSERVERGROUP]) TargetServerGroups?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.JOB]) Jobs?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.JOBSCHEDULE]) SharedSchedules?.ToXml(w, UniqId, options);
			if (!options.IgnoreObjectType[SnapObjectType.PROXYACCOUNT]) ProxyAccounts?.ToXml(w, UniqId, options);
			// The property collection is written last and is not subject to IgnoreObjectType.
			Properties?.ToXml(w, UniqId, options);
		}

		/// <summary>
		/// Fills the snapshot cache at most once and tells the caller which source to use: false
		/// means there is no reader and the live SMO object must be read, true means the cached
		/// values apply. For example, the first read of AgentLogLevel on a FromXml-built object
		/// finds m_loaded false, reads every value below, and then takes the cached AgentLogLevel;
		/// the next read finds m_loaded true and returns at once.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// With no reader attached the method neither changes m_loaded nor reads anything, so
			// live-mode objects stay in live mode on every access.
			if (reader == null) return false;
			if (!m_loaded)
			{
				// The flag is set before any reads, so a call that comes back into InternalLoad
				// during the load returns true and does not start the load again.
				m_loaded = true;
				// UniqId is loaded first because the child objects written by ToXml are keyed by
				// it.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				// Each call reads the value into the cache and discards the return value. The
				// getters later read the same names back through GetPropertyCached.
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AgentDomainGroup");
				XmlSerializationHelper.GetPropertyCached<AgentLogLevels>(reader, this, options, "AgentLogLevel");
				XmlSerializationHelper.GetPropertyCached<AgentMailType>(reader, this, options, "AgentMailType");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "AgentShutdownWaitTime");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DatabaseMailProfile");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ErrorLogFile");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "HostLoginName");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "IdleCpuDuration");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "IdleCpuPercentage");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsCpuPollingEnabled");
				XmlSerializationHelper.GetPropertyCached<JobServerType>(reader, this, options, "JobServerType");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "LocalHostAlias");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LoginTimeout");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumHistoryRows");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaximumJobHistoryRows");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MsxAccountCredentialName");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MsxAccountName");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MsxServerName");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "NetSendRecipient");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ReplaceAlertTokensEnabled");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SaveInSentFolder");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ServiceAccount");
				XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ServiceStartMode>(reader, this, options, "ServiceStartMode");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SqlAgentAutoStart");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SqlAgentMailProfile");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SqlAgentRestart");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SqlServerRestart");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "WriteOemErrorLog");
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SysAdminOnly");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
				// The UserData read uses object as its type.
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
				// Urn is loaded with a null factory, unlike the collections below, which each
				// supply a factory.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Each factory builds a collection with no wrapped SMO object, parented to this
				// job server, so what is read from the snapshot hangs off this object.
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "JobCategories", () => new JobCategoryCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "OperatorCategories", () => new OperatorCategoryCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "AlertCategories", () => new AlertCategoryCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "AlertSystem", () => new AlertSystem(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Alerts", () => new AlertCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Operators", () => new OperatorCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "TargetServers", () => new TargetServerCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "TargetServerGroups", () => new TargetServerGroupCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Jobs", () => new JobCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "SharedSchedules", () => new JobScheduleCollection(null, this));
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "ProxyAccounts", () => new ProxyAccountCollection(null, this));
				// The property collection's factory passes its arguments in the opposite order to
				// the collection factories above: this job server first, then null.
				XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
			}

			// Returns true whenever a reader exists, whether this call did the load or an earlier
			// one did.
			return true;

		}

	}
}
