/*
 * Documents the server's Database Mail setup as one object wrapping the loader's SqlMail. Document
 * writes a page holding a property table and the T-SQL script, adds a contents node and index
 * entry for it, and places both the node and the file under a path from GetRefer. While building
 * the table, DumpProperties turns the mail object's accounts, configuration values and profiles
 * into sorted, deduplicated collections. It documents each collection that is not empty and links
 * to it from a summary row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class DatabaseMail : SqlServerObject<SqlServerInstance>
    {
        #region Private variables

        /// <summary>
        /// Source of the name, state, Urn, script and the three child lists.
        /// </summary>
        readonly SqlMail m_databaseMail;

        #endregion

        #region Constructors

        public DatabaseMail(SqlServerInstance server, SqlMail databaseMail) : base(server, databaseMail.Name, ObjectType.DatabaseMail)
        {
            m_databaseMail = databaseMail;
        }

        #endregion

        #region Public members

        #region Properties

        public int Id
        {
            // Always 0, so PageName is always "0".
            get { return 0; }
        }

        public override string PageName
        {
            get { return Id.ToString(CultureInfo.CurrentCulture); }
        }

        #endregion

        #region Implementation of abstract members

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        { }

        /// <summary>
        /// Joins "SQLServer", the encoded server and the suffix with the delimiter chosen by isUrl,
        /// skipping any segment that encodes to empty. With server encoded as "SRV1", a delimiter
        /// of '/' and suffix "Mail.htm", the result is "SQLServer/SRV1/Mail.htm".
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            char delimiter = GetDelimiter(isUrl);

            StringBuilder result = new StringBuilder(string.Empty);
            string serverGroupName = "SQLServer";
            // The literal is encoded the same way as the server name so both segments follow one
            // naming rule.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(serverGroupName)))
            {
                result.Append(DocFiles.EncodeFileName(serverGroupName));
                result.Append(delimiter);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                result.Append(DocFiles.EncodeFileName(Server));
                result.Append(delimiter);
            }
            result.Append(suffix);

            return result.ToString();
        }

        #endregion
        #region INTERNAL

        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The content parameter is replaced by a fresh builder, so the page is built
            // independently of the caller's content.
            content = new StringBuilder(Templates.Instance["server_database_mail.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The contents entry uses the URL form of the path while the file below is written
            // with the file form; both come from GetRefer with the same suffix.
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);

            // Must run before the file is written, because it fills the PROPERTY_LIST and SCRIPT
            // placeholders and writes the child pages.
            DumpProperties(files, docOptions, node, index, content, tbc);

            tbc = new TopBottomContent(Name,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }

        private void DumpProperties(DocFiles files, DocOptions docOptions, ChmTocNode node, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            StringBuilder builder = new StringBuilder();

            // Each child collection is documented, and gets a summary row with a link to its page
            // and its count, only when it has at least one entry.
            MailAccountCollection accounts = GetAccounts();
            if (accounts.Count > 0)
            {
                accounts.Document(files, docOptions, node, index, content, tbc);
                builder.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(accounts.Path, "Accounts"), accounts.Count.ToString() }));
            }

            ConfigurationValueCollection values = GetConfigurationValues();
            if (values.Count > 0)
            {
                values.Document(files, docOptions, node, index, content, tbc);
                builder.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(values.Path, "Configuration values"), values.Count.ToString() }));
            }

            MailProfileCollection profiles = GetProfiles();
            if (profiles.Count > 0)
            {
                profiles.Document(files, docOptions, node, index, content, tbc);
                builder.Append(HtmlHelper.MakeRow(new[] { HtmlHelper.MakeHref(profiles.Path, "Profiles"), profiles.Count.ToString() }));
            }

            builder.Append(HtmlHelper.MakeRow("Name", m_databaseMail.Name, true));
            builder.Append(HtmlHelper.MakeRow("State", m_databaseMail.State.ToString(), true));
            // A null Urn passes null as the cell value instead of throwing.
            builder.Append(HtmlHelper.MakeRow("Urn", m_databaseMail.Urn?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", builder.ToString());

            StringBuilder sbDDL = new StringBuilder();
            // Each line from Script() is cast to string and joined with newlines, then coloured as
            // T-SQL and wrapped in a DDL block.
            sbDDL.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_databaseMail.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", sbDDL.ToString());
        }

        /// <summary>
        /// Sorting by name through a SortedList fixes the order of the accounts; SortedList.Add
        /// throws if two accounts share a name.
        /// </summary>
        private MailAccountCollection GetAccounts()
        {
            SortedList<string, ServerLoader.MailAccount> slist = new SortedList<string, ServerLoader.MailAccount>();
            MailAccountCollection coll = new MailAccountCollection(m_server);

            foreach (ServerLoader.MailAccount sr in m_databaseMail.Accounts)
                slist.Add(sr.Name, sr);

            foreach (ServerLoader.MailAccount mailAccount in slist.Values)
            {
                MailAccount newMailAccount = new MailAccount(m_server, mailAccount);
                // Deduplicated through the collection's Contains before adding.
                if (!coll.Contains(newMailAccount))
                    coll.Add(newMailAccount);
            }

            return coll;
        }

        /// <summary>
        /// Same sort-then-wrap pattern as GetAccounts, applied to configuration values.
        /// </summary>
        private ConfigurationValueCollection GetConfigurationValues()
        {
            SortedList<string, ServerLoader.ConfigurationValue> slist = new SortedList<string, ServerLoader.ConfigurationValue>();
            ConfigurationValueCollection coll = new ConfigurationValueCollection(m_server);

            foreach (ServerLoader.ConfigurationValue sr in m_databaseMail.ConfigurationValues)
                slist.Add(sr.Name, sr);

            foreach (ServerLoader.ConfigurationValue configurationValue in slist.Values)
            {
                ConfigurationValue newConfigValue = new ConfigurationValue(m_server, configurationValue);
                if (!coll.Contains(newConfigValue))
                    coll.Add(newConfigValue);
            }

            return coll;
        }

        /// <summary>
        /// Same pattern again for mail profiles.
        /// </summary>
        private MailProfileCollection GetProfiles()
        {
            SortedList<string, ServerLoader.MailProfile> slist = new SortedList<string, ServerLoader.MailProfile>();
            MailProfileCollection coll = new MailProfileCollection(m_server);

            foreach (ServerLoader.MailProfile sr in m_databaseMail.Profiles)
                slist.Add(sr.Name, sr);

            foreach (ServerLoader.MailProfile mailProfile in slist.Values)
            {
                MailProfile newMailProfile = new MailProfile(m_server, mailProfile);
                if (!coll.Contains(newMailProfile))
                    coll.Add(newMailProfile);
            }

            return coll;
        }


        #endregion

        #endregion
    }
}
