using System;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base
{
    using System;
    using System.IO;
    using System.Text;
    using Common.Documenter.Classes.Objects.Ssrs.Interfaces;
    using Enums;
    using global::SelsaRen.Common.Documenter.Classes.Options;
    using Helpers; 
    using SB = System.Text.StringBuilder;

    /// <summary>
    /// The root object for all SSRS items. This is used to
    /// identify the type of object being needed through checking.
    /// </summary>
    [Serializable]
    public abstract class SsrsItem : IDocumentableSsrsItem
    {
        #region Constructor(s)

        /// <summary>
        /// Constructs an SSRS item from the Native agent type.
        /// </summary>
        /// <param name="type">The type of object.</param>
        /// <param name="parent">The parent <see cref="SsrsInstance"/>.</param>
        /// <param name="itemUri">The URI of the item.</param>
        protected SsrsItem(SsrsItemType type, SsrsInstance parent, string itemUri)
        {
            this.ItemType = type;
            this.Parent = parent;
            this.ItemUri = itemUri;
        }

        /// <summary>
        /// Constructs an SSRS item from the SOAP agent type.
        /// </summary>
        /// <param name="type">The type of object.</param>
        /// <param name="parent">The parent <see cref="SsrsInstance"/>.</param>
        /// <param name="serverUrl">The server URL.</param>
        /// <param name="serverFolder">The SSRS folder.</param>
        /// <param name="userName">The login username.</param>
        /// <param name="password">The login password.</param>
        protected SsrsItem(
            SsrsItemType type, 
            SsrsInstance parent, 
            string serverUrl,
            string serverFolder,
            string userName,
            string password)
        {
            this.ItemType = type;
            this.Parent = parent;
            this.ServerFolder = serverFolder;
            this.ServerUrl = serverUrl;
            this.UserName = userName;
            this.Password = password;
            this.ItemUri = serverUrl;
        }

        /// <summary>
        /// Constructs an SSRS item from the Native agent type.
        /// </summary>
        /// <param name="type">The type of object.</param>
        /// <param name="parent">The parent <see cref="SsrsInstance"/>.</param>
        /// <param name="itemUri">The URI of the item.</param>
        /// <param name="nativeFolder">The folder associated with the item.</param>
        protected SsrsItem(SsrsItemType type, SsrsInstance parent, string itemUri, string nativeFolder)
        {
            this.ItemType = type;
            this.Parent = parent; 
            this.ItemUri = itemUri;
            this.ServerFolder = nativeFolder;
        }

        #endregion Constructor(s)

        #region Class members

        /// <summary>
        /// The item URL.
        /// </summary>
        public string ItemUri { get; private set; }

        /// <summary>
        /// The parent SSRS instance.
        /// </summary>
        public SsrsInstance Parent { get; set; }

        /// <summary>
        /// The password used for connection.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// The server folder.
        /// </summary>
        public string ServerFolder { get; private set; }

        /// <summary>
        /// The server URL.
        /// </summary>
        public string ServerUrl { get; private set; }

        /// <summary>
        /// The username used for connection.
        /// </summary>
        public string UserName { get; private set; }

        /// <summary>
        /// The key used for page name references.
        /// </summary>
        public string DictKey
        {
            get
            {
                // The item URI is the key for page names, so two items with the same URI share one
                // page name.
                return this.ItemUri;
            }
        }

        #endregion Class members

        #region Documentable members

        /// <summary>
        /// Gets the reference URL of an item.
        /// </summary>
        /// <param name="isUrl">The true or false.</param>
        /// <returns>The URL string.</returns>
        public string GetRefer(bool isUrl)
        {
            // SqlObject.GetDelimiter decides the separator, so the same page name becomes either a
            // URL or a file path depending on isUrl.
            char delimiter = SqlObject.GetDelimiter(isUrl);

            SB path = new SB(string.Empty);

            // Add depend folder name
            // NOTE: Will always be "SSRS"
            string fixedName = "SSRS";

            // The folder name is encoded the same way as other documentation file names, so the
            // path matches where the file is written.
            path.Append(DocFiles.EncodeFileName(fixedName));
            path.Append(delimiter);

            // Add object path or page name
            path.Append(PageName);

            return path.ToString();
        }

        /// <summary>
        /// The type of SSRS item.
        /// </summary>
        public SsrsItemType ItemType { get; private set; }

        /// <summary>
        /// The name of the SSRS item.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The unique page name within the overall HTML tree.
        /// </summary>
        public virtual string PageName
        {
            get
            {
                // The page name is worked out once and cached. Later calls return the same name
                // even if Name or Parent change, and a null or empty result is asked for again on
                // the next call.
                if (string.IsNullOrEmpty(m_PageName))
                {
                    // Parent must be set before PageName is first read, or this line throws a
                    // NullReferenceException.
                    m_PageName = this.Parent.GetObjectPageName(this.DictKey, this.Name);
                }

                return m_PageName;
            }
        }

        /// <summary>
        /// The path of the SSRS item.
        /// </summary>
        public string Path
        {
            get
            {
                return this.GetRefer(false);
            }
        }

        /// <summary>
        /// The URL of the SSRS item.
        /// </summary>
        public string Url
        {
            get
            {
                return this.GetRefer(true);
            }
        }

        /// <summary>
        /// Documents the SSRS item.
        /// </summary>
        /// <param name="files">The documentation files.</param>
        /// <param name="docOptions">The generic documentation options.</param>
        /// <param name="statusReporting">The status bar.</param>
        /// <param name="parentNode">The HTML tree.</param>
        /// <param name="index">The index file.</param>
        public abstract void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index);

        #endregion Documentable members

        #region Backing variables

        /// <summary>
        /// The internal holder of the page name.
        /// </summary>
        private string m_PageName = string.Empty;

        #endregion Backing variables
    }
}
