/*
 * Loads an SSIS data profiling task into an Element and hides ProfileInputXml. Its ProfileRequests
 * are expanded into a keyed collection of named child elements. The engine converts each request,
 * and the result is then rewrapped in a NamedElement whose Name is the request's RequestID.
 */
using System;
using System.Collections;

namespace SelsaRen.Common.SsisLoader
{
    internal class DataProfilingTaskLoader : ObjectElementLoader
    {
        /// <summary>
        /// Filtered in IsEnabledProperty. The class derives from ObjectElementLoader, not
        /// TaskLoader, so TaskLoader's own hidden list does not apply here.
        /// </summary>
        private static readonly string[] hiddenProperties = { "ProfileInputXml"};

        public DataProfilingTaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DataProfilingTaskType;
        }

        protected override void AddProperty(Element element, String propertyName, TypeCode type, Object value, Object obj, String[] collectionKeys)
        {
            if (propertyName == "ProfileRequests")
            {
                element.Properties.Remove(propertyName);
                // The collection is built with the caller's collectionKeys and registered under
                // ProfileRequests before it is filled.
                ElementCollection elementCollection = new ElementCollection(collectionKeys, Version);
                element.Elements[propertyName] = elementCollection;
                foreach (Object profileRequest in (IEnumerable)value)
                {
                    // Each request is converted at depth 0 with the collection's key names. Its
                    // properties and child elements are then copied onto a NamedElement that
                    // carries the RequestID as its Name, so a request with RequestID R1 becomes an
                    // entry named R1.
                    Element subElement = Engine.ObjectToElement(profileRequest, 0, elementCollection.KeyNames);
                    Object objValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ProfileRequestType, profileRequest, "RequestID");
                    NamedElement namedElement = new NamedElement(Version);
                    namedElement.Properties.Add("Name", new Property("Name", TypeCode.String, objValue));
                    foreach (string key in subElement.Properties.Keys)
                        namedElement.Properties.Add(key, subElement.Properties[key]);
                    foreach (string key in subElement.Elements.Keys)
                        namedElement.Elements.Add(key, subElement.Elements[key]);
                    elementCollection.Add(namedElement);
                }
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // A property is shown only if the base allows it and its name is not in
            // hiddenProperties.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
