/*
 * Renders one operator loaded by ServerLoader as its own HTML help page. A collection page calls
 * Document for each operator and hands in its TOC node and the shared index. Document fills the
 * server_operator.htm template, registers the page under that node and in the index, fills the
 * property table and script through DumpProperties, and writes the file. GetRefer gives the page
 * location in URL form for the TOC and index and in file form for writing, so both point at the
 * same page. The Documenting override has no body, so page output comes only through Document.
 */
using System;
using System.Text;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class Operator : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Source object for every value shown on the page; set once in the constructor and read by
        /// PageName and DumpProperties.
        /// </summary>
        private readonly ServerLoader.Operator m_operator;

        public Operator(SqlServerInstance server, ServerLoader.Operator @operator)
          : base(server, @operator.Name, ObjectType.ServerOperator) => m_operator = @operator;

        /// <summary>
        /// The page name is the operator's name, the same value the base constructor receives as
        /// the object name.
        /// </summary>
        public override string PageName => this.m_operator.Name.ToString(CultureInfo.CurrentCulture);

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Builds a relative reference from up to three parts: the encoded text SQLServer, the
        /// encoded server, then the suffix, with the delimiter from GetDelimiter after each of the
        /// first two. A part whose encoded form is null or empty is skipped together with its
        /// delimiter, so an empty server encoding gives SQLServer, one delimiter, then the suffix.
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

        /// <summary>
        /// The content and tbc arguments are replaced by fresh objects before use, so the caller's
        /// builder and header object are never written to. A caller can pass its own page builder
        /// without it being changed.
        /// </summary>
        internal void Document(
          DocFiles files,
          DocOptions docOptions,
          ChmTocNode dsNode,
          ChmIndex index,
          StringBuilder content,
          TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_operator.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", this.Name);
            // The TOC node is created and attached before the file is written. Its File uses the
            // URL form, while the write at the end uses the file form of the same reference.
            ChmTocNode element = new ChmTocNode(Name, string.Empty)
            {
                File = GetRefer(true, Name + ".htm")
            };
            index.AddElement(this.Name, element.File);
            dsNode.AddChildNode(element);
            // Must run after the template is loaded, since it replaces the property list and
            // script placeholders in it.
            DumpProperties(content);
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Fills the PROPERTY_LIST placeholder with one row per property, in the fixed order below,
        /// and fills the SCRIPT placeholder with the object's T-SQL script. StringBuilder.Replace
        /// changes every occurrence, and a missing placeholder leaves the page unchanged.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder block1 = new StringBuilder();
            block1.Append(HtmlHelper.MakeRow("Category name", m_operator.CategoryName, true));
            block1.Append(HtmlHelper.MakeRow("Email address", m_operator.EmailAddress, true));
            block1.Append(HtmlHelper.MakeRow("Enabled", m_operator.Enabled.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("ID", m_operator.ID.ToString(), true));
            // Date values use their default ToString, so the text follows the current culture.
            block1.Append(HtmlHelper.MakeRow("Last email date", m_operator.LastEmailDate.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Last net send date", m_operator.LastNetSendDate.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Last pager date", m_operator.LastPagerDate.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Name", m_operator.Name, true));
            block1.Append(HtmlHelper.MakeRow("Net send address", m_operator.NetSendAddress, true));
            block1.Append(HtmlHelper.MakeRow("Pager address", m_operator.PagerAddress, true));
            block1.Append(HtmlHelper.MakeRow("Pager days", m_operator.PagerDays.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Saturday pager end time", m_operator.SaturdayPagerEndTime.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Saturday pager start time", m_operator.SaturdayPagerStartTime.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("State", m_operator.State.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Sunday pager start time", m_operator.SundayPagerStartTime.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Sunday pager end time", m_operator.SundayPagerEndTime.ToString(), true));
            // Urn and UserData may be null; the null-conditional then passes null to MakeRow
            // instead of throwing.
            block1.Append(HtmlHelper.MakeRow("Urn", m_operator.Urn?.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("User data", m_operator.UserData?.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Weekday pager end time", m_operator.WeekdayPagerEndTime.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Weekday pager start time", m_operator.WeekdayPagerStartTime.ToString(), true));
            content.Replace("<!--PROPERTY_LIST-->", block1.ToString());
            StringBuilder block2 = new StringBuilder();
            // Script() is joined with one entry per line; Cast<string> throws InvalidCastException
            // if any entry is not a string. The joined text is colour-coded and wrapped in a DDL
            // block.
            block2.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, this.m_operator.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", block2.ToString());
        }
    }
}
