using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using HtmlHelper = SelsaRen.Common.Documenter.Classes.HtmlHelper;
using strings = SelsaRen.Common.Documenter.Properties.strings;
using UserBrokenProcessException = SelsaRen.Common.Documenter.Classes.Objects.UserBrokenProcessException;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Class that represents collection of system data types
	/// </summary>
	internal class SystemDataTypeCollection : SqlServerLevelBaseCollection<SystemDataType>
	{
		public const string CollectionName = "System data types";

		private string m_pageName;

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemDataTypeCollection"/> class.
		/// </summary>
		/// <param name="server">Server for which to initialize collection</param>
		public SystemDataTypeCollection(SqlServerInstance server)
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
				return ObjectType.SystemDataType;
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
		/// Loading list of system data types
		/// </summary>
		/// <param name="db">Database connection</param>
		/// <param name="objects">Selected objects</param>
		public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
		{
			var dataTypes = new SortedList<string, ServerLoader.SystemDataType>();

			foreach (var item in Server.Loader.SystemDataTypes)
			{
				// Add throws if two data types share a name; that exception is not caught here.
				dataTypes.Add(item.Name, item);
			}

			foreach (ServerLoader.SystemDataType item in dataTypes.Values)
			{
				var dt = new SystemDataType(Server, item);

				var oi = new ObjectIdent(dt.Key, dt.Name);

				// Newly found data types start out selected; an existing entry keeps the user's
				// earlier choice.
				if (!objects.Objects.ContainsKey(oi))
				{
					objects.Add(oi, true);
				}

				// Guards against duplicates when ReloadList runs again on an existing collection.
				if (Contains(dt))
				{
					continue;
				}

				Add(dt);
			}
		}

		/// <summary>
		/// Reloading metadata for system data types depending on selected objects
		/// </summary>
		/// <param name="db">Database connection</param>
		/// <param name="objects">Selected objects</param>
		/// <param name="status">Status reporting</param>
		public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
			Logger.Info("Loading SystemDataTypeCollection Metadata started");

			// Unlike the agent collection, this method has no try/catch, so a stop request or a
			// duplicate name reaches the caller.
			Clear();
			var dts = new StringCollection();

			foreach (var ident in objects.ObjectsByType[ObjectType.SystemDataType].Objects.Keys
						.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.SystemDataType)))
			{
				dts.Add(ident.Name);
			}

			var dataTypes = new SortedList<string, ServerLoader.SystemDataType>();

			foreach (var item in Server.Loader.SystemDataTypes)
			{
				dataTypes.Add(item.Name, item);
			}

			// One progress step per data type, whether or not it is selected.
			status.InitPartial(dataTypes.Count);

			foreach (ServerLoader.SystemDataType dt1 in dataTypes.Values)
			{
				string name = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(dt1.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
				status.NextPartial(true, name);
				if (status.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				var systemDataType = new SystemDataType(Server, dt1);

				// Only analyzable data types are kept; Document skips any that are not analyzable
				// as well.
				if (SqlObject.GetAnalyzable(Server.Objects, systemDataType))
				{
					Add(systemDataType);
				}
			}

			Logger.Info("Loading SystemDataTypeCollection Metadata finished successfully.");
		}

		internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
		{
			//Get template
			content = new StringBuilder(Templates.Instance["server_system_data_types.htm"]);

			//Images
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

			//Create node
			var node = new ChmTocNode(CollectionName, string.Empty) { File = Url };

			index.AddElement(CollectionName, node.File);
			serverObjectsNode.AddChildNode(node);

			var dataTypes = new StringBuilder();
			int total = 0;

			if (this.Count > 0)
			{
				// The empty-list text is removed whenever the collection has any items, even if
				// all of them are later skipped.
				content.Replace("No system data types exist", string.Empty);
			}

			foreach (SystemDataType dt in this)
			{
				if (!dt.Analyzable)
				{
					continue;
				}

				var row = new StringBuilder();
				row.Append("<TR>\n");
				// The link uses the raw name plus ".htm", matching the file name written by
				// SystemDataType.Document.
				row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dt.Name + ".htm", dt.Name)));
				row.Append("</TR>\n");
				dataTypes.Append(row);

				dt.Document(files, docOptions, node, index, content, tbc);
				total++;
			}

			HtmlHelper.SelectBlock(content, "SYSTEM_DATA_TYPES", total == 0);

			content.Replace("<!--SYSTEM_DATA_TYPES_LIST-->", dataTypes.ToString());
			content.Replace("<!--TOTAL_ROWS-->", total.ToString());

			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}

		/// <summary>
		/// Checks do the list of the system data types contains specific data type
		/// </summary>
		/// <param name="sr">System data type for check</param>
		/// <returns>True if the list of the system data types contains specific data type</returns>
		private bool Contains(SystemDataType sr)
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
