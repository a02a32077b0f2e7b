/*
 * Renders one proxy account loaded by ServerLoader as its own HTML help page. The proxy account
 * collection calls Document for each account and passes its list TOC node. Document fills
 * server_proxy_account.htm, adds the account's TOC node and index entry, writes ten property rows
 * and the T-SQL script through DumpProperties, and saves the page at the file form of the GetRefer
 * reference. The URL form of the same reference goes into the TOC node and index, so navigation
 * and the written file agree.
 */
using System;
using System.Text;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	public class ProxyAccount : SqlServerObject<SqlServerInstance>
	{
		/// <summary>
		/// Account whose values fill the page; assigned once by the constructor.
		/// </summary>
		private readonly ServerLoader.ProxyAccount m_account;

		public ProxyAccount(SqlServerInstance server, ServerLoader.ProxyAccount account)
		  : base(server, account.Name, ObjectType.ProxyAccount) => m_account = account;

		/// <summary>
		/// The account name is the page name, matching the name given to the base constructor.
		/// </summary>
		public override string PageName => m_account.Name.ToString(CultureInfo.CurrentCulture);

		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
		}

		/// <summary>
		/// Result is SQLServer, delimiter, encoded server, delimiter, suffix. An empty encoded part
		/// is left out with its delimiter; for example, an empty server encoding gives SQLServer,
		/// one delimiter, then the suffix.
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
			// Starts from a fresh builder; the content and tbc arguments are not read before being
			// overwritten.
			content = new StringBuilder(Templates.Instance["server_proxy_account.htm"]);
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
		/// Credential ID, ID and IsEnabled are turned into text with ToString. Urn and UserData go
		/// through the null-conditional, so absent values reach MakeRow as null.
		/// </summary>
		private void DumpProperties(StringBuilder content)
		{
            StringBuilder block1 = new StringBuilder();
            block1.Append(HtmlHelper.MakeRow("Credential ID", m_account.CredentialID.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Credentail identity", m_account.CredentialIdentity, true));
            block1.Append(HtmlHelper.MakeRow("Credential name", m_account.CredentialName, true));
            block1.Append(HtmlHelper.MakeRow("Description", m_account.Description, true));
            block1.Append(HtmlHelper.MakeRow("ID", m_account.ID.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Is enabled", m_account.IsEnabled.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Name", m_account.Name, true));
            block1.Append(HtmlHelper.MakeRow("State", m_account.State.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("Urn", m_account.Urn?.ToString(), true));
            block1.Append(HtmlHelper.MakeRow("User data", m_account.UserData?.ToString(), true));
            content.Replace("<!--PROPERTY_LIST-->", block1.ToString());
			StringBuilder block2 = new StringBuilder();
			// Script entries are cast to string and joined one per line; a non-string entry throws
			// InvalidCastException.
			block2.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, this.m_account.Script().Cast<string>().ToList()))));
			content.Replace("<!--SCRIPT-->", block2.ToString());
		}
	}
}
