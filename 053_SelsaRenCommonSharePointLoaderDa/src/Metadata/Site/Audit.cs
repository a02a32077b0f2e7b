/*
 * Holds audit settings: the configured audit flags, the effective mask and the flag-cache switch.
 */
using System;
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class Audit : BaseMetadata
    {
        internal Audit(object spObject) : base(spObject) { }

        #region Properties
        public AuditMaskType AuditFlags { get; internal set; }


        /// <summary>
        /// A separate AuditMaskType value; this class does not derive it from AuditFlags.
        /// </summary>
        public AuditMaskType EffectiveAuditMask { get; internal set; }


        public System.Boolean UseAuditFlagCache { get; internal set; }

        #endregion
    }
}
