/*
 * Results that ValidateFile returns for a file name, judged by its extension.
 */
namespace SelsaRen.Common.SsisLoader.Common
{
    public enum FileValidationResult
    {
        Valid = 100,
        IncorectFileExtensions = 200,
        RequireUnzipping = 201,
        MissingExtensions = 203
    }
}
