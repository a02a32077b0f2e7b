/*
 * Adjusts loading for container objects. It hides a fixed set of runtime properties, filters which
 * variables in a container's collections become child elements, and loads LoggingOptions as a
 * nested element instead of a scalar value. Each check is layered on the base loader's decision,
 * so a property or item is kept only when both agree.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Dts container loader
    /// </summary>
    internal class DtsContainerLoader : DtsObjectLoader
    {
        /// <summary>
        /// Property names that containers never load, whatever the element filter says.
        /// </summary>
        private static readonly string[] hiddenProperties = { "VariableDispenser", "StartTime", "StopTime", "ExtendedProperties" };

        public DtsContainerLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of Dts container
        /// </summary>
        /// <returns>Dts container type</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsContainerType;
        }

        #region Internal methods

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // The base decision comes first, then the local list; Array.IndexOf compares strings
            // ordinally and case-sensitively, so only these exact names are removed.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && (Array.IndexOf(hiddenProperties, propertyName) < 0);
        }

        public override bool IsEnabledCollectionItem(object obj, object item)
        {
            bool result = base.IsEnabledCollectionItem(obj, item);
            if (result)
            {
                Type variableType = SsisLibraryManager.GetInstance(Version).VariableType;
                // The runtime type must equal the library's variable type exactly; every other
                // item keeps the base result.
                if (item.GetType().Equals(variableType))
                {
                    object nameSpace = SsisLibraryManager.GetPropertyValue(variableType, item, "Namespace");
                    // Variables in the $Package namespace are dropped even when system variables
                    // are requested.
                    if (nameSpace != null && nameSpace.ToString().Equals("$Package"))
                    {
                        return false;
                    }
                    if (Engine.IsProcessSystemVariables)
                    {
                        return true;
                    }

                    // A SystemVariable value that is missing or not a bool counts as a user
                    // variable, so the item is kept.
                    object systemValue = SsisLibraryManager.GetPropertyValue(variableType, item, "SystemVariable");

                    return !(systemValue is bool && (bool)systemValue);
                }
            }
            return result;
        }

        #endregion

        #region Protected methods

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            switch (propertyName)
            {
                case "LoggingOptions":
                    // The logging options object becomes a child element under Elements, keyed by
                    // the property name; a null value adds nothing.
                    AddObjectTypeProperty(element, propertyName, value, collectionKeys);
                    break;
                default:
                    base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
                    break;
            }
        }

        #endregion
    }
}
