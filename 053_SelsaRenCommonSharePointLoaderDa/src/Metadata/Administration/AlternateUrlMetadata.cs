/*
 * Represents one alternate access mapping entry, a URL tied to a zone, built on
 * AutoSerializingBaseItem.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class AlternateUrlMetadata : AutoSerializingBaseItem
    {
        /// <summary>
        /// Formats the zone, then the Uri, so zone Default gives "Default - " followed by the Uri
        /// text; a null Uri leaves just "Default - ".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} - {1}", this.UrlZone.ToString(), Uri);
        }

        #region Constructor
        internal AlternateUrlMetadata(object url) : base(url) { }
        #endregion

        #region Properties

        [ExcludeFromCodeCoverage, Ignore]
        internal System.Collections.Generic.List<AlternateUrlMetadata> Collection { get; set; }


        /// <summary>
        /// Static, so one value is shared by every instance rather than stored per entry.
        /// </summary>
        public static Uri ContextUri { get; internal set; }


        public string IncomingUrl { get; internal set; }


        public Uri Uri { get; internal set; }


        public UrlZone UrlZone { get; internal set; }

        #endregion
    }

}
