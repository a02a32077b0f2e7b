/*
 * Describes one access rule as a metadata object whose allowed rights are typed by the generic
 * parameter T.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class AclAccessRule<T> : BaseMetadata
    {
        #region Constructor
        public AclAccessRule(object spObject) : base(spObject) { }
        #endregion



        #region Properties
        /// <summary>
        /// An untyped internal holder marked Ignore, kept apart from the public, T-typed
        /// AllowedRights.
        /// </summary>
        [Ignore]
        internal object AllowedObjectRights { get; set; }


        public T AllowedRights { get; internal set; }


        public String Description { get; internal set; }


        public String GrantRights { get; internal set; }


        public String Name { get; internal set; }
        #endregion


    }
}
