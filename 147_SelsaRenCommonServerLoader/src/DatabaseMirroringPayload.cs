/*
 * Wraps an SMO database mirroring payload so its values can come from a live SMO object or from a
 * saved XML snapshot. When FromXml has stored a SnapReader, each getter first runs InternalLoad,
 * which on its first call caches every named value from the reader, and then returns the cached
 * value by name. When no reader is set, InternalLoad returns false and the getter reads the
 * wrapped SMO object instead. ToXml writes the same names back, followed by the Urn and property
 * collection linked by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
/// <summary>
/// The getters, ToXml and InternalLoad must stay in step: a value added to only one or two of them
/// is either never written or never read back from a snapshot.
/// </summary>
public class DatabaseMirroringPayload : SqlObject<Microsoft.SqlServer.Management.Smo.DatabaseMirroringPayload>, ISqlObject
{
/// <summary>
/// Initializes a new instance of the <see cref="T:SelsaRen.Common.ServerLoader.DatabaseMirroringPayload" /> class.
/// </summary>
/// <param name="OriginalObject">Objektas smo</param>
/// <param name="Parent">Tevinis objektas</param>
internal DatabaseMirroringPayload(Microsoft.SqlServer.Management.Smo.DatabaseMirroringPayload OriginalObject, SqlObjectBase Parent)
: base(OriginalObject, Parent)
{}

/// <summary>
/// Default Ctor
/// </summary>
public DatabaseMirroringPayload()
{}

/// <summary>
/// Gets Certificate Value
/// </summary>
public System.String Certificate
{
get
{
// InternalLoad returns false only when no reader is set, so any snapshot-backed instance takes
// this branch; the lazy-load template is passed because getters have no options of their own.
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Certificate", true);
// Live path: the value is read through GetProperty on the wrapped SMO object.
return this.GetProperty<System.String>(x => x.Certificate);
}
}

/// <summary>
/// Gets EndpointAuthenticationOrder Value
/// </summary>
public SelsaRen.Common.ServerLoader.EndpointAuthenticationOrder EndpointAuthenticationOrder
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.EndpointAuthenticationOrder>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndpointAuthenticationOrder", true);
// The SMO enum is cast to the local enum by numeric value, so both enums must keep matching member
// values or the result maps to a different or undefined member.
return (EndpointAuthenticationOrder)this.GetProperty<Microsoft.SqlServer.Management.Smo.EndpointAuthenticationOrder>(x => x.EndpointAuthenticationOrder);
}
}

/// <summary>
/// Gets EndpointEncryption Value
/// </summary>
public SelsaRen.Common.ServerLoader.EndpointEncryption EndpointEncryption
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.EndpointEncryption>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndpointEncryption", true);
return (EndpointEncryption)this.GetProperty<Microsoft.SqlServer.Management.Smo.EndpointEncryption>(x => x.EndpointEncryption);
}
}

/// <summary>
/// Gets EndpointEncryptionAlgorithm Value
/// </summary>
public SelsaRen.Common.ServerLoader.EndpointEncryptionAlgorithm EndpointEncryptionAlgorithm
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.EndpointEncryptionAlgorithm>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EndpointEncryptionAlgorithm", true);
return (EndpointEncryptionAlgorithm)this.GetProperty<Microsoft.SqlServer.Management.Smo.EndpointEncryptionAlgorithm>(x => x.EndpointEncryptionAlgorithm);
}
}

/// <summary>
/// Gets IsSystemObject Value
/// </summary>
public System.Boolean IsSystemObject
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
return this.GetProperty<bool>(x => x.IsSystemObject);
}
}

/// <summary>
/// Gets ServerMirroringRole Value
/// </summary>
public SelsaRen.Common.ServerLoader.ServerMirroringRole ServerMirroringRole
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.ServerMirroringRole>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServerMirroringRole", true);
return (ServerMirroringRole)this.GetProperty<Microsoft.SqlServer.Management.Smo.ServerMirroringRole>(x => x.ServerMirroringRole);
}
}

/// <summary>
/// Get named object name
/// </summary>
public System.String Name
{
get
{
// This is a fixed string, not read from the snapshot or from SMO, so every instance reports the
// same name.
return "DatabaseMirroringPayload";
}
}
/// <summary>
/// Init from xml
/// </summary>
public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
{
// Only the reader and parent id are stored here; without ForceLoad nothing is read until the first
// getter or ToXml call triggers InternalLoad with the lazy-load template.
m_reader = reader;
m_parentId = parentId;
// With ForceLoad the caller's options drive the single load, and because m_loaded is then set,
// later getters do not reload with the lazy template.
if (options.ForceLoad)
InternalLoad(m_reader, options);
}

/// <summary>
/// Write to xml
/// </summary>
public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
{
// A system payload is dropped entirely when IgnoreSystemObject is set; short-circuit evaluation
// means IsSystemObject, and any snapshot load it triggers, is read only when that option is on.
if(options.IgnoreSystemObject && IsSystemObject)
return;
// Each attribute goes through GetValueSafe around its getter, so the value comes from the snapshot
// cache or the SMO object depending on how this instance was built.
WriteStartElement(w, parentId);
XmlSerializationHelper.WriteAttributeString(w, "Certificate", this.GetValueSafe<System.String>(() => this.Certificate));
XmlSerializationHelper.WriteAttributeString(w, "EndpointAuthenticationOrder", this.GetValueSafe<SelsaRen.Common.ServerLoader.EndpointAuthenticationOrder>(() => this.EndpointAuthenticationOrder));
XmlSerializationHelper.WriteAttributeString(w, "EndpointEncryption", this.GetValueSafe<SelsaRen.Common.ServerLoader.EndpointEncryption>(() => this.EndpointEncryption));
XmlSerializationHelper.WriteAttributeString(w, "EndpointEncryptionAlgorithm", this.GetValueSafe<SelsaRen.Common.ServerLoader.EndpointEncryptionAlgorithm>(() => this.EndpointEncryptionAlgorithm));
XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => this.IsSystemObject));
XmlSerializationHelper.WriteAttributeString(w, "ServerMirroringRole", this.GetValueSafe<SelsaRen.Common.ServerLoader.ServerMirroringRole>(() => this.ServerMirroringRole));
// State and UserData have no getters in this class, yet they are written here and cached in
// InternalLoad, so they round-trip with the rest.
XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SelsaRen.Common.ServerLoader.SQLState>(() => this.State));
XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => this.UserData));
WriteEndElement(w);
// Urn and Properties are written after the element is closed, with UniqId as their parent id, so
// they are linked to this object by id rather than by nesting.
if (this.Urn != null)
this.Urn.ToXml(w, UniqId, options);
if (Properties != null)
Properties.ToXml(w, UniqId, options);
}

/// <summary>
/// Internal Load method
/// </summary>
protected override bool InternalLoad(SnapReader reader, SnapOptions options)
{
// A null reader means this instance wraps a live SMO object; returning false sends the getters to
// GetProperty.
if (reader == null)
return false;
if (!m_loaded)
{
// The flag is set before any read, so a repeated or nested call returns true at once without
// re-reading; if a read throws, the object still counts as loaded and the remaining values stay
// unread.
m_loaded = true;
// UniqId is kept in a field, not only cached, because ToXml passes it as the parent id of Urn and
// Properties; it is also the only read here with the last argument false.
UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Certificate", true);
XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.EndpointAuthenticationOrder>(reader, this, options, "EndpointAuthenticationOrder", true);
XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.EndpointEncryption>(reader, this, options, "EndpointEncryption", true);
XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.EndpointEncryptionAlgorithm>(reader, this, options, "EndpointEncryptionAlgorithm", true);
XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.ServerMirroringRole>(reader, this, options, "ServerMirroringRole", true);
XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
// Urn is read with no factory, while Properties gets one that builds a SqlPropertyCollection owned
// by this object.
XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
}
// The method returns true whenever a reader exists, whether this call or an earlier one did the
// loading.
return true;
}
}
}
