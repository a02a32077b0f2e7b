// The add-in's log, which is the search component's (110's SearchLogger); the file is set by folder and name.
namespace SelsaRen.Search.Addin
{
	internal static class AddinLogger
	{
		private static string s_logFileName;
		private static string s_logFolder;

		public static SearchLogger Instance => SearchLogger.Instance;

		public static string LogFileName
		{
			get { return s_logFileName; }
			set { s_logFileName = value; Initialize(); }
		}

		public static string LogFolder
		{
			get { return s_logFolder; }
			set { s_logFolder = value; Initialize(); }
		}

		private static void Initialize()
		{
			if (s_logFileName != null && s_logFolder != null)
				SearchLogger.Instance.Initialize(s_logFolder, s_logFileName);
		}
	}
}
