/*
 * Loads an SSIS array-value object into an Element. Its properties are handled as for a task,
 * except that its Elements property becomes a list of child elements instead of a single value.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class ArrayValueLoader : TaskLoader
    {
        public ArrayValueLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ArrayValueType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Elements is dropped from the plain properties and added again as a list. A value
            // that is not IEnumerable reaches AddObjectListProperty as null.
            if (propertyName == "Elements")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
