#region using directives

using System;

using SelsaRen.Common.SharePointLoader.Data.Metadata;

using Microsoft.SharePoint.Administration;

#endregion



namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    /// <summary>
    /// Contains the UserSettingsProvider class.
    /// </summary>
    public class UserSettingsProvider : BaseMetadata
    {
        #region publics

        /// <summary>
        /// Gets the DisplayName.
        /// </summary>
        /// <value>The DisplayName.</value>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets the provider identifier.
        /// </summary>
        /// <value>The provider identifier.</value>
        public Guid ProviderIdentifier { get; internal set; }

        #endregion

        #region constructors

        /// <summary>
        /// Passes the server object to BaseMetadata, which copies same-named public properties such
        /// as DisplayName, Name and ProviderIdentifier; a null object leaves every property at its
        /// default and the lists empty.
        /// </summary>
        internal UserSettingsProvider(object spObject)
            :
            base(spObject)
        {
        }

        #endregion
    }

}
