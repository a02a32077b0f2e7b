using System;
using SelsaRen.Engine;
using System.Runtime.Serialization;

namespace SelsaRen.Backup
{
    /// <summary>
    /// Thrown when backup or restore cannot access backup source or destination
    /// </summary>
    [Serializable()]
    public sealed class CannotAccessDataSourceException : BackupException
    {
        /// <summary>
        /// Indicates name of the backup source
        /// </summary>
        private string m_sourceName;

        /// <summary>
        /// Type of backup source
        /// </summary>
        private DataSourceType m_sourceType;

        /// <summary>
        /// Gets name of the database you tried access
        /// </summary>
        public string SourceName
        {
            // Null unless the instance came from the constructor taking a message, type and name,
            // since only that constructor assigns this field.
            get { return m_sourceName; }
        }

        /// <summary>
        /// Gets type of the backup source you tried access
        /// </summary>
        public DataSourceType SourceType
        {
            // Holds the enum's default value unless the message, type and name constructor set it.
            get { return m_sourceType; }
        }

        #region Protected Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="CannotAccessDataSourceException"/> class with serialized data. 
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
        protected CannotAccessDataSourceException(System.Runtime.Serialization.SerializationInfo info,
         System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Internal Constructors
        /// <summary>
        /// Initializes a new instance of the CannotAccessDataSourceException  class
        /// </summary>
        /// <param name="message">Verbal description of the problem</param>
        /// <param name="sourceType">Type of the backup source</param>
        /// <param name="sourceName">Backup source name</param>
        internal CannotAccessDataSourceException(string message, DataSourceType sourceType, string sourceName)
            : base(message)
        {
            // Stored as given with no null or empty check, so callers may pass null.
            m_sourceName = sourceName;
            m_sourceType = sourceType;
        }
        #endregion

        #region Native Constructors

        /// <summary>
        /// Sets neither field, so SourceName stays null and SourceType keeps its default value.
        /// </summary>
        internal unsafe CannotAccessDataSourceException(std.basic_string* message) : base(message)
        {

        }
        #endregion
    }
}
