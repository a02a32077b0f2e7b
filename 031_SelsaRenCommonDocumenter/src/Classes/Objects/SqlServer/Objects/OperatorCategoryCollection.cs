/*
 * Builds the Operator categories list page for one server and, while doing so, the page of each
 * category. Document creates the list's TOC node first so that each OperatorCategory.Document call
 * can attach its node beneath it. It then appends one linked table row per category, picks the
 * empty or filled block, fills the row list and total, and writes the page at Path. PageName is
 * cached after its first non-empty lookup, and Contains checks membership by Key.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	internal class OperatorCategoryCollection : SqlServerLevelBaseCollection<OperatorCategory>
	{
		public const string CollectionName = "Operator categories";
		public const string NodeName = "Operator categories";
		private string m_pageName;

		public OperatorCategoryCollection(SqlServerInstance server)
		  : base(server)
		{
		}

		/// <summary>
		/// The key is the server name followed by .Operator categories, so each server gets its own
		/// entry.
		/// </summary>
		public override string DictKey => Server.ServerInfo.ServerName + ".Operator categories";

		public override string DocumentingString => DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups);

		/// <summary>
		/// Caches the page name from GetObjectPageName. When that returns null or empty, nothing is
		/// cached and the lookup repeats on the next read.
		/// </summary>
		public override string PageName
		{
			get
			{
				if (string.IsNullOrEmpty(m_pageName))
					m_pageName = Server.GetObjectPageName(DictKey, "Operator categories");
				return m_pageName;
			}
		}

		public override string ReloadingString => DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups);

		public override Controls.Classes.SqlVersion StartCompatibility => Controls.Classes.SqlVersion.SqlAzureV12;

		public override ObjectType Type => ObjectType.OperatorCategory;

		/// <summary>
		/// Linear scan comparing Key values, so cost grows with Count. On an empty collection it
		/// returns false without reading sr; otherwise a null sr throws NullReferenceException.
		/// </summary>
		public bool Contains(OperatorCategory sr)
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
			// The content argument is discarded for a new builder holding the list template; each
			// child later does the same with the value passed to it.
			content = new StringBuilder(Templates.Instance["server_operator_categories.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			ChmTocNode element = new ChmTocNode("Operator categories", string.Empty)
			{
				File = Url
			};
			index.AddElement("Operator categories", element.File);
			serverObjectsNode.AddChildNode(element);
			StringBuilder stringBuilder = new StringBuilder();
			int rowCount = 0;
			// Only this list page also strips the literal text No Operator categories exist, and
			// only when there is at least one category.
			if (Count > 0)
				content.Replace("No Operator categories exist", string.Empty);
			foreach (OperatorCategory operatorCategory in this)
			{
				StringBuilder block = new StringBuilder();
				block.Append("<TR>\n");
				block.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(operatorCategory.Name + ".htm", operatorCategory.Name)));
				block.Append("</TR>\n");
				stringBuilder.Append(block);
				// Each category page is written inside the loop, so all link targets are written
				// before the list page itself. The child replaces the content it is given, so this
				// page's builder is not changed by the call.
				operatorCategory.Document(files, docOptions, element, index, content, tbc);
				++rowCount;
			}
			// With zero rows, rowCount == 0 tells SelectBlock to keep the empty-state block of the
			// template.
			HtmlHelper.SelectBlock(content, "OPERATOR_CATEGORIES", rowCount == 0);
			content.Replace("<!--OPERATOR_CATEGORIES_LIST-->", stringBuilder.ToString());
			// The total counts the rows actually added, which equals the number of items
			// enumerated; for example, three categories give 3.
			content.Replace("<!--TOTAL_ROWS-->", rowCount.ToString());
			tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
			files.WriteResultFile(Path, content.ToString(), tbc);
		}
	}
}
