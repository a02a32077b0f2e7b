/*
 * Loads flat file connection managers, picking the 90 or 100 interface type by version, and
 * expands their "Columns" collection into a list of child objects.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    class DtsConnectionManagerFlatFileLoader : ObjectElementLoader
    {
        public DtsConnectionManagerFlatFileLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            // Any version ordered before Ssis100 reads through the 90 interface; Ssis100 and later
            // read through the 100 one.
            if (Version < SsisVersion.Ssis100)
                return SsisLibraryManager.GetInstance(Version).IDtsConnectionManagerFlatFile90Type;
            return SsisLibraryManager.GetInstance(Version).IDtsConnectionManagerFlatFile100Type;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The column collection becomes an object list and its plain entry is removed from
            // Properties. Every other property goes to the base unchanged.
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
