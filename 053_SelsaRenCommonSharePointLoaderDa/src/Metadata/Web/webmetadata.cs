/*
 * Enumerations for web-level metadata: app database storage states, list base types, list
 * categories, list template types and ASPX page index modes. Every member has an explicit value.
 * Some member names appear in more than one enum with different numbers, so a numeric cast between
 * those enums pairs unrelated members.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web
{
    public enum AppDatabaseStorageState
    {
      /// <summary>
      /// Undefined is 0, which is also the value of default(AppDatabaseStorageState).
      /// </summary>
      Undefined = 0,
      ExcludedFromArchiving = 1,
      Active = 2,
      Cold = 3,
      Archiving = 4,
      Deleting = 5,
      Archived = 6,
      Restoring = 7,
      Restored = 8,
      NonArchivableAppType = 9,
      ExternalConnectivityEnabled = 10,
      ArchivalSizeLimitExceeded = 11,
    }

    public enum BaseType
    {
      /// <summary>
      /// GenericList is 1 here but 2 in ListTemplateType, and DocumentLibrary is 2 here but 3
      /// there, so a plain cast between the two enums picks the wrong member.
      /// </summary>
      UnspecifiedBaseType = 0,
      GenericList = 1,
      DocumentLibrary = 2,
      Unused = 3,
      DiscussionBoard = 4,
      Survey = 5,
      Issue = 6,
    }

    public enum ListCategoryType
    {
      None = 0,
      Libraries = 1,
      Communications = 2,
      Tracking = 3,
      CustomLists = 4,
    }

    public enum ListTemplateType
    {
      InvalidType = 0,
      NoListTemplate = 1,
      GenericList = 2,
      DocumentLibrary = 3,
      Survey = 4,
      Links = 5,
      Announcements = 6,
      Contacts = 7,
      Events = 8,
      Tasks = 9,
      DiscussionBoard = 10,
      PictureLibrary = 11,
      DataSources = 12,
      WebTemplateCatalog = 13,
      UserInformation = 14,
      WebPartCatalog = 15,
      ListTemplateCatalog = 16,
      XMLForm = 17,
      MasterPageCatalog = 18,
      NoCodeWorkflows = 19,
      WorkflowProcess = 20,
      WebPageLibrary = 21,
      CustomGrid = 22,
      SolutionCatalog = 23,
      NoCodePublic = 24,
      ThemeCatalog = 25,
      DesignCatalog = 26,
      AppDataCatalog = 27,
      DataConnectionLibrary = 28,
      WorkflowHistory = 29,
      GanttTasks = 30,
      HelpLibrary = 31,
      AccessRequest = 32,
      TasksWithTimelineAndHierarchy = 33,
      MaintenanceLogs = 34,
      Meetings = 35,
      Agenda = 36,
      MeetingUser = 37,
      Decision = 38,
      MeetingObjective = 39,
      TextBox = 40,
      ThingsToBring = 41,
      HomePageLibrary = 42,
      Posts = 43,
      Comments = 44,
      Categories = 45,
      Facility = 46,
      Whereabouts = 47,
      CallTrack = 48,
      Circulation = 49,
      Timecard = 50,
      Holidays = 51,
      IMEDic = 52,
      ExternalList = 53,
      MySiteDocumentLibrary = 54,
      IssueTracking = 55,
      AdminTasks = 56,
      HealthRules = 57,
      HealthReports = 58,
      DeveloperSiteDraftApps = 59,
      /// <summary>
      /// Values jump from 59 to 3100 and again from 3102 to 3300, so the members do not form a
      /// dense range and cannot serve as array indexes.
      /// </summary>
      AccessApp = 3100,
      AlchemyMobileForm = 3101,
      AlchemyApprovalWorkflow = 3102,
      SharingLinks = 3300,
    }

    public enum WebASPXPageIndexMode
    {
      Automatic = 0,
      Always = 1,
      Never = 2,
    }
}
