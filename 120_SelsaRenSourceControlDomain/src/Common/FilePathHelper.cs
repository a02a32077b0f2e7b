// Missing from the first commit: where the add-in keeps its files, written from its callers in 121.
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Domain.Common
{
    public static class FilePathHelper
    {
        public static string OptionsPath => NewApplicationOptions.OptionsFilePath;
    }
}
