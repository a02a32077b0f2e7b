using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    /// <summary>
    /// Wrapper for SPPrefix
    /// </summary>
    public class Prefix : AutoSerializingBaseItem
    {
        // Internal constructor
        internal Prefix(object spObject) : base(spObject)
        {
            // A rule with a null or empty prefix name is shown as "Root", so the root prefix never
            // has an empty name.
            if (string.IsNullOrEmpty(Name))
                Name = "Root";
        }
        /// <summary>
        /// Gets or sets the prefix.
        /// </summary>
        /// <value>The name.</value>
        [ExcludeFromCodeCoverage]
        public string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the type of the prefix.
        /// </summary>
        /// <value>The type of the prefix.</value>
        [ExcludeFromCodeCoverage]
        public PrefixType PrefixType
        {
            get;
            internal set;
        }
    }
}
