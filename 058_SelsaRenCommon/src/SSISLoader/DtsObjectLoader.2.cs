/*
 * Converts a DTS object into an Element tree in two passes. The base ObjectElementLoader pass runs
 * first. A second pass reads the object's "Properties" collection of DTS property descriptors,
 * plus every readable, parameterless public property whose type derives from the library's
 * read-only collection base for this Version. Each descriptor that is readable and passes
 * IsEnabledProperty becomes an Element property, and most also get an "Expressions" entry. Each
 * enabled collection is handed to Engine with the depth lowered by one. GetEnabledCollectionCount
 * applies the same name filter and depth decrements when it counts collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SelsaRen.Common.SsisLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Represents loader for DTS objects.
    /// </summary>
    internal class DtsObjectLoader : ObjectElementLoader
    {
        #region Fields
        /// <summary>
        /// Used both to read a descriptor's name and as the single key name of the Expressions
        /// collection, so expression entries are identified by the property they belong to.
        /// </summary>
        public const string NAMEPROPERTY = "Name";
        public const string EXPRESSIONPROPERTY = "Expression";
        public const string EXPRESSIONSCOLLECTION = "Expressions";

        /// <summary>
        /// Names rejected on top of the base filter. "Properties" is also excluded by
        /// GetDtsCollections and is read only through GetDtsProperties.
        /// </summary>
        static readonly string[] s_hiddenProperties = { "Parent", "Properties", "InnerObject", "Site", "PackageUpgradeOptions" };
        #endregion

        #region Constructors

        public DtsObjectLoader(SsisVersion version)
            : base(version)
        {
        }
        #endregion

        #region Override Methods
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsObjectType;
        }

        /// <summary>
        /// The base conversion must run first: AddDtsCollection removes any plain property named
        /// like a collection, so it can only drop one the base pass has already added.
        /// </summary>
        internal override void ObjectToElement(object rawValue, Type type, Element element, int deep, string[] collectionKeys)
        {
            base.ObjectToElement(rawValue, type, element, deep, collectionKeys);
            DtsObjectToElement(rawValue, type, element, deep, collectionKeys);
        }

        internal override bool IsEnabledProperty(object rawValue, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return (base.IsEnabledProperty(rawValue, propertyName, elementTypeName, collectionKeys) &&
                    Array.IndexOf(s_hiddenProperties, propertyName) < 0);
        }

        /// <summary>
        /// Adds one per enabled DTS collection when deep &gt; 0, and when deep &gt; 1 also adds
        /// Engine's count for each enabled member at deep - 1. For example, with deep = 2, one
        /// enabled collection and three enabled members each counting 0, the result is the base
        /// count + 1.
        /// </summary>
        internal override int GetEnabledCollectionCount(object rawValue, Type type, int deep, string[] collectionKeys)
        {
            int result = base.GetEnabledCollectionCount(rawValue, type, deep, collectionKeys);
            if (deep > 0)
            {
                IDictionary<string, ICollection> dtsCollections = GetDtsCollections(rawValue);
                string elementTypeName = GetElementTypeName(rawValue, type);
                foreach (KeyValuePair<string, ICollection> property in dtsCollections)
                {
                    if (IsEnabledProperty(rawValue, property.Key, elementTypeName, collectionKeys))
                    {
                        result++;
                        if (deep > 1)
                        {
                            // The keys are derived from the collection itself and passed down,
                            // matching how AddDtsCollection passes elementsCollection.KeyNames.
                            string[] dtsCollectioKeys = SsisElementLoadingEngine.GetCollectionKeys(property.Value, Version);
                            foreach (object member in property.Value)
                            {
                                if (IsEnabledCollectionItem(rawValue, member))
                                {
                                    result += Engine.GetEnabledCollectionCount(member, deep - 1, dtsCollectioKeys);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns null when there is no readable, non-indexed "Properties" of an ICollection type;
        /// AddDtsProperties then adds nothing.
        /// </summary>
        protected static ICollection GetDtsProperties(object rawValue)
        {
            PropertyInfo pi = rawValue.GetType().GetProperty("Properties");
            if ((pi != null) && pi.CanRead && (pi.GetIndexParameters().Length == 0) &&
                typeof(ICollection).IsAssignableFrom(pi.PropertyType))
            {
                return (ICollection)pi.GetValue(rawValue, null);
            }
            return null;
        }

        protected void AddDtsProperties(object rawValue, Type type, Element element, string[] collectionKeys)
        {
            ICollection dtsProperties = GetDtsProperties(rawValue);
            if (dtsProperties == null)
            {
                return;
            }

            string elementTypeName = GetElementTypeName(rawValue, type);

            foreach (object dtsProperty in dtsProperties)
            {
                object isReadable = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, dtsProperty, "Get");
                object readableName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, dtsProperty, NAMEPROPERTY);
                // Only descriptors whose "Get" flag is true are added, and the name must still
                // pass IsEnabledProperty, including the hidden names.
                if (((bool)isReadable) && (IsEnabledProperty(rawValue, readableName.ToString(), elementTypeName, collectionKeys)))
                {
                    AddDtsProperty(element, rawValue, dtsProperty, collectionKeys);
                }
            }
        }

        /// <summary>
        /// Unlike GetEnabledCollectionCount, this does not test deep; each enabled collection is
        /// converted by AddDtsCollection with deep - 1.
        /// </summary>
        protected void AddDtsCollections(object rawValue, Type type, Element element, int deep, string[] collectionKeys)
        {
            IDictionary<string, ICollection> dtsCollections = GetDtsCollections(rawValue);
            string elementTypeName = GetElementTypeName(rawValue, type);

            foreach (KeyValuePair<string, ICollection> property in dtsCollections)
            {
                if (IsEnabledProperty(rawValue, property.Key, elementTypeName, collectionKeys))
                {
                    AddDtsCollection(element, property.Key, property.Value, rawValue, deep);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The SortedDictionary visits collections in sorted name order rather than reflection
        /// order. The result is empty, never null, when the object has no matching collection
        /// properties.
        /// </summary>
        protected IDictionary<string, ICollection> GetDtsCollections(object rawValue)
        {
            IDictionary<string, ICollection> result = new SortedDictionary<string, ICollection>();
            foreach (PropertyInfo pi in rawValue.GetType().GetProperties())
            {
                if (pi.CanRead && (pi.GetIndexParameters().Length == 0) && (pi.Name != "Properties") &&
                    SsisLibraryManager.GetInstance(Version).DtsReadOnlyCollectionBaseType.IsAssignableFrom(pi.PropertyType))
                {
                    result[pi.Name] = (ICollection)pi.GetValue(rawValue, null);
                }
            }
            return result;
        }


        /// <summary>
        /// The value is taken from a CLR property of the same name when TryGetPropertyValue finds
        /// one, and otherwise from the descriptor's GetValue. A TargetInvocationException leaves
        /// the property out. A comparison-engine exception is tagged with the property name and
        /// rethrown, and any other exception is wrapped as a LoadingFault error.
        /// </summary>
        private void AddDtsProperty(Element element, object rawValue, object property, string[] collectionKeys)
        {
            object propName = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, NAMEPROPERTY);
            try
            {
                object propTypeCode = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "Type");
                if (!SsisLibraryManager.TryGetPropertyValue(rawValue.GetType(), rawValue, propName.ToString(), out object propValue))
                {
                    propValue = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "GetValue", new object[] { rawValue }, false);
                }
                // The descriptor's "Type" is turned into a TypeCode by name, so "String" maps to
                // TypeCode.String and a name with no matching TypeCode member throws.
                AddProperty(element, propName.ToString(), (TypeCode)Enum.Parse(typeof(TypeCode), propTypeCode.ToString()), propValue, rawValue, collectionKeys);
                // This is an exact type match: objects of the variable type get no Expressions
                // entries, while any other type, including a derived one, does.
                if (!(rawValue.GetType().Equals(SsisLibraryManager.GetInstance(Version).VariableType)))
                {
                    object expression = SsisLibraryManager.CallMethod(SsisLibraryManager.GetInstance(Version).DtsPropertyType, property, "GetExpression", new object[] { rawValue }, true);
                    AddExpression(element, propName.ToString(), expression);
                }
            }
            catch (TargetInvocationException)
            {
                //Some properties are covered with "Browsable" attribute, but that does not mean they will be readable,
                //until SpecificGetEnabled method is executed. This is the situation where, even property has readable method,
                //it will throw an exception.
            }
            catch (SsisPackageComparisonEngineException ex)
            {
                ex.PropertyName = propName.ToString();
                throw;
            }
            catch (Exception ex)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, Resources.PROPERTYLOADERROR, propName), ex) { PropertyName = propName.ToString() };
            }
        }

        /// <summary>
        /// The Expressions collection is created even when value is null, so a converted
        /// non-variable object can carry an empty Expressions collection.
        /// </summary>
        private void AddExpression(Element element, string propName, object value)
        {
            if (!element.Elements.ContainsKey(EXPRESSIONSCOLLECTION))
            {
                element.Elements.Add(EXPRESSIONSCOLLECTION, new ElementCollection(new string[] { NAMEPROPERTY }, Version));
            }

            if (value != null)
            {
                Element expression = new NamedElement(Version);
                expression.Properties.Add(NAMEPROPERTY, new Property(NAMEPROPERTY, TypeCode.String, propName));
                expression.Properties.Add(EXPRESSIONPROPERTY, new Property(EXPRESSIONPROPERTY, TypeCode.String, value));
                element.Elements[EXPRESSIONSCOLLECTION].Add(expression);
            }
        }

        /// <summary>
        /// Members are added only while the collection returned by GetElementCollection is empty,
        /// so a repeated call does not duplicate them. The same-named plain property is then
        /// removed so the data appears only as a collection.
        /// </summary>
        private void AddDtsCollection(Element element, string collectionName, ICollection collection, object obj, int deep)
        {
            ElementCollection elementsCollection = GetElementCollection(element, collectionName, collection);
            if (elementsCollection.Count == 0)
            {
                foreach (object collectionMember in collection)
                {
                    if (IsEnabledCollectionItem(obj, collectionMember))
                    {
                        elementsCollection.Add(Engine.ObjectToElement(collectionMember, deep - 1, elementsCollection.KeyNames));
                    }
                }
            }
            element.Properties.Remove(collectionName);
        }

        private void DtsObjectToElement(object rawValue, Type type, Element element, int deep,
            string[] collectionKeys)
        {
            AddDtsProperties(rawValue, type, element, collectionKeys);
            AddDtsCollections(rawValue, type, element, deep, collectionKeys);
        }
        #endregion
    }
}
