/*
 * Documents one server-level DDL trigger from the loader. Document renders the server_trigger.htm
 * template with the trigger's name, a table of its loader properties and its colorized script. It
 * then registers a contents and index entry under the supplied node and saves the page at the path
 * from GetRefer, which places the page file after the SQLServer and server segments.
 */
using System;
using System.Linq;
using System.Text;

using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	public class ServerTrigger : SqlServerObject<SqlServerInstance>
	{
		/// <summary>
		/// The loader trigger supplies the name, ID and every property shown; it is set once in the
		/// constructor.
		/// </summary>
		private readonly SelsaRen.Common.ServerLoader.ServerDdlTrigger m_serverTrigger;

		public ServerTrigger(SqlServerInstance server, SelsaRen.Common.ServerLoader.ServerDdlTrigger serverTrigger) :
			base(server, serverTrigger.Name, ObjectType.ServerTrigger)
		{
			m_serverTrigger = serverTrigger;
		}

		public int Id
		{
			get
			{
				return m_serverTrigger.ID;
			}
		}

		public override string PageName
		{
			get
			{
				// PageName is the trigger's numeric ID converted to a string.
				return this.Id.ToString();
			}
		}

		public override void Documenting(Options.DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
		}

		public override string GetRefer(bool isUrl, string suffix)
		{
			// The delimiter depends on isUrl, so the same call yields either a link or a file
			// path. A segment that encodes to empty is left out with its delimiter; if the server
			// encodes to empty, the result is "SQLServer", the delimiter and the suffix.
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
			// The template is loaded fresh, so the passed content is not used, and the header
			// takes the trigger's name.
			content = new StringBuilder(Templates.Instance["server_trigger.htm"]);
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
			content.Replace("<!--NAMEHEADER-->", Name);

			// The contents entry uses the URL form of the path and the file is written with the
			// file form, which keeps the link and the file in step.
			ChmTocNode n = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
			index.AddElement(Name, n.File);
			dsNode.AddChildNode(n);

			// The property table and the script must be filled in before the page is written
			// below.
			DumpProperties(content);

			tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
			files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
		}

		private void DumpProperties(StringBuilder content)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(HtmlHelper.MakeRow("Ansi null status", m_serverTrigger.AnsiNullsStatus.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Assembly name", m_serverTrigger.AssemblyName, true));
			sb.Append(HtmlHelper.MakeRow("Body start index", m_serverTrigger.BodyStartIndex.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Class name", m_serverTrigger.ClassName, true));
			// Dates show only the long date form, so the time of day is dropped.
			sb.Append(HtmlHelper.MakeRow("Create date", m_serverTrigger.CreateDate.ToLongDateString(), true));
			sb.Append(HtmlHelper.MakeRow("Date last modified", m_serverTrigger.DateLastModified.ToLongDateString(), true));
			sb.Append(HtmlHelper.MakeRow("Execution context", m_serverTrigger.ExecutionContext.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Execution context login", m_serverTrigger.ExecutionContextLogin, true));
			sb.Append(HtmlHelper.MakeRow("ID", m_serverTrigger.ID.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Implementation type", m_serverTrigger.ImplementationType.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Is enabled", m_serverTrigger.IsEnabled.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Is encrypted", m_serverTrigger.IsEncrypted.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Is system object", m_serverTrigger.IsSystemObject.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Method name", m_serverTrigger.MethodName, true));
			sb.Append(HtmlHelper.MakeRow("Name", m_serverTrigger.Name, true));
			sb.Append(HtmlHelper.MakeRow("Quoted Identifier status", m_serverTrigger.QuotedIdentifierStatus.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("Status", m_serverTrigger.State.ToString(), true));
			// The full text, its body and its header each get their own row.
			sb.Append(HtmlHelper.MakeRow("Text", m_serverTrigger.Text, true));
			sb.Append(HtmlHelper.MakeRow("Text body", m_serverTrigger.TextBody, true));
			sb.Append(HtmlHelper.MakeRow("Text header", m_serverTrigger.TextHeader, true));
			sb.Append(HtmlHelper.MakeRow("Text mode", m_serverTrigger.TextMode.ToString(), true));
			// The null-conditional operator stops a missing Urn or UserData from throwing; the row
			// then gets null.
			sb.Append(HtmlHelper.MakeRow("Urn", m_serverTrigger.Urn?.ToString(), true));
			sb.Append(HtmlHelper.MakeRow("User data", m_serverTrigger.UserData?.ToString(), true));
			content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

			StringBuilder sbScript = new StringBuilder();
			// The script lines are joined with Environment.NewLine, colorized as T-SQL and wrapped
			// in a DDL block before they fill the script slot.
			sbScript.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_serverTrigger.Script().Cast<string>().ToList()))));
			content.Replace("<!--SCRIPT-->", sbScript.ToString());

		}

	}
}
