/*
 * Loads a Foreach item, which is itself enumerable. Its ordinary properties are loaded first, then
 * the values it enumerates are added as a Values list. The collection bookkeeping properties are
 * hidden.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class ForEachItemLoader : DtsContainerLoader
    {
        /// <summary>
        /// Count, IsSynchronized and SyncRoot come from the item being a collection and are
        /// filtered out in IsEnabledProperty.
        /// </summary>
        private static readonly string[] hiddenProperties = {"Count", "IsSynchronized", "SyncRoot"};

        public ForEachItemLoader(SsisVersion version) :  base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachItemType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;            
        }

        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            base.ObjectToElement(obj, type, element, deep, collectionKeys);
            // Runs after the base load, so the Values list is added to an element that already
            // holds the item's properties.
            AddValuesCollection(obj, element);
        }

        private void AddValuesCollection(object obj, Element element)
        {
            IEnumerable values = (IEnumerable) obj;
            AddObjectListProperty(element,"Values", values);
        }
    }
}
