namespace SelsaRen.Audit.Shared.Ui
{
	/// <summary>
	/// Help topics of the console (its .resx is missing; each topic is its own key)
	/// </summary>
	public static class HelpLinks
	{
		public const string SupportForumLink = "SupportForumLink";
		public const string MainHelpURL = "MainHelpURL";
		public const string SupportFAQsLink = "SupportFAQsLink";
		public const string ContactUsLink = "ContactUsLink";
		public const string Main = "Main";
		public const string IntegrityCheck = "IntegrityCheck";
		public const string Archiving = "Archiving";
	}
}
