namespace SelsaRen.Rebranding
{
	/// <summary>
	/// Has no access modifier, so it is internal to its assembly; every member is a const, so it is
	/// never instantiated.
	/// </summary>
	class CompanyInfo
	{
		public const string ACTIVATION_WEBPAGE = "https://www.vendor.example/Activate.aspx";
		public const string BUGS_MAIL = "bugs@vendor.example";
		public const string COMPANY_NAME = "SelsaRen";
		public const string CONTACT_US = "https://www.vendor.example/contact/";
		public const string COPYRIGHT = "Copyright © 1999-2019 SelsaRen LLC";
		public const string COPYRIGHT_SHORT = "© 2019 SelsaRen LLC";
		public const string CUSTOMER_SERVICES = "https://www.vendor.example/Customer_service/";
		public const string DOWNLOAD_PAGE_URL = "https://www.vendor.example/download.aspx";
		public const string EULA_LINK = "https://www.vendor.example/eula.pdf";
		public const string FULL_COMPANY_NAME = "SelsaRen LLC";
		public const string PURCHASE_LINK = "https://www.vendor.example/prices.aspx";
		public const string SEND_LOGS_LINK = "https://www.vendor.example/sendlogs.aspx";
		public const string SERVICE_EMAIL = "service@vendor.example";
		public const string SUPPORT_CENTER = "https://www.vendor.example/support/";
	}
}
