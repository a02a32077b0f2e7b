namespace SelsaRen.Common.SsisLoader.Common
{
    /// <summary>
    /// Contains constants for SSIS file extension
    /// </summary>
    public class SsisFileExtensions
    {
        /// <summary>
        /// File extension for Sql Server Integration Services Package contaier used in .NET versions of SSIS Framework
        /// </summary>
        public static string DTSX = ".dtsx";

        /// <summary>
        /// File extension for Sql Server Integration Services Project deployment package
        /// </summary>
        public static string ISPAC = ".ispac";
    }
}
