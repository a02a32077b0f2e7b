/*
 * Wraps a server-scripting operator as a documentable server-level object, with read-only
 * properties that forward to the wrapped instance. Documenting adds an index entry and fills the
 * operator page template with a properties table and a pager schedule table. It then writes the
 * page with the server name in its header. MakeSchedules derives the schedule rows from the
 * PagerDays flags, choosing the weekday, Saturday or Sunday start and end times for each day that
 * is set.
 */
using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	public class Operator : SqlServerObject<Instance>
	{
		/// <summary>
		/// The wrapped scripting object; every property below reads its value straight from this
		/// instance.
		/// </summary>
		readonly SelsaRen.Common.ServerScripting.Operator m_operator;
		public Operator(Instance server, SelsaRen.Common.ServerScripting.Operator op) : base(server, op.Name, ObjectType.Operator)
		{
			m_operator = op;
		}

		public string Category
		{
			get { return m_operator.CategoryName; }
		}
		public string EmailAddress
		{
			get { return m_operator.EmailAddress; }
		}
		public int Id
		{
			get { return m_operator.OperatorId; }
		}
		public bool IsEnabled
		{
			get { return m_operator.Enabled; }
		}
		public string NetSendAddress
		{
			get { return m_operator.NetsendAddress; }
		}
		/// <summary>
		/// The page name is the numeric operator ID formatted with the invariant culture, so it
		/// does not vary with locale; an operator with ID 7 gets the page name "7".
		/// </summary>
		public override string PageName
		{
			get { return Id.ToString(CultureInfo.InvariantCulture); }
		}
		public string PagerAddress
		{
			get { return m_operator.PagerAddress; }
		}
		public WeekDayFrequencyInterval PagerDays
		{
			get { return m_operator.PagerDays; }
		}
		public DateTime SaturdayPagerEndTime
		{
			get { return m_operator.SaturdayPagerEndTime; }
		}
		public DateTime SaturdayPagerStartTime
		{
			get { return m_operator.SaturdayPagerStartTime; }
		}
		public DateTime SundayPagerEndTime
		{
			get { return m_operator.SundayPagerEndTime; }
		}
		public DateTime SundayPagerStartTime
		{
			get { return m_operator.SundayPagerStartTime; }
		}
		public DateTime WeekdayPagerEndTime
		{
			get { return m_operator.WeekdayPagerEndTime; }
		}
		public DateTime WeekdayPagerStartTime
		{
			get { return m_operator.WeekdayPagerStartTime; }
		}
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
            // The index entry is the name followed by the word operator, pointing at this object's
            // Url.
            index.AddElement(Name + " operator", Url);
            index.AddStartChild();
            index.AddLastChild();
		    var sb = new StringBuilder(Templates.Instance["Operator.htm"]);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The Name, Category, Is enabled and ID rows always appear; the e-mail, net send and
            // pager rows are added only for non-empty values, so an operator with just an e-mail
            // address gets five rows.
            var propsTable = new StringBuilder();
            propsTable.Append(HtmlHelper.MakeRow(new[] {"Name", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner)}));
            propsTable.Append(HtmlHelper.MakeRow(new[] { "Category", Category }));
            propsTable.Append(HtmlHelper.MakeBoolRow2Left("Is enabled", IsEnabled, false));
            if (!string.IsNullOrEmpty(EmailAddress))
                propsTable.Append(
                    HtmlHelper.MakeRow(new[]
                    {
                       "E-mail name",
                       EmailAddress
                    }));
            if (!string.IsNullOrEmpty(NetSendAddress))
                propsTable.Append(
                    HtmlHelper.MakeRow(new[]
                    {
                       "Net send address",
                       NetSendAddress
                    }));
            if (!string.IsNullOrEmpty(PagerAddress))
                propsTable.Append(
                    HtmlHelper.MakeRow(new[]
                    {
                       "Pager e-mail name",
                       PagerAddress
                    }));
            propsTable.Append(HtmlHelper.MakeRow(new[] {"ID", Id.ToString(CultureInfo.InvariantCulture)}));
            sb.Replace("<!--PROPERTIES-->", propsTable.ToString());
            // PagerDays is cast to its integer flag value so MakeSchedules can test each day's bit
            // with a bitwise AND.
            sb.Replace("<!--SCHEDULES-->", MakeSchedules((int) PagerDays));

            files.WriteResultFile(Path, sb.ToString(), new TopBottomContent(m_server.ServerInfo.ServerName, string.Empty, "Operator", string.Empty, Name));
        }
        /// <summary>
        /// Builds one row per day whose flag is set in frequencyInterval, in Monday-to-Sunday
        /// order, each holding the day name and the start and end times as current-culture long
        /// time strings. Monday to Friday all share the weekday times; Saturday and Sunday use
        /// their own. For example, only the Tuesday and Sunday flags give two rows, Tuesday with
        /// the weekday times and Sunday with the Sunday times, and zero gives an empty string.
        /// </summary>
        string MakeSchedules(int frequencyInterval)
		{
			var tb = new StringBuilder();
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Monday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Monday", WeekdayPagerStartTime.ToLongTimeString(), WeekdayPagerEndTime.ToLongTimeString() }));
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Tuesday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Tuesday", WeekdayPagerStartTime.ToLongTimeString(), WeekdayPagerEndTime.ToLongTimeString() }));
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Wednesday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Wednesday", WeekdayPagerStartTime.ToLongTimeString(), WeekdayPagerEndTime.ToLongTimeString() }));
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Thursday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Thursday", WeekdayPagerStartTime.ToLongTimeString(), WeekdayPagerEndTime.ToLongTimeString() }));
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Friday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Friday", WeekdayPagerStartTime.ToLongTimeString(), WeekdayPagerEndTime.ToLongTimeString() }));
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Saturday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Saturday", SaturdayPagerStartTime.ToLongTimeString(), SaturdayPagerEndTime.ToLongTimeString() }));
            if ((frequencyInterval & (int)WeekDayFrequencyInterval.Sunday) != 0)
                tb.Append(HtmlHelper.MakeRow(new[] { "Sunday", SundayPagerStartTime.ToLongTimeString(), SundayPagerEndTime.ToLongTimeString() }));
			return tb.ToString();
		}
	}
}
