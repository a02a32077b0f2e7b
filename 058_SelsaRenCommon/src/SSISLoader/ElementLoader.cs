using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Abstract implementation of an algorithm for loading an <see cref="Element" />.
    /// </summary>
    public abstract class ElementLoader : ElementAlgorithm
    {
        /// <summary>
        /// Gets or sets the <see cref="SsisElementLoadingEngine" /> to which this
        /// <see cref="ElementLoader" /> belongs.
        /// </summary>
        /// <value>The <see cref="SsisElementLoadingEngine" /> to which the receiver belongs.</value>
        internal SsisElementLoadingEngine Engine { get; set; }

        /// <summary>
        /// Adds the object list.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        protected void AddObjectListProperty(Element element, string propertyName, IEnumerable value)
        {
            // A null list adds nothing and leaves any existing collection under this name
            // untouched.
            if (value == null)
            {
                return;
            }

            var collection = GetObjectPropertyCollection(element, propertyName);
            // Items are matched to existing entries by position: the first N items refill existing
            // elements in place and only extras are appended, so a shorter list leaves trailing
            // elements unchanged.
            var i = 0;
            foreach (var item in value)
            {
                if (i < collection.Count)
                {
                    // Depth 0 is passed, so list items are loaded without descending into their
                    // own collections.
                    Engine.ObjectToElement(item, collection[i], 0, collection.KeyNames);
                }
                else
                {
                    collection.Add(Engine.ObjectToElement(item, 0, collection.KeyNames));
                }

                i++;
            }
        }

        /// <summary>
        /// Adds the object type property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="value">The value.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        protected void AddObjectTypeProperty(Element element, string propertyName, object value, string[] collectionKeys)
        {
            // A null value adds no child, so a missing object and an object never loaded look the
            // same.
            if (value == null)
            {
                return;
            }

            var collection = GetObjectPropertyCollection(element, propertyName);
            // At most one child is kept: a second load refills element 0 rather than adding
            // another.
            if (collection.Count > 0)
            {
                Engine.ObjectToElement(value, collection[0], 0, collectionKeys);
            }
            else
            {
                collection.Add(Engine.ObjectToElement(value, 0, collectionKeys));
            }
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
        protected virtual void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj,
            string[] collectionKeys)
        {
            // The first value stored under a name wins; later calls for the same name are ignored,
            // which lets subclasses claim a name before the base loader does.
            if (!element.Properties.ContainsKey(propertyName))
            {
                element.Properties[propertyName] = new Property(propertyName, type, value);
            }
        }

        /// <summary>
        /// Gets the element collection.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="collection">The collection.</param>
        /// <returns>ElementCollection.</returns>
        protected ElementCollection GetElementCollection(Element element, string propertyName, IEnumerable collection)
        {
            ElementCollection result;

            // An existing collection is reused, so its key names stay those computed when it was
            // first created.
            if (element.Elements.ContainsKey(propertyName))
            {
                result = element.Elements[propertyName];
            }
            else
            {
                // Key names come from the live collection; when collection is null, as from
                // GetObjectPropertyCollection, the keys depend on how GetCollectionKeys treats
                // null.
                result = new ElementCollection(SsisElementLoadingEngine.GetCollectionKeys(collection, Version), Version);
                element.Elements[propertyName] = result;
            }

            return result;
        }

        /// <summary>
        /// SSISs the object to element.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <param name="element">The element.</param>
        /// <param name="deep">The deep.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        internal virtual void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // The type name is set first because filtering of properties and collections looks it
            // up by this name.
            element.ElementTypeName = GetElementTypeName(obj, type);
        }

        /// <summary>
        /// Gets the name of the element type.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <returns>System.String.</returns>
        internal abstract string GetElementTypeName(object obj, Type type);

        /// <summary>
        /// Gets the enabled collection count.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <param name="deep">The deep.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        /// <returns>System.Int32.</returns>
        internal abstract int GetEnabledCollectionCount(object obj, Type type, int deep, string[] collectionKeys);

        /// <summary>
        /// Determines whether the specified object is enabled property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="elementTypeName">Name of the element type.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        /// <returns>System.Boolean.</returns>
        internal abstract bool IsEnabledProperty(object obj, string propertyName, string elementTypeName,
            string[] collectionKeys);

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementLoader" /> class.
        /// </summary>
        protected ElementLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets the object property collection.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>ElementCollection.</returns>
        private ElementCollection GetObjectPropertyCollection(Element element, string propertyName)
        {
            // No source collection is given, so the keys are derived from null rather than from
            // the property's value.
            return GetElementCollection(element, propertyName, null);
        }
    }
}
