/*
 * Loads logging options and expands their "EventFilter" into a collection of named child elements,
 * one per event name. For each event, the options object's GetColumnFilter method is invoked by
 * reflection to fill an event column filter. The seven flag fields of that filter become boolean
 * properties of the event's element. Every other property goes to the base loader.
 */
using System;
using System.Collections;
using System.Reflection;

namespace SelsaRen.Common.SsisLoader
{
    class LoggingOptions : DtsObjectLoader
    {
        public LoggingOptions(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).LoggingOptionsType;
        }


        /// <summary>
        /// Returns without change when a child element of this name already exists, when obj is
        /// null, or when obj has no EventFilter. The value handed to AddProperty is not used here;
        /// the filter is read again from obj through the logging options type.
        /// </summary>
        void AddEventFilterProperty(Element element, string propertyName, object obj)
        {
            if (element.Elements.ContainsKey(propertyName))
                return;
            Type type = SsisLibraryManager.GetInstance(Version).LoggingOptionsType;
            if (obj == null)
                return;
            var eventFilter = SsisLibraryManager.GetPropertyValue(type, obj, "EventFilter");
            if (eventFilter == null)
                return;
            var valueCollection = GetElementCollection(element, propertyName, (IEnumerable)eventFilter);
            // Each filter entry is handled as an event name string, and the collection's key names
            // are passed down to the child properties.
            foreach (string propName in (IEnumerable)eventFilter)
                valueCollection.Add(GetEventFilterElement(obj, propName, valueCollection.KeyNames));
        }

        /// <summary>
        /// Builds one event's element: its Name is the event name, and its other properties are the
        /// column flags returned for that event.
        /// </summary>
        Element GetEventFilterElement(object loggingOptions, string eventFilter, string[] collectionKeys)
        {
            var eventElement = new NamedElement(Version);
            eventElement.Properties.Add(NAMEPROPERTY, new Property(NAMEPROPERTY, TypeCode.String, eventFilter));

            Type loggingOptionsType = SsisLibraryManager.GetInstance(Version).LoggingOptionsType;
            Type eventColumnFilterType = SsisLibraryManager.GetInstance(Version).DtsEventColumnFilterType;
            var eventColumnFilterObj = SsisLibraryManager.CreateInstance(eventColumnFilterType);

            MethodInfo method = loggingOptionsType.GetMethod("GetColumnFilter");
            object[] parameters = new object[] { eventFilter, eventColumnFilterObj };

            // MethodInfo.Invoke copies ref and out results back into the parameters array, so the
            // filled filter is read from parameters[1] below rather than from
            // eventColumnFilterObj.
            method.Invoke(loggingOptions, parameters);

            var computer = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "Computer");
            var dataBytes = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "DataBytes");
            var executionID = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "ExecutionID");
            var messageText = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "MessageText");
            var op = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "Operator");
            var sourceID = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "SourceID");
            var sourceName = SsisLibraryManager.GetFieldValue(eventColumnFilterType, parameters[1], "SourceName");

            // These calls go through this class's AddProperty override, which passes every name
            // except "EventFilter" straight to the base.
            AddProperty(eventElement, "Computer", TypeCode.Boolean, computer, eventColumnFilterObj, collectionKeys);
            AddProperty(eventElement, "DataBytes", TypeCode.Boolean, dataBytes, eventColumnFilterObj, collectionKeys);
            AddProperty(eventElement, "ExecutionID", TypeCode.Boolean, executionID, eventColumnFilterObj, collectionKeys);
            AddProperty(eventElement, "MessageText", TypeCode.Boolean, messageText, eventColumnFilterObj, collectionKeys);
            AddProperty(eventElement, "Operator", TypeCode.Boolean, op, eventColumnFilterObj, collectionKeys);
            AddProperty(eventElement, "SourceID", TypeCode.Boolean, sourceID, eventColumnFilterObj, collectionKeys);
            AddProperty(eventElement, "SourceName", TypeCode.Boolean, sourceName, eventColumnFilterObj, collectionKeys);

            return eventElement;
        }

        /// <summary>
        /// "EventFilter" is intercepted here and never reaches the base as a plain property.
        /// </summary>
        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            if (propertyName == "EventFilter")
                AddEventFilterProperty(element, propertyName, obj);
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

    }
}
