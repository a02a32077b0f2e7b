using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class SsisElementLoadingEngineData.
    /// Implements the <see cref="System.IDisposable" />
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    internal class SsisElementLoadingEngineData : IDisposable
    {
        /// <summary>Gets the collection keys.</summary>
        /// <value>The collection keys.</value>
        public List<KeyValuePair<Type, string[]>> CollectionKeys { get; } = new List<KeyValuePair<Type, string[]>>();

        /// <summary>Gets the collections.</summary>
        /// <value>The collections.</value>
        public List<KeyValuePair<Type, Type>> Collections { get; } = new List<KeyValuePair<Type, Type>>();

        /// <summary>Gets the creators.</summary>
        /// <value>The creators.</value>
        public Dictionary<Type, ElementCreator> Creators { get; } = new Dictionary<Type, ElementCreator>();

        /// <summary>Gets the interfaces.</summary>
        /// <value>The interfaces.</value>
        public List<Type> Interfaces { get; } = new List<Type>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SsisElementLoadingEngineData" /> class.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <exception cref="SsisPackageComparisonEngineException">SSISElementLoadingEngineData initialization</exception>
        public SsisElementLoadingEngineData(SsisVersion version)
        {
            // Undefined is rejected here as well as in GetInstance, so a direct construction
            // cannot build tables for no version.
            if (version == SsisVersion.Incorrect)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                    SSISLoader.Properties.Resources.SSISLIBRARYINITIALIZEERROR, version,
                    "SSISElementLoadingEngineData initialization");
                throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.Error,
                    exceptionMessage);
            }

            // Creators go into a dictionary keyed by GetObjectType, so two creators reporting the
            // same type make Dictionary.Add throw and abort construction.
            AddRangeCreators(SsisLoadingEngineData.GetCreators(version));
            // Collections, keys and interfaces are plain lists that keep the order and any
            // duplicates returned by SsisLoadingEngineData for this version.
            AddRangeCollections(SsisLoadingEngineData.GetCollections(version));
            AddRangeCollectionKeys(SsisLoadingEngineData.GetCollectionKeys(version));
            AddRangeInterfaces(SsisLoadingEngineData.GetInterfaces(version));
        }

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Clearing empties the shared tables in place; a cached singleton disposed this way
            // stays in its static field and is handed out again empty.
            Creators.Clear();
            Collections.Clear();
            CollectionKeys.Clear();
            Interfaces.Clear();
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// MicrosoftsSql 2008 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2008;

        /// <summary>
        /// MicrosoftsSql 2012 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2012;

        /// <summary>
        /// Microsoft Sql 2017 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2017;

        /// <summary>
        /// Microsoft Sql 2019 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2019;

        /// <summary>
        /// MicrosoftsSql 2014 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2014;

        /// <summary>
        /// MicrosoftsSql 2016 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2016;

        /// <summary>
        /// MicrosoftsSql 2005 - instance
        /// </summary>
        private static SsisElementLoadingEngineData instance2005;

        /// <summary>
        /// Gets the singleton instance of a <see cref="SsisElementLoadingEngineData"/> object.
        /// </summary>
        /// <param name="version">The <see cref="SsisVersion"/>.</param>
        /// <returns>The singleton instance</returns>
        public static SsisElementLoadingEngineData GetInstance(SsisVersion version)
        {
            // One lazily built instance per version; the null-coalescing assignment is not
            // synchronized, so two threads asking at once may each build one and the last write
            // wins.
            switch (version)
            {
                case SsisVersion.MsSql2005:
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
                // Undefined and any unlisted version land here and throw an initialization fault
                // instead of returning null.
                default:
                    {
                        var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                            SSISLoader.Properties.Resources.SSISLIBRARYINITIALIZEERROR, version, version);
                        throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
                            ExceptionSeverity.Error, exceptionMessage);
                    }
            }
        }

        /// <summary>
        /// Adds the collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        private void AddCollection(KeyValuePair<Type, Type> collection)
        {
            Collections.Add(collection);
        }

        /// <summary>
        /// Adds the collection key.
        /// </summary>
        /// <param name="collectionKey">The collection key.</param>
        private void AddCollectionKey(KeyValuePair<Type, string[]> collectionKey)
        {
            CollectionKeys.Add(collectionKey);
        }

        /// <summary>
        /// Adds the creator.
        /// </summary>
        /// <param name="creator">The creator.</param>
        private void AddCreator(ElementCreator creator)
        {
            // Keyed by the type the creator reports, so lookups match the exact runtime type the
            // creator names, not its subclasses.
            Creators.Add(creator.GetObjectType(), creator);
        }

        /// <summary>
        /// Adds the type of the interface.
        /// </summary>
        /// <param name="interfaceType">Type of the interface.</param>
        private void AddInterface(Type interfaceType)
        {
            Interfaces.Add(interfaceType);
        }

        /// <summary>
        /// Adds the range collection keys.
        /// </summary>
        /// <param name="inCollectionKeys">The in collection keys.</param>
        private void AddRangeCollectionKeys(KeyValuePair<Type, string[]>[] inCollectionKeys)
        {
            foreach (var collectionKey in inCollectionKeys)
            {
                AddCollectionKey(collectionKey);
            }
        }

        /// <summary>
        /// Adds the range collections.
        /// </summary>
        /// <param name="inCollections">The in collections.</param>
        private void AddRangeCollections(KeyValuePair<Type, Type>[] inCollections)
        {
            foreach (var collection in inCollections)
            {
                AddCollection(collection);
            }
        }

        /// <summary>
        /// Adds the range creators.
        /// </summary>
        /// <param name="inCreators">The in creators.</param>
        private void AddRangeCreators(ElementCreator[] inCreators)
        {
            foreach (var creator in inCreators)
            {
                AddCreator(creator);
            }
        }

        /// <summary>
        /// Adds the range interfaces.
        /// </summary>
        /// <param name="inInterfaces">The in interfaces.</param>
        private void AddRangeInterfaces(Type[] inInterfaces)
        {
            foreach (var interfaceType in inInterfaces)
            {
                AddInterface(interfaceType);
            }
        }
    }
}
