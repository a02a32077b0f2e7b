/*
 * Describes a mobile messaging account: its id, time of last update, service name and URL, SOAP
 * format, user id, and nested objects for the service provider and the user. The password lives in
 * an internal SecureString marked Ignore, unlike the public values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public class MobileMessagingAccount : BaseMetadata
    {
        internal MobileMessagingAccount(object spObject): base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public Guid AccountId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public DateTime LastUpdate
        {
            get;
            internal set;
        }

        /// <summary>
        /// Internal, so code outside this assembly cannot read it; SecureString keeps the password
        /// out of an ordinary string.
        /// </summary>
        [Ignore]
        [ExcludeFromCodeCoverage]
        internal SecureString Password { get; set; }

        [ExcludeFromCodeCoverage]
        public string ServiceName
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public MobileMessageServiceProvider ServiceProvider
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ServiceUrl
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public MobileSoapFormat SoapFormat
        {
            get;
            internal set;
        }


        [ExcludeFromCodeCoverage]
        public string UserId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public MobileMessageUserInfo UserInfo
        {
            get;
            internal set;
        }
    }
}
