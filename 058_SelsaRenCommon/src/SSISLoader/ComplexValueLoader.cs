/*
 * Loads an SSIS complex-value object. Its Properties array is replaced with one nested entry for
 * each contained complex property, and each entry is named after that property's own Name.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class ComplexValueLoader : TaskLoader
    {
        public ComplexValueLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ComplexValueType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            if (propertyName == "Properties")
            {
                element.Properties.Remove(propertyName);
                // Only an object[] is expanded. For any other value, Properties is just removed
                // and nothing takes its place.
                if (value is object[])
                {
                    IEnumerable data = (IEnumerable)value;
                    foreach (object o in data)
                    {
                        // Name is read through ComplexPropertyType. An entry whose Name is null is
                        // skipped, and entries that share a Name are passed to
                        // AddObjectTypeProperty under the same key.
                        object SubPropertyName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ComplexPropertyType, o, "Name");
                        if (SubPropertyName != null)
                            AddObjectTypeProperty(element, SubPropertyName.ToString(), o, collectionKeys);
                    }
                }
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
