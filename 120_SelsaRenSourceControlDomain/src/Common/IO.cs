using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Helpers;

namespace SelsaRen.SourceControl.Domain.Common
{
    /// <summary>
    /// The script-folder layout of a link: root\ObjectClass\[schema.]name.sql, where the characters a file name cannot
    /// hold (and '%') are written as %XX (normalized) and read back (denormalized).
    /// </summary>
    public static class IO
    {
        private static readonly char[] s_escaped = Path.GetInvalidFileNameChars().Concat(new[] { '%', '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).Distinct().ToArray();

        public static string GetNormalizedName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;

            var builder = new StringBuilder();
            foreach (var c in name)
            {
                if (Array.IndexOf(s_escaped, c) >= 0)
                    builder.Append('%').Append(((int)c).ToString("X2"));
                else
                    builder.Append(c);
            }

            return builder.ToString();
        }

        public static string GetDenormalizedName(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOf('%') < 0)
                return name;

            var builder = new StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                if (name[i] == '%' && i + 2 < name.Length && IsHex(name[i + 1]) && IsHex(name[i + 2]))
                {
                    builder.Append((char)Convert.ToInt32(name.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    builder.Append(name[i]);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// The path with its separators made this system's; the file name is kept as written on disk.
        /// </summary>
        public static string GetNormalizedPath(string path)
        {
            return path?.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The path with its file name read back to the object's own name, the key both sides of a comparison use.
        /// </summary>
        public static string GetDenormalizedPath(string path)
        {
            path = GetNormalizedPath(path);
            if (string.IsNullOrEmpty(path))
                return path;

            return Path.Combine(Path.GetDirectoryName(path) ?? string.Empty, GetDenormalizedName(Path.GetFileName(path)));
        }

        public static IEnumerable<string> GetDenormalizedPaths(IEnumerable<string> paths)
        {
            return paths.Select(GetDenormalizedPath);
        }

        public static string GetObjectFilePath2(string rootPath, SqlObjClass type, string schema, string name)
        {
            var fileName = Scripting.ObjectTypeHasSchema(type) && !string.IsNullOrEmpty(schema)
                ? GetNormalizedName(schema) + "." + GetNormalizedName(name)
                : GetNormalizedName(name);

            return Path.Combine(rootPath ?? string.Empty, type.ToPlural(), fileName + ".sql");
        }

        public static string GetObjectFilePath2(string rootPath, SQLObject sqlObject)
        {
            return GetObjectFilePath2(rootPath, sqlObject.Type, sqlObject.Schema, sqlObject.Name);
        }

        /// <summary>
        /// Reads the object back from a script path: the class from its folder (singular or plural), schema and name
        /// from the file name.
        /// </summary>
        public static void GetObjectFromPath(string path, out SqlObjClass type, out string schema, out string name)
        {
            path = GetNormalizedPath(path);
            var folder = Path.GetFileName(Path.GetDirectoryName(path) ?? string.Empty);
            type = GetObjectClass(folder);

            var fileName = Path.GetFileNameWithoutExtension(path);
            var dot = Scripting.ObjectTypeHasSchema(type) ? fileName.IndexOf('.') : -1;
            schema = dot > 0 ? GetDenormalizedName(fileName.Substring(0, dot)) : string.Empty;
            name = GetDenormalizedName(dot > 0 ? fileName.Substring(dot + 1) : fileName);
        }

        public static SQLObject GetObjectFromPath(string path)
        {
            GetObjectFromPath(path, out var type, out var schema, out var name);
            return new SQLObject(type, schema, name);
        }

        public static string ReadFile(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        public static void WriteToFile(string path, string content)
        {
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllText(path, content ?? string.Empty);
        }

        public static string GetTempFolderSafe()
        {
            Directory.CreateDirectory(FileUtility.TempFolder);
            return FileUtility.TempFolder;
        }

        public static void CopyFile(string path, string newPath, bool overwrite)
        {
            var folder = Path.GetDirectoryName(newPath);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.Copy(path, newPath, overwrite);
        }

        /// <summary>
        /// CopyFile that answers false instead of throwing.
        /// </summary>
        public static bool Copy(string path, string newPath, bool overwrite)
        {
            try
            {
                CopyFile(path, newPath, overwrite);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<string> GetAllFiles(string folder)
        {
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).ToList()
                : new List<string>();
        }

        public static void RenameWithOverwrite(string path, string newPath)
        {
            if (File.Exists(newPath))
                File.Delete(newPath);
            File.Move(path, newPath);
        }

        private static SqlObjClass GetObjectClass(string folder)
        {
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                var className = objClass.ToString();
                if (string.Equals(className, folder, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(className.ToPlural(), folder, StringComparison.OrdinalIgnoreCase))
                    return objClass;
            }

            return SqlObjClass.Unknown;
        }

        private static bool IsHex(char c)
        {
            return Uri.IsHexDigit(c);
        }
    }
}
