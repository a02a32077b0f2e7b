using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Base abstract class for algorithms which fills element with properties from object
    /// </summary>
    public abstract class ElementLoader : ElementAlgorithm
    {
        /// <summary>
        /// Set by the engine when the loader is registered; null before that, and every recursive
        /// load goes through it.
        /// </summary>
        private SsisElementLoadingEngine engine;

        internal SsisElementLoadingEngine Engine
        {
            get
            {
                return engine;
            }
            set
            {
                engine = value;
            }
        }



        #region Internal abstract methods

        internal abstract string GetElementTypeName(object obj, Type type);
        internal abstract bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys);
        internal abstract int GetEnabledCollectionCount(object obj, Type type, int deep, string[] collectionKeys);

        #endregion

        #region Internal methods

        /// <summary>
        /// Derived loaders must call this first so the type name is set before properties are
        /// filtered by it.
        /// </summary>
        internal virtual void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            element.ElementTypeName = GetElementTypeName(obj, type);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        protected ElementLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Adds element property 
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="propertyName">SSIS object's property name</param>
        /// <param name="type">Type code of property value</param>
        /// <param name="value">Property value</param>
        /// <param name="obj">Object</param>
        protected virtual void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // First value wins: a property already on the element is not overwritten, so
            // properties take precedence over same-named fields added after them.
            if (!element.Properties.ContainsKey(propertyName)) 
                element.Properties[propertyName] = new Property(propertyName, type, value);
        }

        /// <summary>
        /// Adds element object type property
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="propertyName">SSIS object's property name</param>
        /// <param name="value">Property value</param>
        protected void AddObjectTypeProperty(Element element, string propertyName, object value, string[] collectionKeys)
        {
            // Null values add no collection at all, so a null and an absent object compare the
            // same.
            if (value == null)
            {
                return;
            }

            ElementCollection collection = GetObjectPropertyCollection(element, propertyName);
            // Reuses the existing single child when present, so loading the same property again
            // updates that child instead of adding a second one.
            if (collection.Count > 0)
            {
                // Depth 0 loads only the child's scalar properties, without its collections.
                Engine.ObjectToElement(value, collection[0], 0, collectionKeys);
            }
            else
            {
                collection.Add(Engine.ObjectToElement(value, 0, collectionKeys));
            }
        }

        /// <summary>
        /// Adds element object list property
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="propertyName">SSIS object's property name</param>
        /// <param name="value">Property value</param>
        protected void AddObjectListProperty(Element element, string propertyName, IEnumerable value)
        {
            if (value == null)
            {
                return;
            }

            ElementCollection collection = GetObjectPropertyCollection(element, propertyName);

            // Children are matched to items by position: existing children are refilled in order
            // and extra items are appended. Children beyond the item count are left in place.
            int i = 0;
            foreach (object obj in value)
            {
                if (i < collection.Count)
                {
                    Engine.ObjectToElement(obj, collection[i], 0, collection.KeyNames);
                }
                else
                {
                    collection.Add(Engine.ObjectToElement(obj, 0, collection.KeyNames));
                }
                ++i;
            }
        }

        private ElementCollection GetObjectPropertyCollection(Element element, string propertyName)
        {
            return GetElementCollection(element, propertyName, null);
        }

        /// <summary>
        /// Gets element collection with specific name
        /// </summary>
        /// <param name="element">Element</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="collection">Collection</param>
        /// <returns>Element collection</returns>
        protected ElementCollection GetElementCollection(Element element, string propertyName, IEnumerable collection)
        {
            ElementCollection elementCollection;
            if (element.Elements.ContainsKey(propertyName))
            {
                elementCollection = element.Elements[propertyName];
            }
            else
            {
                // Key names are resolved only when the collection is first created; with a null
                // collection GetCollectionKeys returns an empty array.
                elementCollection = new ElementCollection(SsisElementLoadingEngine.GetCollectionKeys(collection, Version), Version);
                element.Elements[propertyName] = elementCollection;
            }
            return elementCollection;
        }

        #endregion
    }
}
