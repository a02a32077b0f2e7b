// The help-link resource class with the members the code reads (its values are lost: the links are embedded empty; the two log lines the framework formats are given here).
namespace SelsaRen.SourceControlTool.Properties
{
    internal static class HelpStrings
    {
        private static global::System.Resources.ResourceManager s_resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    s_resourceManager = new global::System.Resources.ResourceManager("SelsaRen.SourceControlTool.Properties.HelpStrings", typeof(HelpStrings).Assembly);
                }
                return s_resourceManager;
            }
        }

        internal static string CONTACT_US_URL
        {
            get { return ResourceManager.GetString("CONTACT_US_URL"); }
        }

        internal static string HELP_ONLINE_LOCATION
        {
            get { return ResourceManager.GetString("HELP_ONLINE_LOCATION"); }
        }

        internal static string HELP_SUPPORT_CENTER
        {
            get { return ResourceManager.GetString("HELP_SUPPORT_CENTER"); }
        }

        internal static string SUCCESFULL_MAPPING_DEDICATED
        {
            get { return ResourceManager.GetString("SUCCESFULL_MAPPING_DEDICATED"); }
        }

        internal static string SUCCESFULL_MAPPING_SHARED
        {
            get { return ResourceManager.GetString("SUCCESFULL_MAPPING_SHARED"); }
        }

        internal static string PRODUCT_PAGE_URL
        {
            get { return ResourceManager.GetString("PRODUCT_PAGE_URL"); }
        }

        internal static string UPDATE_USER_MAPPING
        {
            get { return ResourceManager.GetString("UPDATE_USER_MAPPING"); }
        }

        internal static string OBJECT_FILTERING
        {
            get { return ResourceManager.GetString("OBJECT_FILTERING"); }
        }

        internal static string ACTION_CENTER
        {
            get { return ResourceManager.GetString("ACTION_CENTER"); }
        }

        internal static string ADMIN_PAGE
        {
            get { return ResourceManager.GetString("ADMIN_PAGE"); }
        }
    }
}
