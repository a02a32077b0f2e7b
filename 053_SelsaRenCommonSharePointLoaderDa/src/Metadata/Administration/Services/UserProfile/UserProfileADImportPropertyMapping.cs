/*
 * Reads one property mapping by reflection on non-public instance properties of the source object.
 * The five reads run in a fixed order inside one try block with an empty catch, so the first
 * failure stops the rest. ConnectionName and Direction are not read here and stay null unless they
 * are set later.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using System;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public class UserProfileADImportPropertyMapping : BaseMetadata
    {
        public UserProfileADImportPropertyMapping(object spObject)
            : base(spObject)
        {
            var upsMappingType = spObject.GetType();

            try
            {
                var prop = upsMappingType.GetProperty("ADAttribute", BindingFlags.Instance | BindingFlags.NonPublic);
                // Calling ToString throws when the property is missing or its value is null, and
                // that skips every later read.
                this.ADAttribute = prop.GetValue(spObject, null).ToString();

                prop = upsMappingType.GetProperty("ConstantMappingValue", BindingFlags.Instance | BindingFlags.NonPublic);
                // The only tolerant read: a missing property or a null value gives null instead of
                // an exception.
                this.ConstantMappingValue = prop?.GetValue(spObject, null)?.ToString();

                prop = upsMappingType.GetProperty("DcId", BindingFlags.Instance | BindingFlags.NonPublic);
                // The value is converted through its string form into the Guid constructor. Text
                // that is not in a Guid format throws, which leaves DcId as Guid.Empty and
                // IsConstantMapping and ProfileProperty unset.
                this.DcId = new Guid(prop.GetValue(spObject, null).ToString());

                prop = upsMappingType.GetProperty("IsConstantMapping", BindingFlags.Instance | BindingFlags.NonPublic);
                // Convert.ToBoolean returns false for a null value. A missing property still
                // throws, because GetValue is then called on null.
                this.IsConstantMapping = Convert.ToBoolean(prop.GetValue(spObject, null));

                prop = upsMappingType.GetProperty("ProfileProperty", BindingFlags.Instance | BindingFlags.NonPublic);
                this.ProfileProperty = prop.GetValue(spObject, null).ToString();
            }
            catch
            {
            }
        }

        public string ADAttribute { get; internal set; }

        public string ConnectionName { get; internal set; }

        public string ConstantMappingValue { get; internal set; }

        public Guid DcId { get; internal set; }

        public string Direction { get;  internal set; }

        public bool IsConstantMapping { get; internal set; }

        public string ProfileProperty { get; internal set; }
    }
}
