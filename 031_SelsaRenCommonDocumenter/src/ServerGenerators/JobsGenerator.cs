/*
 * Writes the jobs section of a server document: a heading, a bookmarked list header, a table of
 * the jobs sorted by name, the server overview, and then a full section for each job the table
 * step returns. One JobGenerator is reused for every job by reassigning its ServerObject before
 * each Generate call. Progress is sized from the count of returned jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    using SelsaRen.Common.Documenter.Contexts;
    using SelsaRen.Common.Documenter.Generators;
    using SelsaRen.Common.Documenter.Helpers;
    using SelsaRen.Common.Documenter.Internal;
    using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

    internal class JobsGenerator : BaseServerObjectsGenerator
    {
        public JobsGenerator(ServerContext context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // Raw HTML heading written before any styled text of the section.
            generator.InsertHtml("<h3>Jobs</h3>");

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(context, "Jobs");
            generator.WriteLine("List of Jobs");
            generator.EndBookmark();

            TableDescription<ServerContext, ServerObject> table = new TableDescription<ServerContext, ServerObject>();
            table.Header = "Jobs";
            table.OnEmptyList = "No jobs exist";
            table.TableWidth = new WidthDescription(95, true);
            table.CheckObject = null;    // Jobs can't be marked
            table.ObjectNameForCounter = "job(s)";

            table.Columns.Add(new TableColumnServerObjectNameGenerator());
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetJobDescription), "Description"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetJobCategory), "Category"));

            // Copies context.Jobs into a new list so the in-place sort by name leaves the
            // context's own collection order untouched.
            List<ServerObject> jobsSorted = new List<ServerObject>(context.Jobs);
            jobsSorted.Sort(new ServerObjectComparerByName());

            // GenerateTable writes the table and returns the jobs to detail below; only the
            // returned jobs get sections, and if none are returned the loop writes nothing.
            List<ServerObject> checkedJobs = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, jobsSorted, table);

            // The server overview is placed between the job list and the per-job sections.
            Generator.InsertServerOverview(generator, context);

            // A single generator serves all jobs; its ServerObject has to be set before each
            // Generate because that is the only per-job input it receives here.
            JobGenerator jobGenerator = new JobGenerator(context);
            // Jobs generation
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, checkedJobs.Count, ObjectType.Job));
            // The progress maximum set just above comes from the count of returned jobs, so it
            // matches the iterations of this loop rather than the full job count.
            foreach (ServerObject job in checkedJobs)
            {
                jobGenerator.ServerObject = job;
                jobGenerator.Generate(generator);
            }
        }
    }
}
