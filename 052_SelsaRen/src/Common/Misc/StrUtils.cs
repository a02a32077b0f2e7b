/*
 * Static string helpers for checking and cleaning file names, writing text as UTF-16,
 * pretty-printing XML, splitting a command line into program and arguments, escaping XML special
 * characters and finding a string in an array. The only shared state is a cached array of invalid
 * file-name characters.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Misc
{
    public static class StrUtils
    {
        /// <summary>
        /// Filled once when the type is first used and read only by MakeValidFileName;
        /// IsValidFilename asks Path for a fresh array on each call.
        /// </summary>
        private static readonly char[] s_invalidChars = Path.GetInvalidFileNameChars();

        /// <summary>
        /// Unlike string.IsNullOrWhiteSpace, a string of spaces counts as having length.
        /// </summary>
        public static bool HasLength(string value)
        {
            return value != null && value.Length > 0;
        }

        /// <summary>
        /// Null, empty or whitespace-only names are rejected first; folder mode tests against the
        /// invalid path characters, which leave out directory separators, so a path such as a\b can
        /// pass.
        /// </summary>
        public static bool IsValidFilename(string name, bool isFolder)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }
            char[] invalid = isFolder ? Path.GetInvalidPathChars() : Path.GetInvalidFileNameChars();
            return name.IndexOfAny(invalid) < 0;
        }

        public static void WriteFileUnicodeString(string fileName, string str)
        {
            // The false argument overwrites any existing file, and Encoding.Unicode writes UTF-16
            // little-endian with a byte order mark.
            using (StreamWriter streamWriter = new StreamWriter(fileName, false, Encoding.Unicode))
            {
                streamWriter.Write(str);
            }
        }

        public static string GetFormattedXml(XmlDocument doc)
        {
            using (var sw = new StringWriter())
            {
                var writer = new XmlTextWriter(sw)
                {
                    Formatting = Formatting.Indented,
                };
                doc.WriteTo(writer);
                // Closing flushes the XmlTextWriter into sw; reading sw before this could return
                // incomplete text.
                writer.Close();
                return sw.ToString();
            }
        }

        public static string MakeValidFileName(string text)
        {
            // Each invalid character becomes an underscore, so on Windows "a:b?.txt" becomes
            // "a_b_.txt"; null or blank input returns "Unknown".
            if (String.IsNullOrWhiteSpace(text)) return "Unknown";
            var sb = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                sb.Append(s_invalidChars.Contains(c) ? '_' : c);
            }
            return sb.Length != 0
                ? sb.ToString()
                : "_";
        }

        /// <summary>
        /// A quoted program keeps the space after the closing quote in the parameters: "C:\p
        /// q\x.exe" -a gives C:\p q\x.exe and " -a". Unquoted input splits at the first space, so
        /// notepad a.txt gives notepad and a.txt. An unclosed quote or blank input returns false
        /// with both outputs empty.
        /// </summary>
        public static bool SplitCmdLine(string cmdLine, out string strProg, out string strParams)
        {
            strProg = string.Empty;
            strParams = string.Empty;
            if (String.IsNullOrEmpty(cmdLine))
                return false;

            var cmd = cmdLine.Trim();
            if (String.IsNullOrEmpty(cmd))
                return false;

            if (cmd[0] == '"')
            {
                var i = cmd.IndexOf('"', 1, cmd.Length - 1);
                if (-1 != i)
                {
                    strProg = cmd.Substring(1, i - 1);
                    i++;
                    strParams = cmd.Substring(i, cmd.Length - i);
                    return true;
                }
            }
            else
            {
                var i = cmd.IndexOf(' ', 1, cmd.Length - 1);
                if (-1 == i)
                {
                    i = cmd.Length;
                }
                strProg = cmd.Substring(0, i);
                i++;
                if (i < cmd.Length)
                    strParams = cmd.Substring(i, cmd.Length - i);
                return true;
            }
            return false;
        }

        public static string XmlEncode(string val)
        {
            var res = string.Empty;
            if (val == null) return res;
            var sb = new System.Text.StringBuilder(val);
            // Ampersand is replaced first so the entities added by later steps are not escaped
            // again; "a<b&c" becomes "a&lt;b&amp;c", and null becomes an empty string.
            sb.Replace("&", "&amp;");
            sb.Replace("<", "&lt;");
            sb.Replace(">", "&gt;");
            sb.Replace("'", "&apos;");
            sb.Replace("\"", "&quot;");
            res = sb.ToString();
            return res;
        }

        /// <summary>
        /// Whether the list holds the string (compared exactly); a null list holds nothing.
        /// </summary>
        public static bool StringInList(string value, string[] list)
        {
            return list != null && System.Array.IndexOf(list, value) >= 0;
        }

    }
}
