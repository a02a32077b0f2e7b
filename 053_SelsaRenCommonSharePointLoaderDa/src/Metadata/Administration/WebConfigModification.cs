/*
 * Describes one web.config modification entry: its name, owner, target path, sequence,
 * modification type and value, all readable from anywhere and settable only inside this assembly.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    /// <summary>
    /// Wrapper for SPWebConfigModification
    /// </summary>
    public class WebConfigModification : BaseMetadata
    {
        // Internal constructor
        internal WebConfigModification(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Gets the name of the modification.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string Name
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Owner
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string Path
        {
            get;
            internal set;
        }

        /// <summary>
        /// Unsigned, so negative sequence numbers cannot be stored; 0 is the default when unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public uint Sequence
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public WebConfigModificationType Type
        {
            get;
            internal set;
        }

        /// <summary>
        /// Stored as a plain string; no XML parsing is done here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string Value
        {
            get;
            internal set;
        }
    }
}
