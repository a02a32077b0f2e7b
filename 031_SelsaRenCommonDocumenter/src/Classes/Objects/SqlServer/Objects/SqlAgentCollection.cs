using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Models;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Shared;
using HtmlHelper = SelsaRen.Common.Documenter.Classes.HtmlHelper;
using UserBrokenProcessException = SelsaRen.Common.Documenter.Classes.Objects.UserBrokenProcessException;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Class that represents collection of sql agents
	/// </summary>
	internal class SqlAgentCollection : SqlServerLevelBaseCollection<SqlAgent>
	{
		/// <summary>
		/// Fixed label that is both the table of contents and index entry text and the second half
		/// of DictKey, so changing it moves the page name of this collection.
		/// </summary>
		public const string CollectionName = "Sql agents";

		private string m_pageName;

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlAgentCollection"/> class.
		/// </summary>
		/// <param name="server">Server for which to initialize collection</param>
		public SqlAgentCollection(SqlServerInstance server)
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
				// The key is unique per server, for example "SRV01.Sql agents"; PageName uses it
				// to look up the file name for this collection.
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
				return DocCommon.UpdateStrings(strings.DocumentingSqlAgents);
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
					// Computed once on first use and cached; an empty result is fetched again on
					// the next call.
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
				return DocCommon.UpdateStrings(strings.ReloadingSqlAgents);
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
				return ObjectType.SqlAgent;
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
			var content = new StringBuilder(Templates.Instance["server_sql_agents.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));

			var folder = new ChmTocNode(CollectionName, string.Empty) { File = Url };
			index.AddElement(CollectionName, folder.File);

			var logins = new StringBuilder();
			var total = 0;

			// Each agent adds one table row to the index page and writes its own page in the same
			// pass, so total always equals the number of rows written.
			foreach (SqlAgent sa in this)
			{
				var row = new StringBuilder();
				row.Append("<TR>\n");
				// Each row links to a page name derived from the agent name.
				row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(sa.Name.Replace("\\", "") + ".htm", sa.Name)));
				row.Append("</TR>\n");

				logins.Append(row);

				sa.Documenting(options, files, index, glossary);

				total++;
			}

			// Passes whether the list is empty, so the template can pick between the list block
			// and the empty-list block.
			HtmlHelper.SelectBlock(content, "SQL AGENTS", total == 0);

			content.Replace("<!--SQL_AGENTS_LIST-->", logins.ToString());
			content.Replace("<!--TOTAL_ROWS-->", total.ToString());

			var tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
				Server.GetObjectTypeString(Type), string.Empty, string.Empty);

			files.WriteResultFile(Path, content.ToString(), tbc);
		}

		/// <summary>
		/// Loading list of SQL agents
		/// </summary>
		/// <param name="db">Database connection</param>
		/// <param name="objects">Selected objects</param>
		public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
		{
			try
			{
				// A SortedList keyed by name gives a stable order, but Add throws on a duplicate
				// name, and the catch below then ends the whole reload.
				var sqlAgents = new SortedList<string, JobServer>();

				var sqlAgent = Server.Loader.JobServer;

				// The server loader exposes at most one job agent, so the list holds zero or one
				// entry.
				if (sqlAgent != null)
				{
					sqlAgents.Add(sqlAgent.Name, sqlAgent);
				}

				foreach (JobServer s in sqlAgents.Values)
				{
					var sr = new SqlAgent(Server, s);

					var oi = new ObjectIdent(sr.Key, sr.Name);

					// Newly found agents start out selected; an existing entry keeps the choice
					// the user already made.
					if (!objects.Objects.ContainsKey(oi))
					{
						objects.Add(oi, true);
					}

					// ReloadList can be called again without Clear, so agents whose key is already
					// present are skipped to avoid duplicates.
					if (Contains(sr))
					{
						continue;
					}

					Add(sr);
				}
			}
			catch (Exception e)
			{
				// Any failure is logged and swallowed, which leaves the collection holding
				// whatever was added before the error.
				Logger.Exception(e);
				return;
			}
		}

		/// <summary>
		/// Reloading metadata for SQL agents depending on selected objects
		/// </summary>
		/// <param name="db">Database connection</param>
		/// <param name="objects">Selected objects</param>
		/// <param name="status">Status reporting</param>
		public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
			Logger.Info("Loading SqlAgentCollection Metadata started");

			try
			{
				// Metadata is rebuilt from scratch each time, so only the agents that pass the
				// selection check below remain.
				Clear();
				var sas = new StringCollection();

				foreach (var ident in objects.ObjectsByType[ObjectType.SqlAgent].Objects.Keys
							.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.SqlAgent)))
				{
					sas.Add(ident.Name);
				}

				var sqlAgents = new SortedList<string, JobServer>();

				var sqlAgent = Server.Loader.JobServer;
				if (sqlAgent != null)
				{
					sqlAgents.Add(sqlAgent.Name, sqlAgent);
				}

				// Progress is sized to the number of agents loaded, not to the number selected.
				status.InitPartial(sqlAgents.Count);

				foreach (JobServer s in sqlAgents.Values)
				{
					string name = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(s.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
					status.NextPartial(true, name);
					// Checked after each progress step so that a stop request ends loading between
					// items. The exception is caught and logged below, so the caller does not see
					// the stop.
					if (status.StopProcess)
					{
						throw new UserBrokenProcessException();
					}

					var sqlAgentCollection = new SqlAgent(Server, s);

					if (SqlObject.GetAnalyzable(Server.Objects, sqlAgentCollection))
					{
						Add(sqlAgentCollection);
					}
				}
			}
			catch (Exception e)
			{
				Logger.Exception(e);
			}

			// This line runs even after an exception or a stop, so the word "successfully" in the
			// log does not mean that loading succeeded.
			Logger.Info("Loading SqlAgentCollection Metadata finished successfully.");
		}

		internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
		{
			//Get template
			content = new StringBuilder(Templates.Instance["server_sql_agents.htm"]);

			//Images
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

			//Create node
			var node = new ChmTocNode(CollectionName, string.Empty) { File = Url };

			index.AddElement(CollectionName, node.File);
			serverObjectsNode.AddChildNode(node);

			var ssrsRows = new StringBuilder();
			int total = 0;

			// The empty-list message is removed as soon as any agent exists, even if none of them
			// is analyzable and none gets listed.
			if (this.Count > 0)
			{
				content.Replace("No sql agents exist", string.Empty);
			}

			foreach (SqlAgent sa in this)
			{
				if (!sa.Analyzable)
				{
					continue;
				}

				var row = new StringBuilder();
				row.Append("<TR>\n");
				// Backslashes are removed from the link, so for example "HOST\INST" links to
				// "HOSTINST.htm".
				row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(sa.Name.Replace("\\", "") + ".htm", sa.Name)));
				row.Append("</TR>\n");
				ssrsRows.Append(row);

				sa.Document(files, docOptions, node, index, content, tbc);
				total++;
			}

			HtmlHelper.SelectBlock(content, "SQL AGENTS", total == 0);

			content.Replace("<!--SQL_AGENTS_LIST-->", ssrsRows.ToString());
			content.Replace("<!--TOTAL_ROWS-->", total.ToString());

			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}

		/// <summary>
		/// Checks do the list of the sql agents contains specific sql agent
		/// </summary>
		/// <param name="sr">SQL agent for check</param>
		/// <returns>True if the list of the sql agents contains specific sql agent</returns>
		private bool Contains(SqlAgent sr)
		{
			// A linear search by Key; with n items, loading them one by one costs on the order of
			// n squared comparisons.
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
