/*
 * Wraps an SMO availability group listener so its values can be read either from the live SMO
 * object or from a saved snapshot, and written out as XML. Each property getter first asks
 * InternalLoad whether a snapshot reader is attached; if one is, the value comes from the snapshot
 * cache, otherwise from the wrapped object. FromXml attaches the reader, InternalLoad fills the
 * cache on first use, and ToXml writes this object's attributes followed by its script, Urn, IP
 * address children and property bag.
 */
namespace SelsaRen.Common.ServerLoader
{
    using System.Collections.Specialized;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;
    using System.Xml;
    using SelsaRen.Common.ServerLoader;
    using SelsaRen.Common;
    public class AvailabilityGroupListener : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListener>
    {
        /// <summary>
        /// The internal constructor binds a live SMO object and its parent for live mode; the
        /// parameterless one leaves both unset, for objects that are later filled through FromXml.
        /// </summary>
        internal AvailabilityGroupListener(Microsoft.SqlServer.Management.Smo.AvailabilityGroupListener OriginalObject,SqlObjectBase Parent) : base(OriginalObject, Parent) { } public AvailabilityGroupListener() { }
        /// <summary>
        /// In snapshot mode the collection comes from the cache; in live mode a new wrapper around
        /// the SMO collection is built on every read, so two reads do not return the same instance.
        /// </summary>
        public SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPAddressCollection AvailabilityGroupListenerIPAddresses { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPAddressCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityGroupListenerIPAddresses"); } else { return new SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPAddressCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddressCollection>(x => x.AvailabilityGroupListenerIPAddresses),this); } } }
        public string ClusterIPConfiguration { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClusterIPConfiguration"); } else { return this.GetProperty<string>(x => x.ClusterIPConfiguration); } } }
        public bool IsConformant { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsConformant"); } else { return this.GetProperty<bool>(x => x.IsConformant); } } }
        public int PortNumber { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PortNumber"); } else { return this.GetProperty<int>(x => x.PortNumber); } } }
        public string UniqueId { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UniqueId"); } else { return this.GetProperty<string>(x => x.UniqueId); } } }
        public override string Name { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {  return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name"); } else { return this.GetProperty<string>(x => x.Name); } } }
        public StringCollection Script() { return GenerateScript(); }
        public StringCollection Script(ScriptGeneratorOptions Options) { return GenerateScript(Options); }
                	/// <summary>
                	/// Only stores the reader and parent id. The cache is filled now only when
                	/// ForceLoad is set; otherwise it is filled on the first property read, which
                	/// then uses the lazy-load template options instead of the options passed here.
                	/// </summary>
                	public override void FromXml(SnapReader reader, SnapOptions options, int parentId) { m_reader = reader; m_parentId = parentId; if (options.ForceLoad) { InternalLoad(m_reader, options); } }
	public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
	{
		// The attribute names written here are the same keys InternalLoad reads back, so renaming
		// one on either side stops that value from loading out of saved snapshots.
		WriteStartElement(w, parentId); XmlSerializationHelper.WriteAttributeString(w, "ClusterIPConfiguration", this.GetValueSafe<string>(() => ClusterIPConfiguration));
		XmlSerializationHelper.WriteAttributeString(w, "IsConformant", this.GetValueSafe<bool>(() => IsConformant));
		XmlSerializationHelper.WriteAttributeString(w, "PortNumber", this.GetValueSafe<int>(() => PortNumber));
		XmlSerializationHelper.WriteAttributeString(w, "UniqueId", this.GetValueSafe<string>(() => UniqueId));
		XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
		XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
		XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
		WriteEndElement(w);
 // Child records are written after this element has closed, each tagged with UniqId as its parent
 // id rather than nested inside it; the IP address list is skipped when the options ignore that
 // object type.
 if (options.IncludeScript) { XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId); } Urn?.ToXml(w, UniqId, options); if(!options.IgnoreObjectType[SnapObjectType.AVAILABILITYGROUPLISTENERIPADDRESS]) {AvailabilityGroupListenerIPAddresses?.ToXml(w, UniqId, options);} Properties?.ToXml(w, UniqId, options);
	}
	/// <summary>
	/// Returns false only when no reader is attached, and that false is what sends every getter to
	/// the live SMO object.
	/// </summary>
	protected override bool InternalLoad(SnapReader reader, SnapOptions options) {
		if (reader==null) return false; 
		if(!m_loaded) 
		{
			// The flag is set before the reads, so every later call, including the calls made by
			// the getters, returns true at once without reading again.
			m_loaded=true; 
		// UniqId is kept on the object because ToXml uses it as the parent id for the script, Urn
		// and child records.
		UniqId=XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClusterIPConfiguration");
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsConformant");
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "PortNumber");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "UniqueId");
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
			XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
			XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

			XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
			// Both factories create wrappers with no SMO object behind them, parented to this
			// listener; note that the two constructors take the parent in different argument
			// positions.
			XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPAddressCollection>(reader, this, options, "AvailabilityGroupListenerIPAddresses", () => { return new SelsaRen.Common.ServerLoader.AvailabilityGroupListenerIPAddressCollection(null,this); });
			XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, null); });
		}
		return true;
	}
}
}
