/*
 * Keeps the product's branding values in one place as constants and static properties, so UI code
 * reads names, links, file names and feature switches from here.
 */
using SelsaRen.Activation.Classes;

namespace SelsaRen.Audit.UI.Shared.Classes
{
    public class AuditRebranding
    {
        /// <summary>
        /// These are const fields, so their values are copied into each referencing assembly at
        /// compile time, and changing one means rebuilding those callers as well.
        /// </summary>
        public const string APPLICATION_MUTEX = "SelsaRenAudit2017";
        public const string COMPANY_NAME = "SelsaRen";
        public const string CONTACT_US = "http://www.selsaren.example/comp_contact.aspx";
        public const string COPYRIGHT = "Copyright © 1999-2017 SelsaRen LLC";
        /// <summary>
        /// A verbatim string, so the backslash is literal and separates two folder names in a
        /// relative path.
        /// </summary>
        public const string DEFAULT_OUTPUT = @"SelsaRen\SelsaRenAudit";
        public const string EULA_LINK = "http://www.selsaren.example/zips/license.rtf";
        public const string FILENAME = "SelsaRenAudit";
        public const string FULL_COMPANY_NAME = "SelsaRen LLC";
        public const string PRODUCT_NAME = "SelsaRen Audit";
        public const string PRODUCT_PAGE = "http://www.selsaren.example/sql_tools_audit.aspx";
        public const string SEND_LOGS_EMAIL = "bugs@selsaren.example";
        public const string SERVICE_EMAIL = "service@selsaren.example";
        public const string SSC_INSTALLER_FILENAME = "SelsaRenServerSideComponents.exe";
        public const string SUPPORT_CENTER = "http://www.selsaren.example/support/";
        /// <summary>
        /// These static properties, unlike the consts above, are read at run time and are not baked
        /// into callers.
        /// </summary>
        public static string HelpUrl => @"http://knowledgebase.selsaren.example/category/selsaren-audit/";
        public static bool SkinChooserEnabled => true;
        public static bool SupportCenterVisible => true;
        public static void RebrandActivation()
        {
        }
    }
}
