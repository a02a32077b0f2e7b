/*
 * Collects the server's jobs as read through Scripter and turns them into HTML help pages.
 * ReloadList adds jobs from a name-sorted list and registers them in the selection without
 * clearing, while ReloadMetadata clears the collection and rebuilds it with only analyzable jobs.
 * Documenting walks the analyzable jobs alphabetically and adds TOC nodes on four levels. For each
 * job it writes a schedules page and a steps page when the job has them, then calls the job's own
 * Documenting, and at the end writes the Jobs.htm list page. Progress and cancellation go through
 * StatusReporting, and each job's output is bracketed by HtmlFilesRelations Enter and Leave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Documenter.Classes.Options;
using Controls = SelsaRen.Common.Documenter.Controls;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public  class JobCollection : ServerLevelBaseCollection<Job>
    {
        public JobCollection(Instance server)
            : base(server)
        {
            
        }

        #region properties
        /// <summary>
        /// Both progress captions pass the resource text through DocCommon.UpdateStrings before it
        /// is returned.
        /// </summary>
        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingJobs); }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingJobs); }
        }

        public override Controls.Classes.SqlVersion StartCompatibility
        {
            get { return Controls.Classes.SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.Job; }
        }
        #endregion

        #region methods
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Common.Logging.Logger.Info("Documenting JobCollection started.");

            var sb = new StringBuilder();
            var html = new StringBuilder(Templates.Instance["Jobs.htm"]);
            // total counts only analyzable jobs and drives the TOC node, the empty-section blocks,
            // the progress range and TOTAL_ROWS, so the list page and the loop below cover the
            // same set.
            int total = this.Cast<Job>().Count(obj => obj.Analyzable);

            // The level-1 Jobs node is added when at least one analyzable job exists, or always
            // when ShowEmptyNodes is set.
            if (options.ShowEmptyNodes || total != 0)
                toc.Add2ServerToc("Jobs", files.GetServerUrl("Jobs.htm"), 1);
            
            // The JOBS block is switched on whether total is zero, and it is also disabled for the
            // empty case only when ShowEmptySections is off.
            HtmlHelper.SelectBlock(html, "JOBS", total == 0);
            if (!options.ShowEmptySections) 
                HtmlHelper.DisableBlock(html, "JOBS", total == 0);
            
            // Progress advances one step per analyzable job. A stop request throws
            // UserBrokenProcessException before Jobs.htm is written, but the pages of jobs already
            // processed stay on disk.
            status.InitPartial(total);
            // Jobs are emitted by Name, so jobs named "Backup" and "Alpha" produce rows and
            // level-2 TOC entries in the order "Alpha", "Backup".
            foreach (var obj in this.Cast<Job>().Where(job => job.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                    throw new UserBrokenProcessException();
                string href = HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner);
                sb.Append(HtmlHelper.MakeRow(href,
                    obj.JobObject.Description, 
                    obj.JobObject.Category));

                // This Enter and the Leave after obj.Documenting bracket all of one job's output,
                // including the GetNestedPath links built for its schedules and steps.
                HtmlFilesRelations.Instance.Enter();

                string objHref = HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner);

                // TOC depth: level 1 is the Jobs page, 2 is this job, 3 is its Schedules or Steps
                // page, and 4 is each schedule or step.
                toc.Add2ServerToc(obj.Name, obj.Url, 2);

                html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
                html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

                #region Schedules
                // The schedules page is written only when HasSchedule is true. Each row links to a
                // schedule's page and shows its creation date in the application's date format.
                if (obj.JobObject.HasSchedule)
                {
                    var sbSchedules = new StringBuilder();
                    var htmlSchedules = new StringBuilder(Templates.Instance["JobSchedules.htm"]);

                    htmlSchedules.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
                    htmlSchedules.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
                    htmlSchedules.Replace("<!--PARENT_NAME-->", obj.Name);
                    htmlSchedules.Replace("<!--HREF_PARENT_OBJECT-->", objHref);
                    
                    // MakeSchedulesPath(true) feeds the TOC entry, while MakeSchedulesPath(false)
                    // further down gives the path the page is written to.
                    toc.Add2ServerToc("Schedules", obj.MakeSchedulesPath(true), 3);

                    foreach (JobSchedule jobSchedule in obj.JobObject.JobSchedules)
                    {
                        toc.Add2ServerToc(jobSchedule.Name, obj.MakeSchedulePath(jobSchedule, true), 4);

                        sbSchedules.Append(HtmlHelper.MakeRow(
                                           HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(obj.MakeSchedulePath(jobSchedule, true)), jobSchedule.Name),
                                           DocAppOptions.Instance.FormatDate(jobSchedule.DateCreated)));
                    }
                    htmlSchedules.Replace("<!--SCHEDULES-->", sbSchedules.ToString());
                    // The row total is the job's full schedule count.
                    htmlSchedules.Replace("<!--TOTAL_ROWS-->", obj.JobObject.JobSchedules.Count.ToString(System.Globalization.CultureInfo.CurrentCulture));
                    HtmlHelper.SelectBlock(htmlSchedules, "SCHEDULES", obj.JobObject.JobSchedules.Count == 0);
                    if (!options.ShowEmptySections)
                        HtmlHelper.DisableBlock(htmlSchedules, "SCHEDULES", obj.JobObject.JobSchedules.Count == 0);
                    files.WriteResultFile(obj.MakeSchedulesPath(false), htmlSchedules.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Job schedule", string.Empty, string.Empty));
                }
                #endregion

                #region Steps
                // The steps page is written only when HasStep is true, and it uses the same
                // true/false path split as the schedules page.
                if (obj.JobObject.HasStep)
                {
                    var sbSteps = new StringBuilder();
                    var htmlSteps = new StringBuilder(Templates.Instance["JobSteps.htm"]);

                    htmlSteps.Replace("<!--PARENT_NAME-->", obj.Name);
                    htmlSteps.Replace("<!--HREF_PARENT_OBJECT-->", objHref);
                    htmlSteps.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
                    htmlSteps.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

                    toc.Add2ServerToc("Steps", obj.MakeStepsPath(true), 3);

                    //order and reload steps according to ID and not Name 
                    var steps = new SortedList<int, JobStep>();

                    // SortedList.Add throws ArgumentException if two steps share a StepId.
                    // Example: steps with IDs 3, 1, 2 come out as rows 1, 2, 3 regardless of their
                    // names.
                    foreach (JobStep jobStep in obj.JobObject.JobSteps)
                    {
                        steps.Add(jobStep.StepId, jobStep);
                    }

                    foreach (var step in steps.Keys.Select(id => steps[id]))
                    {
                        toc.Add2ServerToc(step.Name, obj.MakeStepPath(step, true), 4);

                        // Each row shows the step ID in the current culture, a link to the step's
                        // page and the step's subsystem.
                        sbSteps.Append(
                            HtmlHelper.MakeRow(
                                step.StepId.ToString(System.Globalization.CultureInfo.CurrentCulture),
                                HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(obj.MakeStepPath(step, true)), step.Name),
                                step.Subsystem));
                    }
                    htmlSteps.Replace("<!--STEPS-->", sbSteps.ToString());
                    htmlSteps.Replace("<!--TOTAL_ROWS-->", obj.JobObject.JobSteps.Count.ToString(System.Globalization.CultureInfo.CurrentCulture));
                    HtmlHelper.SelectBlock(htmlSteps, "STEPS", obj.JobObject.JobSteps.Count == 0);
                    if (!options.ShowEmptySections)
                        HtmlHelper.DisableBlock(htmlSteps, "STEPS", obj.JobObject.JobSteps.Count == 0);
                    files.WriteResultFile(obj.MakeStepsPath(false), htmlSteps.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Job steps", string.Empty, string.Empty));
                }
                #endregion

                // The job's own page is written after its schedules and steps pages, still inside
                // the Enter/Leave bracket.
                obj.Documenting(options, files, index, glossary);

                HtmlFilesRelations.Instance.Leave();
            }

            // The list page is filled and written only after every job has been processed.
            html.Replace("<!--ROW_LIST-->", sb.ToString());
            html.Replace("<!--TOTAL_ROWS-->", total.ToString(System.Globalization.CultureInfo.CurrentCulture));
            html.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));
            files.WriteResultFile(files.GetServerPath("Jobs.htm"), html.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Job", string.Empty, string.Empty));

            Common.Logging.Logger.Info("Documenting JobCollection finished successfully.");
        }

        /// <summary>
        /// Adds jobs without clearing first. Each job's ident is put into the selection as selected
        /// when absent, and the Job joins the collection only if no member has the same Key.
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            Scripter.Init(db.Connection);
            Scripter.ReloadObjectsList(SqlObjClass.Job);

            // The list is sorted by name, and a duplicate job name makes SortedList.Add throw.
            var jobs = new SortedList<string, SelsaRen.Common.ServerScripting.Job>();
            foreach (SelsaRen.Common.ServerScripting.Job job in Scripter.Jobs)
            {
                jobs.Add(job.Name, job);
            }

            // ID advances only when a job is actually added, so a job skipped as already present
            // doesn't use up a number.
            int ID = 0;
            foreach (SelsaRen.Common.ServerScripting.Job serverJob in jobs.Values)
            {
                var job = new Job(Server, serverJob, ID);
                var ident = new ObjectIdent(job.Key, job.Name);
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);
                if (!Contains(job))
                {
                    Add(job);
                    ID++;
                }
            }
        }

        /// <summary>
        /// Rebuilds the collection from scratch: it clears it, reloads jobs through Scripter and
        /// adds each analyzable job in name order.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Common.Logging.Logger.Info("Loading JobCollection Metadata started.");

            Clear();
            Scripter.Init(db.Connection);
            Scripter.Reload(SqlObjClass.Job);

            // names gathers the names of selected job idents that GetAnalyzable accepts for
            // ObjectType.Job.
            var names = new StringCollection();
            foreach (ObjectIdent obj in objects.ObjectsByType[ObjectType.Job].Objects.Keys)
            {
                if (SqlObject.GetAnalyzable(Server.Objects, obj, ObjectType.Job))
                    names.Add(obj.Name);
            }

            SortedList<string, SelsaRen.Common.ServerScripting.Job> jobs = new SortedList<string, SelsaRen.Common.ServerScripting.Job>();
            foreach (SelsaRen.Common.ServerScripting.Job job in Scripter.Jobs)
            {
                jobs.Add(job.Name, job);
            }

            // Unlike in ReloadList, id advances for every job, so it equals the job's position in
            // the sorted list. Example: for jobs A, B, C where B is not analyzable, A gets id 0
            // and C gets id 2.
            int id = 0;

            // The progress range covers all reloaded jobs, not just analyzable ones.
            status.InitPartial(jobs.Count);
            foreach (SelsaRen.Common.ServerScripting.Job job in jobs.Values)
            {
                string msg = String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.strings.ReloadingObject,
                                           SqlDatabaseObject.ObjectName(job.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, msg);
                if (status.StopProcess)
                    throw new UserBrokenProcessException();
                var j = new Job(Server, job, id);
                if (SqlObject.GetAnalyzable(Server.Objects, j))
                    Add(j);
                id++;
            }

            Common.Logging.Logger.Info("Loading JobCollection Metadata finished successfully.");
        }

        /// <summary>
        /// A linear scan that compares Key with ==; ReloadList uses it to skip jobs already held.
        /// </summary>
        private bool Contains(Job j)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == j.Key)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
