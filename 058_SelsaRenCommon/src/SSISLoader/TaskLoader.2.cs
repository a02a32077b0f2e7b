/*
 * Loads tasks and the value objects some tasks expose. TaskLoader hides "ExecutionValue", and
 * every other class here derives from it, so that name is hidden for all of them. Each subclass
 * names its library type and reroutes a few properties: collections go to AddObjectListProperty as
 * lists of child objects, and single object values go to AddObjectTypeProperty as nested objects.
 * In each case the plain entry of that name is first removed from Properties, and all other
 * properties go to the base unchanged.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class TaskLoader : ObjectElementLoader
    {
        static readonly string[] hiddenProperties = { "ExecutionValue" };

        public TaskLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).TaskType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // Exact, case-sensitive name match, applied only after the inherited filter accepts
            // the property.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }

        #endregion
    }

    class DmQueryTaskLoader : TaskLoader
    {
        public DmQueryTaskLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DmQueryTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Both parameter collections become object lists. The value is cast with as, so a
            // value that is not enumerable is passed on as null.
            if (propertyName == "InputParameters" || propertyName == "ResultParameters")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as System.Collections.IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class ExecuteSqlTaskLoader : TaskLoader
    {
        public ExecuteSqlTaskLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ExecuteSQLTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Parameter bindings and result set bindings are loaded as lists of child objects
            // rather than as single values.
            if (propertyName == "ParameterBindings" || propertyName == "ResultSetBindings")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as System.Collections.IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class Exec80PackageTaskLoader : TaskLoader
    {
        public Exec80PackageTaskLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).Exec80PackageTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Inner and outer global variables become object lists, and their plain entries are
            // removed before the lists are added.
            if (propertyName == "InnerGlobalVariables" || propertyName == "OuterGlobalVariables")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as System.Collections.IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class MessageQueueTaskLoader : TaskLoader
    {
        public MessageQueueTaskLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).MessageQueueTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The encryption algorithm value is loaded as a nested object through
            // AddObjectTypeProperty instead of as a plain property.
            if (propertyName == "EncryptionAlgo")
            {
                element.Properties.Remove(propertyName);
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class ScriptTaskLoader : TaskLoader
    {
        /// <summary>
        /// These names are added to the "ExecutionValue" hidden by TaskLoader, because the base
        /// check runs first.
        /// </summary>
        static readonly string[] hiddenProperties = { "BreakpointManager", "ScriptingEngine", "ScriptStorage" };

        public ScriptTaskLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ScriptTaskType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Breakpoints become a list of child objects, while the code provider and the language
            // info become nested objects. Each of these first removes its plain entry, and every
            // other name goes to the base.
            switch (propertyName)
            {
                case "Breakpoints":
                    element.Properties.Remove(propertyName);
                    AddObjectListProperty(element, propertyName, value as System.Collections.IEnumerable);
                    break;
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
    }

    class WebServiceTaskLoader : TaskLoader
    {
        public WebServiceTaskLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).WebServiceTaskType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The web method description is kept as a nested object rather than a plain value.
            if (propertyName == "WebMethodInfo")
            {
                element.Properties.Remove(propertyName);
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class DtsWebMethodInfoLoader : TaskLoader
    {
        public DtsWebMethodInfoLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsWebMethodInfoType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The parameter descriptions become a list of child objects.
            if (propertyName == "ParamInfos")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as System.Collections.IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class DtsParamInfoLoader : TaskLoader
    {
        public DtsParamInfoLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsParamInfoType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The parameter's value is loaded as a nested object, whatever its runtime type.
            if (propertyName == "ParamValue")
            {
                element.Properties.Remove(propertyName);
                AddObjectTypeProperty(element, propertyName, value, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    /// <summary>
    /// Loads array values. Like the other value loaders here, it inherits TaskLoader's hiding of
    /// "ExecutionValue".
    /// </summary>
    class ArrayValueLoader : TaskLoader
    {
        public ArrayValueLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ArrayValueType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The array's elements become a list of child objects; a value that is not enumerable
            // is passed on as null.
            if (propertyName == "Elements")
            {
                element.Properties.Remove(propertyName);
                AddObjectListProperty(element, propertyName, value as System.Collections.IEnumerable);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class ComplexValueLoader : TaskLoader
    {
        public ComplexValueLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ComplexValueType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The plain entry is always removed, but properties are re-added only when the value
            // is an object array; any other value leaves no "Properties" entry at all. Each array
            // item becomes a nested object named after its own Name, which is read through the
            // complex property type. Items whose Name is null are skipped, so an array holding
            // items named "A" and "B" adds properties "A" and "B".
            if (propertyName == "Properties")
            {
                element.Properties.Remove(propertyName);
                if (value is object[])
                {
                    foreach (var prop in (System.Collections.IEnumerable)value)
                    {
                        var propName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ComplexPropertyType, prop, "Name");
                        if (propName != null)
                            AddObjectTypeProperty(element, propName.ToString(), prop, collectionKeys);
                    }
                }
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class ComplexPropertyLoader : TaskLoader
    {
        public ComplexPropertyLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ComplexPropertyType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The property's value is loaded as a nested object, replacing its plain entry.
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
