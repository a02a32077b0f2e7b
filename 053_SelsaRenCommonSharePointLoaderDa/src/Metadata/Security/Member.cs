/*
 * Abstract base for security members; it adds only an integer ID to BaseMetadata, and Principal
 * derives from it.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public abstract class Member : BaseMetadata
    {
        internal Member(object spObject) : base(spObject) { }

        #region Properties
        public int ID { get; internal set; }

        #endregion


    }
}
