/*
 * Wraps one loader server role for the documentation. Document fills the server_role.htm template
 * with the role's name, a property table and its colorized creation script. It then adds a
 * contents and index entry under the given node and writes the page to a path built by GetRefer.
 */
using System;
using System.Linq;
using System.Text;

using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	public class ServerRole : SqlServerObject<SqlServerInstance>
	{
		private readonly SelsaRen.Common.ServerLoader.ServerRole m_serverRole;

		/// <summary>
		/// The role's Name is read in the base call, so a null loader role throws before the field
		/// is set.
		/// </summary>
		public ServerRole(SqlServerInstance server, SelsaRen.Common.ServerLoader.ServerRole serverRole) :
			base(server, serverRole.Name, ObjectType.SqlServerEngineServerRole)
		{
			m_serverRole = serverRole;
		}

		public int Id
		{
			get
			{
				return m_serverRole.ID;
			}
		}

		public override string PageName
		{
			get
			{
				// PageName is the numeric role ID as text; for example, ID 3 gives "3".
				return this.Id.ToString();
			}
		}

		public override void Documenting(Options.DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
		}

		public override string GetRefer(bool isUrl, string suffix)
		{
			// GetRefer joins the "SQLServer" segment, the encoded server segment and the suffix,
			// using the delimiter chosen by isUrl. Any segment that encodes to empty is dropped
			// together with its delimiter. For server text S and suffix "R.htm", the result is
			// "SQLServer", S and "R.htm" separated by that delimiter.
			char delimiter = SqlObject.GetDelimiter(isUrl);
			StringBuilder sb = new StringBuilder(string.Empty);

			string objectType = "SQLServer";

			if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(objectType)))
			{
				sb.Append(DocFiles.EncodeFileName(objectType));
				sb.Append(delimiter);
			}

			if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
			{
				sb.Append(DocFiles.EncodeFileName(Server));
				sb.Append(delimiter);
			}

			sb.Append(suffix);

			return sb.ToString();
		}

		internal void Document(DocFiles files, Options.DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
		{
			content = new StringBuilder(Templates.Instance["server_role.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			content.Replace("<!--NAMEHEADER-->", Name);

			// The same GetRefer path is used twice: in URL form for the contents and index entry,
			// and in file form for the written file, so both point at one page.
			ChmTocNode n = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
			index.AddElement(Name, n.File);
			dsNode.AddChildNode(n);

			DumpProperties(content);

			tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
			files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
		}

		private void DumpProperties(StringBuilder content)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(HtmlHelper.MakeRow("Date created", m_serverRole.DateCreated.ToLongDateString(), true));
			sb.Append(HtmlHelper.MakeRow("Date modified", m_serverRole.DateModified.ToLongDateString(), true));
			sb.Append(HtmlHelper.MakeRow("ID", m_serverRole.ID.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Is fixed role", m_serverRole.IsFixedRole.ToString(), true));
			// When Members or Permissions is null, the whole null-conditional expression yields
			// null, so the row gets null instead of a count.
			sb.Append(HtmlHelper.MakeRow("Members", m_serverRole.Members?.Count.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Name", m_serverRole.Name, true));
			sb.Append(HtmlHelper.MakeRow("Owner", m_serverRole.Owner, true));
			sb.Append(HtmlHelper.MakeRow("Permissions", m_serverRole.Permissions?.Count.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("State", m_serverRole.State.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Urn", m_serverRole.Urn?.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("User data", m_serverRole.UserData?.ToString(), true));
			content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

			StringBuilder sbScript = new StringBuilder();
			// The lines returned by Script are joined with newlines, colored as T-SQL and wrapped
			// in a DDL block before they fill the script slot.
			sbScript.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_serverRole.Script().Cast<string>().ToList()))));
			content.Replace("<!--SCRIPT-->", sbScript.ToString());

		}

	}
}
