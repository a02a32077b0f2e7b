using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Provider;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.UI.Classes;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
	/// Represents a configuration value
	/// </summary>
	/// <seealso cref="SqlObject" />
	public class ConfigurationValue : SqlServerObject<SqlServerInstance>
    {
        #region variables

		/// <summary>
        /// Configuration value object from the loader.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.ConfigurationValue m_configurationValue;

        #endregion // variables

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="server">Server object.</param>
        /// <param name="configurationValue">Configuration value object from the loader.</param>
        public ConfigurationValue(SqlServerInstance server, SelsaRen.Common.ServerLoader.ConfigurationValue configurationValue)
            : base(server, configurationValue.Name, SelsaRen.Common.Documenter.Classes.ObjectType.ConfigurationValue)
        {
            m_configurationValue = configurationValue;
        }

        #endregion // constructors

        #region properties

        /// <summary>
        /// Gets the page name.
        /// </summary>
        public override string PageName
        {
            get
            {
                return m_configurationValue.Name.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        #endregion // properties

        #region methods

		/// <summary>
		/// Documenting the specified configuration value.
		/// This is used if a single documentation is run on a configuration value object. 
		/// This routine won't be called if documentation is run on the server level.
		/// </summary>
		/// <param name="options"></param>
		/// <param name="files"></param>
		/// <param name="index"></param>
		/// <param name="glossary"></param>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

		/// <summary>
		/// Gets the location of the output documentation for the specific configuration value.
		/// </summary>
		/// <param name="isUrl">if set to <c>true</c> [is URL].</param>
		/// <param name="suffix">The suffix.</param>
		/// <returns></returns>
		public override string GetRefer(bool isUrl, string suffix)
        {
            // separate char whether it is URL or filename
            char ch = GetDelimiter(isUrl);

            StringBuilder sb = new StringBuilder(string.Empty);
            string root = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(root)))
            {
                sb.Append(DocFiles.EncodeFileName(root));
                sb.Append(ch);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(ch);
            }
            sb.Append(suffix);

            return sb.ToString();
        }

		/// <summary>
		/// Documentations the specified content.
		/// </summary>
		/// <param name="files">The files.</param>
		/// <param name="docOptions">The document options.</param>
		/// <param name="dsNode">The ds node.</param>
		/// <param name="index">The index.</param>
		/// <param name="content">The content.</param>
		/// <param name="tbc">The TBC.</param>
		internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_configuration_value.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // adds toc and index
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);

            DumpProperties(content);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);
            // writes document file
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);

        }

		/// <summary>
		/// Dumps the properties.
		/// </summary>
		/// <param name="content">The content.</param>
		private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(HtmlHelper.MakeRow("Description", m_configurationValue.Description));
            sb.Append(HtmlHelper.MakeRow("Name", m_configurationValue.Name));
            sb.Append(HtmlHelper.MakeRow("State", m_configurationValue.State.ToString()));
            sb.Append(HtmlHelper.MakeRow("Urn", m_configurationValue.Urn?.ToString()));
            sb.Append(HtmlHelper.MakeRow("User data", m_configurationValue.UserData?.ToString()));
            sb.Append(HtmlHelper.MakeRow("Value", m_configurationValue.Value));
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

            StringBuilder script = new StringBuilder();
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_configurationValue.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
		#endregion // methods
	}
}
