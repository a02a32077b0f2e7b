/*
 * Wraps an SMO cryptographic provider so its capability flags, paths, versions and identifiers can
 * come from a live server object or from a saved XML snapshot. FromXml stores the snapshot reader,
 * and each getter asks InternalLoad to fill the property cache once before reading its value by
 * name. Without a reader, a getter reads the wrapped SMO object instead. ToXml writes every
 * property as an attribute, optionally adds the generated script, and then writes the Urn and
 * property collection. The attribute names used in the getters, in InternalLoad and in ToXml must
 * stay identical, or a snapshot written here cannot be read back under the expected key.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a cryptographic provider on an instance of SQL Server.
    /// </summary>
    /// <filterpriority>1</filterpriority>
    public class CryptographicProvider : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.CryptographicProvider>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Takes the live SMO provider and its parent; no reader is set here, so getters read the
        /// SMO object through GetProperty until FromXml supplies a snapshot.
        /// </summary>
        internal CryptographicProvider(Microsoft.SqlServer.Management.Smo.CryptographicProvider OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance without a wrapped object given here; its values become available
        /// from a snapshot once FromXml stores a reader.
        /// </summary>
        public CryptographicProvider()
        {

        }

        #region Propreties

        /// <summary>
        /// InternalLoad returns true only when a reader is stored, and on its first such call it
        /// caches every property. The flag is then read from that cache under its attribute name.
        /// With no reader, the lambda reads the same flag from the wrapped SMO object.
        /// </summary>
        public bool AsymmetricKeyExportable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AsymmetricKeyExportable", true);
                else
                    return (bool)GetProperty<bool>(x => x.AsymmetricKeyExportable);
            }
        }

        public bool AsymmetricKeyImportable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AsymmetricKeyImportable", true);
                else
                    return (bool)GetProperty<bool>(x => x.AsymmetricKeyImportable);
            }
        }

        public bool AsymmetricKeyPersistable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AsymmetricKeyPersistable", true);
                else
                    return (bool)GetProperty<bool>(x => x.AsymmetricKeyPersistable);
            }
        }

        /// <summary>
        /// The four asymmetric-key flags and the four symmetric-key flags all follow the same
        /// branch. A snapshot without a reader never reaches the cache, so these flags then depend
        /// on the live object alone.
        /// </summary>
        public bool AsymmetricKeySupported
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AsymmetricKeySupported", true);
                else
                    return (bool)GetProperty<bool>(x => x.AsymmetricKeySupported);
            }
        }

        /// <summary>
        /// A string value is read the same way as the flags. The cast on each branch turns the
        /// returned value into the declared property type.
        /// </summary>
        public string DllPath
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DllPath", true);
                else
                    return (string)GetProperty<string>(x => x.DllPath);
            }
        }

        public bool Enabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Enabled", true);
                else
                    return (bool)GetProperty<bool>(x => x.Enabled);
            }
        }

        /// <summary>
        /// Both the snapshot branch and the live branch ask for Int32, so the cached value and the
        /// SMO value come back as the same type.
        /// </summary>
        public Int32 ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (Int32)XmlSerializationHelper.GetPropertyCached<Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return (Int32)GetProperty<Int32>(x => x.ID);
            }
        }

        /// <summary>
        /// A Guid is read from the cache with the same pattern. InternalLoad must request it as
        /// System.Guid too, so the cached entry and this getter agree on the type.
        /// </summary>
        public System.Guid ProviderGuid
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (System.Guid)XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProviderGuid", true);
                else
                    return (System.Guid)GetProperty<System.Guid>(x => x.ProviderGuid);
            }
        }

        /// <summary>
        /// InternalLoad caches this value as System.Version. That typed request must match the one
        /// here, since both pass the same name to the same helper.
        /// </summary>
        public System.Version SqlCryptographicVersion
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (System.Version)XmlSerializationHelper.GetPropertyCached<System.Version>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlCryptographicVersion", true);
                else
                    return (System.Version)GetProperty<System.Version>(x => x.SqlCryptographicVersion);
            }
        }

        /// <summary>
        /// The lazy-load template is passed both to InternalLoad and to the cached read. The first
        /// getter touched after FromXml loads the full set, and the remaining getters only look
        /// their values up.
        /// </summary>
        public bool SymmetricKeyExportable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SymmetricKeyExportable", true);
                else
                    return (bool)GetProperty<bool>(x => x.SymmetricKeyExportable);
            }
        }

        public bool SymmetricKeyImportable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SymmetricKeyImportable", true);
                else
                    return (bool)GetProperty<bool>(x => x.SymmetricKeyImportable);
            }
        }

        public bool SymmetricKeyPersistable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SymmetricKeyPersistable", true);
                else
                    return (bool)GetProperty<bool>(x => x.SymmetricKeyPersistable);
            }
        }

        public bool SymmetricKeySupported
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (bool)XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SymmetricKeySupported", true);
                else
                    return (bool)GetProperty<bool>(x => x.SymmetricKeySupported);
            }
        }

        /// <summary>
        /// InternalLoad reads Version just after Name, and ToXml writes it just after Name as well.
        /// Both places list it separately from SqlCryptographicVersion, which shares its type.
        /// </summary>
        public System.Version Version
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (System.Version)XmlSerializationHelper.GetPropertyCached<System.Version>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Version", true);
                else
                    return (System.Version)GetProperty<System.Version>(x => x.Version);
            }
        }

        /// <summary>
        /// Overriding Name lets ToString and the Name attribute follow the snapshot-or-live rule of
        /// every other property here.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return (string)XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return (string)GetProperty<string>(x => x.Name);
            }
        }

        #endregion

        #region "Interface implementation"

        /// <summary>
        /// Produces the script with the generator's default options. ToXml calls this form when
        /// IncludeScript is set.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }
        /// <summary>
        /// Passes caller-supplied generator options straight to GenerateScript, for output that
        /// differs from the defaults used by ToXml.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Stores the reader and parent id only. ForceLoad fills the cache immediately; otherwise
        /// the first property access fills it with the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                this.InternalLoad(m_reader, options);
        }

        #region "Overridden"

        /// <summary>
        /// Reads Name through its getter, so it can trigger the one-time snapshot load, and it
        /// returns null whenever Name does.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion
        /// <summary>
        /// Opens the element for parentId and writes every property as an attribute, each through
        /// GetValueSafe. The attribute order differs from the declaration order of the properties,
        /// because Name is written before Version and SqlCryptographicVersion.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "AsymmetricKeyExportable", this.GetValueSafe(() => this.AsymmetricKeyExportable));
            XmlSerializationHelper.WriteAttributeString(w, "AsymmetricKeyImportable", this.GetValueSafe(() => this.AsymmetricKeyImportable));
            XmlSerializationHelper.WriteAttributeString(w, "AsymmetricKeyPersistable", this.GetValueSafe(() => this.AsymmetricKeyPersistable));
            XmlSerializationHelper.WriteAttributeString(w, "AsymmetricKeySupported", this.GetValueSafe(() => this.AsymmetricKeySupported));
            XmlSerializationHelper.WriteAttributeString(w, "DllPath", this.GetValueSafe(() => this.DllPath));
            XmlSerializationHelper.WriteAttributeString(w, "Enabled", this.GetValueSafe(() => this.Enabled));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "ProviderGuid", this.GetValueSafe(() => this.ProviderGuid));
            XmlSerializationHelper.WriteAttributeString(w, "SymmetricKeyExportable", this.GetValueSafe(() => this.SymmetricKeyExportable));
            XmlSerializationHelper.WriteAttributeString(w, "SymmetricKeyImportable", this.GetValueSafe(() => this.SymmetricKeyImportable));
            XmlSerializationHelper.WriteAttributeString(w, "SymmetricKeyPersistable", this.GetValueSafe(() => this.SymmetricKeyPersistable));
            XmlSerializationHelper.WriteAttributeString(w, "SymmetricKeySupported", this.GetValueSafe(() => this.SymmetricKeySupported));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "Version", this.GetValueSafe(() => this.Version));
            XmlSerializationHelper.WriteAttributeString(w, "SqlCryptographicVersion", this.GetValueSafe(() => this.SqlCryptographicVersion));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            // The generated script is optional and goes out as a string collection named AxScript
            // under this object's UniqId. Leaving IncludeScript off skips script generation during
            // serialization altogether.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", this.UniqId);
            }
            // The Urn and the property collection are written after the element closes, with
            // UniqId as their parent id, and each is skipped when null.
            if (Urn != null) Urn.ToXml(w, this.UniqId, options);
            if (Properties != null) Properties.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false only for a null reader, which sends every getter to the live object.
        /// m_loaded is set before the reads, so the cache is filled at most once per instance, no
        /// matter how many getters call in.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                m_loaded = true;
                // UniqId is stored in its own member rather than only cached, because ToXml and
                // the script output use it as the parent id for child entries.
                UniqId = (int)XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AsymmetricKeyExportable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AsymmetricKeyImportable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AsymmetricKeyPersistable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AsymmetricKeySupported", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DllPath", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Enabled", true);
                XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "ProviderGuid", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SymmetricKeyExportable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SymmetricKeyImportable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SymmetricKeyPersistable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SymmetricKeySupported", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<System.Version>(reader, this, options, "Version", true);
                XmlSerializationHelper.GetPropertyCached<System.Version>(reader, this, options, "SqlCryptographicVersion", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // The Urn and the property collection are loaded as objects. Properties supplies a
                // factory that builds a collection owned by this instance, and Urn passes null in
                // that position.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
            }
            return true;
        }
        #endregion

    }
}
