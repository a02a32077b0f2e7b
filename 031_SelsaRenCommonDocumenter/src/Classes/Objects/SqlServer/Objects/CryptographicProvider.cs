/*
 * Wraps one cryptographic provider read by the server loader as a server-level object of type
 * CryptographicProvider. The constructor keeps the loader object, and Id, PageName and
 * DumpProperties all read from it. DumpProperties fills two placeholders in a page that the caller
 * holds in a StringBuilder: the property table, and a colour-coded T-SQL block built from the
 * provider's Script() output.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Cryptographic provider
    /// </summary>
   public class CryptographicProvider : SqlServerObject<SqlServerInstance>
    {
        #region Fields
        /// <summary>
        /// Cryptographic Provider object from loadered
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.CryptographicProvider m_cryptographicProvider;

        #endregion

        #region Properties
        /// <summary>
        /// Id property
        /// </summary>
        public int Id
        {
            get
            {
                // Passes the loader's ID straight through, so it shows whatever the loader read
                // for this provider.
                return m_cryptographicProvider.ID;
            }
        }

        /// <summary>
        /// Gets the name of the page.
        /// </summary>
        /// <value>The name of the page.</value>
        public override string PageName
        {
            get
            {
                // The page name is the numeric ID as text in the current culture, so a provider
                // with ID 3 gets the page name "3", and two providers with the same ID would get
                // the same page name.
                return Id.ToString(CultureInfo.CurrentCulture);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates <see cref="CryptographicProvider"/> object
        /// </summary>
        /// <param name="server">Related server</param>
        /// <param name="cryptographicProvider">SelsaRen.Common.ServerLoader.CryptographicProvider object</param>
        public CryptographicProvider(SqlServerInstance server, SelsaRen.Common.ServerLoader.CryptographicProvider cryptographicProvider)
            : base(server, cryptographicProvider.Name, ObjectType.CryptographicProvider)
        {
            // Kept as the only data source for Id, the property rows and the script below.
            m_cryptographicProvider = cryptographicProvider;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Main documenting process
        /// </summary>
        /// <param name="options">DocOptions object from current project</param>
        /// <param name="files">File operations connector</param>
        /// <param name="index">Index object for project</param>
        /// <param name="glossary">Glossary object for project</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Dump cryptographic provider properties and script
        /// </summary>
        /// <param name="content">String builder for table</param>
        private void DumpProperties(StringBuilder content)
        {
            // Each row is built by HtmlHelper.MakeRow from a label and a text value, and the rows
            // are joined in this fixed order before being inserted as one block.
            StringBuilder propertyList = new StringBuilder();

            propertyList.Append(HtmlHelper.MakeRow("Asymetric key exportable", m_cryptographicProvider.AsymmetricKeyExportable.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Asymetric key importable", m_cryptographicProvider.AsymmetricKeyImportable.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Asymetric key persistable", m_cryptographicProvider.AsymmetricKeyPersistable.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Asymetric key supported", m_cryptographicProvider.AsymmetricKeySupported.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Dll path", m_cryptographicProvider.DllPath, true));
            propertyList.Append(HtmlHelper.MakeRow("Enabled", m_cryptographicProvider.Enabled.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("ID", m_cryptographicProvider.ID.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Name", m_cryptographicProvider.Name, true));
            propertyList.Append(HtmlHelper.MakeRow("Provider guid", m_cryptographicProvider.ProviderGuid.ToString(), true));
            // SqlCryptographicVersion may be null; the null-conditional then passes null to
            // MakeRow instead of throwing.
            propertyList.Append(HtmlHelper.MakeRow("Sql cryptographic version", m_cryptographicProvider.SqlCryptographicVersion?.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("State", m_cryptographicProvider.State.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Symetric key exportable", m_cryptographicProvider.SymmetricKeyExportable.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Symetric key importable", m_cryptographicProvider.SymmetricKeyImportable.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Symetric key persistable", m_cryptographicProvider.SymmetricKeyPersistable.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Symetric key supported", m_cryptographicProvider.SymmetricKeySupported.ToString(), true));
            // Urn, UserData and Version are also read with null-conditionals, so a missing value
            // reaches MakeRow as null rather than raising a NullReferenceException.
            propertyList.Append(HtmlHelper.MakeRow("Urn", m_cryptographicProvider?.Urn?.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("User data", m_cryptographicProvider?.UserData?.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Version", m_cryptographicProvider?.Version?.ToString(), true));

            // StringBuilder.Replace swaps every occurrence of the placeholder, so the template
            // alone decides where the table appears.
            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());

            StringBuilder dropStatement = new StringBuilder();
            // The items returned by Script() are cast to string and joined with the platform
            // newline, so two statements become two lines; the joined T-SQL is colour-coded by
            // ColorSql and then wrapped by MakeDdlBlock.
            dropStatement.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(System.Environment.NewLine, m_cryptographicProvider.Script().Cast<string>().ToList()))));

            // The same replacement rule applies as for the property list: every SCRIPT marker in
            // the content receives the block.
            content.Replace("<!--SCRIPT-->", dropStatement.ToString());
        }

        #endregion
    }
}
