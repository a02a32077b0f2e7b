/*
 * Shared static string holding the SSISDB catalog database name.
 */
namespace SelsaRen.Common.SsisLoader.Common
{
    public class StateConstants
    {
        public static string SSISDB = "SSISDB";
    }
}
