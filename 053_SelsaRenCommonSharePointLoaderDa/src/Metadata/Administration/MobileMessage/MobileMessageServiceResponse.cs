/*
 * Holds the fields common to answers from the mobile messaging service: an error code and text, a
 * validity flag and the raw XML.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    /// <summary>
    /// Base type for MobileMessageDeliveryReport and MobileMessageServiceProvider, which reuse
    /// these four fields.
    /// </summary>
    public class MobileMessageServiceResponse : BaseMetadata
    {

        internal MobileMessageServiceResponse(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public MobileMessageServiceErrorCode ErrorCode
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ErrorText
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool IsValid
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Xml
        {
            get;
            internal set;
        }
    }
}
