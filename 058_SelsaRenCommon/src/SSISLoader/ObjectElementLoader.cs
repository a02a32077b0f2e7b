using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SelsaRen.Common.SSISLoader;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ObjectElementLoader.
    /// Implements the <see cref="ElementLoader" />
    /// </summary>
    /// <seealso cref="ElementLoader" />
    internal class ObjectElementLoader : ElementLoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectElementLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ObjectElementLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Determines whether [is filter value exclude property] [the specified filter].
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="elementTypeName">Name of the element type.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>FilterValueType.</returns>
        public static FilterValueType GetFilterValue(ElementFilter filter, string elementTypeName, string propertyName)
        {
            // A filter applies only to its own element type, ordinally compared; for any other
            // type every property loads.
            if (!filter.ElementTypeName.Equals(elementTypeName, StringComparison.Ordinal))
            {
                return FilterValueType.Load;
            }

            return filter.GetFilterValue(propertyName);
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return typeof(object);
        }

        /// <summary>
        /// Whether the collection item is enabled.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="item">The item.</param>
        /// <returns><c>true</c> if the item is enabled, <c>false</c> otherwise</returns>
        public virtual bool IsEnabledCollectionItem(object obj, object item)
        {
            return true;
        }

        /// <summary>
        /// Gets the name of the element type.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <returns>System.String.</returns>
        internal override string GetElementTypeName(object obj, Type type)
        {
            return type.Name;
        }

        /// <summary>
        /// Gets the enabled collection count.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <param name="deep">The deep.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        /// <returns>System.Int32.</returns>
        internal override int GetEnabledCollectionCount(object obj, Type type, int deep, string[] collectionKeys)
        {
            // Count is 0 when deep is 0; otherwise 1 for the object itself plus 1 per enabled
            // collection, plus, when deep > 1, the counts of each item one level shallower.
            // Example: deep 2, two enabled collections of 3 leaf items each with no collections
            // gives 1 + 2 + 6×1 = 9.
            var result = 0;
            if (deep > 0)
            {
                result++;
                var elementTypeName = GetElementTypeName(obj, type);
                foreach (var pair in GetObjectCollections(obj, type))
                {
                    if (IsEnabledProperty(obj, pair.Key, elementTypeName, collectionKeys))
                    {
                        result++;
                        if (deep > 1)
                        {
                            // Keys are computed from the child collection so items are judged
                            // against their own collection's keys, not the parent's.
                            var valueCollectionKeys = SsisElementLoadingEngine.GetCollectionKeys(pair.Value, Version);
                            foreach (var item in pair.Value)
                            {
                                result += Engine.GetEnabledCollectionCount(item, deep - 1, valueCollectionKeys);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether the specified object is enabled property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="elementTypeName">Name of the element type.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        /// <returns>System.Boolean.</returns>
        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName,
            string[] collectionKeys)
        {
            // A property is loaded when there is no filter, the filter does not exclude it, or it
            // is a key of the enclosing collection; keys are never dropped because items must stay
            // identifiable when compared.
            return (Engine.Filter == null
                    || GetFilterValue(Engine.Filter, elementTypeName, propertyName) != FilterValueType.DoNotLoad
                    || collectionKeys != null && StringsContainValue(collectionKeys, propertyName));
        }

        /// <summary>
        /// SSISs the object to element.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <param name="element">The element.</param>
        /// <param name="deep">The deep.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // Properties are added before collections, so AddObjectCollection can remove any
            // scalar property a collection shares a name with.
            base.ObjectToElement(obj, type, element, deep, collectionKeys);
            AddObjectProperties(obj, type, element, deep, collectionKeys);
            AddObjectCollections(obj, type, element, deep, collectionKeys);
        }

        /// <summary>
        /// Adds the object collection.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="collectionName">Name of the collection.</param>
        /// <param name="collection">The collection.</param>
        /// <param name="obj">The object.</param>
        /// <param name="deep">The deep.</param>
        private void AddObjectCollection(Element element, string collectionName, IEnumerable collection, object obj,
            int deep)
        {
            var xCollection = GetElementCollection(element, collectionName, collection);
            // A collection already holding items is not refilled, so reloading an element never
            // duplicates its entries.
            if (xCollection.Count == 0)
            {
                var collectionType = SsisElementLoadingEngine.FindCollectionItemType(collection, this.Version);
                foreach (var item in collection)
                {
                    if (IsEnabledCollectionItem(obj, item))
                    {
                        // Children get deep - 1, so depth shrinks by one per collection level and
                        // bounds the recursion.
                        xCollection.Add(Engine.ObjectToElement(item, collectionType, deep - 1, xCollection.KeyNames));
                    }
                }
            }

            // Removes any scalar entry of the same name so the member appears only as a
            // collection.
            element.Properties.Remove(collectionName);
        }

        /// <summary>
        /// Adds the object collections.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <param name="element">The element.</param>
        /// <param name="deep">The deep.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        private void AddObjectCollections(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            var elementTypeName = GetElementTypeName(obj, type);
            foreach (var pair in GetObjectCollections(obj, type))
            {
                if (IsEnabledProperty(obj, pair.Key, elementTypeName, collectionKeys))
                {
                    AddObjectCollection(element, pair.Key, pair.Value, obj, deep);
                }
            }
        }

        /// <summary>
        /// Adds the object field.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="obj">The object.</param>
        /// <param name="info">The information.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        private void AddObjectField(Element element, object obj, FieldInfo info, string[] collectionKeys)
        {
            // Field values are read without a try block, unlike properties, so a failing field
            // read propagates as is.
            AddProperty(element, info.Name, Type.GetTypeCode(info.FieldType), info.GetValue(obj), obj, collectionKeys);
        }

        /// <summary>
        /// Adds the object properties.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <param name="element">The element.</param>
        /// <param name="deep">The deep.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        private void AddObjectProperties(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            var elementTypeName = GetElementTypeName(obj, type);
            foreach (var info in GetObjectProperties(obj, type))
            {
                if (IsEnabledProperty(obj, info.Name, elementTypeName, collectionKeys))
                {
                    AddObjectProperty(element, obj, info, collectionKeys);
                }
            }

            foreach (var info in GetObjectFields(obj, type))
            {
                if (IsEnabledProperty(obj, info.Name, elementTypeName, collectionKeys))
                {
                    AddObjectField(element, obj, info, collectionKeys);
                }
            }
        }

        /// <summary>
        /// Adds the object property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="obj">The object.</param>
        /// <param name="info">The information.</param>
        /// <param name="collectionKeys">The collection keys.</param>
        /// <exception cref="SsisPackageComparisonEngineException"></exception>
        private void AddObjectProperty(Element element, object obj, PropertyInfo info, string[] collectionKeys)
        {
            // A getter that throws is wrapped in TargetInvocationException and skipped, so
            // unreadable properties are left out instead of failing the load.
            try
            {
                AddProperty(element, info.Name, Type.GetTypeCode(info.PropertyType), info.GetValue(obj, null), obj,
                    collectionKeys);
            }
            catch (TargetInvocationException)
            {
            }
            catch (SsisPackageComparisonEngineException e)
            {
                // Engine exceptions pass through unchanged except for the name of the property
                // being loaded.
                e.PropertyName = info.Name;
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as from AddProperty, becomes a loading fault that names
                // the property.
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
                    string.Format(CultureInfo.InvariantCulture, SSISLoader.Properties.Resources.PROPERTYLOADERROR, info.Name, e.Message), e)
                {
                    PropertyName = info.Name
                };
            }
        }

        /// <summary>
        /// Gets the collection field.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="info">The information.</param>
        /// <returns>IEnumerable.</returns>
        private IEnumerable GetCollectionField(object obj, FieldInfo info)
        {
            // Only object-typed fields can be collections; primitives and strings are treated as
            // scalars without reading them.
            if (Type.GetTypeCode(info.FieldType) == TypeCode.Object)
            {
                var valueObject = info.GetValue(obj);
                if (valueObject != null)
                {
                    var type = SsisElementLoadingEngine.FindCollectionType(valueObject, Version);
                    if (type != null)
                    {
                        return IndirectIEnumerable.GetIEnumerable(valueObject, type);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the collection property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="info">The information.</param>
        /// <returns>IEnumerable.</returns>
        private IEnumerable GetCollectionProperty(object obj, PropertyInfo info)
        {
            // Indexed or write-only properties cannot be read without arguments, so they are never
            // treated as collections.
            if (info.CanRead
                && info.GetIndexParameters().Length == 0
                && Type.GetTypeCode(info.PropertyType) == TypeCode.Object)
            {
                object valueObject;
                try
                {
                    valueObject = info.GetValue(obj, null);
                }
                catch (TargetInvocationException)
                {
                    return null;
                }

                if (valueObject != null)
                {
                    var type = SsisElementLoadingEngine.FindCollectionType(valueObject, Version);
                    if (type != null)
                    {
                        return IndirectIEnumerable.GetIEnumerable(valueObject, type);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the object collections.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <returns>IEnumerable&lt;KeyValuePair&lt;System.String, IEnumerable&gt;&gt;.</returns>
        private IEnumerable<KeyValuePair<string, IEnumerable>> GetObjectCollections(object obj, Type type)
        {
            // A sorted dictionary gives collections in name order so two packages produce them in
            // the same sequence; a field overwrites a property of the same name.
            IDictionary<string, IEnumerable> result = new SortedDictionary<string, IEnumerable>();

            foreach (var info in TypeMembersAccessor.GetTypeProperties(type))
            {
                var valueCollection = GetCollectionProperty(obj, info);
                if (valueCollection != null)
                {
                    result[info.Name] = valueCollection;
                }
            }

            foreach (var info in TypeMembersAccessor.GetTypeFields(type))
            {
                var valueCollection = GetCollectionField(obj, info);
                if (valueCollection != null)
                {
                    result[info.Name] = valueCollection;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the object fields.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <returns>IEnumerable&lt;FieldInfo&gt;.</returns>
        private IEnumerable<FieldInfo> GetObjectFields(object obj, Type type)
        {
            IList<FieldInfo> result = new List<FieldInfo>();

            foreach (var info in TypeMembersAccessor.GetTypeFields(type))
            {
                if (IsScalarField(obj, info))
                {
                    result.Add(info);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the object properties.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="type"></param>
        /// <returns>IEnumerable&lt;PropertyInfo&gt;.</returns>
        private IEnumerable<PropertyInfo> GetObjectProperties(object obj, Type type)
        {
            IList<PropertyInfo> result = new List<PropertyInfo>();

            foreach (var info in TypeMembersAccessor.GetTypeProperties(type))
            {
                if (IsScalarProperty(obj, info))
                {
                    result.Add(info);
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is scalar field] [the specified object].
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="info">The information.</param>
        /// <returns><c>true</c> if the field is not a collection, <c>false</c> otherwise</returns>
        private bool IsScalarField(object obj, FieldInfo info)
        {
            // A field counts as scalar whenever it is not a recognised collection, which reads its
            // value once here and again when added.
            return GetCollectionField(obj, info) == null;
        }

        /// <summary>
        /// Determines whether [is scalar property] [the specified object].
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="info">The information.</param>
        /// <returns><c>true</c> if the property is readable, not indexed and not a collection, <c>false</c> otherwise</returns>
        private bool IsScalarProperty(object obj, PropertyInfo info)
        {
            // Each candidate's getter runs here to test for a collection and again when the value
            // is stored.
            return info.CanRead
                   && info.GetIndexParameters().Length == 0
                   && GetCollectionProperty(obj, info) == null;
        }

        /// <summary>
        /// Determines whether [is value in string array] [the specified needle].
        /// </summary>
        /// <param name="strings">The strings.</param>
        /// <param name="value">The value.</param>
        /// <returns><c>true</c> if the value is among the strings, <c>false</c> otherwise</returns>
        private static bool StringsContainValue(IEnumerable<string> strings, string value)
        {
            if (strings != null)
            {
                foreach (var element in strings)
                {
                    // Ordinal, case-sensitive comparison; a null entry in the array would throw.
                    if (element.Equals(value))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
