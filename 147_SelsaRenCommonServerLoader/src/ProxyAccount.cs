/*
 * Wraps an SQL Server Agent proxy account so that its values come either from a live SMO object or
 * from a saved XML snapshot. Each property getter first asks InternalLoad whether a snapshot
 * reader is attached. If one is, the getter reads the cached value by attribute name; if not, it
 * asks the wrapped SMO object through GetProperty. FromXml only stores the reader and parent id,
 * so the snapshot is read on the first getter call unless ForceLoad is set. ToXml writes the same
 * attribute names that InternalLoad reads back, then optional script lines, the Urn and the
 * property collection.
 */
using System.Xml;
using SqlPropertyCollection = SelsaRen.Common.ServerLoader.SqlPropertyCollection;
using Microsoft.SqlServer.Management.Smo.Agent;
using SnapReader = SelsaRen.Common.ServerLoader.SnapReader;
using SnapOptions = SelsaRen.Common.ServerLoader.SnapOptions;
using SqlScriptableObject = SelsaRen.Common.ServerLoader.SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Agent.ProxyAccount>;
using XmlSerializationHelper = SelsaRen.Common.ServerLoader.XmlSerializationHelper;
using StringCollection = System.Collections.Specialized.StringCollection;
using ScriptGeneratorOptions = SelsaRen.Common.ServerLoader.ScriptGeneratorOptions;

namespace SelsaRen.Common.ServerLoader
{

    /// <summary>
    /// The generic base is bound to the SMO proxy account type, which is the type the GetProperty
    /// selectors below receive.
    /// </summary>
    public class ProxyAccount : SqlScriptableObject, ISqlScriptableObject
    {
        internal ProxyAccount(
            Microsoft.SqlServer.Management.Smo.Agent.ProxyAccount OriginalObject,
            SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        { }

        public ProxyAccount()
        { }

        public int CredentialID
        {
            get
            {
                // The lazy-load template is passed instead of caller options, so the first access
                // to any property loads the whole snapshot record once and later accesses reuse
                // it.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CredentialID", true);
                }
                // Reached only when InternalLoad returned false because no reader is attached; the
                // value then comes from the wrapped SMO object.
                return GetProperty(x => x.CredentialID);
            }
        }

        public string CredentialIdentity
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CredentialIdentity", true);
                }
                return GetProperty(x => x.CredentialIdentity);
            }
        }

        public string CredentialName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CredentialName", true);
                }
                return GetProperty(x => x.CredentialName);
            }
        }

        public string Description
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
                }
                return GetProperty(x => x.Description);
            }
        }

        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty(x => x.ID);
            }
        }

        public bool IsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
                }
                return GetProperty(x => x.IsEnabled);
            }
        }

        /// <summary>
        /// Name follows the same snapshot-or-live rule, and ToString returns it.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty(x => x.Name);
            }
        }

        /// <summary>
        /// Hides the base Script overloads with new; both delegate to GenerateScript, and ToXml
        /// calls this parameterless one when IncludeScript is set.
        /// </summary>
        public new StringCollection Script()
        {
            return GenerateScript();
        }

        public new StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }


        /// <summary>
        /// Keeps the reader and parent id for later lazy reads; nothing is parsed here unless
        /// options.ForceLoad asks for an immediate load with the caller's own options.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Returns Name, so printing the object may trigger the snapshot load or a read from the
        /// SMO object.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Writes the attributes inside this object's element, then the script, Urn and property
        /// collection after it, passing UniqId as their parent id.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            // The attribute names here must match the names used by InternalLoad and the getters,
            // or a value written here will not be found on reload.
            XmlSerializationHelper.WriteAttributeString(w, "CredentialID", this.GetValueSafe(() => CredentialID));
            XmlSerializationHelper.WriteAttributeString(w, "CredentialIdentity", this.GetValueSafe(() => CredentialIdentity));
            XmlSerializationHelper.WriteAttributeString(w, "CredentialName", this.GetValueSafe(() => CredentialName));
            XmlSerializationHelper.WriteAttributeString(w, "Description", this.GetValueSafe(() => Description));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", this.GetValueSafe(() => IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            // State and UserData are inherited from the base class but are saved and reloaded like
            // the local properties.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Script lines are stored under the name AxScript only on request; InternalLoad reads
            // no script back.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }

            // The null-conditional calls skip the Urn or the property collection when it is null.
            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached, which sends getters to the live SMO
        /// object; otherwise returns true whether or not loading happened on this call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded)
            {
                // Setting the flag before the reads means a call that re-enters InternalLoad
                // during them skips this block, and a read that throws is not retried on the next
                // access.
                m_loaded = true;

                // UniqId is kept in a field because ToXml uses it as the parent id for child
                // elements; it is the only read here with false as its last argument.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Return values are discarded; these calls fill the cache that the getters later
                // read under the same names.
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CredentialID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "CredentialIdentity", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "CredentialName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn is given no factory, while Properties is given one that builds a
                // SqlPropertyCollection bound to this object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
            }
            return true;
        }
    }
}
