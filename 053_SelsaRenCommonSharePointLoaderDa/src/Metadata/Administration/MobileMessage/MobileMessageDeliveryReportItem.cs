/*
 * Describes a single entry of a delivery report: the message content, its delivery code and
 * severity, and the recipients it lists.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public class MobileMessageDeliveryReportItem : BaseMetadata
    {
        internal MobileMessageDeliveryReportItem(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public string Content
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public MobileMessageDeliveryCode DeliveryCode
        {
            get;
            internal set;
        }

        /// <summary>
        /// Typed as IList&lt;string&gt;, so any list implementation can be assigned; holds null
        /// until a value is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public IList<string> RecipientList
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public MobileMessageSeverity Severity
        {
            get;
            internal set;
        }
    }
}
