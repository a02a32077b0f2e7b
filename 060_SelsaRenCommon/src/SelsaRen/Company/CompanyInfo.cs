namespace SelsaRen.Company {
    /// <summary>
    /// Class that contains company information
    /// </summary>
    class CompanyInfo {
        /// <summary>
        /// Link to Activation webpage
        /// </summary>
        public const string ACTIVATION_WEBPAGE = "https://www.selsaren.example/Activate.aspx";

        /// <summary>
        /// Link to Contact Us webpage 
        /// </summary>
        public const string CONTACT_US = "https://www.selsaren.example/contact/";

        /// <summary>
        /// Short copyright notice
        /// </summary>
        public const string COPYRIGHT_SHORT = "© 2021 Example Vendor Inc.\r\nALL RIGHTS RESERVED.";

        /// <summary>
        /// Download page URL for SelsaRen products
        /// </summary>
        public const string DOWNLOAD_PAGE_URL =  "https://www.selsaren.example/download.aspx";

        /// <summary>
        /// Link to our EULA page
        /// </summary>
        public const string EULA_LINK = "https://www.selsaren.example/eula.pdf"; 

        /// <summary>
        /// Link to purchase webpage
        /// </summary>
        public const string PURCHASE_LINK = "https://www.selsaren.example/prices.aspx";

        /// <summary>URL to create service request</summary>
        public const string CREATE_SERVICE_REQUEST_URL = "https://support.vendor.example/create-service-request?product=";

        /// <summary>
        /// SelsaRen Service Email
        /// </summary>
        public const string SERVICE_EMAIL = "service@selsaren.example";

        /// <summary>
        /// Support center(portal) link
        /// </summary>
        public const string SUPPORT_CENTER = "https://support.vendor.example/";
    }
}
