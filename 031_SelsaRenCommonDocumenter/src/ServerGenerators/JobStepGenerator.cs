/*
 * Writes one job step into the document as a bookmarked header, a fixed ten-column property table
 * and, when the DDL performance option is on, the step's command script. The caller assigns the
 * step through the write-only Step property before calling Generate, which also reads the
 * inherited context and serverObject. The column set does not depend on the step's settings; only
 * the script section is conditional.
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
    /// Generates a Job Step
    /// </summary>
    internal class JobStepGenerator : BaseServerObjectGenerator
    {
        /// <summary>
        /// Set through Step. Generate dereferences it for the name, the table, the command and the
        /// subsystem, so it must be assigned first.
        /// </summary>
        private JobStep step;

        /// <summary>
        /// Transact-SQL Job Step type
        /// </summary>
        private const string TSQL_JOB_STEP_TYPE = "TSQL";

        public JobStepGenerator(ServerContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Write-only and not validated; each assignment replaces the step the next Generate call
        /// will document.
        /// </summary>
        public JobStep Step
        {
            set { step = value; }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // Keyed by the context, the inherited serverObject's job and this step, and closed
            // right after the title so the bookmark spans only that line.
            generator.StartBookmark(context, serverObject.Job, step);
            generator.Write("Job Step: ");
            generator.WriteLine(GeneralHelper.GetSquaredName(step.Name, generator.Options));
            generator.EndBookmark();
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Job Step Properties");

            // Every column is added unconditionally, so each step gets the same ten columns in
            // this order whatever its type or subsystem.
            TableDescription<ServerContext, JobStep> table = new TableDescription<ServerContext, JobStep>();
            table.ShowCount = false;
            table.OnEmptyList = string.Empty;
            table.ObjectNameForCounter = "column(s)";
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepName), Resources.NAME_COLUMN_CAPTION));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepId), Resources.COLUMN_ID2));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepType), "Type"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepRunAs), "Run as"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepDatabase), "Database"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepOnSuccessAction), "On Success Action"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepRetryAttempts), "Retry Attempts"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepRetryInterval), "Retry Interval(minutes)"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepOnFailAction), "On Fail Action"));
            table.Columns.Add(new TableColumnDataGenerator<ServerContext, JobStep>(new TableColumnDataGenerator<ServerContext, JobStep>.GetStringDataSimple(DelegateHelper.GetJobStepOutputFile), "Output File"));

            // The property table is written before the command section, so the script, when
            // present, always follows the table.
            TableGenerator<ServerContext, JobStep>.GeneratePropertyTable(generator, context, step, table);

            // The command section is skipped entirely unless the DDL flag under
            // PerfomanceIntensive is set, so the Command header and its script appear together or
            // not at all.
            if (generator.Options.DbOptions.PerfomanceIntensive.Ddl)
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Command");
                // The last argument is true only when Subsystem equals TSQL ignoring case, so tsql
                // or Tsql also count; a null Subsystem compares as false.
                Generator.InsertScriptTable(generator, step.Command, string.Equals(step.Subsystem, TSQL_JOB_STEP_TYPE, StringComparison.OrdinalIgnoreCase));
            }
        }
    }
}
