// Where the add-in keeps its files.
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Domain.Common
{
    public static class FilePathHelper
    {
        public static string OptionsPath => NewApplicationOptions.OptionsFilePath;
    }
}
