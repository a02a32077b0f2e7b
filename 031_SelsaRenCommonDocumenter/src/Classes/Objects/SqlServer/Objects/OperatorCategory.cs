/*
 * Renders one operator category as its own HTML help page, with the server_operator_category.htm
 * template and five properties. The category collection calls Document once per category. Document
 * loads the template, adds a TOC node under the given parent and an index entry, fills properties
 * and script via DumpProperties, then writes the page at the file form of the reference GetRefer
 * builds. The TOC node and index entry get the URL form of that same reference.
 */
using System;
using System.Text;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	public class OperatorCategory : SqlServerObject<SqlServerInstance>
	{
		/// <summary>
		/// Category whose values fill the page; set once by the constructor and read by PageName
		/// and DumpProperties.
		/// </summary>
		private readonly ServerLoader.OperatorCategory m_operator;

		public OperatorCategory(SqlServerInstance server, ServerLoader.OperatorCategory operatorCategory)
		  : base(server, operatorCategory.Name, ObjectType.OperatorCategory) => m_operator = operatorCategory;

		public override string PageName => m_operator.Name.ToString(CultureInfo.CurrentCulture);

		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
		}

		/// <summary>
		/// Result is SQLServer, delimiter, encoded server, delimiter, suffix. Any part whose
		/// encoding is null or empty is dropped together with its delimiter.
		/// </summary>
		public override string GetRefer(bool isUrl, string suffix)
		{
			char delimiter = SqlObject.GetDelimiter(isUrl);
			StringBuilder stringBuilder = new StringBuilder(string.Empty);
			string name = "SQLServer";
			if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(name)))
			{
				stringBuilder.Append(DocFiles.EncodeFileName(name));
				stringBuilder.Append(delimiter);
			}
			if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
			{
				stringBuilder.Append(DocFiles.EncodeFileName(Server));
				stringBuilder.Append(delimiter);
			}
			stringBuilder.Append(suffix);
			return stringBuilder.ToString();
		}

		internal void Document(
		  DocFiles files,
		  DocOptions docOptions,
		  ChmTocNode dsNode,
		  ChmIndex index,
		  StringBuilder content,
		  TopBottomContent tbc)
		{
			// Replaces the content argument, so the collection's own page builder, passed in by
			// the caller, stays untouched.
			content = new StringBuilder(Templates.Instance["server_operator_category.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			content.Replace("<!--NAMEHEADER-->", Name);
			ChmTocNode element = new ChmTocNode(Name, string.Empty)
			{
				File = GetRefer(true, Name + ".htm")
			};
			index.AddElement(Name, element.File);
			dsNode.AddChildNode(element);
			DumpProperties(content);
			tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
			files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
		}

		/// <summary>
		/// Writes the rows ID, Name, State, Urn and User data, then the script. Urn and UserData
		/// become null rather than throwing when absent.
		/// </summary>
		private void DumpProperties(StringBuilder content)
		{
			StringBuilder block1 = new StringBuilder();
			block1.Append(HtmlHelper.MakeRow("ID", m_operator.ID.ToString(), true));
			block1.Append(HtmlHelper.MakeRow("Name", m_operator.Name, true));
			block1.Append(HtmlHelper.MakeRow("State", m_operator.State.ToString(), true));
			block1.Append(HtmlHelper.MakeRow("Urn", m_operator.Urn?.ToString(), true));
			block1.Append(HtmlHelper.MakeRow("User data", m_operator.UserData?.ToString(), true));
			content.Replace("<!--PROPERTY_LIST-->", block1.ToString());
			StringBuilder block2 = new StringBuilder();
			// Cast<string> throws if a script entry is not a string; entries are joined with the
			// platform newline before colouring.
			block2.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, this.m_operator.Script().Cast<string>().ToList()))));
			content.Replace("<!--SCRIPT-->", block2.ToString());
		}
	}
}
