/*
 * Writes one job schedule into the document as a bookmarked header followed by a property table
 * whose columns depend on the schedule's frequency settings. A caller assigns the schedule through
 * the write-only JobSchedule property and then calls Generate, which reads it together with the
 * inherited context and serverObject. Five columns are always added. The frequency type, the
 * sub-day frequency and the active date range decide which others follow, and
 * GeneratePropertyTable renders the schedule against the finished column list.
 */
using System;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    using SelsaRen.Common.Documenter.Contexts;
    using SelsaRen.Common.Documenter.Generators;
    using SelsaRen.Common.Documenter.Helpers;
    using SelsaRen.Common.ServerScripting;
    using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

    /// <summary>
    /// Generates a Job Schedule
    /// </summary>
    internal class JobScheduleGenerator : BaseServerObjectGenerator
    {
        /// <summary>
        /// Holds the schedule assigned through JobSchedule; Generate dereferences it without a null
        /// check, so it must be set before Generate runs.
        /// </summary>
        private JobSchedule jobSchedule;

        public JobScheduleGenerator(ServerContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Write-only and not validated; each assignment replaces the schedule the next Generate
        /// call will document.
        /// </summary>
        public JobSchedule JobSchedule
        {
            set { jobSchedule = value; }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // The bookmark is keyed by the context, the job of the inherited serverObject and this
            // schedule, and it is closed right after the title so it spans only that line.
            generator.StartBookmark(context, serverObject.Job, jobSchedule);
            generator.Write("Schedule: ");
            generator.WriteLine(GeneralHelper.GetSquaredName(jobSchedule.Name, generator.Options));
            generator.EndBookmark();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Schedule Properties ");

            // Built fresh on each call because the column set varies per schedule; the first five
            // columns below are added unconditionally, and columns are appended in the order they
            // are added here.
            TableDescription<ServerContext, JobSchedule> table = new TableDescription<ServerContext, JobSchedule>();
            table.ShowCount = false;
            table.OnEmptyList = string.Empty;
            table.ObjectNameForCounter = "column(s)";
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleName), Resources.NAME_COLUMN_CAPTION));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleId), Resources.COLUMN_ID2));
            // The only column given a fixed width, 100, and the only one that takes a boolean
            // getter instead of a string getter.
            table.Columns.Add(new TableColumnYesNoGenerator<ServerContext, JobSchedule>(new TableColumnYesNoGenerator<ServerContext, JobSchedule>.GetBooleanValue(DelegateHelper.GetJobScheduleEnabled), "Enabled", new WidthDescription(100)));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleDescription), "Description"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleType), "Schedule Type"));

            // Set for the four recurring frequency types in the switch below. It gates the sub-day
            // timing and duration columns, so Once, RunServiceStarts and OnIdle schedules never
            // get them.
            bool hasOccurance = false;
            // Recurs Every is appended for the same four types that set hasOccurance, and it is
            // added before the switch so it comes ahead of Recurs On for weekly schedules.
            if (jobSchedule.FrequencyType == JobScheduleFrequencyType.Daily ||
                jobSchedule.FrequencyType == JobScheduleFrequencyType.Monthly ||
                jobSchedule.FrequencyType == JobScheduleFrequencyType.Weekly ||
                jobSchedule.FrequencyType == JobScheduleFrequencyType.MonthlyRelative)
            {
                table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleRecursEvery), "Recurs Every"));
            }

            // Only Once and Weekly add a column here; RunServiceStarts and OnIdle add nothing, and
            // any frequency value not listed leaves hasOccurance false.
            switch (jobSchedule.FrequencyType)
            {
                case JobScheduleFrequencyType.Daily:
                    hasOccurance = true;
                    break;
                case JobScheduleFrequencyType.Monthly:
                    hasOccurance = true;
                    break;
                case JobScheduleFrequencyType.MonthlyRelative:
                    hasOccurance = true;
                    break;
                case JobScheduleFrequencyType.Once:
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleOneTimeOccurrence), "One-time occurrence"));
                    break;
                case JobScheduleFrequencyType.Weekly:
                    hasOccurance = true;
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleRecurseOn), "Recurs On"));
                    break;
                case JobScheduleFrequencyType.RunServiceStarts:
                    break;
                case JobScheduleFrequencyType.OnIdle:
                    break;
            }

            if (hasOccurance)
            {
                // A sub-day frequency of Once yields a single time column captioned Occurs Once
                // at; any other sub-day value yields interval, start and end columns. Both
                // branches read the time through GetJobScheduleStartingAt and differ only in
                // caption.
                if (jobSchedule.FrequencySubDay == FrequencySubDayType.Once)
                {
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleStartingAt), "Occurs Once at"));
                }
                else
                {
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleOccursEvery), "Occurs Every"));
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleStartingAt), "Starting at"));
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleEndingAt), "Ending at"));
                }

                // The duration columns are added unless the start date passes IsMinDate and the
                // end date passes IsMaxDate, so a change to either bound is enough. Example: a
                // weekly schedule with a sub-day value other than Once and bounds passing both
                // checks ends with Recurs Every, Recurs On, Occurs Every, Starting at and Ending
                // at, ten columns in total.
                if (!GeneralHelper.IsMinDate(jobSchedule.ActiveStartDate) || !GeneralHelper.IsMaxDate(jobSchedule.ActiveEndDate))
                {
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobDurationStartDate), "Duration Start Date"));
                    table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobSchedule>(new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobDurationEndDate), "Duration End Date"));
                }
            }

            // Renders the single schedule against the assembled columns, so every column choice
            // has to be made before this call.
            TableGenerator<ServerContext, JobSchedule>.GeneratePropertyTable(generator, context, jobSchedule, table);
        }
    }
}
