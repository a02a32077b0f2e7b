/*
 * Loads task hosts by merging the host with the task it wraps, which is reached through the
 * "InnerObject" property. The element type name, the loaded properties and the property filter all
 * consult the loader found for the inner object when one exists. Otherwise they fall back to the
 * container behaviour.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class TaskHostLoader : DtsContainerLoader
    {
        static readonly string[] hiddenProperties = { "ExecutionValue", "ExecValueVariable" };

        public TaskHostLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).TaskHostType;
        }

        /// <summary>
        /// Read again through the task host type on each call, by every member that needs the inner
        /// object.
        /// </summary>
        protected virtual object GetInnerObject(object obj)
        {
            return SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).TaskHostType, obj, "InnerObject");
        }

        #region Overrides of DtsContainerLoader

        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // The inner loader is looked up before the base load, but the inner object is loaded
            // only after it, into the same element with depth 0. Its properties are therefore
            // added after the host's.
            object innerObject = GetInnerObject(obj);
            var loader = Engine.FindLoader(innerObject, null);
            base.ObjectToElement(obj, type, element, deep, collectionKeys);
            if (loader != null)
                Engine.ObjectToElement(innerObject, element, 0, collectionKeys);
        }

        internal override string GetElementTypeName(object obj, Type type)
        {
            object innerObject = GetInnerObject(obj);

            Type objectType = SsisElementLoadingEngine.FindObjectType(innerObject, Version);
            ElementLoader loader = null;
            if (objectType != null)
            {
                // An inner type detected only as the generic __ComObject is not used for the
                // lookup unless the host type is itself __ComObject. In that case, or when no
                // loader is found, the container's own name is used.
                if (objectType.Name != "__ComObject" || type.Name == "__ComObject")
                    loader = Engine.FindLoader(innerObject, objectType);
            }
            if (loader == null)
                return base.GetElementTypeName(obj, type);
            return loader.GetElementTypeName(innerObject, objectType);
        }

        #endregion
        #region Overrides of DtsContainerLoader

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // Hidden names are removed first. A property that passes the host filter must then
            // also be accepted by the inner object's loader, when there is one.
            bool isEnabled = base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
            if (isEnabled)
            {
                object innerObject = GetInnerObject(obj);
                var loader = Engine.FindLoader(innerObject, null);
                if (loader != null)
                    isEnabled = loader.IsEnabledProperty(innerObject, propertyName, elementTypeName, collectionKeys);
            }
            return isEnabled;
        }

        #endregion
    }
}
