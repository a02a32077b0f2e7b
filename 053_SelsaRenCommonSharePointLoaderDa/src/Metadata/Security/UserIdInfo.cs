/*
 * Holds a user's name identifier and the issuer of that identifier, both strings set through
 * internal setters by code in this assembly.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Security
{
    public class UserIdInfo : BaseMetadata
    {
        #region Constructor
        internal UserIdInfo(Object spObject) : base(spObject) { }
        #endregion

        #region Properties
        public String NameId { get; internal set; }


        public String NameIdIssuer { get; internal set; }

        #endregion
    }
}
