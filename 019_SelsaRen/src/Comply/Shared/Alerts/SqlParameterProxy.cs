using System;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// A wrapper for SqlParameter so we don't have to use this class in the project 
    /// which would require including System.Data.Sql
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SqlParameterProxy
    {
        /// <summary>
        /// Parameter name
        /// </summary>
        public string ParameterName { get; set; }
        /// <summary>
        /// Parameter value
        /// </summary>
        public object ParameterValue { get; set; }

        /// <summary>
        /// Initializes a new instance of the SqlParameterProxy class.
        /// </summary>
        public SqlParameterProxy()
        {
        }

        /// <summary>
        /// Initializes a new instance of the SqlParameterProxy class.
        /// </summary>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="parameterValue">Parameter value</param>
        public SqlParameterProxy(string parameterName, object parameterValue)
        {
            // No validation is done, so both the name and the value may be null.
            ParameterName = parameterName;
            ParameterValue = parameterValue;
        }
    }
}
