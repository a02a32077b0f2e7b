/*
 * Wraps one time zone with its description, a numeric ID and a TimeZoneInformation that holds its
 * biases and daylight dates; the constructor is internal to this assembly.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Language
{
    public class TimeZone : BaseMetadata
    {
        #region Constructor

        internal TimeZone(object spObject) : base (spObject)
        {
        }

        #endregion

        #region Properties

        public string Description { get; internal set; }

        public ushort ID { get; internal set; }

        public TimeZoneInformation Information { get; internal set; }

        #endregion
    }
}
