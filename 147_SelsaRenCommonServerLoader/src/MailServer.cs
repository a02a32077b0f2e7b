/*
 * Wraps an SMO Database Mail server entry, exposing its SSL, port, type, credential and name
 * settings from one of two sources. These are an XML snapshot cached through a SnapReader when one
 * is attached, or the live SMO object when none is. FromXml attaches the reader and optionally
 * loads it at once. InternalLoad fills the cache on first use and tells each getter which source
 * to use. ToXml writes the values back as attributes, followed by an optional script and the Urn
 * and Properties children.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader {
    public class MailServer : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Mail.MailServer> {
        internal MailServer(Microsoft.SqlServer.Management.Smo.Mail.MailServer OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }

        public MailServer() { }

        /// <summary>
        /// The EnableSsl of MailServer.
        /// </summary>
        public Boolean EnableSsl {
            get {
                // InternalLoad picks the source: it returns true for any non-null m_reader, after
                // caching every value on the first call, so EnableSsl comes from the snapshot; a
                // null reader falls back to GetProperty on the SMO object.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EnableSsl", true);
                else
                    return GetProperty<bool>(x => x.EnableSsl);
            }
        }
		/// <summary>
		/// The NoCredentialChange of MailServer.
		/// </summary>
        public Boolean NoCredentialChange {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NoCredentialChange", true);
                else
                    return GetProperty<bool>(x => x.NoCredentialChange);
            }
        }
		/// <summary>
		/// The Port of MailServer.
		/// </summary>
        public Int32 Port {
            get {
                // The cached Port is read back as an int under the name "Port", the same attribute
                // name that ToXml writes.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Port", true);
                else
                    return GetProperty<int>(x => x.Port);
            }
        }
		/// <summary>
		/// The ServerType of MailServer.
		/// </summary>
        public String ServerType {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServerType", true);
                else
                    return GetProperty<string>(x => x.ServerType);
            }
        }
		/// <summary>
		/// The UseDefaultCredentials of MailServer.
		/// </summary>
        public Boolean UseDefaultCredentials {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UseDefaultCredentials", true);
                else
                    return GetProperty<bool>(x => x.UseDefaultCredentials);
            }
        }
		/// <summary>
		/// The UserName of MailServer.
		/// </summary>
        public String UserName {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserName", true);
                else
                    return GetProperty<string>(x => x.UserName);
            }
        }
		/// <summary>
		/// The Name of MailServer.
		/// </summary>
        public override String Name {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return GetProperty<string>(x => x.Name);
            }
        }
		/// <summary>
		/// Returns the string array of Transact-SQL statements that can be used to recreate the object.
		/// </summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}
		/// <summary>
		/// Returns the string array of Transact-SQL statements that can be used to recreate the object.
		/// </summary>
		/// <param name="Options">Options for generating script</param>
		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}
        #region Serialization

        /// <summary>
        /// Only stores the reader and parent id unless ForceLoad asks for an immediate load;
        /// otherwise the first getter call loads the cache with the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override String ToString()
        {
            return Name;
        }

        public override void ToXml(XmlWriter w, Int32 parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
			// Each value goes through its getter, so writing a snapshot-backed server first forces
			// InternalLoad; the attribute order here differs from the load order, because values
			// are looked up by name.
			XmlSerializationHelper.WriteAttributeString(w, "EnableSsl", GetValueSafe<bool>(() => EnableSsl));
			XmlSerializationHelper.WriteAttributeString(w, "Port", GetValueSafe<int>(() => Port));
			XmlSerializationHelper.WriteAttributeString(w, "ServerType", GetValueSafe<string>(() => ServerType));
			XmlSerializationHelper.WriteAttributeString(w, "UseDefaultCredentials", GetValueSafe<bool>(() => UseDefaultCredentials));
			XmlSerializationHelper.WriteAttributeString(w, "UserName", GetValueSafe<string>(() => UserName));
			XmlSerializationHelper.WriteAttributeString(w, "NoCredentialChange", GetValueSafe<bool>(() => NoCredentialChange));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}
			// After the element is ended, Urn and Properties are written with UniqId as their
			// parent id; a MailServer writes no child collections of its own.
			Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// A null reader returns false, so the getters use the SMO object.
			if (reader == null) return false;
			if (!m_loaded)
			{
				// Setting the flag first means later calls return true without repeating any read.
				m_loaded = true;
				// The UniqId read here is the id that ToXml hands to the script lines and the
				// child objects.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "EnableSsl", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Port", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ServerType", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "UseDefaultCredentials", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "UserName", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NoCredentialChange", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Properties gets a factory that builds an SqlPropertyCollection owned by this
				// server; Urn gets none.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
			}
			return true;
		}

        #endregion
    }
}
