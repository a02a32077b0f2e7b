/*
 * Reflection-based loader that turns any object into an element. After setting the element type
 * name, it copies scalar properties and fields as Property entries. It then turns each member
 * whose value is a registered collection into a child ElementCollection, asking the engine to load
 * every item. Properties, fields and collections all pass the same IsEnabledProperty check, which
 * applies the engine's element filter but keeps names listed as collection keys. Scalar versus
 * collection is decided per object by reading each member's value, so getters already run during
 * classification. GetEnabledCollectionCount walks the same structure to give the engine its
 * progress maximum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using SelsaRen.Common.SsisLoader.Properties;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Object element loader
    /// </summary>
    internal class ObjectElementLoader : ElementLoader
    {
        #region Constructors

        public ObjectElementLoader(SsisVersion version) : base(version)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets type of objects
        /// </summary>
        /// <returns><see cref="Object"/> type</returns>
        public override Type GetObjectType()
        {
            return typeof(object);
        }

        #endregion

        #region Internal methods

        internal override void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // The base call sets ElementTypeName to the type's Name, which GetFilterValue later
            // matches against the filter.
            base.ObjectToElement(obj, type, element, deep, collectionKeys);

            // Scalars are added before collections, so AddObjectCollection can remove a scalar
            // Property of the same name and leave that name only under Elements.
            AddObjectProperties(obj, type, element, deep, collectionKeys);
            AddObjectCollections(obj, type, element, deep, collectionKeys);
        }

        internal override string GetElementTypeName(object obj, Type type)
        {
            return type.Name;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            bool result;
            if (Engine.Filter == null)
            {
                // Without a filter every member is loaded.
                result = true;
            }
            else
            {
                // Example: a filter for type Package that hides Description removes Description
                // from Package elements. A Task element is unaffected, because GetFilterValue
                // returns Load for any other type name. A hidden name that is also a collection
                // key, such as Name, is still loaded.
                result = (GetFilterValue(Engine.Filter, elementTypeName, propertyName) != FilterValueType.Hide)
                    || ((collectionKeys != null) && StringsContainValue(collectionKeys, propertyName));
            }
            return result;
        }

        public static FilterValueType GetFilterValue(ElementFilter filter, string elementTypeName, string propertyName)
        {
            // Type names compare ordinally and case-sensitively; the filter names one element type
            // and applies to no other.
            return !filter.ElementTypeName.Equals(elementTypeName, StringComparison.Ordinal)
                ? FilterValueType.Load
                : filter.GetFilterValue(propertyName);
        }

        private static bool StringsContainValue(IEnumerable<string> strings, string value)
        {
            // A null key list contains nothing; string.Equals is ordinal and case-sensitive.
            if (strings != null)
            {
                foreach (string s in strings)
                {
                    if (s.Equals(value))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public virtual bool IsEnabledCollectionItem(object obj, object item)
        {
            // Every item is accepted here; DtsContainerLoader overrides this to drop variables.
            return true;
        }

        private void AddObjectProperties(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            string elementTypeName = GetElementTypeName(obj, type);

            IEnumerable<PropertyInfo> properties = GetObjectProperties(obj, type);
            foreach (PropertyInfo property in properties)
            {
                if (IsEnabledProperty(obj, property.Name, elementTypeName, collectionKeys))
                {
                    AddObjectProperty(element, obj, property, collectionKeys);
                }
            }

            // Fields are read after properties; because the base AddProperty keeps the first entry
            // for a name, a field sharing a property's name does not replace it.
            IEnumerable<FieldInfo> fields = GetObjectFields(obj, type);
            foreach (FieldInfo field in fields)
            {
                if (IsEnabledProperty(obj, field.Name, elementTypeName, collectionKeys))
                {
                    AddObjectField(element, obj, field, collectionKeys);
                }
            }
        }

        private void AddObjectProperty(Element element, object obj, PropertyInfo info, string[] collectionKeys)
        {
            // A throwing getter reaches this point as TargetInvocationException, and that property
            // is silently skipped. Engine exceptions get the property name attached and continue
            // upward. Anything else is wrapped as a LoadingFault error that names the property.
            try
            {
                // The getter runs a second time here, after IsScalarProperty already called it;
                // the type code comes from the declared property type, not the runtime value.
                AddProperty(element, info.Name, Type.GetTypeCode(info.PropertyType), info.GetValue(obj, null), obj, collectionKeys);
            }
            catch (TargetInvocationException)
            {
            }
            catch (SsisPackageComparisonEngineException e)
            {
                e.PropertyName = info.Name;
                throw;
            }
            catch (Exception e)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
                    string.Format(CultureInfo.InvariantCulture, Resources.PROPERTYLOADERROR, info.Name), e)
                    {
                        PropertyName = info.Name
                    };
            }
        }

        private void AddObjectField(Element element, object obj, FieldInfo info, string[] collectionKeys)
        {
            // Nothing is caught here: failures of the field read or of AddProperty reach the
            // engine's ObjectToElement, which wraps them with the element's name.
            AddProperty(element, info.Name, Type.GetTypeCode(info.FieldType), info.GetValue(obj), obj, collectionKeys);
        }

        private void AddObjectCollections(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            string elementTypeName = GetElementTypeName(obj, type);

            // The SortedDictionary returns collections ordered by member name under the default
            // string comparer, so child collections load in that order.
            IEnumerable<KeyValuePair<string, IEnumerable>> collections = GetObjectCollections(obj, type);
            foreach (KeyValuePair<string, IEnumerable> collection in collections)
            {
                if (IsEnabledProperty(obj, collection.Key, elementTypeName, collectionKeys))
                {
                    AddObjectCollection(element, collection.Key, collection.Value, obj, deep);
                }
            }
        }

        private void AddObjectCollection(Element element, string collectionName, IEnumerable collection, object obj, int deep)
        {
            // A new collection takes its key names from the registered key table for the
            // enumerable passed in.
            ElementCollection elementCollection = GetElementCollection(element, collectionName, collection);
            // Items are loaded only into an empty collection; if it is already filled, it stays as
            // it is and nothing is added.
            if (elementCollection.Count == 0)
            {
                // Every item is created and loaded starting from the item type registered for this
                // collection, not from its own resolved type.
                Type itemType = SsisElementLoadingEngine.FindCollectionItemType(collection, Version);
                foreach (object item in collection)
                {
                    if (IsEnabledCollectionItem(obj, item))
                    {
                        // Children are loaded one level shallower, with this collection's key
                        // names, so filtered key members stay on each child.
                        elementCollection.Add(Engine.ObjectToElement(item, itemType, deep - 1, elementCollection.KeyNames));
                    }
                }
            }

            // Removes any scalar entry with the collection's name, so the name appears only as a
            // child collection.
            element.Properties.Remove(collectionName);
        }

        private IEnumerable<PropertyInfo> GetObjectProperties(object obj, Type type)
        {
            IList<PropertyInfo> properties = new List<PropertyInfo>();

            foreach (PropertyInfo info in TypeMembersAccessor.GetTypeProperties(type))
            {
                if (IsScalarProperty(obj, info))
                {
                    properties.Add(info);
                }
            }
            return properties;
        }

        private bool IsScalarProperty(object obj, PropertyInfo info)
        {
            // Indexers and write-only properties are skipped entirely; a readable property counts
            // as scalar only when its value is not a registered collection.
            return info.CanRead && (info.GetIndexParameters().Length == 0) && (GetCollectionProperty(obj, info) == null);
        }

        private IEnumerable<FieldInfo> GetObjectFields(object obj, Type type)
        {
            IList<FieldInfo> fields = new List<FieldInfo>();

            foreach (FieldInfo info in TypeMembersAccessor.GetTypeFields(type))
            {
                if (IsScalarField(obj, info))
                {
                    fields.Add(info);
                }
            }
            return fields;
        }

        private bool IsScalarField(object obj, FieldInfo info)
        {
            // Fields get no readability or index checks: any field whose value is not a registered
            // collection is scalar.
            return GetCollectionField(obj, info) == null;
        }

        private IEnumerable<KeyValuePair<string, IEnumerable>> GetObjectCollections(object obj, Type type)
        {
            IDictionary<string, IEnumerable> collections = new SortedDictionary<string, IEnumerable>();

            foreach (PropertyInfo info in TypeMembersAccessor.GetTypeProperties(type))
            {
                IEnumerable cs = GetCollectionProperty(obj, info);
                if (cs != null)
                {
                    collections[info.Name] = cs;
                }
            }

            // Fields are added second, so a field with the same name as a collection property
            // overwrites that entry.
            foreach (FieldInfo info in TypeMembersAccessor.GetTypeFields(type))
            {
                IEnumerable cs = GetCollectionField(obj, info);
                if (cs != null)
                {
                    collections[info.Name] = cs;
                }
            }

            return collections;
        }

        private IEnumerable GetCollectionProperty(object obj, PropertyInfo info)
        {
            // Only members whose declared type has TypeCode.Object are examined, so strings,
            // primitives, enums, decimals and DateTime values never count as collections.
            if (info.CanRead && (info.GetIndexParameters().Length == 0) && (Type.GetTypeCode(info.PropertyType) == TypeCode.Object))
            {
                object value;
                try
                {
                    value = info.GetValue(obj, null);
                }
                catch (TargetInvocationException)
                {
                    // A throwing getter makes the property look scalar; AddObjectProperty then
                    // hits the same exception and skips the property.
                    return null;
                }
                if (value != null)
                {
                    // An enumerable value whose type is not in the registration table is not
                    // treated as a collection.
                    Type type = SsisElementLoadingEngine.FindCollectionType(value, Version);
                    if (type != null)
                    {
                        return IndirectIEnumerable.GetIEnumerable(value, type);
                    }
                }
            }
            return null;
        }

        private IEnumerable GetCollectionField(object obj, FieldInfo info)
        {
            if (Type.GetTypeCode(info.FieldType) == TypeCode.Object)
            {
                // Unlike the property read, this field read is not guarded, so its exceptions
                // propagate.
                object value = info.GetValue(obj);
                if (value != null)
                {
                    Type type = SsisElementLoadingEngine.FindCollectionType(value, Version);
                    if (type != null)
                    {
                        return IndirectIEnumerable.GetIEnumerable(value, type);
                    }
                }
            }
            return null;
        }

        internal override int GetEnabledCollectionCount(object obj, Type type, int deep, string[] collectionKeys)
        {
            int count = 0;
            // The count is 1 for this object, plus 1 per enabled collection, plus the items'
            // counts when deep is above 1. Example: at deep 2, two enabled collections of three
            // items each, where the items have no collections: 1 + 2 + 6 × 1 = 9. Items are
            // counted without the IsEnabledCollectionItem check.
            if (deep > 0)
            {
                ++count;
                string elementTypeName = GetElementTypeName(obj, type);

                IEnumerable<KeyValuePair<string, IEnumerable>> collections = GetObjectCollections(obj, type);
                foreach (KeyValuePair<string, IEnumerable> collection in collections)
                {
                    if (IsEnabledProperty(obj, collection.Key, elementTypeName, collectionKeys))
                    {
                        ++count;

                        if (deep > 1)
                        {
                            // Key names are looked up the same way AddObjectCollection gets them
                            // through GetElementCollection, so the same filter exemptions apply to
                            // the items.
                            string[] collectionKeys1 = SsisElementLoadingEngine.GetCollectionKeys(collection.Value, Version);
                            foreach (object item in collection.Value)
                            {
                                count += Engine.GetEnabledCollectionCount(item, deep - 1, collectionKeys1);
                            }
                        }
                    }
                }
            }
            return count;
        }

        #endregion
    }
}
