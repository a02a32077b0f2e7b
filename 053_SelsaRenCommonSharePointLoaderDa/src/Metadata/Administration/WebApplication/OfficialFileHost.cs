/*
 * Describes one official file host: its unique id, file name, URL, explanation text, its
 * OfficialFileAction value and whether it appears on the Send To menu.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication
{
    public class OfficialFileHost : BaseMetadata
    {
        internal OfficialFileHost(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public OfficialFileAction Action
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Explanation
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string OfficialFileName
        {
            get;
            internal set;
        }

        /// <summary>
        /// Kept as Uri, so only a parsed URI, not raw text, can be assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Uri OfficialFileUrl
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool ShowOnSendToMenu
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public Guid UniqueId
        {
            get;
            internal set;
        }
    }
}
