/*
 * Builds the help page for one shared job schedule of a SQL Server instance from the loader
 * schedule passed to the constructor. Document is called once per schedule by its collection. It
 * fills the schedule template with image folders and the name header, then adds nineteen property
 * rows and a colored T-SQL script of the schedule. It hangs a table of contents node under the
 * collection's node, adds an index entry and writes the file. The page file name joins the
 * schedule name and its ID, and the collection's list rows build their links the same way.
 * GetRefer turns that file name into either a URL or a file path.
 */
using System;
using System.Linq;
using SelsaRen.Common.Documenter.Controls.Classes;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    public class SharedSchedule : SqlServerObject<SqlServerInstance>
    {
        #region Private Fields

        /// <summary>
        /// Set once in the constructor; every property row and the script come from this object.
        /// </summary>
        private readonly SelsaRen.Common.ServerLoader.JobSchedule m_schedule;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// The schedule's Name is read for the base constructor, so a null schedule throws before
        /// the field is set.
        /// </summary>
        public SharedSchedule(SqlServerInstance server, SelsaRen.Common.ServerLoader.JobSchedule schedule)
            : base(server, schedule.Name, ObjectType.Schedule)
        {
            m_schedule = schedule;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The schedule ID is formatted with the current culture; it is appended to the name to
        /// form the page file name.
        /// </summary>
        public string Id
        {
            get
            {
                return m_schedule.ID.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Returns the schedule name unchanged, because a string's ToString ignores the culture
        /// argument.
        /// </summary>
        public override string PageName
        {
            get
            {
                return m_schedule.Name.ToString(CultureInfo.CurrentCulture);
            }
        }

        #endregion

        #region Public Methods
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index,
            Glossary glossary) { }

        /// <summary>
        ///  Get SQlObject key
        /// </summary>
        /// <param name="isUrl">Is URL</param>
        /// <param name="suffix">String suffix</param>
        /// <returns>SQlObject key</returns>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // isUrl picks the delimiter, so the same SQLServer, server and suffix segments give a
            // URL or a file path. A segment whose encoding is empty is left out together with its
            // delimiter.
            char delimiter = GetDelimiter(isUrl);

            StringBuilder sb = new StringBuilder(string.Empty);
            string serverObjects = "SQLServer";

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(serverObjects)))
            {
                sb.Append(DocFiles.EncodeFileName(serverObjects));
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

        internal void Document(
           DocFiles files,
           DocOptions docOptions,
           ChmTocNode dsNode,
           ChmIndex index,
           StringBuilder content,
           TopBottomContent tbc)
        {
            // Starts a fresh page from the schedule template; DumpProperties fills its
            // PROPERTY_LIST and SCRIPT placeholders later.
            content = new StringBuilder(Templates.Instance["server_schedule.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            // For example, a schedule named Nightly with ID 12 gets Nightly12.htm. Adding the ID
            // gives two schedules that share a name separate pages.
            ChmTocNode infoNode =
                new ChmTocNode(Name, string.Empty)
                {
                    File = GetRefer(true, Name + Id + ".htm")
                };

            index.AddElement(Name, infoNode.File);

            dsNode.AddChildNode(infoNode);

            DumpProperties(content);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            // The file name matches the table of contents URL, so the node opens this page.
            files.WriteResultFile(GetRefer(false, Name + Id + ".htm"), content.ToString(), tbc);
        }

        #endregion

        #region Private Methods

        private void DumpProperties(StringBuilder content)
        {
            StringBuilder attributes = new StringBuilder();

            // The rows follow alphabetical label order, and each value uses its type's
            // parameterless ToString.
            attributes.Append(HtmlHelper.MakeRow("Active end date", m_schedule.ActiveEndDate.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Active end time of day", m_schedule.ActiveEndTimeOfDay.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Active start date", m_schedule.ActiveStartDate.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Active start time of day", m_schedule.ActiveStartTimeOfDay.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Date created", m_schedule.DateCreated.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Frequency interval", m_schedule.FrequencyInterval.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Frequency recurrence factor", m_schedule.FrequencyRecurrenceFactor.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Frequency relative intervals", m_schedule.FrequencyRelativeIntervals.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Frequency subday interval", m_schedule.FrequencySubDayInterval.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Frequency subday types", m_schedule.FrequencySubDayTypes.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Frequency types", m_schedule.FrequencyTypes.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("ID", m_schedule.ID.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Is enabled", m_schedule.IsEnabled.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Job count", m_schedule.JobCount.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("Name", m_schedule.Name, true));
            attributes.Append(HtmlHelper.MakeRow("Schedule Uid", m_schedule.ScheduleUid.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("State", m_schedule.State.ToString(), true));
            // Urn and UserData use conditional calls, so a null value reaches MakeRow as null
            // instead of throwing.
            attributes.Append(HtmlHelper.MakeRow("Urn", m_schedule.Urn?.ToString(), true));
            attributes.Append(HtmlHelper.MakeRow("User data", m_schedule.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", attributes.ToString());

            // Script output is cast to string and joined with Environment.NewLine. It is then
            // colored as T-SQL and wrapped in a DDL block. Cast throws InvalidCastException if any
            // element is not a string.
            StringBuilder DDL = new StringBuilder();
            DDL.Append(HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(string.Join(Environment.NewLine, m_schedule.Script().Cast<string>().ToList()))));
            content.Replace("<!--SCRIPT-->", DDL.ToString());
        }

        #endregion
    }
}
