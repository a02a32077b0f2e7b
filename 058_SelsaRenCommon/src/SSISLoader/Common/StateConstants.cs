namespace SelsaRen.Common.SsisLoader.Common
{
    /// <summary>
    /// String contants
    /// </summary>
    public class StateConstants
    {
        /// <summary>
        /// SSIS data base catalogue name
        /// </summary>
        public static string SSISDB = "SSISDB";
    }
}
