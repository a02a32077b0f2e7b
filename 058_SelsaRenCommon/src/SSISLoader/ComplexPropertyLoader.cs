/*
 * Loads an SSIS complex-property object into an Element the same way as a task, except that
 * ParamValue is expanded as a nested object rather than stored as a plain value.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class ComplexPropertyLoader : TaskLoader
    {
        public ComplexPropertyLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ComplexPropertyType;
        }

        protected override void AddProperty(Element element, string propertyName, System.TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // ParamValue is taken out of Properties and handed to AddObjectTypeProperty with the
            // same collection keys, so it is written as a nested object.
            if (propertyName == "ParamValue")
            {
                element.Properties.Remove(propertyName);
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
