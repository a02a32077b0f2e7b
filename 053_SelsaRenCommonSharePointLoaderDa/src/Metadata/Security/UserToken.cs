/*
 * Holds a user token as a list of bytes, plus whether it belongs to the system account.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class UserToken : BaseMetadata
    {
        #region Constructor
        internal UserToken(object spObject) : base(spObject) { }
        #endregion


        #region Properties
        /// <summary>
        /// Kept as a List&lt;Byte&gt; rather than as an array.
        /// </summary>
        public List<Byte> BinaryToken { get; internal set; }


        public bool IsSystemAccount { get; internal set; }

        #endregion

    }
}
