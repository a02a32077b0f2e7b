/*
 * Loads foreach items, which are themselves collections. The collection bookkeeping members are
 * hidden from the property list. After the container properties are loaded, the item's own
 * contents are added as a "Values" object list.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    class ForEachItemLoader : DtsContainerLoader
    {
        static readonly string[] hiddenProperties = { "Count", "IsSynchronized", "SyncRoot" };

        public ForEachItemLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachItemType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }

        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // The base load runs first, so "Values" is added after all other properties of the
            // element.
            base.ObjectToElement(obj, type, element, deep, collectionKeys);
            AddValuesCollection(obj, element);
        }

        void AddValuesCollection(object obj, Element element)
        {
            // The item object itself is enumerated, and its entries become the "Values" list.
            IEnumerable collection = (IEnumerable)obj;
            AddObjectListProperty(element, "Values", collection);
        }

        #endregion
    }
}
