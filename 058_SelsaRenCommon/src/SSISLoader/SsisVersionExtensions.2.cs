namespace SelsaRen.Common.SsisLoader
{
	public static class SsisVersionExtensions
	{
		/// <summary>
		/// Returns the assembly version number for the SSIS libraries of a release; versions
		/// without a case, including anything older than MsSql2012, return an empty string.
		/// </summary>
		public static string GetLibraryVersionNumber(this SsisVersion version)
		{
			switch (version)
			{
				case SsisVersion.MsSql2019:
					return "15.0.0.0";
				case SsisVersion.MsSql2017:
					return "14.0.0.0";
				case SsisVersion.MsSql2016:
					return "13.0.0.0";
				case SsisVersion.MsSql2014:
					return "12.0.0.0";
				case SsisVersion.MsSql2012:
					return "11.0.0.0";
				default:
					return string.Empty;
			}
		}
	}
}
