using System.Linq;

namespace SelsaRen.Rebranding
{
    /// <summary>
    /// Constants below are compile-time values, so assemblies that reference them copy the text in
    /// at build time; changing one requires rebuilding every consumer.
    /// </summary>
    internal class CompanyInfo
    {
        //common
        public const string FULL_COMPANY_NAME = "SelsaRen LLC";
        /// <summary>
        /// Short form of FULL_COMPANY_NAME without the legal suffix; keep both in step.
        /// </summary>
        public const string COMPANY_NAME = "SelsaRen";

        /// <summary>
        /// The year range is fixed text and never computed.
        /// </summary>
        public const string COPYRIGHT = "Copyright © 1999-2017 SelsaRen LLC";

        //help
        public const string CONTACT_US = @"http://www.selsaren.example/comp_contact.aspx";
        public const string SUPPORT_CENTER = @"http://www.selsaren.example/support/";
        public const string BUGS_MAIL = "bugs@selsaren.example";
        public const string SERVICE_EMAIL = "service@selsaren.example";

        //license & EULA rtf file
        public const string EULA_LINK = @"http://www.selsaren.example/zips/license.rtf";

        //download page
        public const string DOWNLOAD_PAGE_URL = @"http://www.selsaren.example/download.aspx";

        //enable or disable skin chooser for all components
        public static bool SkinChooserEnabled => true;

        //show or not show support center from the Help menu
        public static bool SupportCenterVisible => true;

    }
}
