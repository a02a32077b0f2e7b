using SelsaRen.Common.Controls;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.SourceControlTool.Options.Design;
using SelsaRen.SourceControlTool.Options.Wrapper;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControlTool.Options.Internal
{
	/// <summary>
	/// Options which user shouldn't have direct access to (they are obtained/saved programmatically)
	/// </summary>
	[Serializable]
	[XmlRoot(ElementName = "SourceControlOptionsInternal", IsNullable = false)]
	public class SourceControlOptionsInternal
	{
		#region util classes
		/// <summary>
		/// Support yje xml with possible subsequent options
		/// </summary>
		/// <param name="list">parameter list</param>
		/// <param name="args">args</param>
		public delegate void NeedsReloadMetadataHandler(List<DmiEventArgs> list, EventArgs args);

		/// <summary>
		/// Event argument which contains DB server that can be used in DMI supported scripting
		/// </summary>
		public class DmiEventArgs : EventArgs, IEqualityComparer<DmiEventArgs>
		{
			/// <summary>
			/// Both names stay null when the parameterless constructor is used.
			/// </summary>
			private readonly string m_srvName;
			private readonly string m_dbName;

			/// <summary>
			/// Default constructor allows serialization
			/// </summary>
			public DmiEventArgs() { }
			/// <summary>
			/// Construct DMI SQL Server snd DB pair
			/// </summary>
			/// <param name="srvName">Supported SQL server</param>
			/// <param name="dbName">Supported SQL database</param>
			public DmiEventArgs(string srvName, string dbName)
			{
				m_srvName = srvName;
				m_dbName = dbName;
			}

			/// <summary>
			/// Supported SQL server
			/// </summary>
			public string ServerName { get { return m_srvName; } }
			/// <summary>
			/// Supported SQL database
			/// </summary>
			public string DatabaseName { get { return m_dbName; } }

			/// <summary>
			/// Minimal supported DMI framework version
			/// </summary>
			/// <value>
			/// FrameworkVersion--current 1.4
			/// </value>
			public decimal FrameworkVersion { get { return 1.4m; } }


			/// <summary>
			/// IsEqual method is private, and then we need to support its logic too
			/// </summary>
			/// <param name="x">First item</param>
			/// <param name="y">Second item</param>
			/// <returns>True if items are equal</returns>
			public bool Equals(DmiEventArgs x, DmiEventArgs y)
			{
				if (x.DatabaseName.Equals(y.DatabaseName) && x.ServerName.Equals(y.ServerName))
					return true;
				return false;
			}

			/// <summary>
			/// Should never calleg direcetly, only from IEqualityComparer
			/// </summary>
			/// <param name="obj">object to build hash</param>
			/// <returns>Base hash sof both strings</returns>
			public int GetHashCode(DmiEventArgs obj)
			{
				return (obj.ServerName == null ? 0 : obj.ServerName.GetHashCode()) ^ (obj.DatabaseName == null ? 0 : obj.DatabaseName.GetHashCode());
			}
		}//class
		#endregion

		#region Members

		/// <summary>
		/// Last servers list
		/// </summary>
		ScConnectionInfo[] m_recentWizardConnections;

		/// <summary>
		/// GetServersEventHandler
		/// </summary>
		[XmlIgnore]
		public EventHandler<EventArgs> GetServersEventHandler;

		/// <summary>
		/// Invokes when any of ExcludedSupportedTypes is changed
		/// </summary>
		[XmlIgnore]
		public EventHandler<DmiEventArgs> OnExcludedSupportedTypesChanged;

		/// <summary>
		/// Invokes when contained ExcludedSupportedTypes was changed
		/// </summary>
		[XmlIgnore]
		public NeedsReloadMetadataHandler OnNeedsReloadMetadata;

		/// <summary>
		/// Retrieve the last database connections used and store in options
		/// </summary>
		[XmlElement(ElementName = "SCWizardRecentConnections", IsNullable = true)]
		public ScConnectionInfo[] RecentWizardConnections
		{
			get
			{
				// This never returns null, so a missing element reads as an empty array and
				// callers can enumerate it without checking.
				return m_recentWizardConnections ?? new ScConnectionInfo[0];
			}
			// A null set here is allowed and is still read back as an empty array.
			set { m_recentWizardConnections = value; }
		}

		/// <summary>
		/// Set/Get the last database connection used when running Compare normal code
		/// </summary>
		[XmlElement(ElementName = "LastWizardConnection", IsNullable = true)]
		public ScConnectionInfo LastWizardConnection { get; set; }

		/// <summary>
		/// Password Hash of the last SQL Server password used when running Compare normal
		/// </summary>
		[XmlIgnore]
		public string LastPasswordUsed
		{
			get { return m_lastPassword; }
			set { m_lastPassword = value; }
		}

		string m_lastPassword = string.Empty;

		/// <summary>
		/// Stores the foreground color of the SelsaRen Source Control Tool when connected to an encrypted server in the Explorer window
		/// </summary>
		[XmlElement(ElementName = "ExplorerEncrypted_FORECOLOR", IsNullable = false)]
		public SerializableColor ExplorerEncryptedForeColor
		{
			get
			{
				return m_explorerEncryptedForeColor;
			}
			set
			{
				m_explorerEncryptedForeColor = value;
			}
		}

		/// <summary>
		/// This default survives only when the XML has no such element, because the serializer
		/// overwrites only the elements it finds.
		/// </summary>
		SerializableColor m_explorerEncryptedForeColor = new SerializableColor(Color.Orchid);

		/// <summary>
		/// Path to KDiff3 tool for diff/merge scripts execution option
		/// </summary>
		[XmlElement(ElementName = "KDiff3ToolPath", IsNullable = true)]
		public string KDiff3ToolPath { get { return m_kDiffPath; } set { m_kDiffPath = value; } }

		string m_kDiffPath;

		/// <summary>
		/// Path to BeyondCompare executable tool
		/// </summary>
		[XmlElement(ElementName = "BeyondCompareToolPath", IsNullable = true)]
		public string BeyondCompareToolPath { get { return m_beyCompPath; } set { m_beyCompPath = value; } }

		string m_beyCompPath;

		/// <summary>
		/// Path to ExamDiff tool path
		/// </summary>
		[XmlElement(ElementName = "ExamDiffProToolPath", IsNullable = true)]
		public string ExamDiffProToolPath { get { return m_examDiffPath; } set { m_examDiffPath = value; } }

		string m_examDiffPath;

		/// <summary>
		/// Show evaluation form or not
		/// </summary>
		[XmlElement(ElementName = "ShowEvaluationForm")]
		public bool ShowEvaluationForm { get { return m_showEvaluationForm; } set { m_showEvaluationForm = value; } }

		/// <summary>
		/// This is false unless the loaded XML sets it.
		/// </summary>
		bool m_showEvaluationForm;

		/// <summary>
		/// This builds a fresh map on each call from the supported object types, then points
		/// functions at whatever folder views use.
		/// </summary>
		internal static DbTypeToFileNameMap GetFactorySettingsMap()
		{
			DbTypeToFileNameMap res = new DbTypeToFileNameMap(SelsaRen.SourceControl.SC.Cache.ScConnectionInfoEx.SupportedObjectTypes);
			// This must run after the map is built; later changes to the view folder are not
			// carried over.
			res[SqlObjClass.Function].Folder = res[SqlObjClass.View].Folder;
			return res;
		}


		/// <summary>
		/// Current user sessions for all servers, used for separate admin connection-to-lock detection 
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, CurrentSession> SrvCurrentSessions
		{
			// This is not persisted and not initialised, so it is null until assigned.
			get;
			set;
		}

		/// <summary>
		/// There is no XmlElement attribute, so it is serialized under its property name; it
		/// defaults to true when absent.
		/// </summary>
		bool m_toolbarVisibleSsms = true;

		public bool ToolbarVisibilitySsms
		{
			get { return m_toolbarVisibleSsms; }
			set { m_toolbarVisibleSsms = value; }
		}
		#endregion
	}//class
}//ns
