/*
 * Turns one job from the loader into an HTML help page for its SQL Server instance. Document fills
 * the server_job.htm template, adds a table-of-contents node under the caller's node and an index
 * entry, has DumpProperties fill the property table and coloured script, and then writes the page.
 * GetRefer builds both the link and the file path from the same root, server and suffix, so they
 * point to the same page. Documenting has an empty body, so pages come only from Document.
 */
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
using Microsoft.SqlServer.Management.Smo.Agent;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents a job object
    /// </summary>
    /// <seealso cref="SqlObject" />
    public class Job : SqlServerObject<SqlServerInstance>
    {
        #region variables

        /// <summary>
        /// The job object object from the loader.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.Job m_job;

        #endregion // variables

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="server">Server object.</param>
        /// <param name="job">The job object from the loader.</param>
        public Job(SqlServerInstance server, SelsaRen.Common.ServerLoader.Job job)
            : base(server, job.Name, SelsaRen.Common.Documenter.Classes.ObjectType.ServerJob)
        {
            // This loader job supplies every property row and the script in DumpProperties; its
            // Name also goes to the base class.
            m_job = job;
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
                // The page name comes straight from the loader job's name, formatted with the
                // current culture.
                return m_job.Name.ToString(System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        #endregion // properties

        #region methods

        /// <summary>
        /// Documenting the specified job object.
        /// This is used if a single documentation is run on a job object. 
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
        /// Gets the location of the output documentation for the specific job.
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
            // A segment and its delimiter are added only when the segment encodes to a non-empty
            // string, so the path never starts with a stray delimiter or holds two delimiters in a
            // row.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(root)))
            {
                sb.Append(DocFiles.EncodeFileName(root));
                sb.Append(ch);
            }
            // If the root and server encode unchanged, say to SQLServer and SRV1, and the suffix
            // is Backup.htm, the result is SQLServer, ch, SRV1, ch, Backup.htm.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                sb.Append(DocFiles.EncodeFileName(Server));
                sb.Append(ch);
            }
            // The suffix is appended without encoding, so callers pass a ready-made file name such
            // as Name plus ".htm".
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
            // Assigning to the parameter only changes the local reference, so the builder passed
            // in by the caller is not touched; the page is built in this fresh copy of the
            // template.
            content = new StringBuilder(Templates.Instance["server_job.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // adds toc and index
            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true, Name + ".htm") };
            // The index and TOC use the URL form of GetRefer, and the file is written with the
            // file form. Both use the same suffix, so the link finds the written page.
            index.AddElement(Name, node.File);
            dsNode.AddChildNode(node);

            // DumpProperties must run before the write because it fills the PROPERTY_LIST and
            // SCRIPT placeholders. Without it those markers would stay in the output.
            DumpProperties(content);

            // The page header and footer take only the job name; the tbc passed in is replaced, as
            // content was.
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
            // Each MakeRow call adds one labelled row, in a fixed order, to the property table.
            StringBuilder sb = new StringBuilder();
            
            sb.Append(HtmlHelper.MakeRow("Category", m_job.Category));
            sb.Append(HtmlHelper.MakeRow("Category id", m_job.CategoryID.ToString()));
            sb.Append(HtmlHelper.MakeRow("Category type", m_job.CategoryType.ToString()));
            sb.Append(HtmlHelper.MakeRow("Current run retry attempt", m_job.CurrentRunRetryAttempt.ToString()));
            sb.Append(HtmlHelper.MakeRow("Current run status", m_job.CurrentRunStatus.ToString()));
            sb.Append(HtmlHelper.MakeRow("Current run step", m_job.CurrentRunStep));
            sb.Append(HtmlHelper.MakeRow("Date created", m_job.DateCreated.ToString()));
            sb.Append(HtmlHelper.MakeRow("Date last modified", m_job.DateLastModified.ToString()));
            sb.Append(HtmlHelper.MakeRow("Delete level", m_job.DeleteLevel.ToString()));
            sb.Append(HtmlHelper.MakeRow("Description", m_job.Description));
            sb.Append(HtmlHelper.MakeRow("Email level", m_job.EmailLevel.ToString()));
            sb.Append(HtmlHelper.MakeRow("Event log level", m_job.EventLogLevel.ToString()));
            sb.Append(HtmlHelper.MakeRow("Has schedule", m_job.HasSchedule.ToString()));
            sb.Append(HtmlHelper.MakeRow("Has server", m_job.HasServer.ToString()));
            sb.Append(HtmlHelper.MakeRow("Has step", m_job.HasStep.ToString()));
            sb.Append(HtmlHelper.MakeRow("Is enabled", m_job.IsEnabled.ToString()));
            sb.Append(HtmlHelper.MakeRow("Job id", m_job.JobID.ToString()));
            // JobSchedules and JobSteps are shown as counts only. If the collection is null, the
            // null-conditional makes the whole value null rather than throwing.
            sb.Append(HtmlHelper.MakeRow("Job schedules", m_job.JobSchedules?.Count.ToString()));
            sb.Append(HtmlHelper.MakeRow("Job steps", m_job.JobSteps?.Count.ToString()));
            sb.Append(HtmlHelper.MakeRow("Job type", m_job.JobType.ToString()));
            sb.Append(HtmlHelper.MakeRow("Last run date", m_job.LastRunDate.ToString()));
            sb.Append(HtmlHelper.MakeRow("Last run outcome", m_job.LastRunOutcome.ToString()));
            sb.Append(HtmlHelper.MakeRow("Name", m_job.Name));
            sb.Append(HtmlHelper.MakeRow("Next send level", m_job.NetSendLevel.ToString()));
            sb.Append(HtmlHelper.MakeRow("Next run date", m_job.NextRunDate.ToString()));
            sb.Append(HtmlHelper.MakeRow("Next run schedule id", m_job.NextRunScheduleID.ToString()));
            sb.Append(HtmlHelper.MakeRow("Operator to email", m_job.OperatorToEmail));
            sb.Append(HtmlHelper.MakeRow("Operator to net send", m_job.OperatorToNetSend));
            sb.Append(HtmlHelper.MakeRow("Operator to page", m_job.OperatorToPage));
            sb.Append(HtmlHelper.MakeRow("Originating server", m_job.OriginatingServer));
            sb.Append(HtmlHelper.MakeRow("Owner login name", m_job.OwnerLoginName));
            sb.Append(HtmlHelper.MakeRow("Page level", m_job.PageLevel.ToString()));
            sb.Append(HtmlHelper.MakeRow("Start step id", m_job.StartStepID.ToString()));
            sb.Append(HtmlHelper.MakeRow("State", m_job.State.ToString()));
            // Urn and UserData may be null, so they use the null-conditional. The other rows call
            // ToString directly on values the loader is expected to provide.
            sb.Append(HtmlHelper.MakeRow("Urn", m_job.Urn?.ToString()));
            sb.Append(HtmlHelper.MakeRow("User data", m_job.UserData?.ToString()));
            // The placeholder is replaced once, after all rows are built, so the whole table lands
            // in one place.
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());

            StringBuilder script = new StringBuilder();
            // Each line the job scripts to is cast to string, which throws InvalidCastException
            // for any non-string item. The lines are joined with newlines, colour-coded as T-SQL
            // and wrapped in a DDL block.
            script.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_job.Script().Cast<string>().ToList()))));
            // StringBuilder.Replace does nothing when the template lacks the marker, so a template
            // without a script area simply drops the script.
            content.Replace("<!--SCRIPT-->", script.ToString());
        }

        #endregion // methods
    }
}
