using System;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class representing Database description
    /// </summary>
    public class DbDescription
    {
        #region fields
        /// <summary>
        /// String fields start as empty strings, so an unfilled description reads as empty rather
        /// than null. The setters still accept null.
        /// </summary>
        private string name = string.Empty;
        /// <summary>
        /// Version starts at the SQLVersion70 value as a plain int until a loader assigns it;
        /// nothing here checks that later values are SqlCompatibilityMode members.
        /// </summary>
        private int version = (int)ScriptCompatibilityLevel.Sql70;
        private string collation = string.Empty;
        private string serverName = string.Empty;
        /// <summary>
        /// ServerVersion has the same SQLVersion70 default and is also stored as a raw int, so
        /// unknown server levels pass through unchanged.
        /// </summary>
        private int serverVersion = (int)ScriptCompatibilityLevel.Sql70;
        private string serverCaseSensitivity = string.Empty;
        private string owner = string.Empty;
        /// <summary>
        /// DateTime.MinValue stays here when no creation date was loaded.
        /// </summary>
        private DateTime dateCreated = DateTime.MinValue;
        private int id;
        private bool isCaseInsensitive;
        private bool isCDCEnabled;
        private string defaultLanguage = string.Empty;
        private string defaultFulltextLanguage = string.Empty;
        private bool isNestedTriggersOn;
        private bool isTransformNoiseWordsOn;
        /// <summary>
        /// Zero until set. The setter applies no range check.
        /// </summary>
        private int twoDigitYearCutoff;
        /// <summary>
        /// Starts as CONTAINMENT_NONE. Containment is a free string, so any of the three constants,
        /// or any other text, can be assigned.
        /// </summary>
        private string containment = CONTAINMENT_NONE;
        private FileStreamNonTransactedAccessLevel fileStreamNonTransactedAccessLevel = FileStreamNonTransactedAccessLevel.Unspecified;
        private string fileStreamDirectoryName = string.Empty;
        private bool isRDS = false;
        private bool m_isChangeTracking;
        private bool m_isFulltextSearch;
        /// <summary>
        /// Kept as a byte rather than a bool, so values other than 0 and 1 survive a round trip
        /// unchanged.
        /// </summary>
        private byte m_isAutoCleanupOn;
        private int m_retentionPeriod;
        /// <summary>
        /// Raw unit code for RetentionPeriod. It is stored as given and not interpreted in this
        /// class.
        /// </summary>
        private byte m_retentionPeriodUnits;
        #endregion fields

        #region public properties
        /// <summary>
        /// Expected values for Containment. The property setter does not enforce them.
        /// </summary>
        public const string CONTAINMENT_NONE = "NONE";
        public const string CONTAINMENT_PARTIAL = "PARTIAL";
        public const string CONTAINMENT_FULL = "FULL";

        /// <summary>
        /// Gets or sets the database identifier
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Gets or sets the database name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Gets or sets the database version
        /// </summary>
        public int Version
        {
            get { return version; }
            set { version = value; }
        }
        /// <summary>
        /// Gets or sets the database collation
        /// </summary>
        public string Collation
        {
            get { return collation; }
            set { collation = value; }
        }
        /// <summary>
        /// Gets or sets the SQL Server name
        /// </summary>
        public string ServerName
        {
            get { return serverName; }
            set { serverName = value; }
        }
        /// <summary>
        /// Gets or sets the SQL Server version
        /// </summary>
        /// <remarks>See <see cref="SqlCompatibilityMode"/> for known values</remarks>
        public int ServerVersion
        {
            get { return serverVersion; }
            set { serverVersion = value; }
        }
        /// <summary>
        /// Gets or sets the SQL Server case sensitivity
        /// </summary>
        public string ServerCaseSensitivity
        {
            get { return serverCaseSensitivity; }
            set { serverCaseSensitivity = value; }
        }
        /// <summary>
        /// Gets or sets the database owner
        /// </summary>
        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }
        /// <summary>
        /// Gets or sets the date created
        /// </summary>
        public DateTime DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value; }
        }
        /// <summary>
        /// Gets or sets if SQL Server is case insensitive
        /// </summary>
        public bool IsCaseInsensitive
        {
            get { return isCaseInsensitive; }
            set { isCaseInsensitive = value; }
        }
        /// <summary>
        /// Gets or sets if SQL Server is CDC enabled
        /// </summary>
        public bool IsCDCEnabled
        {
            get { return isCDCEnabled; }
            set { isCDCEnabled = value; }
        }
        /// <summary>
        /// Gets or sets the database default language
        /// </summary>
        public string DefaultLanguage
        {
            get { return defaultLanguage; }
            set { defaultLanguage = value; }
        }
        /// <summary>
        /// Gets or sets the database default full-text language
        /// </summary>
        public string DefaultFulltextLanguage
        {
            get { return defaultFulltextLanguage; }
            set { defaultFulltextLanguage = value; }
        }
        /// <summary>
        /// Gets or sets if the database has nested triggers on
        /// </summary>
        public bool IsNestedTriggersOn
        {
            get { return isNestedTriggersOn; }
            set { isNestedTriggersOn = value; }
        }
        /// <summary>
        /// Gets or sets if the database has transform noise words on
        /// </summary>
        public bool IsTransformNoiseWordsOn
        {
            get { return isTransformNoiseWordsOn; }
            set { isTransformNoiseWordsOn = value; }
        }
        /// <summary>
        /// Gets or sets the database two digit year cutoff
        /// </summary>
        public int TwoDigitYearCutoff
        {
            get { return twoDigitYearCutoff; }
            set { twoDigitYearCutoff = value; }
        }
        /// <summary>
        /// Gets or sets the database containment level
        /// </summary>
        public string Containment
        {
            get { return containment; }
            set { containment = value; }
        }
        public FileStreamNonTransactedAccessLevel FileStreamNonTransactedAccessLevel
        {
            get { return fileStreamNonTransactedAccessLevel; }
            set { fileStreamNonTransactedAccessLevel = value; }
        }
        public string FileStreamDirectoryName
        {
            get { return fileStreamDirectoryName; }
            set { fileStreamDirectoryName = value; }
        }
        /// <summary>
        /// Gets or sets if the database is on RDS instance
        /// </summary>
        public bool IsRDS
        {
            get { return isRDS; }
            set { isRDS = value; }
        }
        public bool IsChangeTracking
        {
            get { return m_isChangeTracking; }
            set { m_isChangeTracking = value; }
        }
        public bool IsFulltextSearch
        {
            get { return m_isFulltextSearch; }
            set { m_isFulltextSearch = value; }
        }
        public byte IsAutoCleanupOn
        {
            get { return m_isAutoCleanupOn; }
            set { m_isAutoCleanupOn = value; }
        }
        public int RetentionPeriod
        {
            get { return m_retentionPeriod; }
            set { m_retentionPeriod = value; }
        }
        public byte RetentionPeriodUnits
        {
            get { return m_retentionPeriodUnits; }
            set { m_retentionPeriodUnits = value; }
        }
        #endregion public properties
    }
}
