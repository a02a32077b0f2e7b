/*
 * Wraps job data as display text. SQLJob copies the name, description, dates, outcome, first
 * schedule and first step from a Job once in its constructor, so its properties do not follow
 * later changes to that job. SQLJobHistory holds one history row built entirely from strings. Both
 * turn a JobRunStatus into a label through their own GetOutcomeText.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Trigger.Core
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    public class SQLJob
    {
        private Job job;
        private string name;
        private string description;
        private string dateCreated;
        private string runOutcome;
        private string runDate;
        private SQLJobStep jobStep;
        private SQLJobSchedule schedule;

        public SQLJob(Job sqlJob)
        {
            job = sqlJob;
            DateTime lastRunDateTime = sqlJob.LastRunDateTime;
            runDate = "Not run yet";
            // A last-run date in the year 1900 counts as never run and keeps "Not run yet"; any
            // other date is formatted by DateTime.ToString with the current culture.
            if (lastRunDateTime.Year != 1900)
                runDate = lastRunDateTime.ToString();

            // Only the first schedule is kept; a job with none leaves Schedule null.
            foreach (JobSchedule jobSchedule in sqlJob.JobSchedules.AsICollection)
            {
                schedule = new SQLJobSchedule(jobSchedule);
                break;
            }
            foreach (JobStep step in sqlJob.JobSteps.AsICollection)
            {
                jobStep = new SQLJobStep(step);
                break;
            }
            // Unlike Schedule, JobStep is never null: a job without steps gets a step wrapping an
            // empty-named JobStep.
            if (jobStep == null)
                jobStep = new SQLJobStep(new JobStep(""));

            runOutcome = GetOutcomeText(sqlJob.LastRunOutcome);
            name = sqlJob.Name;
            description = sqlJob.Description;
            dateCreated = sqlJob.CreateDate.ToString();
        }

        public string DateCreated
        {
            get { return dateCreated; }
        }

        public string Description
        {
            get { return description; }
        }

        public SQLJobStep JobStep
        {
            get { return jobStep; }
        }

        public string Name
        {
            get { return name; }
        }

        public string RunDate
        {
            get { return runDate; }
        }

        public string RunOutcome
        {
            get { return runOutcome; }
        }

        public SQLJobSchedule Schedule
        {
            get { return schedule; }
        }

        /// <summary>
        /// Any status other than the four listed gives "Unknown"; the in-progress label here is
        /// "InProgress", while SQLJobHistory writes "In Progress".
        /// </summary>
        private string GetOutcomeText(JobRunStatus lastRunOutcome)
        {
            switch (lastRunOutcome)
            {
                case JobRunStatus.Failed: return "Failed";
                case JobRunStatus.Succeeded: return "Succeeded";
                case JobRunStatus.Canceled: return "Cancelled";
                case JobRunStatus.InProgress: return "InProgress";
                default: return "Unknown";
            }
        }
    }

    public class SQLJobHistory
    {
        private string messages;
        private string notifications;
        private string runDate;
        private string runDuration;
        private string runOutcome;

        public SQLJobHistory(string runDate, string runOutcome, string runDuration, string notifications, string messages)
        {
            this.runDate = runDate;
            // The outcome arrives as numeric text and is converted to JobRunStatus before being
            // labeled; non-numeric text makes Convert.ToInt32 throw FormatException, and unlisted
            // numbers give "Unknown".
            this.runOutcome = GetOutcomeText((JobRunStatus)Convert.ToInt32(runOutcome));
            this.runDuration = runDuration;
            this.notifications = notifications;
            this.messages = messages;
        }

        public string Messages
        {
            get { return messages; }
        }

        public string Notifications
        {
            get { return notifications; }
        }

        public string RunDate
        {
            get { return runDate; }
        }

        public string RunDuration
        {
            get { return runDuration; }
        }

        public string RunOutcome
        {
            get { return runOutcome; }
        }

        private string GetOutcomeText(JobRunStatus lastRunOutcome)
        {
            switch (lastRunOutcome)
            {
                case JobRunStatus.Failed: return "Failed";
                case JobRunStatus.Succeeded: return "Succeeded";
                case JobRunStatus.Canceled: return "Cancelled";
                case JobRunStatus.InProgress: return "In Progress";
                default: return "Unknown";
            }
        }
    }
}
