namespace SelsaRen.Rebranding
{
    /// <summary>
    /// Fixed vendor details shared by the tools. All members are compile-time constants, so their
    /// values are copied into any assembly that references them and a change only takes effect
    /// after that assembly is rebuilt.
    /// </summary>
    internal class CompanyInfo
    {
        #region SelsaRen CompanyInfo. Do not modify the constant.

        /// <summary>
        /// Activation webpage URL
        /// </summary>
        public const string ACTIVATION_WEBPAGE = "https://www.vendor.example/Activate.aspx";

        /// <summary>
        /// Product customization department email address
        /// </summary>
        public const string BUGS_MAIL = "bugs@vendor.example";

        /// <summary>
        /// Short product version name of the company
        /// </summary>
        public const string COMPANY_NAME = "SelsaRen";

        /// <summary>
        /// Contact us web page.
        /// </summary>
        public const string CONTACT_US = "https://www.vendor.example/contact/";

        /// <summary>
        /// Copyright text
        /// </summary>
        public const string COPYRIGHT = "Copyright © 1999-2019 SelsaRen LLC";

        /// <summary>
        /// Short copyright of the company
        /// </summary>
        public const string COPYRIGHT_SHORT = "© 2019 SelsaRen LLC";

        /// <summary>
        /// Customer services web page
        /// </summary>
        public const string CUSTOMER_SERVICES = "https://www.vendor.example/Customer_service/";

        /// <summary>
        /// Product download URL
        /// </summary>
        public const string DOWNLOAD_PAGE_URL = "https://www.vendor.example/download.aspx";

        /// <summary>
        /// Licence agreement document link. It is kept with the other vendor web addresses and sits
        /// under the same do-not-modify rule for this region.
        /// </summary>
        public const string EULA_LINK = "https://www.vendor.example/eula.pdf";

        /// <summary>
        /// Full version product name of the company
        /// </summary>
        public const string FULL_COMPANY_NAME = "SelsaRen LLC";

        /// <summary>
        /// Product purchase URL
        /// </summary>
        public const string PURCHASE_LINK = "https://www.vendor.example/prices.aspx";

        /// <summary>
        /// Send product support logs to support
        /// </summary>
        public const string SEND_LOGS_LINK = "https://www.vendor.example/sendlogs.aspx";

        /// <summary>
        /// Product service email address
        /// </summary>
        public const string SERVICE_EMAIL = "service@vendor.example";

        /// <summary>
        /// Support center web page.
        /// </summary>
        public const string SUPPORT_CENTER = "https://www.vendor.example/support/";

        #endregion
    }
}
