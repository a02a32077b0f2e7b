/*
 * Loads an Execute SQL task like any task, but turns its ParameterBindings and ResultSetBindings
 * into lists of child elements.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class ExecuteSqlTaskLoader : TaskLoader
    {
        public ExecuteSqlTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ExecuteSQLTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Both binding sets are removed from Properties and added again as lists. A value that
            // is not IEnumerable reaches AddObjectListProperty as null.
            if (propertyName == "ParameterBindings" || propertyName == "ResultSetBindings")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
