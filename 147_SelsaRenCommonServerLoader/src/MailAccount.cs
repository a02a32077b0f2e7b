/*
 * Wraps an SMO Database Mail account so that its settings can come from either of two sources: a
 * live SMO object, or an XML snapshot saved earlier. Each property getter first asks InternalLoad
 * whether a SnapReader is attached. If one is, the getter returns the value cached from that
 * reader; if not, it reads the wrapped SMO object through GetProperty. FromXml attaches the reader
 * and may load it at once, while InternalLoad fills the cache only once per instance. ToXml writes
 * the same values back out as attributes, then adds an optional script and the Urn, MailServers
 * and Properties children.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader {
    public class MailAccount : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Mail.MailAccount> {
        /// <summary>
        /// Wraps a live SMO account under its parent; with no reader attached, every getter falls
        /// through to GetProperty on this object.
        /// </summary>
        internal MailAccount(Microsoft.SqlServer.Management.Smo.Mail.MailAccount OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }

        /// <summary>
        /// Parameterless form for instances restored from a snapshot, where FromXml later supplies
        /// the reader that the getters use.
        /// </summary>
        public MailAccount() { }

        /// <summary>
        /// The description of MailAccount.
        /// </summary>
        public String Description {
            get {
                // InternalLoad returns false only when m_reader is null, and that selects the SMO
                // branch; otherwise the first access loads every cached value, and this call then
                // returns the one named here.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
                else
                    return GetProperty<string>(x => x.Description);
            }
        }
		/// <summary>
		/// The display name of MailAccount.
		/// </summary>
        public String DisplayName {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DisplayName", true);
                else
                    return GetProperty<string>(x => x.DisplayName);
            }
        }
		/// <summary>
		/// The email address of MailAccount.
		/// </summary>
        public String EmailAddress {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EmailAddress", true);
                else
                    return GetProperty<string>(x => x.EmailAddress);
            }
        }
		/// <summary>
		/// The ID of MailAccount.
		/// </summary>
        public Int32 ID {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty<int>(x => x.ID);
            }
        }
		/// <summary>
		/// The IsBusyAccount of MailAccount.
		/// </summary>
        public Boolean IsBusyAccount {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsBusyAccount", true);
                else
                    return GetProperty<bool>(x => x.IsBusyAccount);
            }
        }
		/// <summary>
		/// The MailServers of MailAccount.
		/// </summary>
        public MailServerCollection MailServers {
            get {
                // The if already ran InternalLoad, which requested MailServers with a factory, so
                // this call passes null; the SMO branch builds a new wrapper around the SMO
                // collection on every access.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<MailServerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MailServers", null);
                else
                    return new MailServerCollection(GetProperty<Microsoft.SqlServer.Management.Smo.Mail.MailServerCollection>(x => x.MailServers), this);
            }
        }
		/// <summary>
		/// The ReplyToAddress of MailAccount.
		/// </summary>
        public String ReplyToAddress {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReplyToAddress", true);
                else
                    return GetProperty<string>(x => x.ReplyToAddress);
            }
        }
		/// <summary>
		/// The Name of MailAccount.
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
			// Uses the base class's default script options; ToXml calls this overload when its
			// options ask for a script.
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

        public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
        {
            // The reader and parent id are only stored here; without ForceLoad nothing is read
            // until a property access or ToXml triggers InternalLoad.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override String ToString()
        {
            // Goes through the Name getter, so the name comes from the snapshot or from the SMO
            // object, like any other property.
            return Name;
        }

        public override void ToXml(XmlWriter w, Int32 parentId, SnapOptions options)
        {
            // Attribute values come through the getters, so for a snapshot-backed account the
            // first one triggers InternalLoad and the rest are served from its cache.
            WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "Description", GetValueSafe<string>(() => Description));
			XmlSerializationHelper.WriteAttributeString(w, "DisplayName", GetValueSafe<string>(() => DisplayName));
			XmlSerializationHelper.WriteAttributeString(w, "EmailAddress", GetValueSafe<string>(() => EmailAddress));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "ReplyToAddress", GetValueSafe<string>(() => ReplyToAddress));
			XmlSerializationHelper.WriteAttributeString(w, "IsBusyAccount", GetValueSafe<bool>(() => IsBusyAccount));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}
			// Child objects are written after WriteEndElement, and each receives UniqId as its
			// parent id.
			Urn?.ToXml(w, UniqId, options);
			// MailServers are skipped when the options mark MAILSERVER objects as ignored; Urn and
			// Properties have no such check.
			if (!options.IgnoreObjectType[SnapObjectType.MAILSERVER])
				MailServers?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// A null reader returns false, which tells the getters to use the SMO object instead.
			if (reader == null) return false;
			if (!m_loaded)
			{
				// The flag is set before any read, so later calls, including those from the
				// getters, return true at once without reading again.
				m_loaded = true;
				// UniqId is assigned here because ToXml uses it as the parent id for the script
				// lines and the child objects.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DisplayName", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "EmailAddress", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ReplyToAddress", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsBusyAccount", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Urn gets no factory, but MailServers gets one that builds a collection with no
				// SMO source and this account as its parent.
				XmlSerializationHelper.GetPropertyObjectCached<MailServerCollection>(reader, this, options, "MailServers", () => { return new MailServerCollection(null, this); });
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
			}
			// Any non-null reader yields true, whether this call did the loading or an earlier
			// call did.
			return true;
		}

        #endregion
    }
}
