/*
 * Process-wide flags, one per object kind, marking that kind as loaded; TableauMetadataLoader sets
 * Sites before loading each site.
 */
namespace SelsaRen.Common.TableauLoader.AppLogic
{
    public static class TableauLoadedObjects
    {
        public static bool DataSources;
        public static bool Groups;
        public static bool Projects;
        public static bool Schedules;
        public static bool Sites;
        public static bool Subscriptions;
        public static bool Users;
        public static bool Workbooks;
    }
}
