/*
 * Keeps the server roles shown in the generated documentation. ReloadList copies the loader's
 * roles, sorted by name, into the caller's selection and into this collection without duplicating
 * keys. ReloadMetadata empties the collection and refills it with the roles that pass the
 * analyzable check, advancing the status progress for each role. Document writes the roles summary
 * page from the server_roles.htm template, hooks it into the help contents and index, and has
 * every analyzable role write its own page under that node. Neither reload method catches
 * exceptions, so any failure reaches the caller.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;

using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	internal class ServerRoleCollection : SqlServerLevelBaseCollection<ServerRole>
	{
		public const string CollectionName = "Roles";

		public ServerRoleCollection(SqlServerInstance server)
			: base(server)
		{
		}

		public override string DictKey
		{
			get
			{
				// This builds a key such as "SRV1.Roles", which PageName uses to ask the server
				// for this collection's page name.
				return Server.ServerInfo.ServerName + "." + CollectionName;
			}
		}

		public override string DocumentingString
		{
			get
			{
				return DocCommon.UpdateStrings(Properties.strings.DocumentingServerRoles);
			}
		}

		private string m_pageName;
		public override string PageName
		{
			get
			{

				// The page name is cached after the first non-empty lookup; an empty result is
				// looked up again on the next read.
				if (string.IsNullOrEmpty(m_pageName))
				{
					m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
				}
				return m_pageName;
			}
		}

		public override string ReloadingString
		{
			get
			{
				return DocCommon.UpdateStrings(Properties.strings.ReloadingServerRoles);
			}
		}

		public override SqlVersion StartCompatibility
		{
			get
			{
				return SqlVersion.SqlAzureV12;
			}
		}

		public override ObjectType Type
		{
			get
			{
				return ObjectType.SqlServerEngineServerRole;
			}
		}

		public override void Documenting(Options.DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
		}

		public override void ReloadList(MsSQLConnection db, Options.SelectionCollection objects)
		{
			SortedList<string, SelsaRen.Common.ServerLoader.ServerRole> serverRoles = new SortedList<string, SelsaRen.Common.ServerLoader.ServerRole>();
			// A duplicate role name makes SortedList.Add throw ArgumentException, which propagates
			// out of this method.
			foreach (SelsaRen.Common.ServerLoader.ServerRole o in Server.Loader.Roles)
				serverRoles.Add(o.Name, o);

			foreach (SelsaRen.Common.ServerLoader.ServerRole serverRole in serverRoles.Values)
			{
				ServerRole sr = new ServerRole(Server, serverRole);

				Options.ObjectIdent ident = new Options.ObjectIdent(sr.Key, sr.Name);

				// New roles are entered as selected, while roles already in the selection keep
				// their value.
				if (!objects.Objects.ContainsKey(ident))
					objects.Add(ident, true);

				// Key matching skips roles already held, so calling ReloadList twice creates no
				// duplicates. This method never removes roles.
				if (!Contains(sr))
				{
					Add(sr);
				}
			}
		}

		public override void ReloadMetadata(MsSQLConnection db, Options.ObjectSelection objects, StatusReporting status)
		{
			Logger.Info($"Loading {nameof(ServerRoleCollection)} Metadata started");

			// Clearing first ensures that roles which no longer pass the filter drop out.
			Clear();

			System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
			foreach (SelsaRen.Common.Documenter.Classes.Options.ObjectIdent ident in objects.ObjectsByType[ObjectType.SqlServerEngineServerRole].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.SqlServerEngineServerRole)))
				sc.Add(ident.Name);

			SortedList<string, SelsaRen.Common.ServerLoader.ServerRole> sl_sr = new SortedList<string, SelsaRen.Common.ServerLoader.ServerRole>();
			foreach (SelsaRen.Common.ServerLoader.ServerRole o in Server.Loader.Roles)
				sl_sr.Add(o.Name, o);

			// There is one progress step per loaded role, whether or not it is analyzable.
			status.InitPartial(sl_sr.Count);

			foreach (SelsaRen.Common.ServerLoader.ServerRole o in sl_sr.Values)
			{
				string s = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(o.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

				status.NextPartial(true, s);

				// Stopping throws UserBrokenProcessException to the caller. The collection then
				// holds only the roles added before the stop, and the finished log line is
				// skipped.
				if (status.StopProcess)
					throw new UserBrokenProcessException();

				ServerRole sr = new ServerRole(Server, o);

				// Only roles that pass GetAnalyzable against the server's object set are kept, but
				// the others still advance progress.
				if (SqlObject.GetAnalyzable(Server.Objects, sr))
				{
					Add(sr);
				}
			}

			Logger.Info($"Loading { nameof(ServerRoleCollection)} Metadata finished successfully.");
		}

		internal void Document(DocFiles files, Options.DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
		{
			// A fresh builder replaces the passed content, so the caller's builder is neither read
			// nor changed.
			content = new StringBuilder(Templates.Instance["server_roles.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

			ChmTocNode n = new ChmTocNode(CollectionName, string.Empty) { File = Url };
			index.AddElement(CollectionName, n.File);
			serverObjectsNode.AddChildNode(n);

			StringBuilder tableRows = new StringBuilder();

			int documentingObjectCount = 0;

			// The placeholder text is removed once any role is held, even if no role is
			// analyzable.
			if (this.Count > 0)
				content.Replace("No server roles exist", string.Empty);

			foreach (ServerRole o in this)
			{
				// Non-analyzable roles get neither a row nor a page, and they do not count toward
				// TOTAL_ROWS.
				if (o.Analyzable)
				{
					StringBuilder row = new StringBuilder();

					row.Append("<TR>\n");
					row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref($"{o.Name}.htm", o.Name)));
					row.Append("</TR>\n");

					tableRows.Append(row);

					// Each role writes its own page and attaches its contents node under n.
					o.Document(files, docOptions, n, index, content, tbc);

					documentingObjectCount++;
				}
			}

			// The flag is true only when no role was written. For example, three roles with one
			// analyzable produce one row and TOTAL_ROWS 1.
			HtmlHelper.SelectBlock(content, "SERVER_ROLES", documentingObjectCount == 0);
			content.Replace("<!--SERVER_ROLES_LIST-->", tableRows.ToString());
			content.Replace("<!--TOTAL_ROWS-->", documentingObjectCount.ToString());

			// The summary page header uses the server name and the type label that the server
			// returns for this collection's Type.
			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}

		private bool Contains(ServerRole sr)
		{
			// This compares Key linearly against every held role.
			for (int i = 0; i < Count; i++)
				if (this[i].Key == sr.Key)
					return true;

			return false;
		}
	}
}
