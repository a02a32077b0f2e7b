/*
 * Loads a web service task like any task, but writes its WebMethodInfo as a nested object element
 * instead of a flat value.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class WebServiceTaskLoader : TaskLoader
    {
        public WebServiceTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).WebServiceTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // WebMethodInfo is removed from Properties and added again through
            // AddObjectTypeProperty with the caller's collection keys.
            if (propertyName == "WebMethodInfo")
            {
                element.Properties.Remove(propertyName);
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
