/*
 * Loads a script task like any task, but turns Breakpoints into a list and writes CodeProvider and
 * ScriptLanguageInfo as nested objects. It also hides the engine, storage and breakpoint manager
 * properties.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class ScriptTaskLoader : TaskLoader
    {
        /// <summary>
        /// Filtered in IsEnabledProperty, together with TaskLoader's own hidden ExecutionValue.
        /// </summary>
        private static readonly string[] hiddenProperties = { "BreakpointManager", "ScriptingEngine", "ScriptStorage"};
        public ScriptTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ScriptTaskType;
        }        

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            switch (propertyName)
            {
                // Breakpoints is removed from Properties. A value that is not IEnumerable reaches
                // AddObjectListProperty as null.
                case "Breakpoints":
                    element.Properties.Remove(propertyName);
                    AddObjectListProperty(element, propertyName, value as IEnumerable);
                    break;
                // Both names share one branch, and each is written as a nested object with the
                // caller's collection keys.
                case "CodeProvider":
                case "ScriptLanguageInfo":
                    element.Properties.Remove(propertyName);
                    AddObjectTypeProperty(element, propertyName, value, collectionKeys);
                    break;
                default:
                    base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
                    break;
            }
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
