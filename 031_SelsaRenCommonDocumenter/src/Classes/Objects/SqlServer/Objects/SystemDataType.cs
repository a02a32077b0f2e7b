using SelsaRen.Common.Documenter.Models;
using SelsaRen.Common.Logging;
using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Represents SQL system data type object
	/// </summary>
	public class SystemDataType : SqlServerObject<SqlServerInstance>
	{
		/// <summary>
		/// System data type
		/// </summary>
		private readonly ServerLoader.SystemDataType m_systemDataType;

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemDataType"/> class.
		/// </summary>
		/// <param name="server">Server</param>
		/// <param name="systemDataType">System data type</param>
		public SystemDataType(SqlServerInstance server, ServerLoader.SystemDataType systemDataType)
			: base(server, systemDataType.Name, ObjectType.SystemDataType)
		{
			// The loader object is kept so that DumpProperties can read its values later.
			m_systemDataType = systemDataType;
		}

		/// <summary>
		/// Gets the ID of system data type
		/// </summary>
		public int Id
		{
			get
			{
				return m_systemDataType.ID;
			}
		}

		/// <summary>
		/// Gets name in form how we use it in references.
		/// </summary>
		public override string PageName
		{
			get
			{
				// Page names come from the numeric ID, not from the name, so every type ID must be
				// unique on the server.
				return Id.ToString(CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Documenting
		/// </summary>
		/// <param name="options">Documenter options</param>
		/// <param name="files">Class which manages files for documentation output</param>
		/// <param name="index">CHM Index file</param>
		/// <param name="glossary">Glossary for signing parts of documentation</param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
		}

		/// <summary>
		/// Gets path for SqlObject
		/// </summary>
		/// <param name="isUrl">If it's URL</param>
		/// <param name="suffix">Suffix that will be added on end</param>
		/// <returns>Path for SqlObject</returns>
		public override string GetRefer(bool isUrl, string suffix)
		{
			var path = new StringBuilder(string.Empty);
			var delimiter = SqlObject.GetDelimiter(isUrl);

			//Instance name
			var fileName = "SQLServer";
			// Each part is appended with its delimiter only when it encodes to a non-empty value,
			// so empty parts add no stray delimiter.
			if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(fileName)))
			{
				path.Append(DocFiles.EncodeFileName(fileName));
				path.Append(delimiter);
			}

			//Server name
			if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
			{
				path.Append(DocFiles.EncodeFileName(Server));
				path.Append(delimiter);
			}

			path.Append(suffix);

			return path.ToString();
		}

		/// <summary>
		/// Documenting system data type
		/// </summary>
		/// <param name="files">Class which manages files for documentation output</param>
		/// <param name="docOptions">Documenter options</param>
		/// <param name="dsNode">Node from category</param>
		/// <param name="index">CHM Index file</param>
		/// <param name="content">Page content</param>
		/// <param name="tbc">Top bottom content control</param>
		internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
		{
			//Get template
			content = new StringBuilder(Templates.Instance["server_system_data_type.htm"]);

			//Images
			content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
			content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

			//Header
			content.Replace("<!--NAMEHEADER-->", Name);

			//Create tree
			var node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
			index.AddElement(Name, node.File);
			dsNode.AddChildNode(node);
			// Called after the table of contents node is attached, so the node exists even if
			// filling the properties fails.
			DumpProperties(content);

			tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
			files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
		}

		/// <summary>
		/// Dump the data type properties
		/// </summary>
		/// <param name="content">Template text</param>
		private void DumpProperties(StringBuilder content)
		{
			var properties = new StringBuilder();

			properties.Append(HtmlHelper.MakeRow("Allow identity", m_systemDataType.AllowIdentity.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("Allow length", m_systemDataType.AllowLength.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("Allow nulls", m_systemDataType.AllowNulls.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("Collation", m_systemDataType.Collation, true));
			properties.Append(HtmlHelper.MakeRow("ID", m_systemDataType.ID.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("Maximum length", m_systemDataType.MaximumLength.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("Name", m_systemDataType.Name, true));
			properties.Append(HtmlHelper.MakeRow("Numeric precision", m_systemDataType.NumericPrecision.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("Numeric scale", m_systemDataType.NumericScale.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("State", m_systemDataType.State.ToString(), true));
			// Urn and UserData may be null; the null-conditional operator passes null to MakeRow
			// instead of throwing.
			properties.Append(HtmlHelper.MakeRow("Urn", m_systemDataType.Urn?.ToString(), true));
			properties.Append(HtmlHelper.MakeRow("User data", m_systemDataType.UserData?.ToString(), true));

			content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
		}
	}
}
