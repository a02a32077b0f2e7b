using System;
using System.Collections.Generic;

using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Deployment;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    //
    // Summary:
    //     Represents a content deployment job that is created by using the Microsoft.SharePoint.Administration
    //     API.
    public class ContentDeploymentJob : BaseMetadata
    {
        /// <summary>
        /// Every value is filled from outside this class. The properties marked Ignore, such as the
        /// report, parent collection, path and reports, are internal and never written out.
        /// </summary>
        public ContentDeploymentJob(object spObject) : base(spObject)
        {

        }

        //
        // Summary:
        //     Gets or sets a brief description of the content deployment job.
        //
        // Returns:
        //     System.String
        public string Description { get; internal set; }

        //
        // Summary:
        //     Gets or sets the method type that is used during the export or import of
        //     a package.
        //
        // Returns:
        //     Microsoft.SharePoint.Deployment.ExportMethodType
        public ExportMethodType ExportMethod { get; internal set; }

        //
        // Summary:
        //     Gets the collection of data sets to be included in the export.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentObjectCollection
        public List<ExportObject> ExportObjects { get; internal set; }

        //
        // Summary:
        //     Gets or sets the location on your file system of the package files that were
        //     exported during a content deployment operation.
        //
        // Returns:
        //     System.String
        public string FileLocation { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates whether the content deployment job is hosting-safe.
        //
        // Returns:
        //     System.Boolean
        //
        // Remarks:
        //     When the value is False, this indicates that the job copies restricted features,
        //     such as a timer job definition.
        public bool HostingSupportEnabled { get; internal set; }

        //
        // Summary:
        //     Gets or sets the unique identifier of the content deployment job.
        //
        // Returns:
        //     System.Guid
        public Guid Id { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates whether the content deployment job is enabled.
        //
        // Returns:
        //     System.Boolean
        public bool IsEnabled { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates whether or not the content deployment job
        //     is a Quick Deploy job.
        //
        // Returns:
        //     System.Boolean
        public bool IsQuickDeployJob { get; internal set; }

        //
        // Summary:
        //     Gets or sets a value that indicates whether or not the content deployment job
        //     is scheduled to run on a recurring basis.
        //
        // Returns:
        //     System.Boolean
        public bool IsRecurring { get; internal set; }

        //
        // Summary:
        //     Gets or sets the job type of the content deployment job.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentJobType
        public ContentDeploymentJobType JobType { get; internal set; }

        //
        // Summary:
        //     Gets the report that describes the output from the most recent export or import
        //     stage of this job.
        //
        // Returns:
        //     Microsoft.SharePoint.Deployment.DeploymentProgressReport
        [Data.Ignore]
        internal object LastReport { get; set; }

        //
        // Summary:
        //     Gets or sets the unique identifier of the deployment operation report that describes
        //     the output of the most recent export or import phase of the job.
        //
        // Returns:
        //     System.Guid
        public Guid LastReportId { get; internal set; }

        //
        // Summary:
        //     Gets or sets the local date and time at which the content deployment job was
        //     most recently run.
        //
        // Returns:
        //     System.DateTime
        public DateTime LastRunTime { get; internal set; }

        //
        // Summary:
        //     Gets the status of the content deployment job since the most recent export or
        //     import stage of the job was run.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentJobStatus
        public ContentDeploymentJobStatus LastStatus { get; internal set; }

        //
        // Summary:
        //     Gets the status message of the content deployment job since the most recent
        //     export or import stage of the job was run.
        //
        // Returns:
        //     System.String
        public string LastStatusMessage { get; internal set; }

        //
        // Summary:
        //     Gets or sets the local date and time at which the most recent deployment value
        //     ended successfully.
        //
        // Returns:
        //     System.DateTime
        public DateTime LastSuccessfulDeploymentTime { get; internal set; }

        //
        // Summary:
        //     Gets or sets the name of the content deployment job.
        //
        // Returns:
        //     System.String
        public string Name { get; internal set; }

        //
        // Summary:
        //     Gets or sets the local date and time at which the content deployment job is
        //     next scheduled to run.
        //
        // Returns:
        //     System.DateTime
        public DateTime NextRunTime { get; internal set; }

        //
        // Summary:
        //     Gets or sets the email addresses to which content deployment notifications are
        //     sent.
        //
        // Returns:
        //     System.String
        public string NotificationEmailAddresses { get; internal set; }

        //
        // Summary:
        //     Gets or sets the settings of when notification emails are sent and the privacy
        //     level of the reports in the notification emails.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentNotificationSettings
        public ContentDeploymentNotificationSettings NotificationSettings { get; internal set; }

        //
        // Summary:
        //     Gets the collection to which the content deployment job belongs.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentJobCollection
        [Data.Ignore]
        internal Object ParentCollection { get; set; }

        //
        // Summary:
        //     Gets the content deployment path to which the content deployment job belongs.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentPath
        [Data.Ignore]
        internal ContentDeploymentPath Path { get; set; }

        //
        // Summary:
        //     Gets the collection of all reports that describe the output of the content deployment
        //     job during the export and the import phases.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentReportCollection
        [Data.Ignore]
        internal Object Reports { get; set; }

        //
        // Summary:
        //     Gets or sets the SQL Server snapshot option of the destination farm that is used
        //     during the import phase.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.ContentDeploymentSqlSnapshotSetting
        public ContentDeploymentSqlSnapshotSetting SqlSnapshotSetting { get; internal set; }

        //
        // Summary:
        //     Gets or sets the timer job definition object for this content deployment job.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPOneTimeTimerJobDefinition
        public SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs.JobDefinition TimerJobDefinition { get; internal set; }

        //
        // Summary:
        //     Gets or sets the unique identifier of the timer job for this content deployment
        //     job.
        //
        // Returns:
        //     System.Guid
        public Guid TimerJobDefinitionId { get; internal set; }
    }
}
