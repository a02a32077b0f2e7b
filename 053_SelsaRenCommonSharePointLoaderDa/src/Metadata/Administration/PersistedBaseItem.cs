using SelsaRen.Common.Logging;
using Microsoft.SharePoint.Administration;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    /// <summary>
    /// Wrapper for SPPersistedObject
    /// </summary>
    public class PersistedBaseItem : AutoSerializingBaseItem
    {
        // Internal constructor
        internal PersistedBaseItem(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Gets or sets the display name
        /// </summary>
        public string DisplayName
        {
            get;
            internal set;
        }

        /// <summary>
        /// An FarmMetadata object
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal FarmMetadata Farm { get; set; }

        /// <summary>
        /// Gets the unique identifier for this object.
        /// </summary>
        public System.Guid Id
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets is compatible with previous versions.
        /// </summary>
        /// <value>Is compatible with previous versions.</value>
        public TriState IsBackwardsCompatible
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the name of this object.
        /// </summary>
        public string Name
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the collection of properties for this object.
        /// </summary>
        public Hashtable Properties
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the status of this object.
        /// </summary>
        public ObjectStatus Status
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the type of this object.
        /// </summary>
        /// <value>Type of this object.</value>
        public string TypeName
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the upgrade context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object UpgradeContext { get; set; }
    }
}
