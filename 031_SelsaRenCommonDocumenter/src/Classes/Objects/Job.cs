/*
 * Builds the HTML documentation for one server job. Documenting fills the Job.htm template with
 * property and notification rows, writes a separate page for each schedule and each step, and then
 * writes the job page itself, whose tables link to those pages. Link targets come from
 * MakeSchedulePath and MakeStepPath called with isUrl true, and the files written come from the
 * same methods called with false. Private static helpers turn schedule data into readable rows:
 * recurrence and active-period rows, weekday names from a bit mask, and a description whose
 * compact date and time tokens are rewritten in display form. The only state is the wrapped job
 * object and its numeric Id.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Scripting;
using JobSchedule = SelsaRen.Common.ServerScripting.JobSchedule;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class Job :
        SqlServerObject<Instance>
    {
		/// <summary>
		/// The job's name goes to the base object, while the full job object and the
		/// caller-supplied id are kept for rendering and for the page name.
		/// </summary>
		public Job(Instance server ,SelsaRen.Common.ServerScripting.Job job ,int id) : base(server ,job.Name ,ObjectType.Job)
		{
			JobObject = job;
			Id = id;
		}

		public int Id
		{
			get;
		}

		public SelsaRen.Common.ServerScripting.Job JobObject
		{
			get;
		}
        
		/// <summary>
		/// The page name is the numeric Id formatted with the invariant culture, so id 7 always
		/// gives "7" whatever the current culture is.
		/// </summary>
		public override string PageName { get { return Id.ToString(CultureInfo.InvariantCulture); } }

		public override void Documenting(Options.DocOptions options ,DocFiles files ,ChmIndex index ,Glossary glossary)
		{
			// Adds the job to the help index under its URL, then makes the start-child and
			// last-child calls in this order.
			index.AddElement(Name + " job" ,this.Url);
			index.AddStartChild();
			index.AddLastChild();

			StringBuilder strb = new StringBuilder(Templates.Instance["Job.htm"]);

			strb.Replace("<!--NAME-->" ,SqlDatabaseObject.ObjectName(Name ,options.DbOptions.OptionalItems.ShowDefaultOwner));

			StringBuilder strbProps = new StringBuilder();
			// Each property row is a label and a value passed to MakeRow, and the rows are
			// appended in the order they appear on the page.
			strbProps.Append(HtmlHelper.MakeRow(new []{"Name" ,SqlDatabaseObject.ObjectName(Name ,options.DbOptions.OptionalItems.ShowDefaultOwner)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Description" ,JobObject.Description}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Category" ,JobObject.Category}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Type" ,SqlObjectUtil.JobTypeString(JobObject.Type)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Owner" ,JobObject.Owner}));
			// MakeBoolImageRowLeft supplies only the cells after the label, so this line builds
			// the row and its label cell itself.
			strbProps.Append(string.Format(CultureInfo.CurrentCulture ,"<TR><TD>Enabled</TD>{0}</TR>" ,HtmlHelper.MakeBoolImageRowLeft(JobObject.Enabled)));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Version number" ,JobObject.Version.ToString(CultureInfo.CurrentCulture)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Creation date" ,DocAppOptions.Instance.FormatDate(JobObject.CreateDate)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Last modified date" ,DocAppOptions.Instance.FormatDate(JobObject.DateLastModified)}));
			// When the last-run tick count equals this fixed value, the run date shows as "-" and
			// no status row is written.
			if (JobObject.LastRunDateTime.Ticks == 599266080000000000)
				strbProps.Append(HtmlHelper.MakeRow(new []{"Last run date" ,"-"}));
			else
			{
				strbProps.Append(HtmlHelper.MakeRow(new []{"Last run date" ,DocAppOptions.Instance.FormatDate(JobObject.LastRunDateTime)}));
				// Any outcome not matched below keeps the text "Unknown".
				string status = "Unknown";
				switch (JobObject.LastRunOutcome)
				{
				case JobRunStatus.Canceled: status = "Canceled"; break;
				case JobRunStatus.Failed: status = "Failed";	 break;
				case JobRunStatus.InProgress: status = "In progress"; break;
				case JobRunStatus.RetryStep: status = "Retry step"; break;
				case JobRunStatus.Succeeded: status = "Succeeded";  break;
				case JobRunStatus.Unknown: status = "Unknown";  break;
				}
				
				strbProps.Append(HtmlHelper.MakeRow(new []{"Last run status" ,status}));
			}
			strbProps.Append(HtmlHelper.MakeRow(new []{"Originating server" ,JobObject.Server}));
			strbProps.Append(string.Format(CultureInfo.CurrentCulture ,"<TR><TD>Has schedule</TD>{0}</TR>" ,HtmlHelper.MakeBoolImageRowLeft(JobObject.HasSchedule)));
			strbProps.Append(HtmlHelper.MakeRow(new []{"ID" ,JobObject.JobId}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Start step ID" , JobObject.StartStepId.ToString(CultureInfo.CurrentCulture)}));

			strb.Replace("<!--PROPERTIES-->" ,strbProps.ToString());

			// The builder is replaced so the notification rows fill a different placeholder from
			// the property rows.
			strbProps = new StringBuilder();
			strbProps.Append(HtmlHelper.MakeRow(new []{"Delete on completion" ,SqlObjectUtil.JobDeleteLevelString(JobObject.DeleteLevel)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"E-mail notification on completion" ,SqlObjectUtil.JobEmailLevelString(JobObject.EmailLevel)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Log entry on completion" ,SqlObjectUtil.JobLogEntryString(JobObject.EventLogNotifyLevel)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Network message notification on completion" ,SqlObjectUtil.JobNetSendLevelString(JobObject.NetsendLevel)}));
			strbProps.Append(HtmlHelper.MakeRow(new []{"Page notification on completion" ,SqlObjectUtil.JobPageLevelString(JobObject.PageLevel)}));

			// Each operator name is looked up among the server's objects and its operator
			// collection to make the link text for its row.
			string operatorName = HtmlHelper.MakeObjectHrefByName(JobObject.EmailOperator ,ObjectType.Operator ,m_server.Objects ,m_server.ServerObjectCollections[ObjectType.Operator] ,string.Empty);
			strbProps.Append(HtmlHelper.MakeRow(new []{"Operator receiving e-mail notification" ,operatorName}));

			operatorName = HtmlHelper.MakeObjectHrefByName(JobObject.NetsendOperator ,ObjectType.Operator ,m_server.Objects ,m_server.ServerObjectCollections[ObjectType.Operator] ,string.Empty);
			strbProps.Append(HtmlHelper.MakeRow(new []{"Operator receiving net send notification" ,operatorName}));

			operatorName = HtmlHelper.MakeObjectHrefByName(JobObject.PageOperator ,ObjectType.Operator ,m_server.Objects ,m_server.ServerObjectCollections[ObjectType.Operator] ,string.Empty);
			strbProps.Append(HtmlHelper.MakeRow(new []{"Operator receiving page notification" ,operatorName}));

			// Created before the schedule loop so that it stays empty, and the SCHEDULES block is
			// treated as empty, when the job has no schedule.
			var strbSchedules = new StringBuilder();
			strb.Replace("<!--NOTIFICATIONS-->" ,strbProps.ToString());

			if (JobObject.HasSchedule)
			{
				// For each schedule, a link row goes into the job page's schedules table and a
				// full page is rendered for it.
				foreach (JobSchedule sch in JobObject.JobSchedules)
				{
					StringBuilder strbSchProps = new StringBuilder();

					// The row's link uses the URL form of the schedule path, passed through
					// GetNestedPath, with the schedule's creation date in the second cell.
					strbSchedules.Append(HtmlHelper.MakeRow(new []{HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(MakeSchedulePath(sch ,true)) ,sch.Name) ,DocAppOptions.Instance.FormatDate(sch.DateCreated)}));

					StringBuilder strbSch = new StringBuilder(Templates.Instance["Schedule.htm"]);

					strbSch.Replace("<!--NAME-->" ,sch.Name);
					strbSchProps.Append(HtmlHelper.MakeRow(new []{"Name" ,sch.Name}));
					strbSchProps.Append(HtmlHelper.MakeRow(new []{"Id" ,sch.ScheduleId.ToString(CultureInfo.CurrentCulture)}));
					strbSchProps.Append(HtmlHelper.MakeBoolRow2Left("Is enabled" ,sch.Enabled ,false));
					string description = MakeScheduleDescription(sch);
					strbSchProps.Append(HtmlHelper.MakeRow(new []{"Description" ,description}));
					// The frequency type name is written as is, and the switch below adds rows
					// only for the five types it lists; any other type gets no recurrence rows.
					strbSchProps.Append(HtmlHelper.MakeRow(new []{"Schedule type" ,sch.FrequencyType.ToString()}));

					switch (sch.FrequencyType)
					{
					case JobScheduleFrequencyType.Once:
						strbSchProps.Append(HtmlHelper.MakeRow(new []{"One-time occurrence" ,DocAppOptions.Instance.FormatDate(sch.ActiveStartDate) + " " + sch.ActiveStartTimeOfDay.ToLongTimeString()}));
						break;
					case JobScheduleFrequencyType.Daily:
						strbSchProps.Append(HtmlHelper.MakeRow(new []{"Recurs every" ,sch.FrequencyInterval + " day(s)"}));
						strbSchProps.Append(GetDurationString(sch));
						break;
					case JobScheduleFrequencyType.MonthlyRelative:
						string dayString = string.Empty;
						// Day codes 1 to 7 map to day names, with 8 to "day", 9 to "weekday" and
						// 10 to "weekend"; any other code leaves the text empty.
						switch (sch.FrequencyInterval)
						{
						case 8: dayString = "day"; break;
						case 6: dayString = "friday"; break;
						case 2: dayString = "monday"; break;
						case 7: dayString = "saturday"; break;
						case 1: dayString = "sunday"; break;
						case 5: dayString = "thursday"; break;
						case 3: dayString = "tuesday"; break;
						case 4: dayString = "wednesday"; break;
						case 9: dayString = "weekday"; break;
						case 10: dayString = "weekend"; break;
						}
						string every = string.Empty;
						switch (sch.FrequencyRelativeInterval)
						{
						case RelativeInterval.First: every = "first"; break;
						case RelativeInterval.Fourth: every = "fourth"; break;
						case RelativeInterval.Last: every = "last"; break;
						case RelativeInterval.Second: every = "second"; break;
						case RelativeInterval.Third: every = "third"; break;
						}
						// The arguments are used in reverse order, so interval 6, relative Second
						// and factor 1 give "second friday of every 1 month(s)".
						string dayInfo = string.Format(CultureInfo.CurrentCulture ,"{2} {1} of every {0} month(s)" ,sch.FrequencyRecurrenceFactor ,dayString ,every);
						strbSchProps.Append(HtmlHelper.MakeRow(new []{"Recurs every" ,dayInfo}));
						strbSchProps.Append(GetDurationString(sch));
						break;
					case JobScheduleFrequencyType.Monthly:
						// For example, factor 2 and interval 15 give "2 month(s) on day 15 of that
						// month".
						string dayOfMonth = string.Format(CultureInfo.CurrentCulture ,"{0} month(s) on day {1} of that month" ,sch.FrequencyRecurrenceFactor ,sch.FrequencyInterval);
						strbSchProps.Append(HtmlHelper.MakeRow(new []{"Recurs every" ,dayOfMonth}));
						strbSchProps.Append(GetDurationString(sch));
						break;
					case JobScheduleFrequencyType.Weekly:
						strbSchProps.Append(HtmlHelper.MakeRow(new []{"Recurs every" ,sch.FrequencyRecurrenceFactor + " week(s)"}));
						// For weekly schedules the interval is a weekday bit mask, decoded by
						// GetStringByWeekDayFrequencyInterval with weekend days included.
						strbSchProps.Append(HtmlHelper.MakeRow(new []{"Recurs on" ,GetStringByWeekDayFrequencyInterval(sch.FrequencyInterval ,"; " ,true)}));
						strbSchProps.Append(GetDurationString(sch));
						break;
					}

					strbSch.Replace("<!--PROPERTIES-->" ,strbSchProps.ToString());

					strbSch.Replace("<!--IMAGE_DIR-->" ,HtmlHelper.GetImageDir(options));
					strbSch.Replace("<!--IMAGE_DIR_32-->" ,HtmlHelper.GetImageDir32(options));

					// Links the schedule page back to this job's page.
					strbSch.Replace("<!--PARENTJOB-->" ,HtmlHelper.MakeObjectHref(this ,options.DbOptions.OptionalItems.ShowDefaultOwner));

					// The schedule page is written as soon as it is built, to the file path form
					// of MakeSchedulePath.
					files.WriteResultFile(MakeSchedulePath(sch ,false) ,strbSch.ToString() ,new TopBottomContent(Server, string.Empty ,"Job schedule" ,string.Empty ,string.Empty));
				}
			}

			// With ShowEmptySections off and no schedule rows, the whole block is disabled;
			// otherwise SelectBlock is told whether the table is empty.
			if (options.ShowEmptySections == false && strbSchedules.Length == 0)
				HtmlHelper.DisableBlock(strb ,"SCHEDULES" ,true);
			else
				HtmlHelper.SelectBlock(strb ,"SCHEDULES" ,strbSchedules.Length == 0);

			strb.Replace("<!--IMAGE_DIR_32-->" ,HtmlHelper.GetImageDir32(options));
			strb.Replace("<!--IMAGE_DIR-->" ,HtmlHelper.GetImageDir(options));
			strb.Replace("<!--SCHEDULES-->" ,strbSchedules.ToString());

			StringBuilder strbSteps = new StringBuilder();
			if (JobObject.HasStep)
			{
				// Steps are keyed by StepId so they are rendered in ascending id order;
				// SortedList.Add throws if two steps share an id.
				SortedList<int, SelsaRen.Common.ServerScripting.JobStep> list = new SortedList<int ,SelsaRen.Common.ServerScripting.JobStep>();
				foreach (SelsaRen.Common.ServerScripting.JobStep st in JobObject.JobSteps)
				{
					list.Add(st.StepId ,st);
				}

				foreach (int key in list.Keys)
				{
					SelsaRen.Common.ServerScripting.JobStep st = list[key];
					StringBuilder strbStep = new StringBuilder();

					// Each step adds a row with its id, a link to its own page and its subsystem.
					strbSteps.Append(HtmlHelper.MakeRow(new []{st.StepId.ToString(CultureInfo.CurrentCulture) ,HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(MakeStepPath(st ,true)) ,st.Name) ,st.Subsystem}));

					var strbStepObj = new StringBuilder(Templates.Instance["JobStep.htm"]);

					strbStepObj.Replace("<!--NAME-->" ,st.Name);
					strbStep.Append(HtmlHelper.MakeRow(new []{"Name" ,st.Name}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"ID" ,st.StepId.ToString(CultureInfo.CurrentCulture)}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"Type" ,st.Subsystem}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"Run as user" ,st.DatabaseUserName}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"Database" ,st.DatabaseName}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"On success action" ,st.OnSuccessAction}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"Retry attempts"  ,st.RetryAttempts.ToString(CultureInfo.CurrentCulture)}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"Retry interval(minutes)"  ,st.RetryInterval.ToString(CultureInfo.CurrentCulture)}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"On fail action" ,st.OnFailAction}));
					strbStep.Append(HtmlHelper.MakeRow(new []{"Output file" ,st.OutputFileName}));

					strbStepObj.Replace("<!--IMAGE_DIR_32-->" ,HtmlHelper.GetImageDir32(options));
					strbStepObj.Replace("<!--IMAGE_DIR-->" ,HtmlHelper.GetImageDir(options));
					strbStepObj.Replace("<!--PROPERTIES-->" ,strbStep.ToString());

					// The COMMAND block is disabled when the Ddl option is off, and in that case
					// the placeholder is never filled.
					HtmlHelper.DisableBlock(strbStepObj ,"COMMAND" ,options.DbOptions.PerformanceIntensive.Ddl == false);

					if (options.DbOptions.PerformanceIntensive.Ddl)
					{
						StringBuilder strbCommand = new StringBuilder("<P><TABLE class=\"ddl\" ALIGN=\"center\"><TR><TD CLASS=\"ddl\">");
						// The subsystem is compared in lower case, so "TSQL" and "TSql" also count
						// as T-SQL and get colour coding.
						if (st.Subsystem.ToLower(CultureInfo.CurrentCulture) == "tsql")
						{
							string command = st.Command;
							// If colouring throws, the exception is swallowed and the uncoloured
							// command text is used.
							try
							{
								command = ColorSql.Instance.ColorCodeTsql(st.Command);
							}
							catch
							{
							}

							strbCommand.Append(command);
						}
						else
						{
							// Commands from other subsystems are wrapped in a monospace font
							// without colouring.
							strbCommand.Append("<FONT FACE=\"Courier New\">");
							strbCommand.Append(st.Command);
							strbCommand.Append("</FONT>");
						}
						strbCommand.Append("</TD></TR></TABLE></P>");

						strbStepObj.Replace("<!--COMMAND-->" ,strbCommand.ToString());
					}

					strbStepObj.Replace("<!--PARENTJOB-->" ,HtmlHelper.MakeObjectHref(this ,options.DbOptions.OptionalItems.ShowDefaultOwner));

					// Each step page is written with the step name in its header and footer
					// content.
					files.WriteResultFile(MakeStepPath(st ,false) ,strbStepObj.ToString() ,new TopBottomContent(Server, string.Empty ,"Job step" ,string.Empty ,st.Name));
				}
			}

			// The same empty-section rule as for schedules is applied to the steps block.
			if (options.ShowEmptySections == false && strbSteps.Length == 0)
				HtmlHelper.DisableBlock(strb ,"STEPS" ,true);
			else
				HtmlHelper.SelectBlock(strb ,"STEPS" ,strbSteps.Length == 0);

			strb.Replace("<!--STEPS-->" ,strbSteps.ToString());

			// The job page is written last, after all schedule and step pages have been written.
			files.WriteResultFile(Path ,strb.ToString() ,new TopBottomContent(Server, string.Empty ,"Job" ,string.Empty ,JobObject.Name));
		}

		public string MakeSchedulePath(JobSchedule schedule ,bool isUrl)
		{
			// The file suffix holds the schedule id in invariant digits, for example
			// "_schedule12.htm" for id 12, and GetRefer builds the URL or the file path from it.
			return this.GetRefer(isUrl ,"_schedule" + schedule.ScheduleId.ToString(CultureInfo.InvariantCulture) + ".htm");
		}

		public string MakeSchedulesPath(bool isUrl)
		{
			return this.GetRefer(isUrl ,"_Schedules.htm");
		}

		public string MakeStepPath(SelsaRen.Common.ServerScripting.JobStep step ,bool isUrl)
		{
			// Step pages follow the same pattern, for example "_step3.htm" for step id 3.
			return this.GetRefer(isUrl ,"_step" + step.StepId.ToString(CultureInfo.InvariantCulture) + ".htm");
		}

		public string MakeStepsPath(bool isUrl)
		{
			return this.GetRefer(isUrl ,"_Steps.htm");
		}

		/// <summary>
		/// Returns concatenated table rows rather than a single value.
		/// </summary>
		private static string GetDurationString(JobSchedule sch)
		{
			StringBuilder strbProps = new StringBuilder();
			// A sub-day type of Once adds one time row, Hours and Minutes each add interval, start
			// and end rows, and any other type adds none.
			if (sch.FrequencySubDay == FrequencySubDayType.Once)
				strbProps.Append(HtmlHelper.MakeRow(new []{"Occurs once at" ,sch.ActiveStartTimeOfDay.ToLongTimeString()}));
			if (sch.FrequencySubDay == FrequencySubDayType.Hours)
			{
				// For example, a sub-day interval of 4 gives "4 hour(s)".
				strbProps.Append(HtmlHelper.MakeRow(new []{"Occurs every" ,sch.FrequencySubDayInterval + " hour(s)"}));
				strbProps.Append(HtmlHelper.MakeRow(new []{"Starting at" ,sch.ActiveStartTimeOfDay.ToLongTimeString()}));
				strbProps.Append(HtmlHelper.MakeRow(new []{"Ending at" ,sch.ActiveEndTimeOfDay.ToLongTimeString()}));
			}
			if (sch.FrequencySubDay == FrequencySubDayType.Minutes)
			{
				strbProps.Append(HtmlHelper.MakeRow(new []{"Occurs every" ,sch.FrequencySubDayInterval + " minute(s)"}));
				strbProps.Append(HtmlHelper.MakeRow(new []{"Starting at" ,sch.ActiveStartTimeOfDay.ToLongTimeString()}));
				strbProps.Append(HtmlHelper.MakeRow(new []{"Ending at" ,sch.ActiveEndTimeOfDay.ToLongTimeString()}));
			}

			strbProps.Append(HtmlHelper.MakeRow(new []{"Duration start date" ,DocAppOptions.Instance.FormatDate(sch.ActiveStartDate)}));
			// An end date in year 9999 is shown as "No date" instead of being formatted.
			strbProps.Append(HtmlHelper.MakeRow(new []{"Duration end date" ,sch.ActiveEndDate.Year == 9999 ? "No date" : DocAppOptions.Instance.FormatDate(sch.ActiveEndDate)}));

			return strbProps.ToString();
		}

		/// <summary>
		/// Each set bit adds a day name, and names are joined by delim. Days are tested in the
		/// order Monday, Friday, Saturday, Sunday, Thursday, Tuesday, Wednesday, so a mask of 35
		/// (1+2+32) with "; " gives "Monday; Friday; Sunday".
		/// </summary>
		private static string GetStringByWeekDayFrequencyInterval(int frequencyInterval ,string delim ,bool addWeekEnd)
		{
			StringBuilder str = new StringBuilder();

			if ((frequencyInterval & 2) != 0)  //monday
			{
				if (str.Length > 0)
					str.Append(delim);

				str.Append("Monday");
			}
			if ((frequencyInterval & 32) != 0)  //friday
			{
				if (str.Length > 0)
					str.Append(delim);

				str.Append("Friday");
			}

			// When addWeekEnd is false, the Saturday and Sunday bits are ignored.
			if (addWeekEnd)
			{
				if ((frequencyInterval & 64) != 0)  //saturday
				{
					if (str.Length > 0)
						str.Append(delim);

					str.Append("Saturday");
				}
				if ((frequencyInterval & 1) != 0)  //sunday
				{
					if (str.Length > 0)
						str.Append(delim);

					str.Append("Sunday");
				}
			}

			if ((frequencyInterval & 16) != 0)  //thursday
			{
				if (str.Length > 0)
					str.Append(delim);

				str.Append("Thursday");
			}
			if ((frequencyInterval & 4) != 0)  //tuesday
			{
				if (str.Length > 0)
					str.Append(delim);

				str.Append("Tuesday");
			}
			if ((frequencyInterval & 8) != 0)  //wednesday
			{
				if (str.Length > 0)
					str.Append(delim);

				str.Append("Wednesday");
			}

			return str.ToString();
		}

		/// <summary>
		/// Replace SMO data ti string format
		/// </summary>
		private static string MakeScheduleDescription(JobSchedule schedule)
		{
			// Tokens in the description that match the start or end date in yyyyMMdd form are
			// replaced with the display-formatted date, and compact times are replaced with long
			// times.
			string description = schedule.Description;
			description = description.Replace(schedule.ActiveStartDate.ToString("yyyyMMdd" ,CultureInfo.InvariantCulture) ,DocAppOptions.Instance.FormatDate(schedule.ActiveStartDate));
			ReplaceDescriptionTime(ref description ,schedule.ActiveStartTimeOfDay);
			ReplaceDescriptionTime(ref description ,schedule.ActiveEndTimeOfDay);
			description = description.Replace(schedule.ActiveEndDate.ToString("yyyyMMdd" ,CultureInfo.InvariantCulture) ,DocAppOptions.Instance.FormatDate(schedule.ActiveEndDate));
			return description;
		}

		private static void ReplaceDescriptionTime(ref string text ,DateTime dateTime)
		{
			// The time token is the H, mm, ss digits, or "0" at midnight, so 9:05:00 gives
			// "90500".
			string timeString = dateTime.TimeOfDay.Ticks == 0 ? "0" : dateTime.ToString("Hmmss" ,CultureInfo.InvariantCulture);
			// Word boundaries stop a shorter token from matching inside a longer number.
			System.Text.RegularExpressions.Regex regx = new System.Text.RegularExpressions.Regex(string.Format(CultureInfo.InvariantCulture,"\\b{0}\\b" ,timeString));
			string dateTimePattern = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
			// The replacement uses the current culture's long time pattern, formatted with
			// invariant culture names, so with pattern "h:mm:ss tt" the token "90500" becomes
			// "9:05:00 AM".
			text = regx.Replace(text ,dateTime.ToString(dateTimePattern ,CultureInfo.InvariantCulture));
		}
	}
}
