/*
 * Copies the public instance properties of a SharePoint object into a metadata subclass by
 * reflection, matching each one by name to a property the subclass declares. The constructor walks
 * every public property of the source. Simple values go straight into a matching metadata property
 * or, when none matches, into the BaseProperties bag. Complex values are converted by
 * ProcessComplexValueObject into new dictionaries, lists, enums or nested metadata objects built
 * through constructors that take the source value. Properties marked Ignore or Topology are
 * skipped there, and LoadTopology is a separate pass that fills only the Topology ones, while
 * per-property failures and slow reads are collected in Errors and Warnings instead of stopping
 * the load.
 */
#region using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;

using Microsoft.SharePoint;

#endregion


namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    /// <summary>
    /// Contains the Metadata class.
    /// </summary>
    public class BaseMetadata
    {
        #region constants

        /// <summary>
        /// Per-property time limit in milliseconds: a property that takes 1500 ms adds a Time
        /// Warning, while one that takes exactly 1000 ms does not, because the check is strictly
        /// greater than.
        /// </summary>
        private const int PROCESS_PROPERTY_TIME_WARNING = 1000;

        #endregion



        #region publics

        /// <summary>
        /// Gets the base properties.
        /// </summary>
        /// <value>The base properties.</value>
        public List<BaseProperty> BaseProperties { get; internal set; }

        /// <summary>
        /// Gets the errors for the SP object during the parse.
        /// </summary>
        /// <value>The errors.</value>
        public List<BaseError> Errors { get; internal set; }

        /// <summary>
        /// Gets the parent object.
        /// </summary>
        /// <value>The parent.</value>
        [Ignore]
        internal object Parent { get; set; }

        /// <summary>
        /// Gets the warnings for the SP object during the parse.
        /// </summary>
        /// <value>The warnings.</value>
        public List<BaseError> Warnings { get; internal set; }

        #endregion



        #region constructors

        /// <summary>
        /// Initializes a new instance of the SelsaRen.Common.SharePointLoader.Administration.Data.MetaData.Metadata class.
        /// </summary>
        public BaseMetadata()
        {
            // All three lists start empty, so a null source object still yields non-null, empty
            // collections for callers to read.
            Warnings = new List<BaseError>();
            Errors = new List<BaseError>();
            BaseProperties = new List<BaseProperty>();
        }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the SelsaRen.Common.SharePointLoader.Administration.Data.MetaData.Metadata class.
        /// </summary>
        public BaseMetadata(object spObject)
            :
            this()
        {
            // A null source keeps the empty lists from the parameterless constructor and sets no
            // metadata property.
            if (spObject == null)
                return;

            // Unmatched simple values collect here and replace BaseProperties only after the whole
            // loop finishes; if the outer catch rethrows, the bag is discarded.
            List<BaseProperty> propertyBag = new List<BaseProperty>();

            try
            {
                Logger.Info("Loading metadata for {0}", spObject.GetType());

                // GetType returns the runtime subclass, such as ChangeToken, so the name matching
                // below sees the properties that subclass declares, not only those of
                // BaseMetadata.
                Type currentType = GetType();

                PropertyInfo[] properties = spObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                Stopwatch sWatch = Stopwatch.StartNew();

                sWatch.Start();

                foreach (PropertyInfo property in properties)
                {
                    Stopwatch stopWatch = Stopwatch.StartNew();

                    stopWatch.Start();

                    // Any exception for one property is caught below and recorded in Errors, so
                    // one failing getter or conversion does not stop the remaining properties.
                    try
                    {
                        Logger.Info("Property Name: {0}, Property Type: {1}", 
                            property.Name, 
                            property.PropertyType);

                        // Non-public properties are included so internal members such as Parent
                        // are matched by name and their Ignore attribute is seen.
                        IEnumerable<PropertyInfo> allCurrTypeProperties = 
                            currentType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                            .Where(x => x.Name == property.Name);

                        PropertyInfo curTypeProperty = null;

                        // More than one match means the same name is declared more than once in
                        // the hierarchy, and the one declared on the runtime type wins; if none of
                        // them is declared there, the result is null and the property is handled
                        // as undeclared.
                        if (allCurrTypeProperties.Count() > 1)
                            curTypeProperty = allCurrTypeProperties.FirstOrDefault(x => x.DeclaringType == currentType);
                        else
                            curTypeProperty = allCurrTypeProperties.FirstOrDefault();

                        // Ignore and Topology properties are skipped here, and the continue also
                        // bypasses the timing check below, so skipped properties are never timed.
                        // A null match is not skipped.
                        if (CanSkipProperty(curTypeProperty))
                            continue;

                        // Simplicity is judged from the source property type, and a simple value
                        // is set without conversion, so a matching metadata property must accept
                        // that same type or the setter throws into Errors.
                        if (TypeHelper.IsSimpleType(property.PropertyType))
                        {
                            if (curTypeProperty != null)
                                AddSimplePropertyValueToMetadataField(spObject, property, curTypeProperty);
                            else
                                AddSimpleTypeValueToPropertBag(spObject, propertyBag, property);
                        }
                        else if (curTypeProperty != null)
                        {
                            // A null source value is stored as null without conversion; otherwise
                            // ProcessComplexValueObject builds a value of the metadata property's
                            // type.
                            object value = property.GetValue(spObject, null);
                            object valueToSet = null;

                            if (value != null)
                                valueToSet = ProcessComplexValueObject(spObject, property, curTypeProperty, value);

                            curTypeProperty.SetValue(this, valueToSet, null);
                        }
                        else
                        {
                            // A complex property with no metadata counterpart cannot go into the
                            // property bag, so it is reported as a Missed Property warning and
                            // dropped.
                            Logger.Warning(
                                "MISSED PROPERTY: Processing SharePoint object of type {0}: Property {1} is not declared in Metadata file and is not of simple type and not marked as topology/ignored",
                                spObject.GetType(),
                                property.Name);

                            Warnings.Add(
                                new BaseError()
                                {
                                    Description = "Missed Property",
                                    EventType = DiagnosticsService.EventSeverity.Warning,
                                    ObjectType = spObject.GetType(),
                                    PropertyName = property.Name,
                                    PropertyType = property.PropertyType
                                });
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Processing SharePoint object of type {0}: Unexpected error has occured", spObject.GetType());
                        Logger.Exception(ex);

                        Errors.Add(
                            new BaseError()
                            {
                                Description = "Processing Property Error",
                                EventType = DiagnosticsService.EventSeverity.Error,
                                ObjectType = spObject.GetType(),
                                PropertyName = property.Name,
                                PropertyType = property.PropertyType,
                                Exception = ex
                            });
                    }

                    stopWatch.Stop();

                    // Elapsed covers reading, converting and setting the value, including any
                    // nested metadata construction, so a slow child object also raises a warning
                    // on the parent property.
                    if (stopWatch.Elapsed.TotalMilliseconds > PROCESS_PROPERTY_TIME_WARNING)
                    {
                        Logger.Warning(
                            "TIME WARNING: Processing SharePoint object of type {0}: Get value from Property {1} total time: {2}", 
                            spObject.GetType(), 
                            property.Name, 
                            stopWatch.Elapsed.ToString());

                        Warnings.Add(
                            new BaseError()
                            {
                                Description = "Time Warning",
                                EventType = DiagnosticsService.EventSeverity.Warning,
                                ObjectType = spObject.GetType(),
                                PropertyName = property.Name,
                                PropertyType = property.PropertyType
                            });
                    }

                    Logger.Info("Time: {0}", stopWatch.Elapsed.ToString());
                }

                sWatch.Stop();

                Logger.Info("Total Time: {0}. Type: {1}", sWatch.Elapsed.ToString(), spObject.GetType());

                // Reached only when the loop completes; this replaces the empty list set by the
                // parameterless constructor.
                BaseProperties = propertyBag;
            }
            catch (Exception exc)
            {
                // Failures outside the per-property handler, such as reading the source type's
                // properties, are logged and rethrown, so construction fails.
                Logger.Error("Processing SharePoint object of type {0}: Unexpected error has occured", spObject.GetType());
                Logger.Exception(exc);

                throw exc;
            }

            Logger.Info("-");
        }

        /// <summary>
        /// Fills only properties marked Topology and not Ignore, which are exactly the ones the
        /// constructor skipped. Every value, simple or not, goes through ProcessComplexValueObject.
        /// An error for one property is appended to Errors and the loop continues.
        /// </summary>
        public virtual void LoadTopology(object spObject)
        {
            if (spObject == null)
                return;

            Logger.Info("LOAD TOPOLOGY: spObject {0}, loader class {1}.", spObject.GetType().ToString(), GetType().ToString());

            try
            {
                Type currentType = GetType();

                PropertyInfo[] properties = spObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);

                Stopwatch sWatch = Stopwatch.StartNew();

                sWatch.Start();

                foreach (PropertyInfo property in properties)
                {
                    try
                    {
                        IEnumerable<PropertyInfo> allCurrTypeProperties =
                            currentType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                            .Where(x => x.Name == property.Name);

                        PropertyInfo curTypeProperty = null;

                        if (allCurrTypeProperties.Count() > 1)
                            curTypeProperty = allCurrTypeProperties.FirstOrDefault(x => x.DeclaringType == currentType);
                        else
                            curTypeProperty = allCurrTypeProperties.FirstOrDefault();

                        // Unlike the constructor, no Missed Property warning is raised here;
                        // source properties without a metadata counterpart are simply passed over.
                        if (curTypeProperty != null)
                        {
                            if (!IsTopologyProperty(curTypeProperty) || IsIgnoredProperty(curTypeProperty))
                                continue;

                            Logger.Info("Property Name: {0}, Property Type: {1}", property.Name, property.PropertyType);

                            Stopwatch stopWatch = Stopwatch.StartNew();

                            stopWatch.Start();

                            // Get the value of the corresponding SP property
                            object value = property.GetValue(spObject, null);

                            object valueToSet = null;

                            // Process the value - switch by its type
                            if (value != null)
                                valueToSet = ProcessComplexValueObject(spObject, property, curTypeProperty, value);

                            // A null source value sets the metadata property to null, overwriting
                            // anything an earlier call stored.
                            curTypeProperty.SetValue(this, valueToSet, null);

                            stopWatch.Stop();

                            Logger.Info("Time: {0}", stopWatch.Elapsed.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Processing SharePoint object of type {0}: Unexpected error has occured", spObject.GetType().Name);
                        Logger.Exception(ex);

                        Errors.Add(
                            new BaseError()
                            {
                                Description = "Processing Property Error",
                                EventType = DiagnosticsService.EventSeverity.Error,
                                ObjectType = spObject.GetType(),
                                PropertyName = property.Name,
                                PropertyType = property.PropertyType,
                                Exception = ex
                            });
                    }
                }

                sWatch.Stop();
            }
            catch (Exception exc)
            {
                Logger.Error("Processing SharePoint object of type {0}: Unexpected error has occured", spObject.GetType().Name);
                Logger.Exception(exc);

                throw exc;
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Copies the raw source value into the matching metadata property; a type mismatch makes
        /// SetValue throw, which is logged here and rethrown to the constructor's per-property
        /// handler.
        /// </summary>
        private void AddSimplePropertyValueToMetadataField(
            object spObject,
            PropertyInfo property,
            PropertyInfo curTypeProperty)
        {
            try
            {
                // Get the value of the corresponding SP property
                object value = property.GetValue(spObject, null);

                // Set Metadata property value
                curTypeProperty.SetValue(this, value, null);
            }
            catch (Exception exc)
            {
                Logger.Error("Processing SharePoint object of type {0}: Can't get value from {1} and set in in metadata class", spObject.GetType().Name, property.Name);
                Logger.Exception(exc);

                throw exc;
            }
        }

        /// <summary>
        /// Records an unmatched simple value as a BaseProperty holding the property name, the short
        /// type name (for example Int32 rather than System.Int32) and the raw value.
        /// </summary>
        private void AddSimpleTypeValueToPropertBag(object spObject, List<BaseProperty> properties, PropertyInfo property)
        {
            try
            {
                BaseProperty metaProperty = new BaseProperty();
                metaProperty.Name = property.Name;
                metaProperty.Type = property.PropertyType.Name;
                metaProperty.Value = property.GetValue(spObject, null);

                properties.Add(metaProperty);
            }
            catch (Exception exc)
            {
                Logger.Error("Processing SharePoint object of type {0}: Can't get value from {1} and set in in metadata class", spObject.GetType().Name, property.Name);
                Logger.Exception(exc);

                throw exc;
            }
        }

        /// <summary>
        /// A null property means there is no metadata counterpart; it is never skipped, so its
        /// value can still go to the bag or be reported as missed.
        /// </summary>
        private bool CanSkipProperty(PropertyInfo property)
        {
            if (property != null)
            {
                if (IsIgnoredProperty(property))
                    return true;

                if (IsTopologyProperty(property))
                    return true;
            }

            return false;
        }

        private bool IsIgnoredProperty(PropertyInfo property)
        {
            // An Ignore attribute on the metadata property, such as the one on Parent, makes both
            // loading passes leave it untouched.
            if (property != null && property.GetCustomAttributes(typeof(IgnoreAttribute), true).Length > 0)
                return true;

            return false;
        }

        private bool IsTopologyProperty(PropertyInfo property)
        {
            // Topology marks a metadata property that only LoadTopology fills; the constructor
            // skips it.
            if (property != null && property.GetCustomAttributes(typeof(TopologyAttribute), true).Length > 0)
                return true;

            return false;
        }

        private object ProcessComplexValueObject(object spObject, PropertyInfo property, PropertyInfo curTypeProperty, object spValue)
        {
            object valueToSet;

            // The branch is chosen from the source property type, and dictionaries come first
            // because they are also enumerable. GetInterface by the name IDictionary finds only
            // the non-generic interface, so the Name checks catch properties declared as a generic
            // IDictionary (named IDictionary`2) and NameValueCollection, which implements neither.
            if (property.PropertyType.GetInterface("IDictionary") != null 
                || property.PropertyType.Name.Contains("IDictionary") 
                || property.PropertyType.Name.Contains("NameValueCollection"))
                valueToSet = ProcessIDictionary(spObject, curTypeProperty, spValue);
            else if (property.PropertyType.GetInterface("IEnumerable") != null)
                valueToSet = ProcessIEnumerable(spObject, curTypeProperty, spValue);
            else
                valueToSet = ProcessNoCollectionValue(spObject, property, curTypeProperty, spValue);

            return valueToSet;
        }

        /// <summary>
        /// Builds the metadata dictionary from the source collection. The kind of result comes from
        /// the metadata property type: two or more generic arguments give a Dictionary of those
        /// types, and anything else gives a Hashtable.
        /// </summary>
        private object ProcessIDictionary(object spObject, PropertyInfo curTypeProperty, object spValue)
        {
            object valueToSet = null;

            try
            {
                // A NameValueCollection yields only its keys, so it is first turned into key and
                // value entries, which both branches below read.
                NameValueCollection nameValues = spValue as NameValueCollection;

                if (nameValues != null)
                    spValue = nameValues.AllKeys.Select(key => new DictionaryEntry(key, nameValues[key])).ToList();

                // We have a generic dictionary?
                Type[] typeArgs = curTypeProperty.PropertyType.GetGenericArguments();
                // Example: a metadata property of type Dictionary<string, Guid> gives typeArgs
                // string and Guid, so a Dictionary<string, Guid> is created and filled.
                if (typeArgs.Length >= 2)
                {
                    Type newDictionaryType = typeof(Dictionary<,>).MakeGenericType(typeArgs);
                    object newDictionary = Activator.CreateInstance(newDictionaryType);
                    MethodInfo addDictionaryItemMethod = newDictionaryType.GetMethod("Add");

                    if (spValue != null)
                    {
                        foreach (var item in (IEnumerable)spValue)
                        {
                            // Iterate thru the dictionary SP object and fill the 
                            // metadata dictionary with the same items.                            
                            Type itemType = item.GetType();

                            // Get Key and Value properties
                            PropertyInfo keyProperty = itemType.GetProperty("Key");
                            // Key and Value are read by reflection, so both KeyValuePair items and
                            // the DictionaryEntry items made from a NameValueCollection work.
                            PropertyInfo valueProperty = itemType.GetProperty("Value");

                            object propKeyValue = keyProperty.GetValue(item, null);
                            object propValueValue = valueProperty.GetValue(item, null);
                            object keyValue = null;
                            object valueValue = null;

                            // Key and value are each converted to their own generic argument type,
                            // so either may become an enum or a nested metadata object. A
                            // duplicate converted key makes Add throw, which fails the whole
                            // property.
                            keyValue = ProcessItemValueForCollection(typeArgs[0], propKeyValue);
                            valueValue = ProcessItemValueForCollection(typeArgs[1], propValueValue);

                            // Add new item to dictionary
                            addDictionaryItemMethod.Invoke(newDictionary, new object[] { keyValue, valueValue });
                        }
                    }

                    valueToSet = newDictionary;
                }
                else
                {
                    // We have Hashtable (OR NON GENERIC DICTIONARY :( )
                    Hashtable dictionary = new Hashtable();

                    if (spValue != null)
                    {
                        // Items are cast to DictionaryEntry, which matches Hashtable enumeration
                        // and the converted NameValueCollection list; keys and values are stored
                        // without conversion.
                        foreach (DictionaryEntry entry in (IEnumerable)spValue)
                        {
                            dictionary.Add(entry.Key, entry.Value);
                        }
                    }

                    valueToSet = dictionary;
                }
            }
            catch (Exception exc)
            {
                Logger.Error("Processing SharePoint object of type {0}: Can't get value from {1} and set in in metadata class", spObject.GetType().Name, curTypeProperty.Name);
                Logger.Exception(exc);

                throw exc;
            }

            return valueToSet;
        }

        /// <summary>
        /// Builds a List of the metadata property's first generic argument and fills it with each
        /// source item, converted by ProcessItemValueForCollection. The metadata property must
        /// accept that List; a non-generic property type has no argument, so the index throws and
        /// the property lands in Errors.
        /// </summary>
        private object ProcessIEnumerable(object spObject, PropertyInfo curTypeProperty, object spValue)
        {
            object valueToSet = null;

            try
            {
                Type dictionaryItemType = curTypeProperty.PropertyType.GetGenericArguments()[0];

                Type newListType = typeof(List<>).MakeGenericType(new Type[] { dictionaryItemType });
                object newList = Activator.CreateInstance(newListType);
                MethodInfo addListItemMethod = newListType.GetMethod("Add");

                if (spValue != null)
                {
                    foreach (var item in (IEnumerable)spValue)
                    {
                        object itemValue = null;
                        itemValue = ProcessItemValueForCollection(dictionaryItemType, item);

                        addListItemMethod.Invoke(newList, new object[] { itemValue });
                    }
                }

                valueToSet = newList;
            }
            catch (Exception exc)
            {
                Logger.Error("Processing SharePoint object of type {0}: Can't get value from {1} and set in in metadata class", spObject.GetType().Name, curTypeProperty.Name);
                Logger.Exception(exc);

                throw exc;
            }

            return valueToSet;
        }

        /// <summary>
        /// Converts one collection element to the target element type. Values already of that exact
        /// type, Type objects and anything bound for object pass through unchanged. Enum values are
        /// mapped by member name. Anything else is passed to a constructor of the target type that
        /// takes the item.
        /// </summary>
        private object ProcessItemValueForCollection(Type typeItem, object item)
        {
            object objItem;

            // Exact type equality is required, so an item of a derived type goes to the
            // constructor branch. For an enum item, its name from ToString, such as Read, is
            // parsed into the target type, which must have a member of that name.
            if (typeItem.Equals(item.GetType())
                || item is Type
                || typeItem.Equals(typeof(object)))
                objItem = item;
            else if (item.GetType().IsEnum)
                objItem = Enum.Parse(typeItem, item.ToString());
            else
                objItem =
                    Activator.CreateInstance(
                    typeItem,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null,
                    new object[] {item},
                    null);

            return objItem;
        }

        /// <summary>
        /// Converts a single non-collection value: identical types are copied, an enum metadata
        /// type is parsed from the source value's name, and any other type is built by calling its
        /// constructor with the source value.
        /// </summary>
        private object ProcessNoCollectionValue(object spObject, PropertyInfo property, PropertyInfo curTypeProperty, object spValue)
        {
            object valueToSet = null;

            try
            {
                if (curTypeProperty.PropertyType.Equals(property.PropertyType))
                {
                    // Simple type             
                    valueToSet = spValue;
                }
                else if (curTypeProperty.PropertyType.IsEnum)
                {
                    // Parsing uses the member name, so a source value named Web maps only if the
                    // metadata enum has a member Web; a missing name throws into Errors.
                    valueToSet = Enum.Parse(curTypeProperty.PropertyType, spValue.ToString());
                }
                else
                {
                    // Non-public constructors are included, so internal constructors such as
                    // ChangeToken(object) are reachable; for a BaseMetadata subclass this runs the
                    // whole loading constructor recursively on the nested source object.
                    valueToSet = 
                        Activator.CreateInstance(
                            curTypeProperty.PropertyType,
                            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, 
                            null, 
                            new object[] { spValue }, 
                            null);
                }
            }
            catch (Exception exc)
            {
                Logger.Error("Processing SharePoint object of type {0}: Can't get value from {1} and set in in metadata class", spObject.GetType().Name, property.Name);
                Logger.Exception(exc);

                throw exc;
            }

            return valueToSet;
        }

        #endregion
    }
}
