namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Thrown when the user doesn't have right to read the database metadata
    /// </summary>
    public sealed class NotEnoughRightsException : System.ApplicationException
    {
        /// <summary>
        /// Creates a new instance of the NotEnoughRightsException
        /// </summary>
        /// <param name="innerException">Inner exception</param>
        public NotEnoughRightsException(System.Exception innerException) : base(string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.CRITICALMETADATAERRORPERMISSIONS), innerException)
        {
        }

        /// <summary>
        /// Creates a new instance of the NotEnoughRightsException
        /// </summary>
        /// <param name="innerException">Inner exception</param>
        /// <param name="userName">Name of the user that was trying database login</param>
        /// <param name="dbName">Name of the database</param>
        public NotEnoughRightsException(System.Exception innerException, string userName, string dbName)
            : base(string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(dbName) ?
                   string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.CRITICALMETADATAERRORPERMISSIONS) :
                   string.Format(System.Globalization.CultureInfo.InvariantCulture, Properties.Resources.CRITICALMETADATAERRORPERMISSIONS1, userName, dbName), innerException)
        {
        }
    }
}
