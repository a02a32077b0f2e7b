/*
 * Wraps an SMO certificate so its fields can be read either from a live server object or from a
 * saved XML snapshot, and written back out to such a snapshot. Each property getter first calls
 * InternalLoad with the lazy-load options. Once FromXml has stored a SnapReader, the getter takes
 * the value from XmlSerializationHelper's cache under the attribute name; with no reader it asks
 * the wrapped SMO object through GetProperty. ToXml reads every value through those same getters,
 * so a snapshot can be written from either source. InternalLoad pulls all fields from the reader
 * in a single pass and sets a flag, so later calls only report success.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
namespace SelsaRen.Common.ServerLoader {
	/// <summary>
	/// The unqualified name Certificate means this wrapper class here, so the SMO type it wraps has
	/// to be written with its full namespace throughout the file.
	/// </summary>
	public class Certificate : SqlNamedObject<Microsoft.SqlServer.Management.Smo.Certificate>, ISqlObject {
		/// <summary>
		/// Wraps an existing SMO certificate under the given parent; getters read from that object
		/// until FromXml supplies a reader.
		/// </summary>
		internal Certificate(Microsoft.SqlServer.Management.Smo.Certificate OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) {}
		public Certificate() : base() {}
		#region Properties
		/// <summary>
		/// Every getter follows this pattern. InternalLoad returns true only when a reader is
		/// present, loading all fields on the first such call, and the value then comes from the
		/// cached attribute of the same name; otherwise it comes from the SMO object. The string
		/// key must match the name written in ToXml and read in InternalLoad.
		/// </summary>
		public bool ActiveForServiceBrokerDialog { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActiveForServiceBrokerDialog", true); } else { return GetProperty<bool>(x => x.ActiveForServiceBrokerDialog); } } }
		public System.DateTime ExpirationDate { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExpirationDate", true); } else { return GetProperty<System.DateTime>(x => x.ExpirationDate); } } }
		public int ID { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true); } else { return GetProperty<int>(x => x.ID); } } }
		public string Issuer { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Issuer", true); } else { return GetProperty<string>(x => x.Issuer); } } }
		public System.DateTime LastBackupDate { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastBackupDate", true); } else { return GetProperty<System.DateTime>(x => x.LastBackupDate); } } }
		public string Owner { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true); } else { return GetProperty<string>(x => x.Owner); } } }
		public Microsoft.SqlServer.Management.Smo.PrivateKeyEncryptionType PrivateKeyEncryptionType { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.PrivateKeyEncryptionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PrivateKeyEncryptionType", true); } else { return GetProperty<Microsoft.SqlServer.Management.Smo.PrivateKeyEncryptionType>(x => x.PrivateKeyEncryptionType); } } }
		public string Serial { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Serial", true); } else { return GetProperty<string>(x => x.Serial); } } }
		public byte[] Sid { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Sid", true); } else { return GetProperty<byte[]>(x => x.Sid); } } }
		public System.DateTime StartDate { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StartDate", true); } else { return GetProperty<System.DateTime>(x => x.StartDate); } } }
		public string Subject { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Subject", true); } else { return GetProperty<string>(x => x.Subject); } } }
		public byte[] Thumbprint { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Thumbprint", true); } else { return GetProperty<byte[]>(x => x.Thumbprint); } } }
		/// <summary>
		/// Overrides the base Name so that it follows the same snapshot-or-live lookup as the other
		/// getters; ToString goes through it.
		/// </summary>
		public override string Name { get { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true); } else { return GetProperty<string>(x => x.Name); } } }
		#endregion
		#region Methods
		/// <summary>
		/// Stores the reader and parent id but reads nothing unless ForceLoad is set; otherwise the
		/// data is pulled on the first property access. Because m_loaded is never cleared here,
		/// calling this again after a load does not re-read from the new reader.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId) {
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad) {
				InternalLoad(m_reader, options);
			}
		}
		/// <summary>
		/// Goes through the Name getter, so with a reader set this triggers the full InternalLoad
		/// pass.
		/// </summary>
		public override string ToString() {
			return this.Name;
		}
		/// <summary>
		/// Opens one element tagged with parentId, writes each property as an attribute, and closes
		/// it. The Urn and the property collection are written after the element is closed and
		/// carry this object's UniqId, which is what links them back to it.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options) {
			WriteStartElement(w, parentId);
			// Each value is fetched through its getter inside GetValueSafe, so it reflects the
			// snapshot or the live object depending on whether a reader is set. State and UserData
			// are not declared in this class and come from the base type.
			XmlSerializationHelper.WriteAttributeString(w, "ActiveForServiceBrokerDialog", GetValueSafe<bool>(() => this.ActiveForServiceBrokerDialog));
			XmlSerializationHelper.WriteAttributeString(w, "ExpirationDate", GetValueSafe<System.DateTime>(() => this.ExpirationDate));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
			XmlSerializationHelper.WriteAttributeString(w, "Issuer", GetValueSafe<string>(() => this.Issuer));
			XmlSerializationHelper.WriteAttributeString(w, "LastBackupDate", GetValueSafe<System.DateTime>(() => this.LastBackupDate));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe<string>(() => this.Owner));
			XmlSerializationHelper.WriteAttributeString(w, "PrivateKeyEncryptionType", GetValueSafe<Microsoft.SqlServer.Management.Smo.PrivateKeyEncryptionType>(() => this.PrivateKeyEncryptionType));
			XmlSerializationHelper.WriteAttributeString(w, "Serial", GetValueSafe<string>(() => this.Serial));
			XmlSerializationHelper.WriteAttributeString(w, "Sid", GetValueSafe<byte[]>(() => this.Sid));
			XmlSerializationHelper.WriteAttributeString(w, "StartDate", GetValueSafe<System.DateTime>(() => this.StartDate));
			XmlSerializationHelper.WriteAttributeString(w, "Subject", GetValueSafe<string>(() => this.Subject));
			XmlSerializationHelper.WriteAttributeString(w, "Thumbprint", GetValueSafe<byte[]>(() => this.Thumbprint));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => this.UserData));
			WriteEndElement(w);
			// Urn and Properties are written only when present, and use UniqId as their parent id.
			// When the object was read from a snapshot, InternalLoad restores UniqId from it.
			if (Urn != null) {
				Urn.ToXml(w, UniqId, options);
			}
			if (Properties != null) {
				Properties.ToXml(w, UniqId, options);
			}

		}
		/// <summary>
		/// Returns false when there is no reader, which sends property getters to the live SMO
		/// object. m_loaded is set before any field is read, so a call that re-enters InternalLoad
		/// during the loading pass returns true at once instead of starting another pass. Every
		/// later call also returns true without touching the reader.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options) {
			if (reader == null) {
				return false;
			}
			if (!m_loaded) {
				m_loaded = true;
				// UniqId is the only value assigned from the reader here, and the only one read
				// with false as the last argument. The other results are discarded, so those calls
				// matter only through what GetPropertyCached keeps for later getter calls under
				// the same name and type.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ActiveForServiceBrokerDialog", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "ExpirationDate", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Issuer", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastBackupDate", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
				XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.PrivateKeyEncryptionType>(reader, this, options, "PrivateKeyEncryptionType", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Serial", true);
				XmlSerializationHelper.GetPropertyCached<byte[]>(reader, this, options, "Sid", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "StartDate", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Subject", true);
				XmlSerializationHelper.GetPropertyCached<byte[]>(reader, this, options, "Thumbprint", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				// Urn is read with no factory, while Properties gets one that builds a
				// SqlPropertyCollection bound to this object.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

			}
			return true;
		}
		#endregion

	}
}
