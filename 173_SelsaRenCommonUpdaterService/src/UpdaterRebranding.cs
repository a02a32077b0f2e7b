/*
 * Holds the download page, release-notes link and sales contact as static values. RebrandUpgrade
 * replaces all three with an alternate set, which affects every later read in the process.
 */
namespace SelsaRen.Common.UpdaterService
{
	public static class UpdaterRebranding
	{
		private static string m_downloadPageUrl = "http://www.toolvendor.example/downloads.asp";
		/// <summary>
		/// The link contains a {0} format slot, so a reader must format it before use.
		/// </summary>
		private static string m_releaseNotesLink = "http://www.toolvendor.example/sql_tools_{0}_readme.aspx";
		private static string m_salesEmail = "sales@toolvendor.example";

		public static string DownloadPageUrl
		{
			get
			{
				return m_downloadPageUrl;
			}
		}

		public static string ReleaseNotesLink
		{
			get
			{
				return m_releaseNotesLink;
			}
		}

		public static string SalesEmail
		{
			get
			{
				return m_salesEmail;
			}
		}

		public static void RebrandUpgrade()
		{
			m_salesEmail = "sales@resellerpartner.example";
			m_downloadPageUrl = "http://www.resellerpartner.example/productdwl.html";
			m_releaseNotesLink = "http://www.resellerpartner.example/product_{0}_readme.html";

		}
	}
}
