using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ForEachVariableMappingLoader.
    /// Implements the <see cref="DtsObjectLoader" />
    /// </summary>
    /// <seealso cref="DtsObjectLoader" />
    internal class ForEachVariableMappingLoader : DtsObjectLoader
    {
        /// <summary>
        /// Element hidden properties
        /// </summary>
        private static readonly string[] hiddenProperties =
        {
            "ID", "Name"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ForEachVariableMappingLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ForEachVariableMappingLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachVariableMappingType;
        }

        /// <summary>
        /// Determines whether the specified object is enabled property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="elementTypeName">Name of the element type.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        /// <returns>System.Boolean.</returns>
        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // ID and Name are hidden for mappings so mappings differing only in those values
            // compare as equal.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
