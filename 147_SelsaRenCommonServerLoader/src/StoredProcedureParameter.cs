using System;
using System.Xml;
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;


namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents StoredProcedureParameter for ServerLoader.
    /// </summary>
    public class StoredProcedureParameter : SqlNamedObject<Microsoft.SqlServer.Management.Smo.StoredProcedureParameter>, ISqlObject
    {
        /// <summary>
        /// This constructor wraps a live server object; instances built with the public constructor
        /// get their data only through FromXml.
        /// </summary>
        internal StoredProcedureParameter(Microsoft.SqlServer.Management.Smo.StoredProcedureParameter OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }
        /// <summary>
        /// Initializes a new instance of the StoredProcedureParameter class.
        /// </summary>
        public StoredProcedureParameter()
        {
        }
        /// <summary>
        /// Gets the data type of the parameter.
        /// </summary>
        public DataType DataType => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<DataType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataType", null) : new DataType(GetProperty(x => x.DataType), this);
        /// <summary>
        /// Gets the default value of the parameter.
        /// </summary>
        public string DefaultValue => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultValue", true) : GetProperty(x => x.DefaultValue);
        /// <summary>
        /// Gets a collection containing the extended properties for the object.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null) : new ExtendedPropertyCollection(GetProperty(x => x.ExtendedProperties), this);
        /// <summary>
        /// Returns the ID of the parameter.
        /// </summary>
        public int ID => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true) : GetProperty(x => x.ID);
        /// <summary>
        /// Gets a Boolean value indicating if the paramter is an OUT cursor.
        /// </summary>
        public bool IsCursorParameter => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsCursorParameter", true) : GetProperty(x => x.IsCursorParameter);
        /// <summary>
        /// Gets a Boolean value indicating if the value of the parameter persists after the stored procedure ends.
        /// </summary>
        public bool IsOutputParameter => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsOutputParameter", true) : GetProperty(x => x.IsOutputParameter);
        /// <summary>
        /// Gets a Boolean value indicating if the parameter is read-only.
        /// </summary>
        public bool IsReadOnly => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsReadOnly", true) : GetProperty(x => x.IsReadOnly);
        /// <summary>
        /// Gets the name of the parameter.
        /// </summary>
        public override string Name => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true) : GetProperty(x => x.Name);
        /// <summary>
        /// Creates StoredProcedureParameter from XMLReader.
        /// </summary>
        /// <param name="reader">Reader with StoredProcedureParameter data.</param>
        /// <param name="options">SnapOptions.</param>
        /// <param name="parentId">StoredProcedureParameterId in database session.</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored here; parsing waits until a property is
            // first read, unless the options force a load.
            m_reader = reader;
            m_parentId = parentId;
            // ForceLoad parses the whole snapshot now rather than on first access, for example so
            // it can happen before the reader moves on.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
        /// <summary>
        /// Returns StoredProcedureParameter as string.
        /// </summary>
        /// <returns>StoredProcedureParameter Name.</returns>
        public override string ToString() => Name;
        /// <summary>
        /// Writes StoredProcedureParameter data to XMLWriter.
        /// </summary>
        /// <param name="w">XmlWriter.</param>
        /// <param name="parentId">StoredProcedureParameter Id in session.</param>
        /// <param name="options">SnapOptions.</param>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Attributes have to be written between the start and end element calls; child objects
            // are written after the element has been closed, tied to it through UniqId.
            WriteStartElement(w, parentId);
            // GetValueSafe wraps each getter, so one property that cannot be read does not stop
            // the rest of the element from being written.
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultValue", GetValueSafe(() => DefaultValue));
            XmlSerializationHelper.WriteAttributeString(w, "IsCursorParameter", GetValueSafe(() => IsCursorParameter));
            XmlSerializationHelper.WriteAttributeString(w, "IsOutputParameter", GetValueSafe(() => IsOutputParameter));
            XmlSerializationHelper.WriteAttributeString(w, "IsReadOnly", GetValueSafe(() => IsReadOnly));
            // State and UserData are written and cached but have no getter in this class; they
            // come from the base type.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            // These children are written as separate elements after the parent, keyed by UniqId,
            // so FromXml must be able to pair them back to this object by that id.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // DataType is written last. The getter either builds it from the snapshot cache or
            // wraps the live object's value, so in both modes it carries this parameter as parent.
            DataType?.ToXml(w, UniqId, options);
        }
        /// <summary>
        /// Internal Load method that processes the XmlReader into the StoredProcedureParameter object data.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <returns>True/False depending if the load is successful.</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no snapshot reader, every property getter falls back to reading the wrapped
            // live object, so returning false here is what sends reads to the server.
            if (reader == null)
                return false;
            // The snapshot is parsed at most once per instance; later getter calls read the cached
            // values instead of re-reading the XML.
            if (!m_loaded)
            {
                // The flag is set before the reads begin, so a getter that calls back into
                // InternalLoad while the cache is being filled returns true at once instead of
                // starting a second load.
                m_loaded = true;
                // UniqId is read first because ToXml passes it as the parent id to the Urn,
                // ExtendedProperties, Properties and DataType children.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultValue", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsCursorParameter", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsOutputParameter", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsReadOnly", true);
                // DataType is cached here with the same key the DataType getter later asks for, so
                // that getter finds a value already loaded.
                XmlSerializationHelper.GetPropertyObjectCached<DataType>(reader, this, options, "DataType", null);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn has no factory, so when the snapshot holds no Urn it stays null and ToXml
                // writes no Urn child.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Unlike Urn, a missing ExtendedProperties entry is given an empty collection with
                // no live source, so readers never get null from a snapshot-loaded parameter.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // True means the snapshot is the source, even when some attributes were absent from
            // it; getters then never touch the live object.
            return true;
        }
    }
    
    /// <summary>
    /// Represents SymmetricKey for ServerLoader.
    /// </summary>
    public class SymmetricKey : SqlNamedObject<Microsoft.SqlServer.Management.Smo.SymmetricKey>, ISqlObject
    {
        /// <summary>
        /// This constructor wraps a live server object; instances built with the public constructor
        /// get their data only through FromXml.
        /// </summary>
        internal SymmetricKey(Microsoft.SqlServer.Management.Smo.SymmetricKey OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }
        /// <summary>
        /// Initializes a new instance of the SymmetricKey class.
        /// </summary>
        public SymmetricKey()
        {
        }
        /// <summary>
        /// Returns Date and time when the key was created.
        /// </summary>
        public DateTime CreateDate => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true) : GetProperty(x => x.CreateDate);
        /// <summary>
        /// Returns Date and time when the key was last modified.
        /// </summary>
        public DateTime DateLastModified => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true) : GetProperty(x => x.DateLastModified);
        /// <summary>
        /// Returns Code that specifies the encryption algorithm used by the key.
        /// </summary>
        public SymmetricKeyEncryptionAlgorithm EncryptionAlgorithm => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<SymmetricKeyEncryptionAlgorithm>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EncryptionAlgorithm", true) : GetProperty(x => x.EncryptionAlgorithm);
        /// <summary>
        /// Returns ID number of the symmetric key.
        /// </summary>
        public int ID => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true) : GetProperty(x => x.ID);
        /// <summary>
        /// Gets a Boolean value indicating if the symmetric key is available.
        /// </summary>
        public bool IsOpen => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsOpen", true) : GetProperty(x => x.IsOpen);
        /// <summary>
        /// Returns GUID associated with the symmetric key.
        /// </summary>
        public Guid KeyGuid => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "KeyGuid", true) : GetProperty(x => x.KeyGuid);
        /// <summary>
        /// Returns Key length of the symmetric key.
        /// </summary>
        public int KeyLength => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "KeyLength", true) : GetProperty(x => x.KeyLength);
        /// <summary>
        /// Returns Database principal that owns the object.
        /// </summary>
        public string Owner => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true) : GetProperty(x => x.Owner);
        /// <summary>
        /// Returns Name of extensible key management provider that this key is hosted by. Applies to SQL Server starting with SQL Server 2008.
        /// </summary>
        public string ProviderName => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProviderName", true) : GetProperty(x => x.ProviderName);
        /// <summary>
        /// Gets the name of the symmetric key.
        /// </summary>
        public override string Name => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true) : GetProperty(x => x.Name);

        /// <summary>
        /// Creates SymmetricKey from XMLReader.
        /// </summary>
        /// <param name="reader">Reader with SymmetricKey data.</param>
        /// <param name="options">SnapOptions.</param>
        /// <param name="parentId">SymmetricKeyId in database session.</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Parsing is deferred to the first property access unless ForceLoad is set.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
        /// <summary>
        /// Returns SymmetricKey as string.
        /// </summary>
        /// <returns>SymmetricKey Name.</returns>
        public override string ToString() => Name;
        /// <summary>
        /// Writes SymmetricKey data to XMLWriter.
        /// </summary>
        /// <param name="w">XmlWriter.</param>
        /// <param name="parentId">SymmetricKey Id in session.</param>
        /// <param name="options">SnapOptions.</param>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Each attribute value goes through GetValueSafe, so a property that fails to read on
            // one server version does not abort the whole key element.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "EncryptionAlgorithm", GetValueSafe(() => EncryptionAlgorithm));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsOpen", GetValueSafe(() => IsOpen));
            XmlSerializationHelper.WriteAttributeString(w, "KeyGuid", GetValueSafe(() => KeyGuid));
            XmlSerializationHelper.WriteAttributeString(w, "KeyLength", GetValueSafe(() => KeyLength));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "ProviderName", GetValueSafe(() => ProviderName));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            // Unlike StoredProcedureParameter, a key writes no ExtendedProperties or DataType
            // children, only Urn and Properties keyed by UniqId.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        /// <summary>
        /// Internal Load method that processes the XmlReader into the SymmetricKey object data.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <returns>True/False depending if the load is successful.</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no snapshot reader, every getter falls back to the wrapped live key, so
            // returning false here sends reads to the server.
            if (reader == null)
                return false;
            // The key snapshot is parsed at most once per instance; later getter calls are served
            // from the cache.
            if (!m_loaded)
            {
                // The flag is set before the cached reads begin, so a getter that calls back into
                // InternalLoad returns true at once instead of loading again.
                m_loaded = true;
                // UniqId has to be known before ToXml writes the Urn and Properties children,
                // because they use it as their parent id.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<SymmetricKeyEncryptionAlgorithm>(reader, this, options, "EncryptionAlgorithm", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsOpen", true);
                XmlSerializationHelper.GetPropertyCached<Guid>(reader, this, options, "KeyGuid", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "KeyLength", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProviderName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // A missing Urn stays null, and ToXml then skips it; Properties, by contrast,
                // falls back to an empty collection.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // True makes every getter read from the snapshot cache, even for attributes the
            // snapshot did not contain.
            return true;
        }
    }
}
