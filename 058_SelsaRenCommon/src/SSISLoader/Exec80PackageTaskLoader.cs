/*
 * Loads the package task matched by Exec80PackageTaskType like any task, but turns its
 * InnerGlobalVariables and OuterGlobalVariables into lists of child elements.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class Exec80PackageTaskLoader : TaskLoader
    {
        public Exec80PackageTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).Exec80PackageTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Each set is removed from Properties and added again as a list. A value that is not
            // IEnumerable reaches AddObjectListProperty as null.
            if (propertyName == "InnerGlobalVariables" || propertyName == "OuterGlobalVariables")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
