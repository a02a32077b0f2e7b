/*
 * Builds the Proxy accounts list page for one server and the page of every account in it. Document
 * adds the list's TOC node and index entry. It then loops over the accounts, appending a linked
 * row and calling ProxyAccount.Document with the list node as parent. Finally it picks the
 * ACCOUNTS block for the empty or filled case, inserts the rows and total, and writes the page at
 * Path. The page name is looked up once and reused.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	internal class ProxyAccountCollection : SqlServerLevelBaseCollection<ProxyAccount>
	{
		public const string CollectionName = "Proxy accounts";
		public const string NodeName = "Proxy accounts";
		private string m_pageName;

		public ProxyAccountCollection(SqlServerInstance server)
		  : base(server)
		{
		}

		/// <summary>
		/// Per-server key: the server name plus .Proxy accounts.
		/// </summary>
		public override string DictKey => Server.ServerInfo.ServerName + ".Proxy accounts";

		public override string DocumentingString => DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups);

		public override string PageName
		{
			get
			{
				// The cache holds only a non-empty result; an empty lookup is retried on each
				// read.
				if (string.IsNullOrEmpty(m_pageName))
					m_pageName = Server.GetObjectPageName(DictKey, "Proxy accounts");
				return m_pageName;
			}
		}

		public override string ReloadingString => DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups);

		public override Controls.Classes.SqlVersion StartCompatibility => Controls.Classes.SqlVersion.SqlAzureV12;

		public override ObjectType Type => ObjectType.ProxyAccount;

		/// <summary>
		/// Compares Key over every item in order. It returns false for an empty collection, and a
		/// null argument throws NullReferenceException once Count is above zero.
		/// </summary>
		public bool Contains(ProxyAccount sr)
		{
			for (int index = 0; index < Count; ++index)
			{
				if (this[index].Key == sr.Key)
					return true;
			}
			return false;
		}

		public override void Documenting(
		  DocOptions options,
		  DocFiles files,
		  StatusReporting status,
		  ChmToc toc,
		  ChmIndex index,
		  Glossary glossary)
		{
		}

		public override void ReloadList(SelsaRen.Common.MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
		{
		}

		public override void ReloadMetadata(
		  SelsaRen.Common.MsSQL.Db.MsSQLConnection db,
		  ObjectSelection objects,
		  StatusReporting status)
		{
		}

		internal void Document(
		  DocFiles files,
		  DocOptions docOptions,
		  ChmTocNode serverObjectsNode,
		  ChmIndex index,
		  StringBuilder content,
		  TopBottomContent tbc)
		{
			content = new StringBuilder(Templates.Instance["server_proxy_accounts.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			ChmTocNode element = new ChmTocNode("Proxy accounts", string.Empty)
			{
				File = Url
			};
			index.AddElement("Proxy accounts", element.File);
			serverObjectsNode.AddChildNode(element);
			StringBuilder stringBuilder = new StringBuilder();
			int rowCount = 0;
			foreach (ProxyAccount proxyAccount in this)
			{
				StringBuilder block = new StringBuilder();
				block.Append("<TR>\n");
				// The link is the bare account name plus .htm, relative to the list page.
				block.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(proxyAccount.Name + ".htm", proxyAccount.Name)));
				block.Append("</TR>\n");
				stringBuilder.Append(block);
				// Writes the account page now and nests its TOC node under the list node; the
				// content argument is replaced inside the call.
				proxyAccount.Document(files, docOptions, element, index, content, tbc);
				++rowCount;
			}
			// With no accounts the flag is true and the template's empty block is kept; the row
			// list then stays empty and the total is 0.
			HtmlHelper.SelectBlock(content, "ACCOUNTS", rowCount == 0);
			content.Replace("<!--ACCOUNTS_LIST-->", stringBuilder.ToString());
			content.Replace("<!--TOTAL_ROWS-->", rowCount.ToString());
			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}
	}
}
