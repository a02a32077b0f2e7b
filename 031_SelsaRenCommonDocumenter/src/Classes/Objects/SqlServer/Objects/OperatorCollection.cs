/*
 * Builds the Operators list page for one server together with the page of each operator it holds.
 * Document creates and attaches the list's TOC node. For each operator it then adds a linked table
 * row and calls Operator.Document with that node as parent. Finally it selects the empty or filled
 * template block, fills the list and row total, and writes the page at Path. Unlike the category
 * list, it does not strip any fixed empty-state text.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	internal class OperatorCollection : SqlServerLevelBaseCollection<Operator>
	{
		public const string CollectionName = "Operators";
		public const string NodeName = "Operators";
		private string m_pageName;

		public OperatorCollection(SqlServerInstance server)
		  : base(server)
		{
		}

		public override string DictKey => Server.ServerInfo.ServerName + ".Operators";

		public override string DocumentingString => DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups);

		public override string PageName
		{
			get
			{
				// A null or empty lookup result is not cached, so GetObjectPageName is called
				// again on the next read.
				if (string.IsNullOrEmpty(m_pageName))
					m_pageName = Server.GetObjectPageName(DictKey, "Operators");
				return m_pageName;
			}
		}

		public override string ReloadingString => DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups);

		public override Controls.Classes.SqlVersion StartCompatibility => Controls.Classes.SqlVersion.SqlAzureV12;

		public override ObjectType Type => ObjectType.ServerOperator;

		/// <summary>
		/// Matches by Key with a linear scan and returns false at once when Count is zero. A null
		/// argument throws only when there is at least one item.
		/// </summary>
		public bool Contains(Operator sr)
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
			content = new StringBuilder(Templates.Instance["server_operators.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			ChmTocNode element = new ChmTocNode("Operators", string.Empty)
			{
				File = Url
			};
			index.AddElement("Operators", element.File);
			serverObjectsNode.AddChildNode(element);
			StringBuilder stringBuilder = new StringBuilder();
			int rowCount = 0;
			foreach (Operator @operator in this)
			{
				StringBuilder block = new StringBuilder();
				block.Append("<TR>\n");
				block.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(@operator.Name + ".htm", @operator.Name)));
				block.Append("</TR>\n");
				stringBuilder.Append(block);
				// Passes the list node so the operator's TOC entry nests under Operators; the
				// content passed in is replaced inside the call.
				@operator.Document(files, docOptions, element, index, content, tbc);
				++rowCount;
			}
			// The flag is true only if the loop ran zero times.
			HtmlHelper.SelectBlock(content, "OPERATORS", rowCount == 0);
			content.Replace("<!--OPERATORS_LIST-->", stringBuilder.ToString());
			content.Replace("<!--TOTAL_ROWS-->", rowCount.ToString());
			// The page header uses the server name twice and the display string for the operator
			// type.
			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}
	}
}
