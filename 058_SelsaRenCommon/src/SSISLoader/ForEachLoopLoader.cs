using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ForEachLoopLoader.
    /// Implements the <see cref="DtsContainerLoader" />
    /// </summary>
    /// <seealso cref="DtsContainerLoader" />
    internal class ForEachLoopLoader : DtsContainerLoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForEachLoopLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ForEachLoopLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachLoopType;
        }
        /// <summary>
        /// Adds the property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        /// <param name="obj">The object.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The enumerator is loaded as a child element so its settings are compared, not the
            // object itself.
            if (propertyName == "ForEachEnumerator")
            {
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
            {
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
            }
        }
    }
}
