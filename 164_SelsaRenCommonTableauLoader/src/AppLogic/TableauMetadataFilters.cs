/*
 * Holds one load switch per object kind, all on by default. FilterCheck turns off each switch that
 * depends on a kind already switched off, so set the switches first, then call FilterCheck, then
 * load.
 */
using SelsaRen.Common.TableauLoader.Properties;

namespace SelsaRen.Common.TableauLoader.AppLogic
{
    public static class TableauMetadataFilters
    {
        public static bool COLUMNS = true;
        public static bool DATASOURCES = true;
        public static bool GROUPS = true;
        public static bool HD_VIEW_IMAGES = true;
        public static bool PERMISSIONS = true;
        public static bool PROJECTS = true;
        public static bool SCHEDULES = true;
        public static bool SITES = true;
        public static bool SUBSCRIPTIONS = true;
        public static bool TABLES = true;
        public static bool USERS = true;
        public static bool VIEWS = true;
        public static bool WORKBOOKS = true;

        /// <summary>
        /// Only clears flags: HD_VIEW_IMAGES is untouched by every rule, and turning a parent back
        /// on later does not restore its children.
        /// </summary>
        public static void FilterCheck()
        {
            // The checks run top-down, so clearings cascade: with only PROJECTS off, its block
            // clears DATASOURCES, WORKBOOKS, TABLES, COLUMNS, VIEWS and PERMISSIONS, and the later
            // blocks find nothing left to clear.
            if (SITES == false)
            {
                PROJECTS = false;
                USERS = false;
                GROUPS = false;
                SCHEDULES = false;
                SUBSCRIPTIONS = false;
                DATASOURCES = false;
                WORKBOOKS = false;
                TABLES = false;
                COLUMNS = false;
                VIEWS = false;
                PERMISSIONS = false;
            }
            if (PROJECTS == false)
            {
                DATASOURCES = false;
                WORKBOOKS = false;
                TABLES = false;
                COLUMNS = false;
                VIEWS = false;
                PERMISSIONS = false;
            }
            if (DATASOURCES == false)
            {
                TABLES = false;
                COLUMNS = false;
            }
            if (TABLES == false)
            {
                COLUMNS = false;
            }
            if (WORKBOOKS == false)
            {
                VIEWS = false;
            }
            // Permissions also depend on groups, e.g. GROUPS off alone clears PERMISSIONS and
            // nothing else.
            if (GROUPS == false)
            {
                PERMISSIONS = false;
            }
        }
    }
}
