/*
 * Wraps a process account and exposes its SecurityIdentifier. The two upgrade flags have public
 * setters, unlike the internal setters used elsewhere here, and carry the Ignore attribute.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security.Principal;
using SelsaRen.Common.SharePointLoader.Code.Core;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class ProcessAccount : BaseMetadata
    {
        internal ProcessAccount(Object acc) : base(acc) { }

        #region Properties
        [ExcludeFromCodeCoverage, Ignore]
        public Boolean NeedsUpgrade { get; set; }
        

        [ExcludeFromCodeCoverage, Ignore]
        public Boolean NeedsUpgradeIncludeChildren { get; set; }


        public SecurityIdentifier SecurityIdentifier { get; internal set; }

        #endregion


    }
}
