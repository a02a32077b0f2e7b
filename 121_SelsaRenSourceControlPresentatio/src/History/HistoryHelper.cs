/*
 * Appends a repository name to a path, adding a slash only when the path lacks a trailing one:
 * "a/b" or "a/b/" with "r" both give "a/b/r".
 */
using System;
using SelsaRen.Common.UI.Versioning;

namespace SelsaRen.SourceControl.Presentation.History
{
    internal static class HistoryHelper
    {
        internal static string FormatRepo(string fullPath, string repo)
        {
            string result = fullPath;
            // A null or empty repo returns fullPath unchanged.
            if (string.IsNullOrEmpty(repo))
                return result;

            if (fullPath.EndsWith("/"))
                result = fullPath + repo;
            else
                result = fullPath + "/" + repo;

            return result;
        }
    }
}
