/*
 * Loads connection manager cache objects, always through the 100 interface type, and turns their
 * "Columns" collection into a list of child objects instead of a plain property.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    class DtsConnectionManagerCacheLoader : ObjectElementLoader
    {
        public DtsConnectionManagerCacheLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsConnectionManagerCache100Type;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The collection is expanded by AddObjectListProperty, then any entry of the same name
            // is dropped from Properties so "Columns" is not also kept as a single value. Other
            // names go to the base.
            if (propertyName == "Columns")
            {
                IEnumerable collection = (IEnumerable)value;
                AddObjectListProperty(element, propertyName, collection);
                element.Properties.Remove(propertyName);
                return;
            }
            base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

        #endregion
    }
}
