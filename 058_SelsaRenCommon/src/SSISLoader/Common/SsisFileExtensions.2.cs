/*
 * Package file extensions that ValidateFile compares against: .dtsx is accepted and .ispac needs
 * unzipping.
 */
namespace SelsaRen.Common.SsisLoader.Common
{
    public class SsisFileExtensions
    {
        public static string DTSX = ".dtsx";
        public static string ISPAC = ".ispac";
    }
}
