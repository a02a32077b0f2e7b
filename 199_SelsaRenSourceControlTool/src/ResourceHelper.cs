namespace SelsaRen.SourceControlTool
{
    using System.Drawing;

    using Properties;

    /// <summary>
    /// Single place for UI code to get this assembly's icons and messages. Images are the 16x16
    /// variants named by their resources.
    /// </summary>
    public static class ResourceHelper
    {
        /// <summary>
        /// Gets a resource image representing logo for contact us page
        /// </summary>
        public static Image ContactUs { get { return Resources.contact_us_16x16; } }

        /// <summary>
        /// Gets a resource image representing logo for send logs page
        /// </summary>
        public static Image SendLogs { get { return Resources.send_logs_16x16; } }

        /// <summary>
        /// Gets a resource image representing logo for support center page
        /// </summary>
        public static Image SupportCenter { get { return Resources.support_center_16x16; } }

        /// <summary>
        /// Gets a resource image representing logo for product page
        /// </summary>
        public static Image ProductPage { get { return Resources.product_page_16x16; } }

        /// <summary>
        /// Gets a resource image representing tooltip logo
        /// </summary>
        public static Image Tooltip { get { return Resources.tooltip_16x16; } }

        /// <summary>
        /// Gets a resource image representing the link logo
        /// </summary>
        public static Image Link { get { return Resources.Link; } }

        /// <summary>
        /// Gets an information icon for  No database linked in image representing the icon for No object indexed tooltip
        /// </summary>
        public static Image InfoNoLinkedDB { get { return Resources.INFORMATION; } }

        /// <summary>
        /// Gets a resource string representing the info tooltip for admin tab
        /// </summary>
        public static string AdminTabInfo { get { return Resources.INFO_MESSAGE_ADMIN_TAB; } }

        /// <summary>
        /// Gets a resource string representing the admin tab unavailable string
        /// </summary>
        public static string UnavailableAdminTab { get { return Resources.UNAVAILABLE_ADMIN_TAB; } }

        /// <summary>
        /// Gets a resource string representing the ignore tab unavailable string
        /// </summary>
        public static string UnavailableIgnoreTab { get { return Resources.UNAVAILABLE_IGNORE_TAB; } }

        /// <summary>
        /// Gets a resource string representing for policies control
        /// </summary>
        public static string PoliciesError { get { return Resources.POLICY_ERROR; } }

        /// <summary>
        /// Gets a resource string representing the object filtering tab unavailable string
        /// </summary>
        public static string UnavailableObjectFilteringTab { get { return Resources.UNAVAILABLE_OBJECT_FILTERING_TAB; } }

        /// <summary>
        /// Gets a resource string representing the global object filtering tab unavailable string
        /// </summary>
        public static string UnavailableGlobalObjectFilteringTab { get { return Resources.UNAVAILABLE_GLOBAL_FILTERING_TAB; } }
    }
}
