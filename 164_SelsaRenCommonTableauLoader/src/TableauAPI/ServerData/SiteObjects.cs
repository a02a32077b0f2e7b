using System.Collections.Generic;

namespace SelsaRen.Common.TableauAPI.ServerData
{
    public class SiteInfoSite
    {
        public string AdminMode { get; set; }
        public string ContentUrl { get; set; }
        public string DisableSubscriptioins { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string NumUsers { get; set; }
        public string RevisionHistoryEnabled { get; set; }
        public string RevisionLimit { get; set; }
        public string State { get; set; }
        public string Storage { get; set; }
        public string StorageQuota { get; set; }
        public string UserQuota { get; set; }
    }

    public class SiteProject
    {
        public string Description { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class SiteUser
    {
        public string AuthSetting { get; set; }
        public string ExternalAuthUserId { get; set; }
        public string FullName { get; set; }
        public string Id { get; set; }
        public string LastLogin { get; set; }
        public string Name { get; set; }
        public string SiteRole { get; set; }
    }

    public class SiteGroup
    {
        public string Domain { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public int UserCapacity { get; set; }
        public List<SiteUser> Users { get; set; } = new List<SiteUser>();
    }

    public class SiteSchedule
    {
        public string CreatedAt { get; set; }
        public string Frequency { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string NextRunAt { get; set; }
        public string Priority { get; set; }
        public string State { get; set; }
        public string Type { get; set; }
        public string UpdatedAt { get; set; }
    }

    public class SiteSubscription
    {
        public string ContentId { get; set; }
        public string ContentType { get; set; }
        public string Id { get; set; }
        public string ScheduleId { get; set; }
        public string ScheduleName { get; set; }
        public string Subject { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
    }

    public class SiteWorkbook
    {
        public string ContentUrl { get; set; }
        public string CreatedAt { get; set; }
        public string Description { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public bool ShowTabs { get; set; }
        public string TagSetText { get; set; }
        public string UpdatedAt { get; set; }
    }

    public class SiteView
    {
        public string ContentUrl { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string TotalViewCount { get; set; }
    }

    public class SiteConnection
    {
        public string Id { get; set; }
        public string ServerAddress { get; set; }
        public string Type { get; set; }
    }

    public class SiteRevision
    {
        public string Current { get; set; }
        public string Deleted { get; set; }
        public string PublishedAt { get; set; }
        public string RevisionNumber { get; set; }
        public string SizeInBytes { get; set; }
        public string UserId { get; set; }
        public string Username { get; set; }
    }
}
