/*
 * Walks a directory tree from the constructor. It collects every .htm path into HtmlItems and
 * remembers the one whose path ends with the navigation file name. Other files are deleted unless
 * they have one of the three image extensions. MarkdownConverter reads both results and then drops
 * the navigation entry.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter
{
    public class Files
    {
        public Files(string directory)
        {
            SetFiles(directory);
        }

        public string NavigationFile { get; private set; }
        public List<string> HtmlItems { get; } = new List<string>();

        public void RemoveHtmlItem(string item)
        {
            HtmlItems.Remove(item);
        }

        /// <summary>
        /// Appends rather than resets, so calling it again on a scanned directory adds duplicate
        /// paths; with several navigation matches, the last one found wins.
        /// </summary>
        public void SetFiles(string currentDirectory)
        {
            foreach (string file in Directory.GetFiles(currentDirectory))
            {
                if (IsHtml(file))
                {
                    HtmlItems.Add(file);

                    if (IsNavigationFile(file))
                    {
                        NavigationFile = file;
                    }
                }
                else if (!IsImage(file))
                {
                    File.Delete(file);
                }
            }

            // Emptiness is checked after this level's deletions but before recursing, so a folder
            // emptied only by its subfolders' cleanup is kept.
            if (!Directory.EnumerateFileSystemEntries(currentDirectory).Any())
            {
                Directory.Delete(currentDirectory);
            }
            else
            {
                Directory.GetDirectories(currentDirectory).ToList().ForEach(directory => SetFiles(directory));
            }
        }

        private bool IsHtml(string file)
        {
            return Path.GetExtension(file).Equals(Html.Extension);
        }

        private bool IsImage(string file)
        {
            string extension = Path.GetExtension(file);

            return extension.Equals(Html.GifExtension) ||
                   extension.Equals(Html.JpegExtension) ||
                   extension.Equals(Html.PngExtension);
        }

        private bool IsNavigationFile(string file)
        {
            return file.EndsWith(Html.NavigationFile);
        }
    }
}
