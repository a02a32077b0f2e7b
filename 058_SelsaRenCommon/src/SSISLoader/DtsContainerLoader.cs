using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class DtsContainerLoader.
    /// Implements the <see cref="DtsObjectLoader" />
    /// </summary>
    /// <seealso cref="DtsObjectLoader" />
    internal class DtsContainerLoader : DtsObjectLoader
    {
        /// <summary>
        /// Element hidden properties
        /// </summary>
        private static readonly string[] hiddenProperties =
        {
            "VariableDispenser",
            "StartTime",
            "StopTime",
            "ExtendedProperties",
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="DtsContainerLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public DtsContainerLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsContainerType;
        }

        /// <summary>
        /// Whether the collection item is enabled.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="item">The item.</param>
        /// <returns><c>true</c> if the item is enabled, <c>false</c> otherwise</returns>
        public override bool IsEnabledCollectionItem(object obj, object item)
        {
            // Items refused by the base check are never shown, whatever their type.
            if (base.IsEnabledCollectionItem(obj, item))
            {
                var type = SsisLibraryManager.GetInstance(Version).VariableType;
                // Only items of exactly the variable type are filtered; subclasses and other items
                // pass.
                if (item.GetType().Equals(type))
                {
                    var namespaceObject = SsisLibraryManager.GetPropertyValue(type, item, "Namespace");
                    // Variables in the $Package namespace are dropped from containers, whatever
                    // the system-variable setting.
                    if (namespaceObject != null && namespaceObject.ToString().Equals("$Package"))
                    {
                        return false;
                    }

                    // With system variables enabled, every other variable is kept before the
                    // SystemVariable flag is read.
                    if (Engine.IsProcessSystemVariables)
                    {
                        return true;
                    }

                    var systemVariableObject = SsisLibraryManager.GetPropertyValue(type, item, "SystemVariable");
                    if (systemVariableObject is bool && (bool)systemVariableObject)
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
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
            // LoggingOptions is loaded as a child element so its own properties are compared
            // rather than the object itself.
            if (propertyName == "LoggingOptions")
            {
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
            {
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
            }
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
            // The hidden names are dropped even when the base check allows them, including when
            // they are collection keys.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
