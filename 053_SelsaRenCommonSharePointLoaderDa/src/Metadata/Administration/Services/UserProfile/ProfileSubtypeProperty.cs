/*
 * Metadata record for one property of a profile subtype. It links the shared CoreProperty and the
 * ProfileTypeProperty for the profile type. It also holds the subtype's own privacy, display
 * order, editability and requirement settings.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class ProfileSubtypeProperty : BaseMetadata
    {
        public ProfileSubtypeProperty(object spObject)
            : base(spObject)
        {
        }

        public bool AllowPolicyOverride { get; internal set; }

        public CoreProperty CoreProperty { get; internal set; }

        public Privacy DefaultPrivacy { get; internal set; }

        public string DisplayName { get; internal set; }

        public int DisplayOrder { get; internal set; }

        public bool IsAdminEditable { get; internal set; }

        public bool IsAlias { get; internal set; }

        public bool IsImported { get; internal set; }

        public bool IsRequired { get; internal set; }

        public bool IsSection { get; internal set; }

        public bool IsUserEditable { get; internal set; }

        public string Name { get; internal set; }

        public PrivacyPolicy PrivacyPolicy { get; internal set; }

        public string ProfileName { get; internal set; }

        public ProfileTypeProperty TypeProperty { get; internal set; }

        public bool UserOverridePrivacy { get; internal set; }

        /// <summary>
        /// Returns DisplayName unchanged, which is null until it is assigned.
        /// </summary>
        public override string ToString()
        {
            return this.DisplayName;
        }
    }
}
