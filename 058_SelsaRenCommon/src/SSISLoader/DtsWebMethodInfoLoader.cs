/*
 * Loads a web method description like a task, but turns its ParamInfos into a list of child
 * elements.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsWebMethodInfoLoader : TaskLoader
    {
        public DtsWebMethodInfoLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsWebMethodInfoType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // ParamInfos is removed from the flat properties. A value that is not IEnumerable
            // reaches AddObjectListProperty as null.
            if (propertyName == "ParamInfos")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
