/*
 * Wraps an SMO server Settings object so that its values can be read either from a live SMO object
 * or from a snapshot supplied by a SnapReader. Each property getter first calls InternalLoad with
 * the lazy-load template options. When a reader has been stored by FromXml, the value comes from
 * the snapshot through XmlSerializationHelper; while m_reader is null, InternalLoad returns false
 * and the value comes from the wrapped SMO object through GetProperty. ToXml goes the other way:
 * it writes the scalar values as attributes of one element, then writes the Urn, the OLE DB
 * provider settings and the property collection, passing this object's UniqId as their parent id.
 */
using System.Xml;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// PROPERTIES DOCUMENTATION: 
	/// <a href="https://docs.microsoft.com/dotnet/api/microsoft.sqlserver.management.smo.settings">Microsoft: Settings</a>
	/// </summary>
	public class Settings : SqlObject<Microsoft.SqlServer.Management.Smo.Settings>, ISqlObject
	{
		/// <summary>
		/// Wraps an existing SMO Settings object under the given parent, so getters can fall back
		/// to the live object when no snapshot reader is set.
		/// </summary>
		internal Settings(Microsoft.SqlServer.Management.Smo.Settings OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Creates a wrapper with no SMO object and no parent, so its values have to come from a
		/// reader handed over in FromXml.
		/// </summary>
		public Settings()
			: base(null, null)
		{
		}

		#region managed properties

		public AuditLevel AuditLevel
		{
			get
			{
				// InternalLoad returns true only when a reader is present; the first such call
				// reads every cached value at once, and later calls skip straight to the single
				// named lookup below.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<AuditLevel>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AuditLevel");
				}
				else
				{
					// GetProperty's result is cast to AuditLevel here, while the other scalar
					// getters return it without a cast.
					return (AuditLevel)GetProperty(x => x.AuditLevel);
				}
			}
		}

		public string BackupDirectory
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BackupDirectory");
				}
				else
				{
					return GetProperty(x => x.BackupDirectory);
				}
			}
		}

		public string DefaultFile
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultFile");
				}
				else
				{
					return GetProperty(x => x.DefaultFile);
				}
			}
		}

		public string DefaultLog
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultLog");
				}
				else
				{
					return GetProperty(x => x.DefaultLog);
				}
			}
		}

		public ServerLoginMode LoginMode
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<ServerLoginMode>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LoginMode");
				}
				else
				{
					return GetProperty(x => x.LoginMode);
				}
			}
		}

		public string MailProfile
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MailProfile");
				}
				else
				{
					return GetProperty(x => x.MailProfile);
				}
			}
		}

		public int NumberOfLogFiles
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumberOfLogFiles");
				}
				else
				{
					return GetProperty(x => x.NumberOfLogFiles);
				}
			}
		}

		public OleDbProviderSettingsCollection OleDbProviderSettings
		{
			get
			{
				// This is the only getter that returns an object rather than a scalar, so the
				// snapshot path goes through GetPropertyObjectCached.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyObjectCached<OleDbProviderSettingsCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OleDbProviderSettings");
				}
				else
				{
					// On the SMO path a new wrapper collection is built around the SMO collection
					// on every get, with this object as its parent.
					return (new OleDbProviderSettingsCollection(GetProperty(x => x.OleDbProviderSettings), this));
				}
			}
		}

		public PerfMonMode PerfMonMode
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<PerfMonMode>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PerfMonMode");
				}
				else
				{
					return GetProperty(x => x.PerfMonMode);
				}
			}
		}

		public int TapeLoadWaitTime
		{
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TapeLoadWaitTime");
				}
				else
				{
					return GetProperty(x => x.TapeLoadWaitTime);
				}
			}
		}

		#endregion							   

		#region custom properties

		#endregion							   

		#region custom methods

		#endregion							   

		/// <summary>
		/// The name is the fixed text "Settings" and is not read from either source.
		/// </summary>
		public string Name
		{
			get
			{
				return "Settings";
			}
		}

		/// <summary>
		/// Stores the reader and parent id for later lazy reads; only when ForceLoad is set are all
		/// values read immediately, otherwise the first getter call triggers the load.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if(options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		/// Serializes the SMO go SNAP object.
		/// </summary>
		/// <param name="w"></param>
		/// <param name="parentId">When zero identifies root SNAP object</param>
		/// <param name="options"></param>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// Each value is passed to GetValueSafe as a lambda, so the getter runs inside that
			// helper, along with any snapshot load it triggers.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "AuditLevel", GetValueSafe(() => AuditLevel));
			XmlSerializationHelper.WriteAttributeString(w, "BackupDirectory", GetValueSafe(() => BackupDirectory));
			XmlSerializationHelper.WriteAttributeString(w, "DefaultFile", GetValueSafe(() => DefaultFile));
			XmlSerializationHelper.WriteAttributeString(w, "DefaultLog", GetValueSafe(() => DefaultLog));
			XmlSerializationHelper.WriteAttributeString(w, "LoginMode", GetValueSafe(() => LoginMode));
			XmlSerializationHelper.WriteAttributeString(w, "MailProfile", GetValueSafe(() => MailProfile));
			XmlSerializationHelper.WriteAttributeString(w, "NumberOfLogFiles", GetValueSafe(() => NumberOfLogFiles));
			XmlSerializationHelper.WriteAttributeString(w, "PerfMonMode", GetValueSafe(() => PerfMonMode));
			XmlSerializationHelper.WriteAttributeString(w, "TapeLoadWaitTime", GetValueSafe(() => TapeLoadWaitTime));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
			WriteEndElement(w);
			// Child objects are written after WriteEndElement, each with this object's UniqId as
			// its parentId; UniqId therefore has to be assigned before ToXml runs.
			Urn?.ToXml(w, UniqId, options);
			// When the options mark OLE DB provider settings as ignored, that child is not written
			// at all.
			if(!options.IgnoreObjectType[SnapObjectType.OLEDBPROVIDERSETTINGS])
			{
				OleDbProviderSettings?.ToXml(w, UniqId, options);
			}
			Properties?.ToXml(w, UniqId, options);
		}

		/// <summary>
		/// Returns false when there is no reader, which sends the getters to the SMO path. m_loaded
		/// is set before the reads, so any later call returns true without reading again.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if(reader == null)
			{
				return false;
			}
			if(!m_loaded)
			{
				m_loaded = true;
				// UniqId is read first and kept on the object, because ToXml and the child objects
				// use it as their parent id.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				// The return values of these reads are discarded; the getters later ask for the
				// same names again by calling GetPropertyCached.
				XmlSerializationHelper.GetPropertyCached<AuditLevel>(reader, this, options, "AuditLevel");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "BackupDirectory");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultFile");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultLog");
				XmlSerializationHelper.GetPropertyCached<ServerLoginMode>(reader, this, options, "LoginMode");
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MailProfile");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumberOfLogFiles");
				XmlSerializationHelper.GetPropertyCached<PerfMonMode>(reader, this, options, "PerfMonMode");
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "TapeLoadWaitTime");
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
				// Urn, the provider settings collection and the property collection are
				// object-valued, so they go through GetPropertyObjectCached rather than the scalar
				// overload.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
				XmlSerializationHelper.GetPropertyObjectCached<OleDbProviderSettingsCollection>(reader, this, options, "OleDbProviderSettings");
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties");
			}
			return true;
		}
	}
}
