/*
 * Wraps resource tracking settings: a list of ResourceTrackingRule wrappers plus a window count
 * and size; only this assembly can construct it or set its values.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class ResourceTrackingSettings : AutoSerializingBaseItem
    {
        #region Constructor

        internal ResourceTrackingSettings(object spObject) : base(spObject)
        {
        }

        #endregion

        #region Properties

        public List<ResourceTrackingRule> Rules { get; internal set; }

        public int WindowCount { get; internal set; }

        public TimeSpan WindowSize { get; internal set; }

        #endregion

        
    }
}
