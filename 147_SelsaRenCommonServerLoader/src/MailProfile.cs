/*
 * Wraps an SMO Database Mail profile. Each property is served from a saved XML snapshot when a
 * SnapReader is attached, and from the live SMO object otherwise. FromXml attaches the reader,
 * InternalLoad caches all values from it on first use, and ToXml writes them back as attributes,
 * followed by an optional script and the Urn and Properties children. Unlike MailAccount, a
 * profile has no mail server collection to load or write.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader {
    public class MailProfile : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Mail.MailProfile> {
        internal MailProfile(Microsoft.SqlServer.Management.Smo.Mail.MailProfile OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }

        public MailProfile() { }

        /// <summary>
        /// The Description of MailProfile.
        /// </summary>
        public String Description {
            get {
                // Every getter here follows the same pattern: a non-null m_reader makes
                // InternalLoad fill the cache once and return true, so the cached Description is
                // returned; a null reader means the SMO object is queried.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
                else
                    return GetProperty<string>(x => x.Description);
            }
        }
		/// <summary>
		/// The ForceDeleteForActiveProfiles of MailProfile.
		/// </summary>
        public Boolean ForceDeleteForActiveProfiles {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ForceDeleteForActiveProfiles", true);
                else
                    return GetProperty<bool>(x => x.ForceDeleteForActiveProfiles);
            }
        }
		/// <summary>
		/// The ID of MailProfile.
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
		/// The IsBusyProfile of MailProfile.
		/// </summary>
        public Boolean IsBusyProfile {
            get {
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsBusyProfile", true);
                else
                    return GetProperty<bool>(x => x.IsBusyProfile);
            }
        }
		/// <summary>
		/// The Name of MailProfile.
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
        /// With ForceLoad set, the cache is filled now using these options; otherwise it fills on
        /// the first property access, using the lazy-load option template instead.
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
            // The element opens with parentId; the attributes are read through the getters, so a
            // snapshot-backed profile is loaded here if nothing has loaded it yet.
            WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "Description", GetValueSafe<string>(() => Description));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "ForceDeleteForActiveProfiles", GetValueSafe<bool>(() => ForceDeleteForActiveProfiles));
			XmlSerializationHelper.WriteAttributeString(w, "IsBusyProfile", GetValueSafe<bool>(() => IsBusyProfile));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			// Script() uses the default generator options, and its lines are written under
			// AxScript with UniqId.
			if (options.IncludeScript)
			{
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}
			// Both children take UniqId as their parent id and are written after the profile
			// element is ended.
			Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// Without a reader there is nothing to cache, and returning false sends the getters to
			// the SMO object.
			if (reader == null) return false;
			if (!m_loaded)
			{
				// The profile is marked loaded before any read, so every later call skips straight
				// to returning true.
				m_loaded = true;
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ForceDeleteForActiveProfiles", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsBusyProfile", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Urn gets no factory, while Properties gets one that builds an
				// SqlPropertyCollection owned by this profile, with null as its second argument.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
			}
			return true;
		}

        #endregion
    }
}
