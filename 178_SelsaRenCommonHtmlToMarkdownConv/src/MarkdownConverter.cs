using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using SelsaRen.Common.HtmlToMarkdownConverter.NavigationEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter
{
    public class MarkdownConverter
    {
        private static Dictionary<string, string> m_converted = new Dictionary<string, string>();

        /// <summary>
        /// Returns false on any exception, leaving whatever files were already written or deleted
        /// in place.
        /// </summary>
        public static bool Convert(string directory)
        {
            try
            {
                // grab all doc files from target directory
                Files files = new Files(directory);

                // construct navigation
                Navigation navigation = new Navigation(files.NavigationFile);

                // navigation.html does not need to be converted
                File.Delete(files.NavigationFile);
                // Removal must precede the loop, otherwise the deleted navigation file would be
                // converted.
                files.HtmlItems.Remove(files.NavigationFile);

                // foreach each html document, that is not the navigation part, convert it to markdown
                // also substitute links 
                foreach (string path in files.HtmlItems)
                {
                    // index page needs to be created from the navigation node
                    if (path.Equals(directory + Html.IndexFile))
                    {
                        using (StreamWriter streamWriter = File.CreateText(Path.ChangeExtension(path, Markdown.Extension)))
                        {
                            streamWriter.Write(navigation.Index);
                        }
                    }
                    else
                    {
                        // Additions and removals both take the lock.
                        lock (m_converted)
                        {
                            m_converted.Add(path, new Document(path, directory, navigation).ToString());
                        }

                        // Written before the next page is converted, so the entry just added is the
                        // one written and a failed write ends the run with false.
                        Write();
                    }

                    // delete only files after writing has been scheduled
                    File.Delete(path);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The count is read outside the lock; with one call per added entry it is expected to be
        /// positive.
        /// </summary>
        private static void Write()
        {
            if (m_converted.Count > 0)
            {
                KeyValuePair<string, string> kvp;

                lock (m_converted)
                {
                    kvp = m_converted.First();

                    // delete written markdown from converted dictionary
                    m_converted.Remove(kvp.Key);
                }

                // create converted markdown
                using (StreamWriter streamWriter = File.CreateText(Path.ChangeExtension(kvp.Key, Markdown.Extension)))
                {
                    streamWriter.Write(kvp.Value);
                }
            }
        }
    }
}
