using System;
using System.Globalization;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Exception which occurs if increasing compatibility level is needed
    /// </summary>
    public sealed class IncreaseCompatibilityLevelException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IncreaseCompatibilityLevelException"/> class.
        /// </summary>
        /// <param name="innerException">The inner exception</param>
        public IncreaseCompatibilityLevelException(Exception innerException): base(Resources.CRITICALMETADATAERRORCOMPATIBILITY, innerException)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IncreaseCompatibilityLevelException"/> class.
        /// </summary>
        /// <param name="innerException">The inner exception</param>
        /// <param name="dbName">Database name</param>
        public IncreaseCompatibilityLevelException(Exception innerException, string dbName) : base(string.Format(CultureInfo.InvariantCulture, Resources.CRITICALMETADATAERRORCOMPATIBILITY1, dbName), innerException)
        {
        }
    }
}
