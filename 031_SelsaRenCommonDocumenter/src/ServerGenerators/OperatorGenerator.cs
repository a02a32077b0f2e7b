/*
 * Writes one server operator's detail section into the document. It produces a bookmarked heading,
 * then a property table, then a pager-on-duty table with one row per day set in the operator's
 * pager-day flags. The property table's optional contact columns appear only when the operator has
 * a value for them. ServerObject must be set before each Generate call, and OperatorsGenerator
 * reuses one instance by reassigning it per operator. Progress text is set near the start and the
 * partial progress advances once at the end, so each operator counts as one progress step.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Documenter.Internal;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
	/// <summary>
	/// Generator for operators
	/// </summary>
	internal class OperatorGenerator : BaseServerObjectGenerator
	{
		#region Constructor

		/// <summary>
		/// Constructor of the generator
		/// </summary>
		/// <param name="context">Server context</param>
		public OperatorGenerator(ServerContext context)
			: base(context)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reads all values from ServerObject.OperatorObj and writes the heading, the property
		/// table and the schedule table in that order at the current document position.
		/// </summary>
		internal override void Generate(DocumentGenerator generator)
		{
			// Object name
			generator.SetStyle(StyleTypes.Header);

			// The name written between StartBookmark and EndBookmark becomes the bookmark for this
			// server object, so the two calls must stay paired around the heading text.
			generator.StartBookmark(context, ServerObject);

			generator.Write("Operator: ");

			generator.WriteLine(ServerObject.OperatorObj.Name);

			generator.EndBookmark();

			// Progress text is set once per operator; the matching SetPartialProgressInc at the
			// end of the method completes this operator's step.
			generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT, "operator", serverObject.OperatorObj.Name, context.Server.Server);

			// Properties
			generator.SetStyle(StyleTypes.SecondaryHeader);

			generator.WriteLine("Operator Properties");

			TableDescription<ServerContext, ServerObject> tableDescription = new TableDescription<ServerContext, ServerObject>();

			// The property table describes a single object, so it shows no counter and has an
			// empty OnEmptyList.
			tableDescription.ShowCount = false;
			tableDescription.OnEmptyList = string.Empty;
			tableDescription.ObjectNameForCounter = "column(s)";
			tableDescription.Columns.Add(new TableColumnServerObjectNameGenerator(false));
			tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetOperatorCategory), "Category"));
			tableDescription.Columns.Add(new TableColumnYesNoGenerator<ServerContext, ServerObject>(new TableColumnYesNoGenerator<ServerContext, ServerObject>.GetBooleanValue(DelegateHelper.GetOperatorEnabled), "Is enabled", new WidthDescription(100)));

			// The e-mail, net send and pager columns are each added only when the operator has a
			// non-empty value. For example, an operator with only an e-mail address gets the
			// columns Name, Category, Is enabled, E-mail Name and ID.
			if (!string.IsNullOrEmpty(DelegateHelper.GetOperatorEmail(ServerObject)))
			{
				tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetOperatorEmail), "E-mail Name"));
			}

			if (!string.IsNullOrEmpty(DelegateHelper.GetOperatorNetSendAddress(ServerObject)))
			{
				tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetOperatorNetSendAddress), "Net Send Address"));
			}

			if (!string.IsNullOrEmpty(DelegateHelper.GetOperatorPagerName(ServerObject)))
			{
				tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetOperatorPagerName), "Pager E-mail Name"));
			}

			// ID is added after the optional columns, so it stays the last column whatever else
			// was added.
			tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetOperatorId), Resources.COLUMN_ID));

			// Renders ServerObject against the columns collected above, in the order they were
			// added.
			TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, ServerObject, tableDescription);

			// Pager on Duty Schedule

			TableDescription<ServerContext, ServerObject> sheduleTableDescription = new TableDescription<ServerContext, ServerObject>();

			sheduleTableDescription.ShowCount = false;
			sheduleTableDescription.OnEmptyList = "No schedule";
			sheduleTableDescription.ObjectNameForCounter = "column(s)";

			// Describes the schedule rows: three columns of 30% each inside a table that is 95%
			// wide.
			TableDescription<ServerContext, SheduleColumn> shedule = new TableDescription<ServerContext, SheduleColumn>();

			shedule.Header = "Pager on Duty Schedule";
			shedule.OnEmptyList = "No columns exist";
			shedule.TableWidth = new WidthDescription(95, true);
			shedule.ShowCount = false;
			shedule.Columns.Add(new TableColumnDataGenerator<ServerContext, SheduleColumn>(new TableColumnDataGenerator<ServerContext, SheduleColumn>.GetStringDataSimple(SheduleColumn.GetDay), "Days", new WidthDescription(30, true)));
			shedule.Columns.Add(new TableColumnDataGenerator<ServerContext, SheduleColumn>(new TableColumnDataGenerator<ServerContext, SheduleColumn>.GetStringDataSimple(SheduleColumn.GetBegin), "Workday begin", new WidthDescription(30, true)));
			shedule.Columns.Add(new TableColumnDataGenerator<ServerContext, SheduleColumn>(new TableColumnDataGenerator<ServerContext, SheduleColumn>.GetStringDataSimple(SheduleColumn.GetEnd), "Workday end", new WidthDescription(30, true)));

			List<SheduleColumn> schedules = new List<SheduleColumn>();
			// Maps each display name to its day flag; the key becomes the Days cell and the value
			// is tested against PagerDays.
			Dictionary<string, WeekDayFrequencyInterval> weekDayToWeekDayFrequencyInterval = new Dictionary<string, WeekDayFrequencyInterval>();
			weekDayToWeekDayFrequencyInterval.Add("Monday", WeekDayFrequencyInterval.Monday);
			weekDayToWeekDayFrequencyInterval.Add("Tuesday", WeekDayFrequencyInterval.Tuesday);
			weekDayToWeekDayFrequencyInterval.Add("Wednesday", WeekDayFrequencyInterval.Wednesday);
			weekDayToWeekDayFrequencyInterval.Add("Thursday", WeekDayFrequencyInterval.Thursday);
			weekDayToWeekDayFrequencyInterval.Add("Friday", WeekDayFrequencyInterval.Friday);
			weekDayToWeekDayFrequencyInterval.Add("Saturday", WeekDayFrequencyInterval.Saturday);
			weekDayToWeekDayFrequencyInterval.Add("Sunday", WeekDayFrequencyInterval.Sunday);
			// Rows are produced in the dictionary's enumeration order, and only for days whose
			// flag is set.
			foreach (KeyValuePair<string, WeekDayFrequencyInterval> pair in weekDayToWeekDayFrequencyInterval)
			{
				// A day qualifies only when all bits of its flag are present in PagerDays. For
				// example, with PagerDays = Monday | Friday, only the Monday and Friday rows are
				// produced.
				if ((ServerObject.OperatorObj.PagerDays & pair.Value) == pair.Value)
				{
					// Monday to Friday fall into default and share the weekday start and end
					// times. Saturday and Sunday each use their own pair; for example, Saturday
					// shows SaturdayPagerStartTime and SaturdayPagerEndTime.
					switch (pair.Value)
					{
						default:
							schedules.Add(new SheduleColumn(pair.Key, GeneralHelper.FormatTimeToSystemFormat(ServerObject.OperatorObj.WeekdayPagerStartTime), GeneralHelper.FormatTimeToSystemFormat(ServerObject.OperatorObj.WeekdayPagerEndTime)));
							break;
						case WeekDayFrequencyInterval.Saturday:
							schedules.Add(new SheduleColumn(pair.Key, GeneralHelper.FormatTimeToSystemFormat(ServerObject.OperatorObj.SaturdayPagerStartTime), GeneralHelper.FormatTimeToSystemFormat(ServerObject.OperatorObj.SaturdayPagerEndTime)));
							break;
						case WeekDayFrequencyInterval.Sunday:
							schedules.Add(new SheduleColumn(pair.Key, GeneralHelper.FormatTimeToSystemFormat(ServerObject.OperatorObj.SundayPagerStartTime), GeneralHelper.FormatTimeToSystemFormat(ServerObject.OperatorObj.SundayPagerEndTime)));
							break;
					}
				}
			}
			// An operator with no pager days leaves schedules empty, and the table is generated
			// from that empty list.
			TableGenerator<ServerContext, SheduleColumn>.GenerateTable(generator, context, schedules, shedule);

			// Advances partial progress by one step per operator, matching the maximum that
			// OperatorsGenerator sets from the operator count.
			generator.SetPartialProgressInc();
		}

		#endregion
	}
}
