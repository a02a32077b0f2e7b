using System;

namespace SelsaRen.Common.SyncScriptBuilder
{
    /// <summary>
    /// Class that represents the parsing options.
    /// </summary>
    public class ParseOptions
    {
        #region Private Enums, Constants, Fields

        #endregion

        #region Public Enums, Constants

        /// <summary>
        /// Used as the default value of the constructor's version parameter, so it has to stay a
        /// compile-time constant.
        /// </summary>
        public const SqlServerVersion DEFAULT_VERSION = SqlServerVersion.Sql2012;

        #endregion

        #region Public Properties

        /// <summary>
        /// Current database name
        /// </summary>
        public string DefaultDatabase { get; private set; }

        /// <summary>
        /// Current schema name
        /// </summary>
        public string DefaultSchema { get; private set; }

        /// <summary>
        /// SQL Server dialect to parse with. It can only be set through the constructor and stays
        /// fixed afterwards.
        /// </summary>
        public SqlServerVersion RequiredSqlVersion { get; private set; }

        #endregion

        #region Static Methods

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor with all required parameters.
        /// </summary>
        /// <param name="defaultDatabase">Current database name</param>
        /// <param name="defaultSchema">Current schema name</param>
        /// <param name="requiredSqlVersion">Which Sql Server dialest to use</param>
        public ParseOptions(string defaultDatabase, string defaultSchema, SqlServerVersion requiredSqlVersion = DEFAULT_VERSION)
        {
            // Null names are rejected, but an empty string is accepted and stored unchanged.
            if (defaultDatabase == null)
                throw new ArgumentNullException("defaultDatabase");

            if (defaultSchema == null)
                throw new ArgumentNullException("defaultSchema");

            this.DefaultDatabase = defaultDatabase;
            this.DefaultSchema = defaultSchema;
            // If no version is passed, DEFAULT_VERSION (Sql2012) applies.
            RequiredSqlVersion = requiredSqlVersion;
        }

        #endregion
    }
}
