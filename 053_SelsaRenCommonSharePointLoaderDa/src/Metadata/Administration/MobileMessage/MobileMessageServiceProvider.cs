/*
 * Adds to the common service response fields the authentication type a messaging provider uses and
 * the details of its SMS sender, kept as an SmsSenderInfo object.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public class MobileMessageServiceProvider : MobileMessageServiceResponse
    {
        internal MobileMessageServiceProvider(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public AuthenticationTypes AuthenticationType
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public SmsSenderInfo SmsSender
        {
            get;
            internal set;
        }
    }
}
