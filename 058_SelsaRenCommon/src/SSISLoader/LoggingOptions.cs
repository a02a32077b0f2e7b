/*
 * Loads an SSIS LoggingOptions object and expands its EventFilter list into one named element for
 * each filtered event. For each event name, a fresh DtsEventColumnFilter is filled by calling
 * GetColumnFilter through reflection. The seven column flags are then recorded as Boolean
 * properties of that element. All other properties go to DtsObjectLoader.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class LoggingOptions : DtsObjectLoader
    {
        public LoggingOptions(SsisVersion version): base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).LoggingOptionsType;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Only the owning LoggingOptions object is passed on. The filter list is read from it
            // again rather than taken from value.
            if (propertyName == "EventFilter")
                AddEventFilterProperty(element,propertyName,obj);
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

        private void AddEventFilterProperty(Element element, string propertyName, object obj)
        {
            // Returns early if an EventFilter collection already exists, so a repeated call does
            // not add the filters twice.
            if (element.Elements.ContainsKey(propertyName))
                return;

            Type type = SsisLibraryManager.GetInstance(Version).LoggingOptionsType;
            // Nothing is added when obj or its EventFilter value is null.
            if (obj == null)
                return;

            object objValue = SsisLibraryManager.GetPropertyValue(type, obj, propertyName);
            if (objValue == null)
                return;

            // Each entry of EventFilter is cast to string, and an entry that is not a string
            // throws InvalidCastException.
            ElementCollection collection = GetElementCollection(element, propertyName, (IEnumerable)objValue);
            foreach (string filter in (IEnumerable)objValue)
                collection.Add(GetEventFilterElement(obj, filter, collection.KeyNames));
        }

        private Element GetEventFilterElement(object loggingOptions, string eventFilter, string[] collectionKeys)
        {
            NamedElement element = new NamedElement(Version);
            element.Properties.Add(NAMEPROPERTY, new Property(NAMEPROPERTY, System.TypeCode.String, eventFilter));
            Type loggingOptionsType = SsisLibraryManager.GetInstance(Version).LoggingOptionsType;
            Type dtsEventColumnFilterType = SsisLibraryManager.GetInstance(Version).DtsEventColumnFilterType;

            // A new filter instance is created for each event and passed as the second argument of
            // GetColumnFilter.
            object columnFilter = SsisLibraryManager.CreateInstance(dtsEventColumnFilterType);
            System.Reflection.MethodInfo methodInfo = loggingOptionsType.GetMethod("GetColumnFilter");
            object[] methodParams = new object[2] { eventFilter, columnFilter };
            methodInfo.Invoke(loggingOptions, methodParams);

            // Fields are read from methodParams[1], the slot where reflection returns any by-ref
            // result of GetColumnFilter.
            object propertyComputer = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "Computer");
            object propertyDataBytes = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "DataBytes");
            object propertyExecutionId = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "ExecutionID");
            object propertyMessageText = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "MessageText");
            object propertyOperator = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "Operator");
            object propertySourceID = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "SourceID");
            object propertySourceName = SsisLibraryManager.GetFieldValue(dtsEventColumnFilterType, methodParams[1], "SourceName");

            // These calls go through this class's AddProperty, which passes them to the base
            // because none of them is named EventFilter. Each flag is typed as Boolean and tied to
            // columnFilter.
            AddProperty(element, "Computer", TypeCode.Boolean, propertyComputer, columnFilter, collectionKeys);
            AddProperty(element, "DataBytes", TypeCode.Boolean, propertyDataBytes, columnFilter, collectionKeys);
            AddProperty(element, "ExecutionID", TypeCode.Boolean, propertyExecutionId, columnFilter, collectionKeys);
            AddProperty(element, "MessageText", TypeCode.Boolean, propertyMessageText, columnFilter, collectionKeys);
            AddProperty(element, "Operator", TypeCode.Boolean, propertyOperator, columnFilter, collectionKeys);
            AddProperty(element, "SourceID", TypeCode.Boolean, propertySourceID, columnFilter, collectionKeys);
            AddProperty(element, "SourceName", TypeCode.Boolean, propertySourceName, columnFilter, collectionKeys);

            return element;
        }
    }
}
