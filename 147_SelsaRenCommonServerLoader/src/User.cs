/*
 * Wraps a SQL Server SMO database user so that its properties can be read either live from the
 * server or from a saved XML snapshot. Every property getter first calls InternalLoad with the
 * lazy-load template options. Once FromXml has stored a SnapReader, that call returns true and the
 * value comes from the snapshot cache; while no reader is set, it returns false and the getter
 * falls back to GetProperty on the wrapped SMO user. ToXml goes the other way: it writes the same
 * property names as attributes, then child elements keyed by UniqId, so that a later FromXml can
 * read them back under the same names.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;
using System.Xml.Serialization;
using SMO = Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;
using System.Xml.Schema;
namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The generic base is bound to the SMO User type, so every GetProperty lambda below receives
    /// that SMO object and returns one of its members.
    /// </summary>
    public class User : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.User>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO user under its parent; with no reader set, the getters read through
        /// this object.
        /// </summary>
        internal User(Microsoft.SqlServer.Management.Smo.User OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }
        /// <summary>
        /// No SMO user is passed in here, so an instance built this way relies on FromXml supplying
        /// a reader before its getters are used.
        /// </summary>
        public User()
        {
        }
        public string AsymmetricKey
        {
            get
            {
                // Shared getter pattern: InternalLoad fills the cache on its first call with a
                // reader and returns true on every later one, so the snapshot branch wins whenever
                // a reader exists. The attribute name passed here must match the name ToXml writes
                // and InternalLoad reads.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AsymmetricKey", true);
                return GetProperty(x => x.AsymmetricKey);
            }
        }
        public AuthenticationType AuthenticationType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<AuthenticationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AuthenticationType", true);
                // The SMO enum is read and then cast to the AuthenticationType this property
                // returns.
                return (AuthenticationType)GetProperty<SMO.AuthenticationType>(x => x.AuthenticationType);
            }
        }
        public string Certificate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Certificate", true);
                return GetProperty(x => x.Certificate);
            }
        }
        public DateTime CreateDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                return GetProperty(x => x.CreateDate);
            }
        }
        public DateTime DateLastModified
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                return GetProperty(x => x.DateLastModified);
            }
        }
        public DefaultLanguage DefaultLanguage
        {
            get
            {
                // In a snapshot, the default language is a child keyed by this user's UniqId; the
                // factory builds an empty wrapper parented to this user when one is needed.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCachedSub<DefaultLanguage>(m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultLanguage", () =>
                    {
                        return new DefaultLanguage(null, this);
                    });
                // The live path builds a new wrapper on each call, so two reads do not return the
                // same instance.
                return new DefaultLanguage(GetProperty<SMO.DefaultLanguage>(x => x.DefaultLanguage), this);
            }
        }
        public string DefaultSchema
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultSchema", true);
                return GetProperty(x => x.DefaultSchema);
            }
        }
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                // Like DefaultLanguage, the live path wraps a new collection around the SMO one on
                // every access.
                return new ExtendedPropertyCollection(GetProperty<SMO.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
            }
        }
        public bool HasDBAccess
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasDBAccess", true);
                return GetProperty(x => x.HasDBAccess);
            }
        }
        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                return GetProperty(x => x.ID);
            }
        }
        public bool IsSystemObject
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                return GetProperty(x => x.IsSystemObject);
            }
        }
        public string Login
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Login", true);
                return GetProperty(x => x.Login);
            }
        }
        public LoginType LoginType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<LoginType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LoginType", true);
                return GetProperty<SMO.LoginType>(x => x.LoginType);
            }
        }
        public byte[] Sid
        {
            get
            {
                // The raw security identifier bytes are returned as stored, with no conversion.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Sid", true);
                return GetProperty(x => x.Sid);
            }
        }
        public UserType UserType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<UserType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserType", true);
                return GetProperty<SMO.UserType>(x => x.UserType);
            }
        }
        public override string Name
        {
            get
            {
                // ToString relies on this getter, so printing a snapshot-backed user triggers the
                // full InternalLoad.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                return GetProperty(x => x.Name);
            }
        }
        public StringCollection Script()
        {
            // Delegates to the base script generator with its default options; ToXml uses this
            // overload when IncludeScript is set.
            return GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Storing the reader is what switches every getter to the snapshot branch from now on.
            m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad, reading is deferred until the first property access, which then
            // calls InternalLoad with the lazy-load template options instead of these.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
        public StringCollection GetRoles()
        {
            // Unlike the properties, this has no snapshot branch; roles always come from the
            // wrapped SMO user through GetProperty.
            return GetProperty(x =>x.EnumRoles());
        }
        public override string ToString()
        {
            return Name;
        }
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // A system user, when it is ignored, gets no element and no child elements at all.
            // Reading IsSystemObject here can itself trigger a load from the snapshot.
            if (options.IgnoreSystemObject)
                if (IsSystemObject)
                    return;
            // Attributes must be written between the start and end element calls; the child
            // elements follow only after the element is closed, each tagged with UniqId as its
            // parent id.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "AsymmetricKey", this.GetValueSafe(() => AsymmetricKey));
            XmlSerializationHelper.WriteAttributeString(w, "AuthenticationType", this.GetValueSafe(() => AuthenticationType));
            XmlSerializationHelper.WriteAttributeString(w, "Certificate", this.GetValueSafe(() => Certificate));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultSchema", this.GetValueSafe(() => DefaultSchema));
            XmlSerializationHelper.WriteAttributeString(w, "HasDBAccess", this.GetValueSafe(() => HasDBAccess));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Login", this.GetValueSafe(() => Login));
            XmlSerializationHelper.WriteAttributeString(w, "LoginType", this.GetValueSafe(() => LoginType));
            XmlSerializationHelper.WriteAttributeString(w, "Sid", this.GetValueSafe(() => Sid));
            XmlSerializationHelper.WriteAttributeString(w, "UserType", this.GetValueSafe(() => UserType));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            // State and UserData come from the base class and are written here so that
            // InternalLoad can cache them again on read.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
            WriteEndElement(w);
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            // Null-conditional calls skip any child object that is absent instead of writing an
            // empty element.
            Urn?.ToXml(w, UniqId, options);
            DefaultLanguage?.ToXml(w, UniqId, options, "DefaultLanguage");
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        /// <summary>
        /// Returns false only when there is no reader, which tells each getter to use the live SMO
        /// user. With a reader it returns true every time, but reads the snapshot just once.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before reading, so any getter called while the load is in
                // progress sees it and returns true at once instead of starting a second load.
                m_loaded = true;
                // UniqId is read first because the DefaultLanguage sub-object lookup below is
                // keyed by it.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AsymmetricKey", true);
                XmlSerializationHelper.GetPropertyCached<AuthenticationType>(reader, this, options, "AuthenticationType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Certificate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultSchema", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasDBAccess", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Login", true);
                XmlSerializationHelper.GetPropertyCached<LoginType>(reader, this, options, "LoginType", true);
                XmlSerializationHelper.GetPropertyCached<byte[]>(reader, this, options, "Sid", true);
                XmlSerializationHelper.GetPropertyCached<UserType>(reader, this, options, "UserType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // The child objects are cached after the scalar values, in the same order ToXml
                // writes them after the closing element.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCachedSub<DefaultLanguage>(reader, this, UniqId, options, "DefaultLanguage", () =>
                {
                    return new DefaultLanguage(null, this);
                });
                // Each factory supplies an empty collection parented to this user, used when the
                // snapshot lacks that child.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () =>
                {
                    return new ExtendedPropertyCollection(null, this);
                });
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () =>
                {
                    return new SqlPropertyCollection(this, (SMO.SqlPropertyCollection)null);
                });
            }
            // Reached both after the first load and on every later call, so cached values stay in
            // use as long as the reader is set.
            return true;
        }
    }
}
