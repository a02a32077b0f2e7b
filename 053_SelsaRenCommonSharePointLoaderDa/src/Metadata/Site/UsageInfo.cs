/*
 * Holds usage counters: bandwidth, discussion storage, hits, storage and visits, each a 64-bit
 * long.
 */
using System;
using SelsaRen.Common.SharePointLoader.Code.Core;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class UsageInfo : BaseMetadata
    {
        #region Constructor
        internal UsageInfo(Object spObject) : base(spObject) { }
        #endregion


        public long Bandwidth { get; internal set; }


        public long DiscussionStorage { get; internal set; }


        public long Hits { get; internal set; }


        /// <summary>
        /// No unit conversion happens here; values are stored as assigned.
        /// </summary>
        public long Storage { get; internal set; }


        public long Visits { get; internal set; }
    }
}
