/*
 * Treats two paths as equal when their text from the last "MigrationScripts" onward matches, and
 * hashes only that same suffix so equal paths share a hash code.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>  
    /// Compare migration script settings - this is non-generic that should be changed in future
    /// </summary>
    class MigrationScriptsComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            int indexOfString = x.LastIndexOf("MigrationScripts", StringComparison.Ordinal);
            // For example, "C:\a\MigrationScripts\x.sql" and "D:\b\MigrationScripts\x.sql" both
            // reduce to "MigrationScripts\x.sql".
            string newStringX = x.Remove(0, indexOfString);

            int indexOfString2 = y.LastIndexOf("MigrationScripts", StringComparison.Ordinal);
            string newStringY = y.Remove(0, indexOfString2);

            return newStringX.Equals(newStringY);
        }

        public int GetHashCode(string obj)
        {
            int indexOfString = obj.LastIndexOf("MigrationScripts", StringComparison.Ordinal);
            string newString = obj.Remove(0, indexOfString);

            return newString.GetHashCode();
        }
    }
}
