#region using directives

using System;

#endregion



namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    /// <summary>
    /// Contains the ChangeToken class.
    /// </summary>
    public class ChangeToken : BaseMetadata
    {
        #region publics

        /// <summary>
        /// Gets the scope.
        /// </summary>
        /// <value>The scope.</value>
        public CollectionScope Scope { get; internal set; }

        /// <summary>
        /// Gets the scope id.
        /// </summary>
        /// <value>The scope id.</value>
        public Guid ScopeId { get; internal set; }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the SelsaRen.Common.SharePointLoader.Administration.Data.MetaData.Metadata class.
        /// </summary>
        internal ChangeToken(object spObject)
            :
            base(spObject)
        {
        }

        #endregion
    }

}
