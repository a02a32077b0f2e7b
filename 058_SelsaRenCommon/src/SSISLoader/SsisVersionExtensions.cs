namespace SelsaRen.Common.SsisLoader
{
    public static class SsisVersionExtensions
    {
        /// <summary>
        /// Returns the assembly version string of the version's library, or an empty string for
        /// versions not listed.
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
