/*
 * Wraps an SMS sender object and adds no members of its own beyond what BaseMetadata provides.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public class SmsSenderInfo : BaseMetadata
    {
        [ExcludeFromCodeCoverage]
        internal SmsSenderInfo(object spObject) : base(spObject)
        {
        }
    }
}
