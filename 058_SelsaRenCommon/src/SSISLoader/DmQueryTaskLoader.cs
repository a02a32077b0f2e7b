/*
 * Loads an SSIS data mining query task like any task, but turns its InputParameters and
 * ResultParameters into lists of child elements.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class DmQueryTaskLoader : TaskLoader
    {
        public DmQueryTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DmQueryTaskType;
        }        

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Both parameter sets are removed from Properties and added again as lists. A value
            // that is not IEnumerable reaches AddObjectListProperty as null.
            if (propertyName == "InputParameters" || propertyName == "ResultParameters")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
