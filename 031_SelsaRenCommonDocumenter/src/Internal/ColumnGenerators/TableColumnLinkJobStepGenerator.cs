using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.ColumnGenerators
{
    /// <summary>
    /// Column generator for job step
    /// </summary>
    internal class TableColumnLinkJobStepGenerator : TableColumnGenerator<ServerContext, SelsaRen.Common.ServerScripting.JobStep>
    {
        /// <summary>
        /// The job containing the job step
        /// </summary>
        private readonly SelsaRen.Common.ServerScripting.Job job;

        /// <summary>
        /// Initializes a new instance of the TableColumnLinkJobStepGenerator class with job and caption
        /// </summary>
        /// <param name="job">Job</param>
        /// <param name="caption">Column details</param>
        public TableColumnLinkJobStepGenerator(SelsaRen.Common.ServerScripting.Job job, string caption)
            : this(job, caption, (WidthDescription)null)
        {
        }
        /// <summary>
        /// Initializes a new instance of the TableColumnLinkJobStepGenerator class
        /// with job, text for caption and caption width
        /// </summary>
        /// <param name="job">Job</param>
        /// <param name="caption">Column caption</param>
        /// <param name="width">Colmun width in percentages</param>
        public TableColumnLinkJobStepGenerator(SelsaRen.Common.ServerScripting.Job job, string caption, WidthDescription width)
            : base(caption, width)
        {
            // Every row links into this one job, so one generator instance serves one job's step
            // table.
            this.job = job;
        }
        /// <summary>
        /// Inserts link in desired cell in a column
        /// </summary>
        /// <param name="generator">The generator that is used in documentation</param>
        /// <param name="context">The context</param>
        /// <param name="step">The sql step</param>
        public override void InsertDataInCell(DocumentGenerator generator, ServerContext context, SelsaRen.Common.ServerScripting.JobStep step)
        {
            if (generator == null) throw new System.ArgumentNullException(nameof(generator));
            // The step name is the link text; the owning job is passed so the link resolves to the
            // step inside that job.
            string text = step.Name;
            generator.InsertHyperlink(text, context, job, step);
        }
    }
}
