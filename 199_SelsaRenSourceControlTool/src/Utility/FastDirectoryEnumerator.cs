// The file listing the script folders are read with (each file's full path).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControlTool.Utility
{
    public class FileData
    {
        public FileData(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string Name => System.IO.Path.GetFileName(Path);
    }

    public static class FastDirectoryEnumerator
    {
        public static IEnumerable<FileData> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.EnumerateFiles(path, searchPattern, searchOption).Select(f => new FileData(f));
        }
    }
}
