/*
 * Wraps one backup device from the server loader as a server-level documentation object and writes
 * its HTML page. BackupDeviceCollection.Document calls Document for each analyzable device and
 * passes its contents node. Document fills the backup device template, adds index and contents
 * entries, calls DumpProperties for the property table and creation script, and writes the page to
 * the path that GetRefer builds.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// BackupDevice class
    /// </summary>
    public class BackupDevice:SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Loader-side device that supplies the name, type, property values and script for the
        /// page.
        /// </summary>
        private readonly ServerLoader.BackupDevice m_backupDevice;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server">ServerEngine object</param>
        /// <param name="backupDevice">BackupDevice class</param>
        public BackupDevice(SqlServerInstance server, ServerLoader.BackupDevice backupDevice)
            : base(server, backupDevice.Name, ObjectType.SqlServerEngineBackupDevice)
        {
            m_backupDevice = backupDevice;
        }

        /// <summary>
        /// PageName of the object for using in link in pages
        /// </summary>
        public override string PageName
        {
            // The page name is the device name itself, with no encoding applied here.
            get { return m_backupDevice.Name; }
        }

        /// <summary>
        /// TypeString of the backup device
        /// </summary>
        public string TypeString
        {
            // The device type as enum text, the same value shown in the "Backup device type" row.
            get { return m_backupDevice.BackupDeviceType.ToString(); }
        }

        /// <summary>
        /// Documents BackupDevice members
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Returns reference in web page style or natural style
        /// </summary>
        /// <param name="isUrl"></param>
        /// <param name="suffix"></param>
        /// <returns></returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // The separator depends on whether a link or a file path is being built; the rest of
            // the reference is the same for both.
            char splitter = GetDelimiter(isUrl);

            var sb = new StringBuilder(string.Empty);
            // The reference is the fixed segment, the encoded server name and the suffix, each
            // non-empty segment followed by the separator.
            const string parentName = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(parentName)))
            {
                sb.Append(DocFiles.EncodeFileName(parentName)); sb.Append(splitter);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server)); sb.Append(splitter);
            }

            sb.Append(suffix);
            return sb.ToString();
        }

        /// <summary>
        /// Document the BackupDevice
        /// </summary>
        /// <param name="files"></param>
        /// <param name="docOptions"></param>
        /// <param name="dsNode"></param>
        /// <param name="index"></param>
        /// <param name="content"></param>
        /// <param name="tbc"></param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // A fresh builder is loaded from the device template; the caller's builder is not
            // modified by this reassignment.
            content = new StringBuilder(Templates.Instance["server_backup_device.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The contents node links to the URL form of the reference, matching the path form
            // used for the write below.
            var tocNode = new ChmTocNode(Name) { File = GetRefer(true, Name + ".htm") };

            index.AddElement(Name, tocNode.File);
            dsNode.AddChildNode(tocNode);
            // Fills the property and script placeholders; it has to run before content is written.
            DumpProperties(content);
            tbc = new TopBottomContent(Name, string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, Name + ".htm"), content.ToString(), tbc);
        }
        private void DumpProperties(StringBuilder content)
        {
            var sb = new StringBuilder();

            sb.Append(HtmlHelper.MakeRow("Backup device type", this.m_backupDevice.BackupDeviceType.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Name", this.m_backupDevice.Name, true));
            sb.Append(HtmlHelper.MakeRow("Physical location", this.m_backupDevice.PhysicalLocation, true));
            sb.Append(HtmlHelper.MakeRow("Skip tape label", this.m_backupDevice.SkipTapeLabel.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("State", this.m_backupDevice.State.ToString(), true));
            // Urn and user data may be null; null is passed to MakeRow instead of calling ToString
            // on it.
            sb.Append(HtmlHelper.MakeRow("Urn", this.m_backupDevice.Urn != null ? this.m_backupDevice.Urn.ToString() : null, true));
            sb.Append(HtmlHelper.MakeRow("User data", this.m_backupDevice.UserData != null ? this.m_backupDevice.UserData.ToString() : null, true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

            var sb1 = new StringBuilder();
            // The script lines are cast to strings, joined with newlines, colored as T-SQL and
            // wrapped in a DDL block.
            sb1.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_backupDevice.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", sb1.ToString());
        }
    }
}
