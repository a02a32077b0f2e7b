/*
 * Sorts Dependency2 items by building one dotted text key per item and comparing the two keys
 * case-insensitively under the current culture. The key holds the two-digit dependency level, then
 * the quoted server, database, schema and object names. Items on the same level therefore fall
 * into name order, server name first.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Comparer for dependencies.
    /// Typically used for dependency sorting
    /// </summary>
    internal class DepLevelComparer : System.Collections.Generic.IComparer<SelsaRen.Common.Dependency.Dependency2>
    {
        #region IComparer Members

        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">First object to compare</param>
        /// <param name="y">Second objectto compare</param>
        /// <returns>sorted dependencies by <see cref="SelsaRen.Common.Dependency.Dependency2.DependencyLevel"/> and object name</returns>
        public int Compare(SelsaRen.Common.Dependency.Dependency2 x, SelsaRen.Common.Dependency.Dependency2 y)
        {
            // The level is padded to two digits, so level 2 becomes "02" and sorts before "10".
            // Without the padding, "10" would sort before "2" as text.
            string xComp = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}.{3}.{4}",
                                        x.DependencyLevel.ToString("00", CultureInfo.InvariantCulture),
                                        x.QuotedServerName,
                                        x.QuotedDatabaseName,
                                        x.QuotedSchemaName,
                                        x.QuotedObjectName);
            string yComp = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}.{3}.{4}",
                                        y.DependencyLevel.ToString("00", CultureInfo.InvariantCulture),
                                        y.QuotedServerName,
                                        y.QuotedDatabaseName,
                                        y.QuotedSchemaName,
                                        y.QuotedObjectName);

            // The comparison ignores case, so two dependencies whose keys differ only in letter
            // case compare as equal and return 0.
            return string.Compare(xComp, yComp, StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion
    }
}
