/*
 * Wraps a language read by the server loader so that it can be documented. Its properties read
 * straight from the wrapped loader object, and PageName is the language ID as text. Document fills
 * the language template with a property table, adds an index entry and a child contents node named
 * after the alias, and writes the page to a path built by GetRefer. The Documenting override has
 * an empty body.
 */
#region Using directives

#region .Net

using System.Text;
using System.Globalization;
#endregion

#region Application
using SelsaRen.Common.Documenter.Classes.Options;
#endregion

#endregion

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// SQL Server language
    /// </summary>
    public class Language : SqlServerObject<SqlServerInstance>
    {
        #region MembersVariables

        /// <summary>
        /// SQL Server language
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.Language m_language;

        #endregion

        #region Constructors/Destructor

        /// <summary>
        /// Initializes the new instance of the Language class.
        /// </summary>
        /// <param name="server">Parent server object.</param>
        /// <param name="language">SQL Server Language object.</param>
        public Language(SqlServerInstance server, SelsaRen.Common.ServerLoader.Language language) : base(server, language.Name, ObjectType.Language)
        {
            // Every property here and every row in DumpProperties reads from this object; the base
            // constructor has already taken its Name.
            m_language = language;
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Alias
        /// </summary>
        public string Alias
        {
            get
            {
                return m_language.Alias;
            }
        }

        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get
            {
                return m_language.LangID;
            }
        }

        /// <summary>
        /// Page name
        /// </summary>
        public override string PageName
        {
            get
            {
                // The ID is formatted with the current culture, so a LangID of 7 gives a page name
                // of "7".
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Empty body: LanguageCollection.Documenting calls this for each language, and that call
        /// writes nothing; per-language pages come from Document.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Get link.
        /// </summary>
        /// <param name="isUrl">Flag of URL.</param>
        /// <param name="suffix">Refer до тезиса.</param>
        /// <returns>References to object.</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // GetDelimiter picks the separator from isUrl, so the same routine serves both the
            // link form and the file-path form of the reference.
            char delimiter = GetDelimiter(isUrl);

            var refer = new StringBuilder(string.Empty);

            string serverRoot = "SQLServer";

            // Each part is appended, with a delimiter after it, only when its encoded form is not
            // empty, so an empty encoding leaves no stray delimiter; with both parts present the
            // result is encoded "SQLServer", delimiter, encoded server, delimiter, suffix.
            if(!string.IsNullOrEmpty(DocFiles.EncodeFileName(serverRoot)))
            {
                refer.Append(DocFiles.EncodeFileName(serverRoot));
                refer.Append(delimiter);
            }

            if(!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                refer.Append(DocFiles.EncodeFileName(Server));
                refer.Append(delimiter);
            }

            // The suffix is appended as given, without encoding.
            refer.Append(suffix);

            return refer.ToString();
        }

        /// <summary>
        /// Documenting language
        /// </summary>
        /// <param name="files">Documenting files.</param>
        /// <param name="docOptions">Class store documenting options.</param>
        /// <param name="dsNode">Parent node in index.</param>
        /// <param name="index">Index.</param>
        /// <param name="content">Содержимое template.</param>
        /// <param name="tbc">Navigator bar.</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The page is built in a new builder from the language template, and its header shows
            // the alias rather than the name.
            content = new StringBuilder(Templates.Instance["server_language.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Alias);

            ChmTocNode sbNode = new ChmTocNode(Alias, string.Empty);
            // The link and the written file both come from GetRefer with Alias + ".htm" and differ
            // only in the delimiter, which keeps the index entry pointing at the file written
            // below; collection rows also link to Alias + ".htm".
            sbNode.File = GetRefer(true, Alias + ".htm");
            index.AddElement(Alias, sbNode.File);

            // The new node becomes a child of the node passed in as dsNode.
            dsNode.AddChildNode(sbNode);

            DumpProperties(content);

            // The navigation bar carries only the alias; its other four parts are empty.
            tbc = new TopBottomContent(Alias, string.Empty, string.Empty, string.Empty, string.Empty);

            #region Documenting

            files.WriteResultFile(GetRefer(false, Alias + ".htm"), content.ToString(), tbc);

            #endregion

        }

        #endregion

        #region MembersMethods

        /// <summary>
        /// Dump language properties
        /// </summary>
        /// <param name="content">Output buffer.</param>
        private void DumpProperties(StringBuilder content)
        {
            var info = new StringBuilder();

            // One row per property in a fixed order; non-string values are turned to text with
            // ToString, and Urn and UserData use the null-conditional operator so a null value
            // reaches MakeRow as null instead of throwing.
            info.Append(HtmlHelper.MakeRow("Alias", m_language.Alias, true));
            info.Append(HtmlHelper.MakeRow("Date format", m_language.DateFormat, true));
            info.Append(HtmlHelper.MakeRow("Days", m_language.Days, true));
            info.Append(HtmlHelper.MakeRow("First day of week", m_language.FirstDayOfWeek.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Language ID", m_language.LangID.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Locale ID", m_language.LocaleID.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Months", m_language.Months, true));
            info.Append(HtmlHelper.MakeRow("Msg language ID", m_language.MsgLangID.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Name", m_language.Name, true));
            info.Append(HtmlHelper.MakeRow("Short months", m_language.ShortMonths, true));
            info.Append(HtmlHelper.MakeRow("State", m_language.State.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Upgrade", m_language.Upgrade.ToString(), true));
            info.Append(HtmlHelper.MakeRow("Urn", m_language.Urn?.ToString(), true));
            info.Append(HtmlHelper.MakeRow("User data", m_language.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", info.ToString());
        }

        #endregion
    }
}
