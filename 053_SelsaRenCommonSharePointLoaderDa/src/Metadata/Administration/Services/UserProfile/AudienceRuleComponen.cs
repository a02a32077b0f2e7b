/*
 * One audience rule stored as three strings: a left operand, an operator and a right operand. All
 * three are assigned after construction.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class AudienceRuleComponen : BaseMetadata
    {
        public AudienceRuleComponen(object spObject)
            : base(spObject)
        {
        }

        public string LeftContent { get; internal set; }

        public string Operator { get; internal set; }

        public string RightContent { get; internal set; }
    }
}
