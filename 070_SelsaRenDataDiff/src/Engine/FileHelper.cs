/*
 * Provides static string helpers for file names: removing quotes, replacing characters that are
 * not allowed in Windows file names, splitting a full path at its last backslash, and shortening
 * long paths with "..." so they fit in a menu. All work on the text alone and never touch the file
 * system.
 */
using System;
using System.Text;
using System.Windows.Forms;


namespace SelsaRen.DataDiff.Engine
{
    public abstract class FileHelper
    {
        /// <summary>
        /// Trims every leading and trailing double quote, so the text "\"\"x\"" becomes x.
        /// </summary>
        public static string Dequote(string s) => s.Trim('"');

        /// <summary>
        /// Maps each forbidden character to a substitute, e.g. "a:b?" becomes "a-b;". The mapping
        /// can't be reversed, because a substitute such as "-" may already appear in the input.
        /// </summary>
        public static string EncodeFileName(string fileName)
        {
            StringBuilder stringBuilder = new StringBuilder(fileName);
            stringBuilder.Replace(":", "-");
            stringBuilder.Replace(">", "}");
            stringBuilder.Replace("<", "{");
            stringBuilder.Replace(Convert.ToChar(34).ToString(), "'");
            stringBuilder.Replace("\\", "@");
            stringBuilder.Replace("/", "&");
            stringBuilder.Replace("|", "^");
            stringBuilder.Replace("*", "%");
            stringBuilder.Replace("?", ";");
            return stringBuilder.ToString();
        }

        public static string ExtractFileName(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
                return string.Empty;
            int lastIndex = fullFileName.Length - 1;
            // Searches backwards from the last char over lastIndex chars, so index 0 is never
            // examined: "C:\dir\f.txt" gives "f.txt", but "\a" comes back whole.
            int startIndex = fullFileName.LastIndexOf("\\", lastIndex, lastIndex);
            return startIndex == -1 ? fullFileName : fullFileName.Substring(startIndex + 1, fullFileName.Length - startIndex - 1);
        }

        public static string ExtractFilePath(string fullFileName)
        {
            if (string.IsNullOrEmpty(fullFileName))
                return string.Empty;
            int lastIndex = fullFileName.Length - 1;
            int length = fullFileName.LastIndexOf("\\", lastIndex, lastIndex);
            return length == -1 ? string.Empty : fullFileName.Substring(0, length);
        }

        public static string GetFilePathForMenu(string filePath) => FileHelper.GetFilePathForMenu(filePath, 50);

        /// <summary>
        /// Keeps the first segment and the file name, then fills in segments from the left and then
        /// from the right around "...\". "C:\a\bbbbbbbbbb\cccccccccc\file.txt" with maxLength 20
        /// becomes "C:\a\...\file.txt". The result can still exceed maxLength when the first
        /// segment and the file name alone are longer.
        /// </summary>
        public static string GetFilePathForMenu(string filePath, int maxLength)
        {
            if (maxLength < 1)
                throw new ArgumentException("Parameter must be greater than 0.", nameof(maxLength));
            if (string.IsNullOrEmpty(filePath))
                return string.Empty;
            if (filePath.Length <= maxLength)
                return filePath;
            string[] strArray = filePath.Split('\\');
            if (strArray.Length <= 1)
                return filePath;
            StringBuilder stringBuilder = new StringBuilder();
            int length = strArray[strArray.Length - 1].Length;
            stringBuilder.Append(strArray[0]);
            stringBuilder.Append('\\');
            int index1 = strArray.Length - 1;
            for (int index2 = 1; index2 < strArray.Length - 1; ++index2)
            {
                // The 5 reserves room for the "...\" marker. On the first segment that doesn't
                // fit, index1 records it; if every segment fits, index1 stays at the last index
                // and no marker is added.
                if (stringBuilder.Length + strArray[index2].Length + 5 + length < maxLength)
                {
                    stringBuilder.Append(strArray[index2]);
                    stringBuilder.Append('\\');
                }
                else
                {
                    index1 = index2;
                    break;
                }
            }
            if (index1 <= strArray.Length - 2)
            {
                stringBuilder.Append("...\\");
                int insertIndex = stringBuilder.Length;
                // Walks from the segment before the file name back toward index1 and inserts each
                // one at the same position, just after "...\", so the segments stay in their
                // original order.
                for (int index3 = strArray.Length - 2; index3 > index1; --index3)
                {
                    if (stringBuilder.Length + strArray[index3].Length + 1 + length >= maxLength)
                        break;
                    stringBuilder.Insert(insertIndex, '\\');
                    stringBuilder.Insert(insertIndex, strArray[index3]);
                }
            }
            stringBuilder.Append(strArray[strArray.Length - 1]);
            return stringBuilder.ToString();
        }
    }
}
