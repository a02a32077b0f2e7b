#region using directives

using System;

using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;

#endregion



namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    /// <summary>
    /// Version bounds read from the server object by the base class; null bounds are kept as null
    /// because null values are never converted.
    /// </summary>
    public class ClientVersionBlockingRule : AutoSerializingBaseItem
    {
        #region publics

        /// <summary>
        /// Gets the lower bound version.
        /// </summary>
        /// <value>The lower bound version.</value>
        public Version LowerBoundVersion { get; internal set; }

        /// <summary>
        /// Gets the upper bound version.
        /// </summary>
        /// <value>The upper bound version.</value>
        public Version UpperBoundVersion { get; internal set; }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientVersionBlockingRule"/> class.
        /// </summary>
        /// <param name="spObject">The SP object.</param>
        public ClientVersionBlockingRule(object spObject)
            : base(spObject)
        {
        }

        #endregion
    }

}
