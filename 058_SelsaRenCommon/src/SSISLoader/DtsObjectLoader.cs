/*
 * Turns a raw SSIS DtsObject, reached by reflection through SsisLibraryManager for the given
 * SsisVersion, into an Element tree for comparison. ObjectToElement first lets the base loader
 * fill the element. It then adds each readable entry of the object's DTS "Properties" collection,
 * with its value, type code and any property expression. Finally it adds each reflected property
 * whose type derives from the DTS read-only collection base, loading its items recursively through
 * Engine with the depth reduced by one. GetEnabledCollectionCount follows the same walk to count
 * children, and names in s_hiddenProperties are skipped throughout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SelsaRen.Common.SSISLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Represents a <c>DtsObject</c> class and its retrieved data.
    /// </summary>
    internal class DtsObjectLoader : ObjectElementLoader
    {
        public const string EXPRESSIONPROPERTY = "Expression";
        /// <summary>
        /// Key of the child collection where AddExpression gathers property expressions; the
        /// collection is keyed by their Name property.
        /// </summary>
        public const string EXPRESSIONSCOLLECTION = "Expressions";
        public const string NAMEPROPERTY = "Name";

        /// <summary>
        /// The properties that are hidden from users and should not be compared.
        /// </summary>
        private static readonly string[] s_hiddenProperties = { "Parent", "Properties", "InnerObject", "Site", "PackageUpgradeOptions" };

        #region Constructors

        public DtsObjectLoader(SsisVersion version)
            : base(version)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the object type for which the <see cref="ObjectElementLoader"/> is responsible.
        /// </summary>
        /// <returns>The object type for which the <see cref="ObjectElementLoader"/> is responsible.</returns>
        public override Type GetObjectType()
        {
            // The DTS object type is looked up for this loader's Version, so the same loader class
            // serves whichever library version it was built for.
            return SsisLibraryManager.GetInstance(Version).DtsObjectType;
        }

        /// <summary>
        /// Adds one child collection for every DTS collection property that passes
        /// IsEnabledProperty, visiting them in the key order of the SortedDictionary built by
        /// GetDtsCollections.
        /// </summary>
        protected void AddDtsCollections(object rawValue, Type type, Element element, int deep, string[] collectionKeys)
        {
            IDictionary<string, ICollection> dtsCollections = GetDtsCollections(rawValue);
            string elementTypeName = GetElementTypeName(rawValue, type);

            foreach (KeyValuePair<string, ICollection> collection in dtsCollections)
            {
                if (IsEnabledProperty(rawValue, collection.Key, elementTypeName, collectionKeys))
                {
                    AddDtsCollection(element, collection.Key, collection.Value, rawValue, deep);
                }
            }
        }

        /// <summary>
        /// Adds each DTS property whose "Get" flag is true and that passes the enabled check; an
        /// object without a usable Properties collection adds nothing.
        /// </summary>
        protected void AddDtsProperties(object rawValue, Type type, Element element, string[] collectionKeys)
        {
            ICollection properties = GetDtsProperties(rawValue);
            if (properties == null)
            {
                return;
            }

            var rawValueTypeName = GetElementTypeName(rawValue, type);

            foreach (object property in properties)
            {
                object getter = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "Get");
                object name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, NAMEPROPERTY);
                if ((((bool)getter)) && (IsEnabledProperty(rawValue, name.ToString(), rawValueTypeName, collectionKeys)))
                {
                    AddDtsProperty(element, rawValue, property, collectionKeys);
                }
            }
        }

        /// <summary>
        /// Keeps readable, non-indexed public properties whose type is assignable to the DTS
        /// read-only collection base. "Properties" is excluded because AddDtsProperties handles it
        /// as individual values.
        /// </summary>
        protected IDictionary<string, ICollection> GetDtsCollections(object rawValue)
        {
            IDictionary<string, ICollection> dtsCollections = new SortedDictionary<string, ICollection>();

            foreach (PropertyInfo property in rawValue.GetType().GetProperties())
            {
                if ((property.CanRead) &&
                    (property.GetIndexParameters().Length == 0) &&
                    (property.Name != "Properties") &&
                    (SsisLibraryManager.GetInstance(Version).DtsReadOnlyCollectionBaseType.IsAssignableFrom(property.PropertyType)))
                {
                    dtsCollections[property.Name] = (ICollection)property.GetValue(rawValue, null);
                }
            }
            return dtsCollections;
        }

        /// <summary>
        /// Returns null instead of throwing when there is no readable, non-indexed "Properties"
        /// member of ICollection type; AddDtsProperties treats null as nothing to add.
        /// </summary>
        protected static ICollection GetDtsProperties(object rawValue)
        {
            PropertyInfo propertiesProperty = rawValue.GetType().GetProperty("Properties");
            if ((propertiesProperty != null) && (propertiesProperty.CanRead) && (propertiesProperty.GetIndexParameters().Length == 0) &&
                (typeof(ICollection).IsAssignableFrom(propertiesProperty.PropertyType)))
            {
                return (ICollection)propertiesProperty.GetValue(rawValue, null);
            }
            return null;
        }

        internal override int GetEnabledCollectionCount(object rawValue, Type type, int deep, string[] collectionKeys)
        {
            // Adds to the base count one per enabled DTS collection when deep > 0. With deep > 1
            // it also adds each enabled item's own count at deep - 1. Example: at deep 2, one
            // enabled collection holding three enabled items that each report 1 gives base + 1 +
            // 3.
            int childrenCount = base.GetEnabledCollectionCount(rawValue, type, deep, collectionKeys);
            if (deep > 0)
            {
                IDictionary<string, ICollection> dtsCollections = GetDtsCollections(rawValue);
                var elementTypeName = GetElementTypeName(rawValue, type);
                foreach (KeyValuePair<string, ICollection> collection in dtsCollections)
                {
                    if (IsEnabledProperty(rawValue, collection.Key, elementTypeName, collectionKeys))
                    {
                        childrenCount++;
                        if (deep > 1)
                        {
                            // Items are counted with the key names of their own collection rather
                            // than the parent's collectionKeys.
                            string[] newCollectionKeys = SsisElementLoadingEngine.GetCollectionKeys(collection.Value, Version);
                            foreach (object subItem in collection.Value)
                            {
                                if (IsEnabledCollectionItem(rawValue, subItem))
                                {
                                    childrenCount += Engine.GetEnabledCollectionCount(subItem, deep - 1, newCollectionKeys);
                                }
                            }
                        }
                    }
                }
            }
            return childrenCount;
        }

        /// <summary>
        /// Determines whether a property of an element is enabled and is not one of the hidden properties.
        /// </summary>
        /// <returns><see langword="true"/> if the property can be enabled; otherwise, <see langword="false"/>.</returns>
        internal override bool IsEnabledProperty(object rawValue, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // A hidden name is rejected even when the base rule would enable it.
            return (base.IsEnabledProperty(rawValue, propertyName, elementTypeName, collectionKeys) && (Array.IndexOf(s_hiddenProperties, propertyName) < 0));
        }

        internal override void ObjectToElement(object rawValue, Type type, Element element, int deep, string[] collectionKeys)
        {
            // Order matters: base data is loaded first, and AddDtsCollection then removes any
            // plain property the element holds under a collection's name.
            base.ObjectToElement(rawValue, type, element, deep, collectionKeys);
            DtsObjectToElement(rawValue, type, element, deep, collectionKeys);
        }

        private void AddDtsCollection(Element element, string collectionName, ICollection collection, object obj, int deep)
        {
            var elementCollection = GetElementCollection(element, collectionName, collection);
            // Items are loaded only when the collection obtained is still empty, so calling this
            // again for an already filled collection does not duplicate its items.
            if (elementCollection.Count == 0)
            {
                foreach (object subItem in collection)
                {
                    if (IsEnabledCollectionItem(obj, subItem))
                    {
                        // Each item is converted one level shallower and filtered with the
                        // collection's own key names.
                        elementCollection.Add(Engine.ObjectToElement(subItem, deep - 1, elementCollection.KeyNames));
                    }
                }
            }

            // Keeps the collection from also appearing as a plain property of the element.
            element.Properties.Remove(collectionName);
        }

        private void AddDtsProperty(Element element, object rawValue, object property, string[] collectionKeys)
        {
            var nameVal = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, NAMEPROPERTY);

            try
            {
                // The "Type" value is later parsed by name into a TypeCode, which tells
                // AddProperty how to treat the value.
                object typeVal = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "Type");

                // First we get value from the collect itself
                // If that is null - and it usually does because of default value - we then get the property from the dts property
                if (SsisLibraryManager.TryGetPropertyValue(rawValue.GetType(), rawValue, nameVal.ToString(), out object val) == false)
                {
                    val = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "GetValue", new[] { rawValue }, false);
                }

                AddProperty(element, nameVal.ToString(), ((TypeCode)Enum.Parse(typeof(TypeCode), typeVal.ToString())), val, rawValue, collectionKeys);
                // Variables skip the expression lookup; every other object gets GetExpression
                // called and its result passed to AddExpression.
                if (rawValue.GetType().Equals(SsisLibraryManager.GetInstance(Version).VariableType) == false)
                {
                    object expression = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "GetExpression", new[] { rawValue }, true);
                    AddExpression(element, nameVal.ToString(), expression);
                }
            }
            //exception should be ignored (it may occur due to property has been gotten with wrong enumeration id)
            catch (TargetInvocationException)
            {
            }
            catch (SsisPackageComparisonEngineException ce)
            {
                // Comparison-engine exceptions get the failing property's name attached and are
                // rethrown with their original stack.
                ce.PropertyName = nameVal.ToString();
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped as a LoadingFault error whose message and
                // PropertyName both carry the property name.
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Resources.PROPERTYLOADERROR, nameVal, ex.Message), ex) { PropertyName = nameVal.ToString() };
            }
        }

        private void AddExpression(Element element, string propName, object value)
        {
            // The Expressions collection is created before the null check. As a result, an element
            // that loads at least one property of a non-Variable object carries this collection
            // even when it stays empty.
            if (!element.Elements.ContainsKey(EXPRESSIONSCOLLECTION))
            {
                element.Elements.Add(EXPRESSIONSCOLLECTION, new ElementCollection(new[] { NAMEPROPERTY }, Version));
            }
            if (value == null)
            {
                return; // we add expression "name" property only when "value" exists
            }

            // Each expression becomes a NamedElement with two string properties, Name and
            // Expression, so the collection can key it by Name.
            Element expression = new NamedElement(Version);
            expression.Properties.Add(NAMEPROPERTY, new Property(NAMEPROPERTY, TypeCode.String, propName));
            expression.Properties.Add(EXPRESSIONPROPERTY, new Property(EXPRESSIONPROPERTY, TypeCode.String, value));

            element.Elements[EXPRESSIONSCOLLECTION].Add(expression);
        }

        private void DtsObjectToElement(object rawValue, Type type, Element element, int deep, string[] collectionKeys)
        {
            // Properties are added before collections.
            AddDtsProperties(rawValue, type, element, collectionKeys);
            AddDtsCollections(rawValue, type, element, deep, collectionKeys);
        }

        #endregion
    }
}
