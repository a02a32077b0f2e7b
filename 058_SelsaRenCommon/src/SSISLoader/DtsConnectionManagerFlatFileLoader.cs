using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class DtsConnectionManagerFlatFileLoader.
    /// Implements the <see cref="ObjectElementLoader" />
    /// </summary>
    /// <seealso cref="ObjectElementLoader" />
    internal class DtsConnectionManagerFlatFileLoader : ObjectElementLoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtsConnectionManagerFlatFileLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public DtsConnectionManagerFlatFileLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            // Before 2008 the 90 interface is used; 2008 and later use 100, so the version enum
            // order matters.
            return Version < SsisVersion.MsSql2008
                ? SsisLibraryManager.GetInstance(Version).IDtsConnectionManagerFlatFile90Type
                : SsisLibraryManager.GetInstance(Version).IDtsConnectionManagerFlatFile100Type;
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
            if (propertyName == "Columns")
            {
                // The cast throws if Columns is not enumerable; null passes and adds nothing.
                var columns = (IEnumerable)value;
                AddObjectListProperty(element, propertyName, columns);
                // Removes any scalar Columns entry so the columns appear only as a child
                // collection.
                element.Properties.Remove(propertyName);
            }
            else
            {
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
            }
        }
    }
}
