using System.Linq;
using System.Web;

namespace SelsaRen.Rebranding
{
    /**
     * Represents the static variables for the SelsaRen company specific information
     * @note changes on this file are always ment to match website information
     */
    class CompanyInfo
    {
        /**
         * The website url for the product activation
         */
        public const string ACTIVATION_WEBPAGE = "https://www.selsaren.example/Activate.aspx";

        /**
         * The mail account for dialoging the product bugs
         */
        public const string BUGS_MAIL = "bugs@selsaren.example";

        /**
         * The company name used in all occasions program-wise.
         */
        public const string COMPANY_NAME = "SelsaRen";

        /**
         * The contact us webpage
         */
        public const string CONTACT_US = "https://www.selsaren.example/contact/";

        /**
         * The copyright data of current SelsaRen company product  for all products
         * @note this string should contain all copyright dates
         *       i.e. from the market entrance year up to now
         */
        public const string COPYRIGHT = "Copyright © 1999-2019 SelsaRen LLC";

        /**
         * The short version of copyright
         * @note in this case, there is no sign for COPYRIGHT present
         */
        public const string COPYRIGHT_SHORT = "© 2019 SelsaRen LLC";

        /**
         * The customer services webpage
         */
        public const string CUSTOMER_SERVICES = "https://www.selsaren.example/Customer_service/";

        /**
         * The product download page URL address
         * */
        public const string DOWNLOAD_PAGE_URL = "https://www.selsaren.example/download.aspx";

        /**
         * The end user license agreement document
         */
        public const string EULA_LINK = "https://www.selsaren.example/eula.pdf";

        /**
         * The company full name used within all projects and deployments
         */
        public const string FULL_COMPANY_NAME = "SelsaRen LLC";

        /**
         * The purchase link that should be used for pushing to purchase
         * the product
         */
        public const string PURCHASE_LINK = "https://www.selsaren.example/prices.aspx";

        /**
         * The URL address of the send logs webpage
         */
        public const string SEND_LOGS_LINK = "https://www.selsaren.example/sendlogs.aspx";

        /**
         * The service mail account for sending any renewal
         * or other customer services
         */
        public const string SERVICE_EMAIL = "service@selsaren.example";

        /**
         * The support center webpage
         */
        public const string SUPPORT_CENTER = "https://www.selsaren.example/support/";
    }
}
