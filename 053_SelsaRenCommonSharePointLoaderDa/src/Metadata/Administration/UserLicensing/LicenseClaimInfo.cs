using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.UserLicensing
{
    public class LicenseClaimInfo : AutoSerializingBaseItem
    {
        /// <summary>
        /// Wraps a license claim whose members are non-public, so they are copied by reflection
        /// once at construction time.
        /// </summary>
        public LicenseClaimInfo(object spObject) : base(spObject)
        {
            var type = spObject.GetType();
            // Each value is read through a non-public instance property by reflection, so a
            // missing property or a null value throws NullReferenceException out of the
            // constructor.
            this.ClaimType = type.GetProperty("ClaimType", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(spObject, null).ToString();
            this.FriendlyName = type.GetProperty("FriendlyName", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(spObject, null).ToString();
            // The ID value is round-tripped through its string form, so it must print as text the
            // Guid constructor accepts, otherwise FormatException is thrown.
            this.ID = new Guid(type.GetProperty("ID", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(spObject, null).ToString());
            this.OriginalIssuer = type.GetProperty("OriginalIssuer", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(spObject, null).ToString();
            this.Value = type.GetProperty("Value", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(spObject, null).ToString();
            this.ValueType = type.GetProperty("ValueType", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty).GetValue(spObject, null).ToString();
        }
        /// <summary>
        /// Gets or sets the claim type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string ClaimType
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the friendly name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string FriendlyName
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the native ID.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Guid ID
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the original identity provider.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string OriginalIssuer
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the claim value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string Value
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the value type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string ValueType
        {
            get;
            internal set;
        }
    }
}
