/*
 * Wraps external application settings and exposes an enabled switch, a maximum for application
 * XML, a token timeout and the provider.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    /// <summary>
    /// The base is written as Metadata.Administration.AutoSerializingBaseItem because this file
    /// imports Data.Metadata but not its Administration namespace.
    /// </summary>
    public class ExternalApplicationSettings : Metadata.Administration.AutoSerializingBaseItem
    {
        public ExternalApplicationSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        public int ApplicationXMLMaximum { get; internal set; }

        public bool Enabled { get; internal set; }

        /// <summary>
        /// Provider is held as the general BaseMetadata type rather than a specific wrapper.
        /// </summary>
        public BaseMetadata Provider { get; internal set; }

        public TimeSpan TokenTimeout { get; internal set; }
        
        #endregion
    }
}
