/*
 * Extends the common service response fields with the id of the reported message, the service
 * update time and a list of report items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public class MobileMessageDeliveryReport : MobileMessageServiceResponse
    {
        internal MobileMessageDeliveryReport(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Each entry is a MobileMessageDeliveryReportItem; the property holds null until a list is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<MobileMessageDeliveryReportItem> Items
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int MessageId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public DateTime ServiceUpdateTime
        {
            get;
            internal set;
        }
    }
}
