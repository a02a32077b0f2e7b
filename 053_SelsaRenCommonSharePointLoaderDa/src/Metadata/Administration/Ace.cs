/*
 * Holds the fields of one access control entry as a metadata object derived from BaseMetadata,
 * with setters internal to the assembly so only its own loading code fills them.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class Ace<T> : BaseMetadata
    {
        #region Constructor
        public Ace(object spObject) : base(spObject) { }
        #endregion



        #region Properties
        public System.Collections.Generic.List<byte> BinaryId { get; internal set; }


        public IdentifierType BinaryIdType { get; internal set; }


        /// <summary>
        /// DenyRightsMask and GrantRightsMask both use T, so the caller picks the mask type once
        /// when closing the generic.
        /// </summary>
        public T DenyRightsMask { get; internal set; }


        public string DisplayName { get; internal set; }


        public string GrantRights { get; internal set; }


        public T GrantRightsMask { get; internal set; }


        public bool IsWindowsAuthenticationMode { get; internal set; }


        public string PrincipalName { get; internal set; }


        /// <summary>
        /// Kept as a byte list, like BinaryId, rather than as a parsed identifier.
        /// </summary>
        public System.Collections.Generic.List<Byte> RawSid { get; internal set; }
        #endregion

    }
}
