/*
 * Wraps an SMO database audit specification using the same snapshot-or-live scheme as the loader's
 * other types. Getters read cached XML values once FromXml has set a reader, and otherwise ask the
 * wrapped SMO object. InternalLoad reads every field from the reader in a single pass. Because it
 * derives from SqlScriptableObject, it can also produce a script through GenerateScript, and ToXml
 * can embed that script when the options request it.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
using System.Collections.Specialized;
namespace SelsaRen.Common.ServerLoader {
	public class DatabaseAuditSpecification : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecification>, ISqlObject, ISqlScriptableObject {
		internal DatabaseAuditSpecification(Microsoft.SqlServer.Management.Smo.DatabaseAuditSpecification OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) {}
		public DatabaseAuditSpecification() : base() {}
		#region Properties
		/// <summary>
		/// Each getter calls InternalLoad first. If a reader is set, the value is read from the
		/// cache under the quoted name, which must match ToXml and InternalLoad; if not, it comes
		/// from the wrapped SMO object.
		/// </summary>
		public string AuditName { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AuditName", true); } else { return GetProperty<string>(x => x.AuditName); } } }
		public System.DateTime CreateDate { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true); } else { return GetProperty<System.DateTime>(x => x.CreateDate); } } }
		public System.DateTime DateLastModified { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true); } else { return GetProperty<System.DateTime>(x => x.DateLastModified); } } }
		public bool Enabled { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Enabled", true); } else { return GetProperty<bool>(x => x.Enabled); } } }
		public System.Guid Guid { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Guid", true); } else { return GetProperty<System.Guid>(x => x.Guid); } } }
		public int ID { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true); } else { return GetProperty<int>(x => x.ID); } } }
		public override string Name { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true); } else { return GetProperty<string>(x => x.Name); } } }
		#endregion
		#region Methods
		/// <summary>
		/// Both overloads hand off to the base GenerateScript. ToXml uses the parameterless one
		/// when IncludeScript is set.
		/// </summary>
		public StringCollection Script() { 
			return GenerateScript(); 
		}
		public StringCollection Script(ScriptGeneratorOptions Options) { 
			return GenerateScript(Options); 
		}

		/// <summary>
		/// Keeps the reader and parent id; fields are loaded now only if ForceLoad is set, and
		/// otherwise on the first getter call. A second call does not reload, because m_loaded
		/// stays true.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId) {
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad) {
				InternalLoad(m_reader, options);
			}
		}
		/// <summary>
		/// Uses the Name getter, so with a reader present this runs the whole InternalLoad pass.
		/// </summary>
		public override string ToString() {
			return this.Name;
		}
		/// <summary>
		/// Writes a closed element with every property as an attribute, then optionally the script,
		/// the Urn and the property collection, each tied back to this object by UniqId.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options) {
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "AuditName", GetValueSafe<string>(() => this.AuditName));
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe<System.DateTime>(() => this.CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe<System.DateTime>(() => this.DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "Enabled", GetValueSafe<bool>(() => this.Enabled));
			XmlSerializationHelper.WriteAttributeString(w, "Guid", GetValueSafe<System.Guid>(() => this.Guid));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => this.UserData));
			WriteEndElement(w);
			// The script is generated when the snapshot is written, not taken from the reader. It
			// is written under the AxScript name before Urn and Properties, and InternalLoad reads
			// no AxScript entry.
			if (options.IncludeScript) { XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId); }
			if (Urn != null) {
				Urn.ToXml(w, UniqId, options);
			}
			if (Properties != null) {
				Properties.ToXml(w, UniqId, options);
			}

		}
		/// <summary>
		/// With no reader this returns false and the getters use the live object. On the first call
		/// with a reader, m_loaded is set before the fields are read, so re-entry during the pass
		/// returns true at once; every later call returns true without reading.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options) {
			if (reader == null) {
				return false;
			}
			if (!m_loaded) {
				m_loaded = true;
				// UniqId is assigned from the reader, and it alone is read with false as the last
				// argument. The remaining calls discard their results and serve only to fill the
				// values that the getters look up later.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AuditName", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Enabled", true);
				XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "Guid", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Properties is given a factory that creates a SqlPropertyCollection for this
				// object, whereas Urn gets none.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

			}
			return true;
		}
		#endregion

	}
}
