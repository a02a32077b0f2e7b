/*
 * Exposes the file and I/O values of an SMO log file, taking them either from a live SMO object or
 * from a saved XML snapshot. FromXml stores a SnapReader, and the first getter or ToXml call then
 * runs InternalLoad, which caches UniqId, 19 named values, the Urn and the property collection in
 * one pass. Every later read returns the cached value by name. Without a reader, InternalLoad
 * returns false and each getter reads the wrapped SMO object through GetProperty. ToXml writes the
 * same names as attributes, then writes Urn and Properties as separate entries tied to this object
 * by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
/// <summary>
/// The getters, the attribute list in ToXml and the cache reads in InternalLoad must name the same
/// values. Each name is cached with the same type argument its getter uses, for example Int64 for
/// BytesReadFromDisk and Double for Size.
/// </summary>
public class LogFile : SqlNamedObject<Microsoft.SqlServer.Management.Smo.LogFile>, ISqlObject
{
/// <summary>
/// Initializes a new instance of the <see cref="T:SelsaRen.Common.ServerLoader.LogFile" /> class.
/// </summary>
/// <param name="OriginalObject">Objektas smo</param>
/// <param name="Parent">Tevinis objektas</param>
internal LogFile(Microsoft.SqlServer.Management.Smo.LogFile OriginalObject, SqlObjectBase Parent)
: base(OriginalObject, Parent)
{}

/// <summary>
/// Default Ctor
/// </summary>
public LogFile()
{}

/// <summary>
/// Gets BytesReadFromDisk Value
/// </summary>
public Int64 BytesReadFromDisk
{
get
{
// For a snapshot-built instance the first getter call loads everything. If Size is read first,
// InternalLoad caches all values and sets m_loaded. A later read of FileName then finds m_loaded
// set, gets true straight back, and looks up the cached FileName.
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Int64>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BytesReadFromDisk", true);
// Live path: there is no reader, so the value comes from the wrapped SMO LogFile.
return this.GetProperty<Int64>(x => x.BytesReadFromDisk);
}
}

/// <summary>
/// Gets BytesWrittenToDisk Value
/// </summary>
public Int64 BytesWrittenToDisk
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Int64>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BytesWrittenToDisk", true);
return this.GetProperty<Int64>(x => x.BytesWrittenToDisk);
}
}

/// <summary>
/// Gets FileName Value
/// </summary>
public System.String FileName
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileName", true);
return this.GetProperty<System.String>(x => x.FileName);
}
}

/// <summary>
/// Gets Growth Value
/// </summary>
public Double Growth
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Growth", true);
return this.GetProperty<Double>(x => x.Growth);
}
}

/// <summary>
/// Gets GrowthType Value
/// </summary>
public SelsaRen.Common.ServerLoader.FileGrowthType GrowthType
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.FileGrowthType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "GrowthType", true);
// The SMO FileGrowthType is cast to the local FileGrowthType by numeric value, so both enums must
// keep matching member values or a growth type maps to the wrong member.
return (FileGrowthType)this.GetProperty<Microsoft.SqlServer.Management.Smo.FileGrowthType>(x => x.GrowthType);
}
}

/// <summary>
/// Gets ID Value
/// </summary>
public System.Int32 ID
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
// ID is an ordinary cached value here, separate from UniqId, which InternalLoad keeps in a field
// for linking child entries.
return this.GetProperty<System.Int32>(x => x.ID);
}
}

/// <summary>
/// Gets IsOffline Value
/// </summary>
public System.Boolean IsOffline
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsOffline", true);
return this.GetProperty<bool>(x => x.IsOffline);
}
}

/// <summary>
/// Gets IsReadOnly Value
/// </summary>
public System.Boolean IsReadOnly
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsReadOnly", true);
return this.GetProperty<bool>(x => x.IsReadOnly);
}
}

/// <summary>
/// Gets IsReadOnlyMedia Value
/// </summary>
public System.Boolean IsReadOnlyMedia
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsReadOnlyMedia", true);
return this.GetProperty<bool>(x => x.IsReadOnlyMedia);
}
}

/// <summary>
/// Gets IsSparse Value
/// </summary>
public System.Boolean IsSparse
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSparse", true);
return this.GetProperty<bool>(x => x.IsSparse);
}
}

/// <summary>
/// Gets MaxSize Value
/// </summary>
public Double MaxSize
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxSize", true);
// Like the other Double and Int64 getters, the value is passed through unchanged from the snapshot
// cache or from SMO, with no unit conversion or range check.
return this.GetProperty<Double>(x => x.MaxSize);
}
}

/// <summary>
/// Gets NumberOfDiskReads Value
/// </summary>
public Int64 NumberOfDiskReads
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Int64>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumberOfDiskReads", true);
return this.GetProperty<Int64>(x => x.NumberOfDiskReads);
}
}

/// <summary>
/// Gets NumberOfDiskWrites Value
/// </summary>
public Int64 NumberOfDiskWrites
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Int64>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumberOfDiskWrites", true);
return this.GetProperty<Int64>(x => x.NumberOfDiskWrites);
}
}

/// <summary>
/// Gets Size Value
/// </summary>
public Double Size
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Size", true);
return this.GetProperty<Double>(x => x.Size);
}
}

/// <summary>
/// Gets UsedSpace Value
/// </summary>
public Double UsedSpace
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UsedSpace", true);
return this.GetProperty<Double>(x => x.UsedSpace);
}
}

/// <summary>
/// Gets VolumeFreeSpace Value
/// </summary>
public Int64 VolumeFreeSpace
{
get
{
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<Int64>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "VolumeFreeSpace", true);
return this.GetProperty<Int64>(x => x.VolumeFreeSpace);
}
}

/// <summary>
/// Get named object name
/// </summary>
public override System.String Name
{
get
{
// Unlike a fixed name, this override reads Name from the snapshot or from SMO, so it reflects the
// actual file.
if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
return this.GetProperty<string>(x => x.Name);
}
}
/// <summary>
/// Init from xml
/// </summary>
public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
{
// Only the reader and parent id are stored; without ForceLoad the snapshot is read lazily on first
// access with the lazy-load template.
m_reader = reader;
m_parentId = parentId;
// With ForceLoad the caller's options are used for the one load, and because m_loaded is then set,
// later getters do not reload with the lazy template.
if (options.ForceLoad)
InternalLoad(m_reader, options);
}

/// <summary>
/// Convert to string
/// </summary>
public override string ToString()
{
// ToString returns Name, so building the string can itself trigger the snapshot load or an SMO
// read.
return Name;
}

/// <summary>
/// Write to xml
/// </summary>
public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
{
// Every LogFile is written; there is no system-object check here, unlike the payload class.
WriteStartElement(w, parentId);
// Each attribute goes through GetValueSafe around its getter, so for a snapshot-backed object the
// first attribute triggers the full load and the rest are read from the cache.
XmlSerializationHelper.WriteAttributeString(w, "BytesReadFromDisk", this.GetValueSafe<Int64>(() => this.BytesReadFromDisk));
XmlSerializationHelper.WriteAttributeString(w, "BytesWrittenToDisk", this.GetValueSafe<Int64>(() => this.BytesWrittenToDisk));
XmlSerializationHelper.WriteAttributeString(w, "FileName", this.GetValueSafe<System.String>(() => this.FileName));
XmlSerializationHelper.WriteAttributeString(w, "Growth", this.GetValueSafe<Double>(() => this.Growth));
XmlSerializationHelper.WriteAttributeString(w, "GrowthType", this.GetValueSafe<SelsaRen.Common.ServerLoader.FileGrowthType>(() => this.GrowthType));
XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<System.Int32>(() => this.ID));
XmlSerializationHelper.WriteAttributeString(w, "IsOffline", this.GetValueSafe<bool>(() => this.IsOffline));
XmlSerializationHelper.WriteAttributeString(w, "IsReadOnly", this.GetValueSafe<bool>(() => this.IsReadOnly));
XmlSerializationHelper.WriteAttributeString(w, "IsReadOnlyMedia", this.GetValueSafe<bool>(() => this.IsReadOnlyMedia));
XmlSerializationHelper.WriteAttributeString(w, "IsSparse", this.GetValueSafe<bool>(() => this.IsSparse));
XmlSerializationHelper.WriteAttributeString(w, "MaxSize", this.GetValueSafe<Double>(() => this.MaxSize));
XmlSerializationHelper.WriteAttributeString(w, "NumberOfDiskReads", this.GetValueSafe<Int64>(() => this.NumberOfDiskReads));
XmlSerializationHelper.WriteAttributeString(w, "NumberOfDiskWrites", this.GetValueSafe<Int64>(() => this.NumberOfDiskWrites));
XmlSerializationHelper.WriteAttributeString(w, "Size", this.GetValueSafe<Double>(() => this.Size));
XmlSerializationHelper.WriteAttributeString(w, "UsedSpace", this.GetValueSafe<Double>(() => this.UsedSpace));
XmlSerializationHelper.WriteAttributeString(w, "VolumeFreeSpace", this.GetValueSafe<Int64>(() => this.VolumeFreeSpace));
XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => this.Name));
// State and UserData are inherited members with no getters in this class, but they are still
// written and cached so they round-trip with the rest.
XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SelsaRen.Common.ServerLoader.SQLState>(() => this.State));
XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => this.UserData));
WriteEndElement(w);
// Urn and Properties are written after the element closes, with UniqId as their parent id, so they
// are tied to this file by id rather than by nesting.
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
// A null reader means this instance wraps a live SMO object; returning false makes every getter
// fall back to GetProperty.
if (reader == null)
return false;
if (!m_loaded)
{
// The flag is set before any read, so a repeated or nested call returns true at once without
// re-reading; if a read throws, the object still counts as loaded and the remaining values stay
// unread.
m_loaded = true;
// UniqId is kept in a field because ToXml passes it as the parent id of Urn and Properties; it is
// the only read here with the last argument false.
UniqId = XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "UniqId", false);
XmlSerializationHelper.GetPropertyCached<Int64>(reader, this, options, "BytesReadFromDisk", true);
XmlSerializationHelper.GetPropertyCached<Int64>(reader, this, options, "BytesWrittenToDisk", true);
XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "FileName", true);
XmlSerializationHelper.GetPropertyCached<Double>(reader, this, options, "Growth", true);
XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.FileGrowthType>(reader, this, options, "GrowthType", true);
XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsOffline", true);
XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsReadOnly", true);
XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsReadOnlyMedia", true);
XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSparse", true);
XmlSerializationHelper.GetPropertyCached<Double>(reader, this, options, "MaxSize", true);
XmlSerializationHelper.GetPropertyCached<Int64>(reader, this, options, "NumberOfDiskReads", true);
XmlSerializationHelper.GetPropertyCached<Int64>(reader, this, options, "NumberOfDiskWrites", true);
XmlSerializationHelper.GetPropertyCached<Double>(reader, this, options, "Size", true);
XmlSerializationHelper.GetPropertyCached<Double>(reader, this, options, "UsedSpace", true);
XmlSerializationHelper.GetPropertyCached<Int64>(reader, this, options, "VolumeFreeSpace", true);
// Name is cached under the same key that the Name getter looks up, so leaving it out would break
// both the getter and ToString for snapshot-backed files.
XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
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
