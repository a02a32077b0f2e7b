using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class DtsPackageLoader.
    /// Implements the <see cref="DtsContainerLoader" />
    /// </summary>
    /// <seealso cref="DtsContainerLoader" />
    internal class DtsPackageLoader : DtsContainerLoader
    {
        /// <summary>
        /// Element hidden properties
        /// </summary>
        private static readonly string[] hiddenProperties =
        {
            "Project"
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="DtsPackageLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public DtsPackageLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).PackageType;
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
            // Adds Project to the container's hidden names; both lists apply to packages.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
