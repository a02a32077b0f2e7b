/*
 * Base class for metadata objects that also expose a table of upgraded persisted properties;
 * several other metadata types derive from it.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System;
using System.Collections;
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class AutoSerializingBaseItem : BaseMetadata
    {
        #region Constructor
        public AutoSerializingBaseItem(Object spObject) : base(spObject) { }
        #endregion



        #region Properties
        /// <summary>
        /// A Hashtable, so its keys and values are untyped.
        /// </summary>
        public Hashtable UpgradedPersistedProperties { get; internal set; }
        #endregion

    }
}
