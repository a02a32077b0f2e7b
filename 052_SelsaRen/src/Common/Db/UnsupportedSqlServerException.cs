using System;

using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.Db
{
    /// <summary>
    ///  Define exception which will be thrown when user try to connect to version of SQL Server which current product still doesn't support
    ///  /// </summary>
    public class UnsupportedSqlServerException : Exception
    {
        #region Constants
        private const string UPGRADING_AND_UPDATING_LINK =
        "https://knowledgebase.example/upgrading-and-updating/";
        #endregion Constants
        #region Fields
        private readonly string m_serverVersionName;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Constructor with custom server version name
        /// </summary>
        /// <param name="serverVersionName"></param>
        public UnsupportedSqlServerException(string serverVersionName)
        {
            m_serverVersionName = serverVersionName;
        }
        #endregion Constructors
        /// <summary>
        /// Example: "SQL Server 2019" gives "SQL Server 2019 or higher is not supported".
        /// </summary>
        public override string Message
        {
            get { return m_serverVersionName + " or higher is not supported"; }
        }

        #region Methods
        /// <summary>
        /// Construct message for MessageBox based on the user's product
        /// </summary>
        public string ConstructProductMessage()
        {
            var productName = ProductInfo.Instance.ProductName;

            // Format arguments are the version name, the product name and the upgrade link, in
            // that order, matching the resource string's placeholders.
            return string.Format(GuiStrings.SqlServerNotSupportedOfferUpgrade, m_serverVersionName, productName, UPGRADING_AND_UPDATING_LINK);
        }

        #endregion Methods
    }
}
