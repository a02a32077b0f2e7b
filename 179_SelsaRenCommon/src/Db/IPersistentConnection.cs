using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Interface IPersistentConnection
    /// </summary>
    [Obsolete]
    public interface IPersistentConnection : IDatabaseInfo
    {
        /// <summary>
        /// Gets or sets the name of the connection.
        /// </summary>
        string ConnectionName { get; set; }
    }
}
