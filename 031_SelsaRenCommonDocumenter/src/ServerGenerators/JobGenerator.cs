/*
 * Writes the documentation section for one server job: a bookmarked header, then two single-object
 * property tables (job and notification settings), then list tables of schedules and steps, then a
 * detail section per schedule and per step. Generate reads the inherited context and serverObject
 * and sends all output through the DocumentGenerator it is given, in the order the calls are made.
 * Schedules and steps are copied into local lists once; the same lists feed both their summary
 * tables and the per-item detail loops, so the detail order matches the table order. Steps are
 * sorted by step ID first, using CompareJobSteps. Progress text is set near the start and advanced
 * once at the end.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerDocumenter;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    /// <summary>
    /// Generator for a single job; uses the context and serverObject inherited from
    /// BaseServerObjectGenerator, and serverObject.Job must be set before Generate runs.
    /// </summary>
    internal class JobGenerator : BaseServerObjectGenerator
    {
        /// <summary>
        /// Passes the server context to the base class, which stores it for use in Generate; no
        /// other state is set up here.
        /// </summary>
        public JobGenerator(ServerContext context) : base(context)
        {

        }

        /// <summary>
        /// Emits everything for serverObject.Job in a fixed order, and because the
        /// DocumentGenerator writes sequentially, moving a block moves its section in the output.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // The header style must be set before the bookmark opens so the bookmarked text is
            // written in header style.
            generator.SetStyle(StyleTypes.Header);
            // StartBookmark and EndBookmark bracket only the "Job: " prefix and the qualified
            // name, so EndBookmark has to follow the WriteLine.
            generator.StartBookmark(context, serverObject);
            generator.Write("Job: ");
            generator.WriteLine(serverObject.GetQualifiedName(generator.Options));
            generator.EndBookmark();

            // Job is cast to SqlObject to read its Name, so a Job that is not a SqlObject throws
            // InvalidCastException here; the other arguments are the literal "job" and the server
            // name from the context.
            generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT, "job", ((SqlObject)serverObject.Job).Name, context.Server.Server);

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Job Properties");

            // Property table for the single job object: ShowCount is off, the empty-list text is
            // blank, and each added column supplies one property via a DelegateHelper accessor
            // plus a caption.
            TableDescription<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject> jobProperties = new TableDescription<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>();
            jobProperties.ShowCount = false;
            jobProperties.OnEmptyList = string.Empty;
            jobProperties.ObjectNameForCounter = "column(s)";

            // First column is the object name generator, constructed with false; the remaining
            // columns are added in the order they should appear.
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnServerObjectNameGenerator(false));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobDescription), "Description"));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobCategory),
                    "Category"));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobTypeForOutput),
                    "Type"));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobOwner),
                    Resources.COLUMN_OWNER));
            // Enabled uses the yes/no generator with a boolean accessor and, unlike the other job
            // property columns, an explicit WidthDescription(100).
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnYesNoGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnYesNoGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetBooleanValue(DelegateHelper.GetJobEnabled),
                    "Enabled", new WidthDescription(100)));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobVersionNumber),
                    "Version Number"));
            // Caption kept in a local because the schedules table below reuses it for its date
            // column.
            string CAP_CREATION_DATE = Resources.COLUMN_CREATION_DATE;
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobCreationDate),
                    CAP_CREATION_DATE));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobLastModifiedDate),
                    "Last modified date"));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobLastRunDate),
                    "Last Run Date"));
            // The Last Run Status column is added only when IsDate1900 is false for
            // LastRunDateTime; when it is true the table has no status column at all, and the
            // columns after it shift up by one.
            if (!GeneralHelper.IsDate1900(serverObject.Job.LastRunDateTime))
            {
                jobProperties.Columns.Add(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                        new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobLastRunStatus),
                        "Last Run Status"));
            }
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobOriginatingServer),
                    "Originating Server"));
            // Has Schedule is the second boolean column and, unlike Enabled, takes no explicit
            // width.
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnYesNoGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnYesNoGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetBooleanValue(DelegateHelper.GetJobHasSchedule),
                    "Has Schedule"));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobId),
                    Resources.COLUMN_ID));
            jobProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobStartStepId),
                    "Start Step ID"));

            // GeneratePropertyTable receives the one serverObject, not a list, so every column's
            // accessor reads from that same job.
            SelsaRen.Common.Documenter.Helpers.TableGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GeneratePropertyTable(
                generator, context, serverObject, jobProperties);

            // Second property table over the same serverObject, built the same way but holding
            // only notification settings.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Notification Properties");

            TableDescription<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject> notificationProperties = new TableDescription<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>();
            notificationProperties.ShowCount = false;
            notificationProperties.OnEmptyList = string.Empty;
            notificationProperties.ObjectNameForCounter = "column(s)";

            // The five "on Completion" columns read a level value through DelegateHelper as
            // strings; the operator columns that follow pair with the e-mail, net send and page
            // levels.
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobDeleteLevel),
                    "Delete on Completion"));
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobEmailLevel),
                    "E-Mail Notification on Completion"));
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobEventLogNotifyLevel),
                    "Log Entry on Completion"));
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobNetsendLevel),
                    "Network Message Notification on Completion"));
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnDataGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GetStringDataSimple(DelegateHelper.GetJobPageLevel),
                    "Page Notification on Completion"));
            // Operator columns use the server link generator, whose accessor returns a linked
            // object rather than a string.
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnLinkServerGenerator<SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnLinkServerGenerator<SelsaRen.Common.Documenter.Internal.ServerObject>.GetLinkedObject(DelegateHelper.GetJobEmailOperator),
                    "Operator Receiving E-Mail Notification"));
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnLinkServerGenerator<SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnLinkServerGenerator<SelsaRen.Common.Documenter.Internal.ServerObject>.GetLinkedObject(DelegateHelper.GetJobNetsendOperator),
                    "Operator Receiving Net Send Notification"));
            notificationProperties.Columns.Add(
                new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnLinkServerGenerator<SelsaRen.Common.Documenter.Internal.ServerObject>(
                    new SelsaRen.Common.Documenter.Internal.ColumnGenerators.TableColumnLinkServerGenerator<SelsaRen.Common.Documenter.Internal.ServerObject>.GetLinkedObject(DelegateHelper.GetJobPageNotification),
                    "Operator Receiving Page Notification"));

            // Rendered right after the "Notification Properties" header, so it must stay after the
            // WriteLine above.
            SelsaRen.Common.Documenter.Helpers.TableGenerator<ServerContext, SelsaRen.Common.Documenter.Internal.ServerObject>.GeneratePropertyTable(
                generator, context, serverObject, notificationProperties);


            // Shared caption for the name-link column of both the schedules and the steps tables.
            string CAP_NAME = Resources.NAME_COLUMN_CAPTION;

            // List table over JobSchedule items, unlike the two property tables; it has its own
            // header and a non-empty OnEmptyList text, and the width description is the same one
            // the steps table uses.
            TableDescription<ServerContext, JobSchedule> jobSchedules = new TableDescription<ServerContext, JobSchedule>();
            jobSchedules.Header = "Schedules";
            jobSchedules.ShowCount = false;
            jobSchedules.OnEmptyList = "No schedules exist";
            jobSchedules.TableWidth = new WidthDescription(95, true);

            // The link generator receives the owning Job as well as the caption, since each row is
            // a schedule of that job.
            jobSchedules.Columns.Add(
                new TableColumnLinkJobScheduleGenerator(serverObject.Job, CAP_NAME));
            jobSchedules.Columns.Add(
                new TableColumnDataGenerator<ServerContext, JobSchedule>(
                    new TableColumnDataGenerator<ServerContext, JobSchedule>.GetStringDataSimple(DelegateHelper.GetJobScheduleDateCreated),
                    CAP_CREATION_DATE));

            // Copying into a list turns a null JobSchedules collection into an empty list instead
            // of a NullReferenceException in the foreach, and the list is reused for the detail
            // loop further down.
            List<JobSchedule> schedules = new List<JobSchedule>();
            if(serverObject.Job.JobSchedules != null)
            {
                foreach (JobSchedule item in serverObject.Job.JobSchedules.AsICollection)
                {
                    schedules.Add(item);
                }
            }
            // GenerateTable takes the list of items, one per row, unlike GeneratePropertyTable
            // above.
            SelsaRen.Common.Documenter.Helpers.TableGenerator<ServerContext, JobSchedule>.GenerateTable(
                generator, context, schedules, jobSchedules);

            // Steps table, configured the same way as the schedules table but with an increment
            // column first and a step type column last.
            TableDescription<ServerContext, JobStep> jobSteps = new TableDescription<ServerContext, JobStep>();
            jobSteps.Header = "Steps";
            jobSteps.ShowCount = false;
            jobSteps.OnEmptyList = "No steps exist";
            jobSteps.TableWidth = new WidthDescription(95, true);

            jobSteps.Columns.Add(
                new TableColumnIncrementGenerator<ServerContext, JobStep>());
            jobSteps.Columns.Add(
                new TableColumnLinkJobStepGenerator(serverObject.Job, CAP_NAME));
            jobSteps.Columns.Add(
                new TableColumnDataGenerator<ServerContext, JobStep>(
                    new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepType),
                    "Type"));

            // Same null guard as for schedules; an absent JobSteps collection yields an empty
            // list.
            List<JobStep> steps = new List<JobStep>();
            if(serverObject.Job.JobSteps != null)
            {
                foreach (JobStep item in serverObject.Job.JobSteps.AsICollection)
                {
                    steps.Add(item);
                }
            }
            // Sorting before both the table and the detail loop keeps them in step ID order; for
            // example, steps read as IDs 3, 1, 2 are listed and detailed as 1, 2, 3.
            steps.Sort(CompareJobSteps);
            SelsaRen.Common.Documenter.Helpers.TableGenerator<ServerContext, JobStep>.GenerateTable(
                generator, context, steps, jobSteps);

            // One JobScheduleGenerator is reused for every schedule: ServerObject is set once, and
            // JobSchedule is replaced before each Generate call, so that assignment must stay
            // ahead of the call.
            JobScheduleGenerator scheduleGenerator = new JobScheduleGenerator(context);
            scheduleGenerator.ServerObject = serverObject;
            // Iterates the same unsorted schedules list used for the table, so details follow the
            // collection's order.
            foreach (JobSchedule item in schedules)
            {
                scheduleGenerator.JobSchedule = item;
                scheduleGenerator.Generate(generator);
            }

            // Same reuse pattern for steps: ServerObject once, then Step reassigned before each
            // Generate.
            JobStepGenerator stepGenerator = new JobStepGenerator(context);
            stepGenerator.ServerObject = serverObject;
            // Uses the sorted steps list, so step detail sections appear in step ID order.
            foreach (JobStep item in steps)
            {
                stepGenerator.Step = item;
                stepGenerator.Generate(generator);
            }

            // Advanced once, after all nested schedule and step sections, so each job adds a
            // single progress increment.
            generator.SetPartialProgressInc();
        }

        /// <summary>
        /// Comparison for List.Sort: negative, zero or positive from StepId.CompareTo; for StepId 2
        /// against 5 it returns a negative value, so 2 sorts first. Steps with equal IDs compare as
        /// 0, and because List.Sort is not stable their relative order is not guaranteed.
        /// </summary>
        static int CompareJobSteps(JobStep x, JobStep y)
        {
            return x.StepId.CompareTo(y.StepId);
        }

    }
}
