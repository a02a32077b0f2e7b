using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class ObjectModelType : AutoSerializingBaseItem
    {
        internal ObjectModelType(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Gets the fully qualified name of the object model type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string FullName
        {
            get; internal set;
        }

        /// <summary>
        /// Gets a list of get properties that are blocked in the SPRestrictedObjectModel class for this restricted object model type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<string> GetPropertyNames
        {
            get; internal set;
        }

        /// <summary>
        /// Gets a list of methods that are blocked in the SPRestrictedObjectModel class for this restricted object model type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<string> MethodNames
        {
            get; internal set;
        }

        /// <summary>
        /// Gets a list of set properties that are blocked in the SPRestrictedObjectModel class for this restricted object model type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public List<string> SetPropertyNames
        {
            get; internal set;
        }
    }
}
