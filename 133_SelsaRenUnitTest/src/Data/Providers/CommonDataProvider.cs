using System;
using System.IO;
using SelsaRen.UnitTest.Interfaces.Providers;

namespace SelsaRen.UnitTest.Data.Providers
{
    /// <summary>
    /// Provides a data from common rules.
    /// </summary>
    public class CommonDataProvider : ICommonDataProvider
    {
        internal const string GENERAL_NAME = "SelsaRen";
        internal const string PRODUCT_DIR_NAME = "SelsaRenUnitTest";
        internal const string DIR_TSQLT = "tSQLt";

        /// <summary>
        /// Gets path of binary folder for application.
        /// </summary>
        /// <returns>Full qualified path of binary folder for application.</returns>
        public string GetRootDir()
        {
            // Example: Documents\SelsaRen\SelsaRenUnitTest under the user's Personal folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), GENERAL_NAME, PRODUCT_DIR_NAME);
        }

        /// <summary>
        /// Returns evaluated path of given version
        /// </summary>
        public virtual string EvalTSQLTZipPath(string version)
        {
            // Example: version 1.0.5 gives <root>\tSQLt\1.0.5.zip.
            return Path.Combine(GetRootDir(), DIR_TSQLT, EvalZipNameFromVersion(version));
        }

        /// <summary>
        /// Evaluates tSQLt zip name from version.
        /// </summary>
        /// <param name="version">Version.</param>
        /// <returns>Name of tSQLt zip file.</returns>
        internal static string EvalZipNameFromVersion(string version)
        {
            // The version is used as given, so any characters that are invalid in a file name make
            // the later path invalid.
            return string.Format("{0}.zip", version);
        }
    }
}
