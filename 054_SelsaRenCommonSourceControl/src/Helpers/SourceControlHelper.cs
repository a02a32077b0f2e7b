/*
 * Finds items in a source-control item tree by repository path, writes that tree to the trace log,
 * and checks file paths before they are added. The public Find overloads fill in defaults and pass
 * to an internal Find, which walks a list of items by case-insensitive prefix and goes into
 * folders either through their own item lists (local search) or through the folder's own Find.
 * CheckAddingFiles switches the process current directory to localPath while it resolves paths, so
 * relative paths resolve against it, then restores the old directory. SetCurrentDirectory and
 * GetFullPath wrap framework exceptions in FileSystemException, and CheckAddingFiles records those
 * in its response instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using NotSupportedException = System.NotSupportedException;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Properties;
using System.Security;

namespace SelsaRen.Common.SourceControl.Helpers
{
    /// <summary>
    /// Useful helpers form source controlling
    /// </summary>
    public class SourceControlHelper
    {
        public static Interfaces.ISourceControlItem Find(
            string path,
            string repositoryPath,
            ISourceControlItemList items)
        {
            // Defaults to searching subtrees.
            return Find(path, repositoryPath, items, true);
        }

        public static Interfaces.ISourceControlItem Find(
            string path,
            string repositoryPath,
            ISourceControlItemList items,
            bool isSearchInSubTrees)
        {
            // Defaults to the non-local search, where each matching folder is searched through its
            // own Find.
            return Find(path, repositoryPath, items, isSearchInSubTrees, false);
        }

        /// <summary>
        /// Checks if item is root
        /// </summary>
        /// <param name="item">item that should be tested</param>
        /// <returns>true if item is root, otherwise false</returns>
        public static bool IsRoot(ISourceControlItem item)
        {
            if (item == null)
                throw new InvalidArgumentException(Resources.ITEMISNULL);
            // An obsoleted item counts as a root even when it still has a parent.
            return item.IsObsoleted || item.Parent == null;
        }

        /// <summary>
        /// It prints tree structure to log file
        /// </summary>
        /// <param name="root">first element (usually root) in tree</param>
        public static void PrintTree(ISourceControlItem root)
        {
            Logger.Trace("Print tree for '{0}'", root.RepositoryPath);
            Logger.Trace(PrintItems(0, root));
        }

        public static ISourceControlResponse CheckAddingFiles(
            IEnumerable<string> filesPaths,
            string localPath,
            out List<string> validPaths,
            bool checkDuplicatePaths)
        {
            // validPaths is always assigned, even when every path fails, so callers can read it
            // after any outcome.
            SourceControlResponse response = new SourceControlResponse();
            validPaths = new List<string>();

            // StringDictionary stores keys in lower case, so two paths that differ only in case
            // count as duplicates.
            StringDictionary pathsToCheck = new StringDictionary();
            // Set only when this call created localPath, so a folder that already existed is never
            // deleted at the end.
            bool removeTemporaryCreated = false;
            try
            {
                string buffer = null;
                if (!string.IsNullOrEmpty(localPath))
                {
                    if (!Directory.Exists(localPath))
                    {
                        IOHelper.CreateDirectory(localPath);
                        removeTemporaryCreated = true;
                    }
                    // buffer keeps the previous current directory so it can be restored after the
                    // loop.
                    buffer = SetCurrentDirectory(localPath);
                }

                foreach (string filePath in filesPaths)
                {
                    // Bad entries are recorded as errors and skipped; the remaining paths are
                    // still checked.
                    if (string.IsNullOrEmpty(filePath) || !PathHelper.IsValidPath(filePath))
                    {
                        response.AddError(Resources.COULDNTADDFILE2,
                                          string.Format(CultureInfo.InvariantCulture, Resources.INVALIDFILEPATH,
                                                        filePath ?? string.Empty));
                        continue;
                    }

                    // With no localPath, a relative path would resolve against whatever the
                    // process current directory is, so it is rejected.
                    if (string.IsNullOrEmpty(localPath) && !Path.IsPathRooted(filePath))
                    {
                        response.AddError(Resources.COULDNTADDFILE2, Resources.ERRORRELATIVEPATHSNOTPERMITTED);
                        continue;
                    }

                    string path;
                    try
                    {
                        // Resolves relative paths against the current directory, which is
                        // localPath here; for example, localPath C:\work and "a.txt" give
                        // C:\work\a.txt.
                        path = GetFullPath(filePath);
                    }
                    catch (FileSystemException ex)
                    {
                        response.AddError(Resources.COULDNTADDFILE2, ex.Message);
                        continue;
                    }

                    if (checkDuplicatePaths)
                    {
                        // A path outside localPath is keyed as localPath plus its file name. For
                        // example, with localPath C:\work, D:\x\a.txt and E:\y\a.txt both map to
                        // C:\work\a.txt, so the second one is reported as a duplicate.
                        string relatedPath =
                            string.IsNullOrEmpty(localPath) || PathHelper.StartWith(path, localPath,
                                                                                    PathNormalizeType.LocalDelimiter |
                                                                                    PathNormalizeType.AllTrim)
                                ? path
                                : PathHelper.Combine(localPath, Path.GetFileName(path),
                                                     PathNormalizeType.LocalDelimiter | PathNormalizeType.AllTrim);

                        if (pathsToCheck.ContainsKey(relatedPath))
                        {
                            response.AddError(Resources.COULDNTADDFILE2,
                                              string.Format(CultureInfo.InvariantCulture,
                                                            Resources.FILEPATHALREAYPROCESSED, path));
                            continue;
                        }
                        pathsToCheck.Add(relatedPath, null);
                    }

                    // Holds the full path, not the relatedPath key used for the duplicate check.
                    validPaths.Add(path);
                }

                if (!string.IsNullOrEmpty(localPath))
                {
                    // Restores the directory saved before the loop, then removes a localPath that
                    // was created only for this check.
                    SetCurrentDirectory(buffer);
                    if (removeTemporaryCreated)
                    {
                        IOHelper.DeleteDirectory(localPath);
                    }
                }
            }
            catch (FileSystemException ex)
            {
                // A FileSystemException from creating, switching or deleting directories ends the
                // check; paths already accepted stay in validPaths.
                response.AddError(Resources.COULDNTCHECKADDINGFILES, ex.Message);
                return response;
            }

            return response;
        }

        internal static Interfaces.ISourceControlItem Find(
            string path,
            string repositoryPath,
            ISourceControlItemList items,
            bool isSearchInSubTrees,
            bool isLocalSearch)
        {
            Logger.Trace(string.Format(Resources.LOGGERFINDCALL, repositoryPath, path));

            // This is a plain prefix test with no delimiter check, so "/repo/ab" counts as lying
            // under "/repo/a".
            if (StringHelper.StartWithIgnoreCase(path, repositoryPath))
            {
                foreach (Interfaces.ISourceControlItem item in items)
                {
                    // Only items whose path is a prefix of the searched path can contain it. The
                    // first exact match is returned; otherwise matching folders are searched in
                    // list order.
                    if (StringHelper.StartWithIgnoreCase(path, item.RepositoryPath))
                    {
                        if (StringHelper.CompareIgnoreCase(path, item.RepositoryPath))
                        {
                            Logger.Trace(string.Format(Resources.LOGGERFOUND, path, repositoryPath));
                            return item;
                        }

                        ISourceControlFolder folder = item as ISourceControlFolder;
                        // When subtree search is off, only the direct items are compared.
                        if (folder != null && isSearchInSubTrees)
                        {
                            // A null result from one folder lets the loop try later sibling items
                            // whose path is also a prefix.
                            ISourceControlItem find = Find(path, folder, isSearchInSubTrees, isLocalSearch);
                            if (find != null)
                                return find;
                        }
                    }
                }
            }
            Logger.Trace(string.Format(Resources.LOGGERNOTFOUND, path, repositoryPath));
            return null;
        }

        internal static Interfaces.ISourceControlItem Find(
            string path,
            ISourceControlFolder folder,
            bool isSearchInSubTrees,
            bool isLocalSearch)
        {
            if (isLocalSearch)
            {
                // Local search needs a SourceControlItem to read its item list; any other folder
                // type gives null instead of a remote lookup.
                SourceControlItem sourceControlItem = folder as SourceControlItem;

                if (sourceControlItem == null || sourceControlItem.GetItems() == null)
                    return null;

                // isLocalSearch stays true, so the whole descent reads only item lists already
                // held in memory.
                return Find(path, folder.RepositoryPath, sourceControlItem.GetItems(), isSearchInSubTrees, true);
            }
            else
                return folder.Find(path);
        }

        /// <summary>
        /// Used internally as helper method to PrintTree
        /// </summary>
        /// <param name="level">tree level</param>
        /// <param name="item">current item</param>
        /// <returns>printable tree structure</returns>
        private static string PrintItems(int level, ISourceControlItem item)
        {
            // Builds the text depth-first; each child is printed with level plus one before the
            // next sibling.
            StringBuilder buffer = new StringBuilder();
            buffer.AppendFormat("Item level is {0}{1}", level, Environment.NewLine);
            // Format index 2 is IsObsoleted, placed before the newline at index 1.
            buffer.AppendFormat("Item: {0} - '{2}'{1}", item.RepositoryPath, Environment.NewLine,
                                item.IsObsoleted);
            ISourceControlFolder folder = item as ISourceControlFolder;
            if (folder != null)
                foreach (ISourceControlItem child in folder.Items)
                {
                    // Null children are reported in the text instead of being recursed into.
                    if (child == null)
                        buffer.AppendFormat("Detected NULL item at {0} level. Parent : '{1}'", level,
                                            item.RepositoryPath);
                    else
                        buffer.Append(PrintItems(level + 1, child));
                }
            return buffer.ToString();
        }

        private static string SetCurrentDirectory(string path)
        {
            string buffer = null;

            Exception ex = null;
            try
            {
                // The old directory is read before it is changed, so the caller can pass it back
                // later to restore it.
                buffer = Environment.CurrentDirectory;
                Environment.CurrentDirectory = path;
            }
            catch (ArgumentException argumentException)
            {
                ex = argumentException;
            }
            catch (IOException ioException)
            {
                ex = ioException;
            }
            catch (SecurityException securityException)
            {
                ex = securityException;
            }

            if (ex != null)
            {
                // Only argument, IO and security failures are wrapped; other exceptions pass
                // through unchanged.
                throw new FileSystemException(Resources.CANTGETSETCURRENTDIRECTORY, ex);
            }

            return buffer;
        }

        internal static string GetFullPath(string path)
        {
            string fullPath = null;

            Exception ex = null;
            try
            {
                // Resolves against the process current directory, which CheckAddingFiles has
                // already set to localPath.
                fullPath = Path.GetFullPath(path);
            }
            catch (ArgumentException argumentException)
            {
                ex = argumentException;
            }
            catch (SecurityException securityException)
            {
                ex = securityException;
            }
            catch (NotSupportedException notSupportedException)
            {
                ex = notSupportedException;
            }
            catch (PathTooLongException pathTooLongException)
            {
                ex = pathTooLongException;
            }

            if (ex != null)
            {
                throw new FileSystemException(Resources.CANTGETFULLPATH, ex);
            }

            return fullPath;
        }
    }
}
