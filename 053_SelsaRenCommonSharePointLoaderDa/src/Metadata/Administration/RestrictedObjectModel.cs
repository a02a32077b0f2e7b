/*
 * Holds the list of restricted object model types, each an ObjectModelType with its blocked
 * methods and get and set properties.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class RestrictedObjectModel : AutoSerializingBaseItem
    {
        public RestrictedObjectModel(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// List of restricted object model types
        /// </summary>
        public List<ObjectModelType> RestrictedTypes
        {
            get; internal set;
        }
    }
}
