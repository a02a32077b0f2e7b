/*
 * Holds a user's settings for mobile messaging: the delivery code, a reply phone number and an
 * SMTP address, each readable from anywhere and settable only inside this assembly.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public class MobileMessageUserInfo : BaseMetadata
    {
        internal MobileMessageUserInfo(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public MobileMessageDeliveryCode DeliveryCode
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ReplyPhone
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string SmtpAddress
        {
            get;
            internal set;
        }
    }
}
