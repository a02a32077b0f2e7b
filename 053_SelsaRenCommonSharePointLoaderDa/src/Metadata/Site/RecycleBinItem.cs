/*
 * Captures one recycle bin entry: who created it and who deleted it, when, where it lived, and its
 * state, type, size and title.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using Microsoft.SharePoint;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class RecycleBinItem : BaseMetadata
    {
        internal RecycleBinItem(Object spObject) : base(spObject) { }

        #region Properties

        /// <summary>
        /// Author is a resolved User object, while AuthorEmail, AuthorId and AuthorName hold the
        /// same person as flat values. Each is set on its own, so they can differ or be partly
        /// empty. DeletedBy follows the same pattern.
        /// </summary>
        public Data.Metadata.Security.User Author { get; internal set; }


        public String AuthorEmail { get; internal set; }


        public Int32 AuthorId { get; internal set; }


        public String AuthorName { get; internal set; }


        public Data.Metadata.Security.User DeletedBy { get; internal set; }


        public String DeletedByEmail { get; internal set; }


        public Int32 DeletedById { get; internal set; }


        public String DeletedByName { get; internal set; }


        public System.DateTime DeletedDate { get; internal set; }


        public String DirName { get; internal set; }


        public System.Guid ID { get; internal set; }


        public String ImageUrl { get; internal set; }


        public RecycleBinItemState ItemState { get; internal set; }


        public RecycleBinItemType ItemType { get; internal set; }


        public String LeafName { get; internal set; }


        public String ProgId { get; internal set; }


        /// <summary>
        /// An Int64, so sizes above the Int32 range fit.
        /// </summary>
        public Int64 Size { get; internal set; }


        public String Title { get; internal set; }

        /// <summary>
        /// Internal link to the web, carrying Ignore and excluded from coverage.
        /// </summary>
        [ExcludeFromCodeCoverage, Ignore]
        internal WebMetadata Web { get; set; }

        #endregion

    }
}
