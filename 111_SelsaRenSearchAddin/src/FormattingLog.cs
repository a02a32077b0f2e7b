// The formatting library's log (154's FormattingLogger), set by folder and name.
namespace SelsaRen.Common.Formatting
{
	internal static class Logger
	{
		private static string s_logFileName;
		private static string s_logFolder;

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
				FormattingLogger.Instance.Initialize(s_logFolder, s_logFileName);
		}
	}
}
