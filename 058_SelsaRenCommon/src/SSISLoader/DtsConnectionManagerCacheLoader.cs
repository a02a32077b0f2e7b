/*
 * Loads an SSIS connection manager cache object and turns its Columns property into a list of
 * child elements.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsConnectionManagerCacheLoader : ObjectElementLoader
    {
        public DtsConnectionManagerCacheLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsConnectionManagerCache100Type;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value,
            object obj, string[] collectionKeys)
        {
            // Here the list is added before Columns is removed from Properties. The cast throws if
            // the value is not IEnumerable, and a null value passes through as null.
            if (propertyName == "Columns")
            {
                IEnumerable collection = (IEnumerable)value;
                AddObjectListProperty(element, propertyName, collection);
                element.Properties.Remove(propertyName);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
