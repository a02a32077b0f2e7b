/*
 * Builds the server-level list of audit specifications for the generated documentation. ReloadList
 * sorts the loader's specifications by name, enters each one in the caller's selection and adds
 * any new ones to this collection. ReloadMetadata clears the collection and refills it with only
 * the analyzable specifications, reporting progress and checking for a stop request. Document
 * renders one summary page from the server_audits_specifications.htm template, links it into the
 * help contents and index, and has each analyzable item write its own page beneath that node. Both
 * reload methods log and swallow any exception, so a failure leaves the collection partly filled
 * instead of reaching the caller.
 */
using System;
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
	internal class ServerAuditSpecificationCollection : SqlServerLevelBaseCollection<ServerAuditSpecification>
	{
		public const string CollectionName = "Server audit specifications";

		public ServerAuditSpecificationCollection(SqlServerInstance server)
			: base(server)
		{
		}

		public override string DictKey
		{
			get
			{
				// The key is the server name plus the collection label, so server SRV1 gives
				// "SRV1.Server audit specifications"; PageName passes this key to the server to
				// look up the page name.
				return Server.ServerInfo.ServerName + "." + CollectionName;
			}
		}

		public override string DocumentingString
		{
			get
			{
				return DocCommon.UpdateStrings(Properties.strings.DocumentingServerAuditSpecifications);
			}
		}

		private string m_pageName;
		public override string PageName
		{
			get
			{

				// The page name is looked up once and cached; an empty result counts as not
				// cached, so the lookup runs again on the next read.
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
				return DocCommon.UpdateStrings(Properties.strings.ReloadingServerAuditSpecifications);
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
				return ObjectType.ServerAuditSpecification;
			}
		}

		/// <summary>
		/// This method does nothing; the pages for this collection are produced by Document.
		/// </summary>
		public override void Documenting(Options.DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
		}

		public override void ReloadList(MsSQLConnection db, Options.SelectionCollection objects)
		{
			try
			{
				// Sorting by name gives a fixed order. SortedList.Add throws ArgumentException on
				// a duplicate name, and the catch below logs it, which ends the reload at that
				// point.
				SortedList<string, SelsaRen.Common.ServerLoader.ServerAuditSpecification> sl_sr = new SortedList<string, SelsaRen.Common.ServerLoader.ServerAuditSpecification>();
				foreach (SelsaRen.Common.ServerLoader.ServerAuditSpecification o in Server.Loader.ServerAuditSpecifications)
					sl_sr.Add(o.Name, o);

				foreach (SelsaRen.Common.ServerLoader.ServerAuditSpecification serverAuditSpecification in sl_sr.Values)
				{
					ServerAuditSpecification sr = new ServerAuditSpecification(Server, serverAuditSpecification);

					Options.ObjectIdent ident = new Options.ObjectIdent(sr.Key, sr.Name);

					// The object is entered as selected (true) only when the selection lacks it,
					// so an entry already present keeps its current value.
					if (!objects.Objects.ContainsKey(ident))
						objects.Add(ident, true);

					// Items already held, matched by Key, are not added again, and nothing is ever
					// removed, so repeated calls can only grow the collection.
					if (!Contains(sr))
					{
						Add(sr);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		public override void ReloadMetadata(MsSQLConnection db, Options.ObjectSelection objects, StatusReporting status)
		{
			Logger.Info($"Loading {nameof(ServerAuditSpecificationCollection)} Metadata started");
			try
			{
				// Starting from empty means that afterwards the collection holds only what passes
				// the analyzable check below.
				Clear();

				System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
				foreach (SelsaRen.Common.Documenter.Classes.Options.ObjectIdent ident in
					objects.ObjectsByType[ObjectType.ServerAuditSpecification].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.ServerAuditSpecification)))
					sc.Add(ident.Name);

				SortedList<string, SelsaRen.Common.ServerLoader.ServerAuditSpecification> sl_sr =
					new SortedList<string, SelsaRen.Common.ServerLoader.ServerAuditSpecification>();
				foreach (var serverAuditSpecification in Server.Loader.ServerAuditSpecifications)
					sl_sr.Add(serverAuditSpecification.Name, serverAuditSpecification);

				// Progress is sized by every loaded specification, not just the analyzable ones,
				// because NextPartial runs for each item before the filter.
				status.InitPartial(sl_sr.Count);

				foreach (SelsaRen.Common.ServerLoader.ServerAuditSpecification o in sl_sr.Values)
				{
					string s = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SelsaRen.Common.Documenter.Classes.Objects.SqlDatabaseObject.ObjectName(o.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

					status.NextPartial(true, s);

					// A stop request raises UserBrokenProcessException, but the catch below also
					// traps it, so the method returns with the items added so far and still writes
					// the finished log line.
					if (status.StopProcess)
						throw new UserBrokenProcessException();

					ServerAuditSpecification sr = new ServerAuditSpecification(Server, o);

					if (SqlObject.GetAnalyzable(Server.Objects, sr))
					{
						Add(sr);
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			Logger.Info($"Loading {nameof(ServerAuditSpecificationCollection)} Metadata finished successfully.");
		}

		internal void Document(DocFiles files, Options.DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
		{
			// The content and tbc arguments are replaced with new objects here, so the caller's
			// values are never read and the caller's builder stays unchanged.
			content = new StringBuilder(Templates.Instance["server_audits_specifications.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

			// The collection node must be attached before the loop, because each item adds its own
			// node as a child of n.
			ChmTocNode n = new ChmTocNode(CollectionName, string.Empty) { File = Url };
			index.AddElement(CollectionName, n.File);
			serverObjectsNode.AddChildNode(n);

			StringBuilder tableRows = new StringBuilder();

			int documentingObjectCount = 0;

			// The empty-list message is removed whenever the collection holds any item, whether
			// analyzable or not.
			if (this.Count > 0)
				content.Replace("No server audit specifications exist", string.Empty);

			foreach (ServerAuditSpecification o in this)
			{
				if (o.Analyzable)
				{
					StringBuilder row = new StringBuilder();

					row.Append("<TR>\n");
					// Each row links to a page named after the object, relative to this summary
					// page.
					row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref($"{o.Name}.htm", o.Name)));
					row.Append("</TR>\n");

					tableRows.Append(row);

					o.Document(files, docOptions, n, index, content, tbc);

					documentingObjectCount++;
				}
			}

			// The block flag is true only when no item was documented. The rows and the total are
			// filled in after the loop, so they match the pages actually written.
			HtmlHelper.SelectBlock(content, "AUDIT_SPECIFICATIONS", documentingObjectCount == 0);
			content.Replace("<!--AUDIT_SPECIFICATIONS_LIST-->", tableRows.ToString());
			content.Replace("<!--TOTAL_ROWS-->", documentingObjectCount.ToString());

			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}

		/// <summary>
		/// This is a linear scan comparing Key, so each call costs O(n) and a full ReloadList costs
		/// O(n²).
		/// </summary>
		private bool Contains(ServerAuditSpecification sr)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Key == sr.Key)
					return true;

			return false;
		}

	}
}
