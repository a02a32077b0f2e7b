/*
 * Holds per-version lookup tables shared by all loading engines. The tables are element creators
 * keyed by handled type, an ordered list pairing collection types with item types, an ordered list
 * of collection key names, and an ordered list of interfaces used to classify objects. GetInstance
 * builds each version's tables once, on first request, from SsisLoadingEngineData and caches them
 * in a static field, so every later caller of that version gets the same instance. Order within
 * the lists matters because every lookup returns the first match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.SsisLoader.Properties;
namespace SelsaRen.Common.SsisLoader
{
    internal class SsisElementLoadingEngineData : IDisposable
    {
        /// <summary>
        /// One lazily created instance per supported version; each is null until GetInstance first
        /// asks for it.
        /// </summary>
        private static SsisElementLoadingEngineData instance2005;
        private static SsisElementLoadingEngineData instance2008;
        private static SsisElementLoadingEngineData instance2012;
        private static SsisElementLoadingEngineData instance2014;
        private static SsisElementLoadingEngineData instance2016;
        private static SsisElementLoadingEngineData instance2017;
        private static SsisElementLoadingEngineData instance2019;

        /// <summary>
        /// Keyed by each creator's GetObjectType; FindAlgorithm walks class chains against these
        /// keys.
        /// </summary>
        private readonly Dictionary<Type, ElementCreator> creators = new Dictionary<Type, ElementCreator>();
        /// <summary>
        /// Pairs of collection type and item type, searched in order with IsInstanceOfType.
        /// </summary>
        private readonly List<KeyValuePair<Type, Type>> collections = new List<KeyValuePair<Type, Type>>();
        /// <summary>
        /// Pairs of collection type and key property names; GetCollectionKeys clones an array
        /// before handing it out.
        /// </summary>
        private readonly List<KeyValuePair<Type, string[]>> collectionKeys = new List<KeyValuePair<Type, string[]>>();
        private readonly List<Type> interfaces = new List<Type>();

        public SsisElementLoadingEngineData(SsisVersion version)
        {
            // GetInstance already refuses every version without a case, so this check matters only
            // when the class is constructed directly.
            if (version == SsisVersion.Undefined)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.SSISLIBRARYINITIALIZEERROR,
                    version, @"SSISElementLoadingEngineData initialization");

                throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
                    ExceptionSeverity.Error, message);
            }

            // Each table is filled from the static definitions for the version.
            AddRangeCreators(SsisLoadingEngineData.GetCreators(version));
            AddRangeCollections(SsisLoadingEngineData.GetCollections(version));
            AddRangeCollectionKeys(SsisLoadingEngineData.GetCollectionKeys(version));
            AddRangeInterfaces(SsisLoadingEngineData.GetInterfaces(version));
        }

        public static SsisElementLoadingEngineData GetInstance(SsisVersion version)
        {
            switch (version)
            {
                case SsisVersion.MsSql2005:
                    // The ?? assignment builds the tables on first use and returns the cached
                    // instance after that.
                    return instance2005 ?? (instance2005 = new SsisElementLoadingEngineData(version));
                case SsisVersion.MsSql2008:
                    return instance2008 ?? (instance2008 = new SsisElementLoadingEngineData(version));
                case SsisVersion.MsSql2012:
                    return instance2012 ?? (instance2012 = new SsisElementLoadingEngineData(version));
                case SsisVersion.MsSql2014:
                    return instance2014 ?? (instance2014 = new SsisElementLoadingEngineData(version));
                case SsisVersion.MsSql2016:
                    return instance2016 ?? (instance2016 = new SsisElementLoadingEngineData(version));
                case SsisVersion.MsSql2017:
                    return instance2017 ?? (instance2017 = new SsisElementLoadingEngineData(version));
                case SsisVersion.MsSql2019:
                    return instance2019 ?? (instance2019 = new SsisElementLoadingEngineData(version));
                default:
                    // Any version without a case above ends here.
                    throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
                        ExceptionSeverity.Error,
                        string.Format(CultureInfo.InvariantCulture, Resources.SSISLIBRARYINITIALIZEERROR,
                            version, version));
            }
        }

        public Dictionary<Type, ElementCreator> Creators
        {
            get { return creators; }
        }

        public List<KeyValuePair<Type, Type>> Collections
        {
            get { return collections; }
        }

        public List<KeyValuePair<Type, string[]>> CollectionKeys
        {
            get { return collectionKeys; }
        }

        public List<Type> Interfaces
        {
            get { return interfaces; }
        }

        public void Dispose()
        {
            // Clears the tables in place; the static field still refers to this instance, so later
            // GetInstance calls for this version return it with empty tables.
            Creators.Clear();
            Collections.Clear();
            CollectionKeys.Clear();
            Interfaces.Clear();
            GC.SuppressFinalize(this);
        }

        private void AddCreator(ElementCreator creator)
        {
            // Dictionary.Add throws ArgumentException when two creators report the same type.
            Creators.Add(creator.GetObjectType(), creator);
        }

        private void AddRangeCreators(ElementCreator[] inCreators)
        {
            foreach (ElementCreator creator in inCreators)
            {
                AddCreator(creator);
            }
        }

        private void AddInterface(Type interfaceType)
        {
            Interfaces.Add(interfaceType);
        }

        private void AddRangeInterfaces(Type[] inInterfaces)
        {
            foreach (Type interfaceType in inInterfaces)
            {
                AddInterface(interfaceType);
            }
        }

        private void AddCollection(KeyValuePair<Type, Type> collection)
        {
            // Entries are appended, so an earlier registration in the source array shadows later
            // ones that match the same object.
            Collections.Add(collection);
        }

        private void AddRangeCollections(KeyValuePair<Type, Type>[] inCollections)
        {
            foreach (KeyValuePair<Type, Type> collection in inCollections)
            {
                AddCollection(collection);
            }
        }

        private void AddCollectionKey(KeyValuePair<Type, string[]> collectionKey)
        {
            collectionKeys.Add(collectionKey);
        }

        private void AddRangeCollectionKeys(KeyValuePair<Type, string[]>[] inCollectionKeys)
        {
            foreach (KeyValuePair<Type, string[]> collectionKey in inCollectionKeys)
            {
                AddCollectionKey(collectionKey);
            }
        }
    }
}
