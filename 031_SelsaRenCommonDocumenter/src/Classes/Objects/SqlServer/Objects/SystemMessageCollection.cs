using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Models;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Shared;
using strings = SelsaRen.Common.Documenter.Properties.strings;
using UserBrokenProcessException = SelsaRen.Common.Documenter.Classes.Objects.UserBrokenProcessException;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Class that represents collection of system messages
	/// </summary>
	internal class SystemMessageCollection : SqlServerLevelBaseCollection<SystemMessage>
	{
		public const string CollectionName = "System messages";

		private string m_pageName;

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemMessageCollection"/> class.
		/// </summary>
		/// <param name="server">Server for which to initialize collection</param>
		public SystemMessageCollection(SqlServerInstance server)
			: base(server)
		{
		}

		/// <summary>
		/// Gets the dictionary key
		/// </summary>
		public override string DictKey
		{
			get
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}.{1}", Server.ServerInfo.ServerName, CollectionName);
			}
		}

		/// <summary>
		/// Gets text used as headers in documenting of objects.
		/// </summary>
		public override string DocumentingString
		{
			get
			{
				// Reuses the data type header and reload texts, so the progress display for
				// messages shows data type wording.
				return DocCommon.UpdateStrings(strings.DocumentingSystemDataTypes);
			}
		}

		/// <summary>
		/// Gets name of file for collection
		/// </summary>
		public override string PageName
		{
			get
			{
				if (string.IsNullOrEmpty(m_pageName))
				{
					m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
				}

				return m_pageName;
			}
		}

		/// <summary>
		/// Gets text used in loading collection of objects
		/// </summary>
		public override string ReloadingString
		{
			get
			{
				return DocCommon.UpdateStrings(strings.ReloadingSystemDataTypes);
			}
		}

		/// <summary>
		/// Gets starting SQL version
		/// </summary>
		public override SqlVersion StartCompatibility
		{
			get { return SqlVersion.SqlAzureV12; }
		}

		/// <summary>
		/// Gets the object type
		/// </summary>
		public override ObjectType Type
		{
			get
			{
				return ObjectType.SystemMessage;
			}
		}

		/// <summary>
		/// Documenting collection of the objects
		/// </summary>
		/// <param name="options">Documenter options</param>
		/// <param name="files">Class which manages files for documentation output</param>
		/// <param name="status">Status reporting</param>
		/// <param name="toc">CHM TOC file</param>
		/// <param name="index">CHM Index file</param>
		/// <param name="glossary">Glossary for signing parts of documentation</param>
		public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
		}

		/// <summary>
		/// Loading list of system messages
		/// </summary>
		/// <param name="db">Database connection</param>
		/// <param name="objects">Selected objects</param>
		public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
		{
			var dataTypes = new SortedList<string, ServerLoader.SystemMessage>();

			foreach (var item in Server.Loader.SystemMessages)
			{
				// Keyed by name; Add throws on a duplicate message name and nothing here catches
				// it.
				dataTypes.Add(item.Name, item);
			}

			foreach (ServerLoader.SystemMessage item in dataTypes.Values)
			{
				var dt = new SystemMessage(Server, item);

				var oi = new ObjectIdent(dt.Key, dt.Name);

				// New messages are selected by default; existing selection entries are left as
				// they are.
				if (!objects.Objects.ContainsKey(oi))
				{
					objects.Add(oi, true);
				}

				// Skips messages whose key is already present, so repeated calls do not add
				// duplicates.
				if (Contains(dt))
				{
					continue;
				}

				Add(dt);
			}
		}

		/// <summary>
		/// Reloading metadata for system messages depending on selected objects
		/// </summary>
		/// <param name="db">Database connection</param>
		/// <param name="objects">Selected objects</param>
		/// <param name="status">Status reporting</param>
		public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
			Logger.Info("Loading SystemMessageCollection Metadata started");

			// No try/catch here, so UserBrokenProcessException reaches the caller.
			Clear();
			var dts = new StringCollection();

			foreach (var ident in objects.ObjectsByType[ObjectType.SystemMessage].Objects.Keys
						.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.SystemMessage)))
			{
				dts.Add(ident.Name);
			}

			var dataTypes = new SortedList<string, ServerLoader.SystemMessage>();

			foreach (var item in Server.Loader.SystemMessages)
			{
				dataTypes.Add(item.Name, item);
			}

			// Progress is sized to all messages loaded, whether or not they are selected.
			status.InitPartial(dataTypes.Count);

			foreach (ServerLoader.SystemMessage dt1 in dataTypes.Values)
			{
				string name = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(dt1.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
				status.NextPartial(true, name);
				if (status.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				var systemMessage = new SystemMessage(Server, dt1);

				// Only messages that pass the analyzable check for the current selection are kept.
				if (SqlObject.GetAnalyzable(Server.Objects, systemMessage))
				{
					Add(systemMessage);
				}
			}

			Logger.Info("Loading SystemMessageCollection Metadata finished successfully.");
		}

		/// <summary>
		/// Checks do the list of the system messages contains specific message
		/// </summary>
		/// <param name="sr">System message for check</param>
		/// <returns>True if the list of the system messages contains specific message</returns>
		private bool Contains(SystemMessage sr)
		{
			for (int i = 0; i < Count; ++i)
			{
				if (this[i].Key == sr.Key)
				{
					return true;
				}
			}
			return false;
		}
	}
}
