#region using directives

using System;
using System.ServiceModel;

using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;

#endregion


namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    /// <summary>
    /// Contains the WcfServiceSettings class.
    /// </summary>
    public class WcfServiceSettings : AutoSerializingBaseItem
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WcfServiceSettings"/> class.
        /// </summary>
        /// <param name="spObject">The SP object.</param>
        public WcfServiceSettings(object spObject)
            : base(spObject)
        {
        }

        #endregion

        #region publics

        /// <summary>
        /// Gets the close timeout.
        /// </summary>
        /// <value>The close timeout.</value>
        public TimeSpan CloseTimeout { get; internal set; }

        /// <summary>
        /// Gets the size of the max buffer.
        /// </summary>
        /// <value>The size of the max buffer.</value>
        public int MaxBufferSize { get; internal set; }

        /// <summary>
        /// Gets the size of the max received message.
        /// </summary>
        /// <value>The size of the max received message.</value>
        public int MaxReceivedMessageSize { get; internal set; }

        /// <summary>
        /// Gets or sets the message encoding.
        /// </summary>
        /// <value>The message encoding.</value>
        public WSMessageEncoding? MessageEncoding { get; set; }

        /// <summary>
        /// Gets or sets the open timeout.
        /// </summary>
        /// <value>The open timeout.</value>
        public TimeSpan OpenTimeout { get; set; }

        /// <summary>
        /// Gets or sets the size of the reader quotas max array.
        /// </summary>
        /// <value>The size of the reader quotas max array.</value>
        public int ReaderQuotasMaxArrayLength { get; set; }

        /// <summary>
        /// Gets or sets the reader quotas max bytes per read.
        /// </summary>
        /// <value>The reader quotas max bytes per read.</value>
        public int ReaderQuotasMaxBytesPerRead { get; set; }

        /// <summary>
        /// Gets or sets the reader quotas max depth.
        /// </summary>
        /// <value>The reader quotas max depth.</value>
        public int ReaderQuotasMaxDepth { get; set; }

        /// <summary>
        /// Gets or sets the size of the reader quotas max name table char.
        /// </summary>
        /// <value>The size of the reader quotas max name table char.</value>
        public int ReaderQuotasMaxNameTableCharCount { get; set; }

        /// <summary>
        /// Gets or sets the size of the reader quotas max string content.
        /// </summary>
        /// <value>The size of the reader quotas max string content.</value>
        public int ReaderQuotasMaxStringContentLength { get; set; }

        /// <summary>
        /// Gets or sets the receive timeout.
        /// </summary>
        /// <value>The receive timeout.</value>
        public TimeSpan ReceiveTimeout { get; set; }

        /// <summary>
        /// Gets or sets the transfer mode.
        /// </summary>
        /// <value>The transfer mode.</value>
        public TransferMode? TransferMode { get; set; }

        #endregion
    }
}
