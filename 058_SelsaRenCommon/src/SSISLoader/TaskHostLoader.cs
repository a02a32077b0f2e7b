/*
 * Loads a TaskHost together with the task it wraps, which it reaches through its InnerObject
 * property. The type name comes from the inner task's loader when one is found. Each property must
 * pass both the host's checks and the inner loader's checks. The element receives the host's
 * properties first and the inner task's properties after them.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class TaskHostLoader : DtsContainerLoader
    {
        /// <summary>
        /// Hidden on the host itself before the inner loader is consulted.
        /// </summary>
        private static readonly string[] hiddenProperties = {"ExecutionValue", "ExecValueVariable"};
        public TaskHostLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).TaskHostType;
        }

        protected virtual object GetInnerObject(object obj)
        {
            return SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).TaskHostType, obj, "InnerObject");
        }

        internal override string GetElementTypeName(object obj, Type type)
        {
            object innerObject = GetInnerObject(obj);
            Type innerType = SsisElementLoadingEngine.FindObjectType(innerObject, Version);
            ElementLoader innerLoader = null;
            // An inner type that is a bare COM wrapper is used only when the host itself is a
            // __ComObject. Otherwise the host's own type name is kept.
            if (innerType != null)
                if (innerType.Name != "__ComObject" || type.Name == "__ComObject")
                    innerLoader = Engine.FindLoader(innerObject, innerType);

            if (innerLoader == null)
                return base.GetElementTypeName(obj, type);
            else
                return innerLoader.GetElementTypeName(innerObject, innerType);
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            bool result = base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
            if(result)
            {
                object innerObject = GetInnerObject(obj);
                // The inner loader can hide a property the host would show, but cannot show one
                // the host has already hidden.
                ElementLoader innerLoader = Engine.FindLoader(innerObject, null);
                if (innerLoader != null)
                    result = innerLoader.IsEnabledProperty(innerObject, propertyName, elementTypeName, collectionKeys);
            }
            return result;
        }

        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            object innerObject = GetInnerObject(obj);
            ElementLoader innerLoader = Engine.FindLoader(innerObject, null);

            base.ObjectToElement(obj, type, element, deep, collectionKeys);

            // The inner task is loaded into the same element at depth 0 after the host, so host
            // and task properties end up side by side. Nothing is added when no inner loader is
            // found.
            if (innerLoader != null)
                Engine.ObjectToElement(innerObject, element, 0, collectionKeys);
        }
    }
}
