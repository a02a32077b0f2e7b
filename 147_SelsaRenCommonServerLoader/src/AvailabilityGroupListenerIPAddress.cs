/*
 * Wraps one IP address of an SMO availability group listener, read either live from SMO or from a
 * saved snapshot, and writes it out as XML. Every getter calls InternalLoad with the lazy-load
 * template; a non-null reader means the value comes from the snapshot cache, otherwise it comes
 * from the wrapped SMO object. FromXml attaches the reader and parent id, InternalLoad fills the
 * cache once, and ToXml writes the attributes and then the script, Urn and property bag as
 * separate records keyed by UniqId. Unlike the listener, this object has no child collection of
 * its own.
 */
namespace SelsaRen.Common.ServerLoader
{
    using System.Collections.Specialized;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;
    using System.Xml;
    using SelsaRen.Common.ServerLoader;
    using SelsaRen.Common;
    /// <summary>
    /// The generic argument is the SMO type that the GetProperty lambdas read from in live mode.
    /// </summary>
    public class AvailabilityGroupListenerIPAddress : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress>
    {
        /// <summary>
        /// The internal constructor is used for live objects wrapping an SMO address; the
        /// parameterless one is for objects filled from a snapshot through FromXml.
        /// </summary>
        internal AvailabilityGroupListenerIPAddress(Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress OriginalObject,SqlObjectBase Parent) : base(OriginalObject, Parent) { } public AvailabilityGroupListenerIPAddress() { }
        /// <summary>
        /// All getters share this shape: the first read with a reader attached loads every cached
        /// value, and later reads look the value up by its key string, which must match the key
        /// used in InternalLoad and ToXml.
        /// </summary>
        public string IPAddress { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IPAddress"); } else { return this.GetProperty<string>(x => x.IPAddress); } } }
        /// <summary>
        /// In live mode the SMO enum is cast to this library's enum by its underlying number, so
        /// both enums must keep the same numeric values; a number with no matching member is passed
        /// through unnamed instead of raising an error.
        /// </summary>
        public SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPState IPAddressState { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IPAddressState"); } else { return (AvailabilityGroupListenerIPState)this.GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPState>(x => x.IPAddressState); } } }
        public string IPAddressStateDescription { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IPAddressStateDescription"); } else { return this.GetProperty<string>(x => x.IPAddressStateDescription); } } }
        public bool IsDHCP { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDHCP"); } else { return this.GetProperty<bool>(x => x.IsDHCP); } } }
        public bool IsIPv6 { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsIPv6"); } else { return this.GetProperty<bool>(x => x.IsIPv6); } } }
        public string SubnetIP { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SubnetIP"); } else { return this.GetProperty<string>(x => x.SubnetIP); } } }
        public string SubnetIPv4Mask { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SubnetIPv4Mask"); } else { return this.GetProperty<string>(x => x.SubnetIPv4Mask); } } }
        public string SubnetMask { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SubnetMask"); } else { return this.GetProperty<string>(x => x.SubnetMask); } } }
        public int SubnetPrefixLength { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SubnetPrefixLength"); } else { return this.GetProperty<int>(x => x.SubnetPrefixLength); } } }
        /// <summary>
        /// In live mode Name is not read from SMO and always returns the fixed type name, so every
        /// live address reports the same Name; in snapshot mode the saved Name is returned.
        /// </summary>
        public override string Name { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name"); } else { return "AvailabilityGroupListenerIPAddress"; } } }
        /// <summary>
        /// Both overloads hand off to GenerateScript; ToXml calls the parameterless one when
        /// IncludeScript is set.
        /// </summary>
        public StringCollection Script() { return GenerateScript(); }
        public StringCollection Script(ScriptGeneratorOptions Options) { return GenerateScript(Options); }
                	/// <summary>
                	/// Loading is deferred unless ForceLoad is set, and a deferred load then runs
                	/// with the lazy-load template options rather than the options given here.
                	/// </summary>
                	public override void FromXml(SnapReader reader, SnapOptions options, int parentId) { m_reader = reader; m_parentId = parentId; if (options.ForceLoad) { InternalLoad(m_reader, options); } }
	public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
	{
		// Each attribute key here has to match the key InternalLoad reads, or that value comes
		// back missing when the snapshot is loaded.
		WriteStartElement(w, parentId); XmlSerializationHelper.WriteAttributeString(w, "IPAddress", this.GetValueSafe<string>(() => IPAddress));
		// The state is written with this library's enum type, the same type InternalLoad uses to
		// read it back.
		XmlSerializationHelper.WriteAttributeString(w, "IPAddressState", this.GetValueSafe<SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPState>(() => IPAddressState));
		XmlSerializationHelper.WriteAttributeString(w, "IPAddressStateDescription", this.GetValueSafe<string>(() => IPAddressStateDescription));
		XmlSerializationHelper.WriteAttributeString(w, "IsDHCP", this.GetValueSafe<bool>(() => IsDHCP));
		XmlSerializationHelper.WriteAttributeString(w, "IsIPv6", this.GetValueSafe<bool>(() => IsIPv6));
		XmlSerializationHelper.WriteAttributeString(w, "SubnetIP", this.GetValueSafe<string>(() => SubnetIP));
		XmlSerializationHelper.WriteAttributeString(w, "SubnetIPv4Mask", this.GetValueSafe<string>(() => SubnetIPv4Mask));
		XmlSerializationHelper.WriteAttributeString(w, "SubnetMask", this.GetValueSafe<string>(() => SubnetMask));
		XmlSerializationHelper.WriteAttributeString(w, "SubnetPrefixLength", this.GetValueSafe<int>(() => SubnetPrefixLength));
		XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
		XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
		XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
		WriteEndElement(w);
 // The script lines, Urn and property bag are emitted after the element closes, each as its own
 // record pointing back through UniqId instead of being nested.
 if (options.IncludeScript) { XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId); } Urn?.ToXml(w, UniqId, options); Properties?.ToXml(w, UniqId, options);
	}
	/// <summary>
	/// Returns true whenever a reader is attached, whether or not this call did the loading; false
	/// means there is no snapshot and the getters fall back to SMO.
	/// </summary>
	protected override bool InternalLoad(SnapReader reader, SnapOptions options) {
		if (reader==null) return false; 
		if(!m_loaded) 
		{
			// Setting the flag before the reads means any call made while loading, or afterwards,
			// skips straight to returning true.
			m_loaded=true; 
		// UniqId is kept on the object because ToXml passes it as the parent id of every child
		// record it writes.
		UniqId=XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "IPAddress");
			XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPState>(reader, this, options, "IPAddressState");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "IPAddressStateDescription");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDHCP");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsIPv6");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SubnetIP");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SubnetIPv4Mask");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SubnetMask");
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "SubnetPrefixLength");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
			XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
			XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

			XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
			// The factory creates a property collection with no SMO source, parented to this
			// address.
			XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, null); });
		}
		return true;
	}
}
}
