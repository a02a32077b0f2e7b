using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for job schedule
    /// </summary>
    internal class TableColumnLinkJobScheduleGenerator : TableColumnGenerator<ServerContext, SelsaRen.Common.ServerScripting.JobSchedule>
    {
        /// <summary>
        /// The job containing the job schedule
        /// </summary>
        private readonly SelsaRen.Common.ServerScripting.Job job;

        /// <summary>
        /// Initializes a new instance of the TableColumnLinkJobScheduleGenerator class with job and caption
        /// </summary>
        /// <param name="job">Job</param>
        /// <param name="caption">Column details</param>
        public TableColumnLinkJobScheduleGenerator(SelsaRen.Common.ServerScripting.Job job, string caption)
            : this(job, caption, (WidthDescription)null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the TableColumnLinkJobScheduleGenerator class
        /// with job, text for caption and caption width
        /// </summary>
        /// <param name="job">Job</param>
        /// <param name="caption">Column caption</param>
        /// <param name="width">Colmun width in percentages</param>
        public TableColumnLinkJobScheduleGenerator(SelsaRen.Common.ServerScripting.Job job, string caption, WidthDescription width)
            : base(caption, width)
        {
            // Every row links into this one job, so one generator instance serves one job's
            // schedule table.
            this.job = job;
        }

        /// <summary>
        /// Inserts link in desired cell in a column
        /// </summary>
        /// <param name="generator">The generator that is used in documentation</param>
        /// <param name="context">The context</param>
        /// <param name="step">The job schedule</param>
        public override void InsertDataInCell(DocumentGenerator generator, ServerContext context, SelsaRen.Common.ServerScripting.JobSchedule step)
        {
            if (generator == null) throw new System.ArgumentNullException(nameof(generator));
            // The schedule name is the link text; the job is passed too, since the hyperlink
            // target needs the owning job. A null step throws NullReferenceException.
            string text = step.Name;
            generator.InsertHyperlink(text, context, job, step);
        }
    }
}
