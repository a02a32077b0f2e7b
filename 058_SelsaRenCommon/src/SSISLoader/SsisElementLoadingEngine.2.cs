/*
 * Drives the conversion of SSIS runtime objects into the comparison element tree. Each object's
 * type is resolved first: a registered interface if the object implements one, otherwise its
 * runtime class. An ElementCreator from the shared per-version data builds the empty element, and
 * an ElementLoader from this engine's own table fills it. Loaders call back into ObjectToElement
 * for nested objects and collections, which is why AddLoader gives each loader a back-reference.
 * Every recursive step checks the load deadline and the stop request, and exceptions collect
 * element names as they rise; StartProgress sizes the progress range by the same traversal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.SsisLoader.Properties;
namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// SSIS Element loading engine
    /// </summary>
    public class SsisElementLoadingEngine : IDisposable
    {
        #region Fields

        /// <summary>
        /// Keyed by each loader's GetObjectType; lookup walks up the class chain from the resolved
        /// type.
        /// </summary>
        private readonly Dictionary<Type, ElementLoader> loaders = new Dictionary<Type, ElementLoader>();
        private ElementFilter filter = null;
        private IProgressInfo progressInfo = null;
        /// <summary>
        /// Depth used both for the package load and for the progress count.
        /// </summary>
        private int progressDetail = 3;
        private bool isProcessSystemVariables;
        private readonly SsisVersion version;
        /// <summary>
        /// MaxValue means no deadline.
        /// </summary>
        private DateTime packageLoadTimeOut = DateTime.MaxValue;
        private bool disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="version">SQL Server version</param>
        public SsisElementLoadingEngine(SsisVersion version)
        {
            // Only Incorrect is rejected here; a version without a case in
            // SsisElementLoadingEngineData.GetInstance throws when creators or type tables are
            // first looked up.
            if (version == SsisVersion.Incorrect)
            {
                string message = string.Format(CultureInfo.InvariantCulture, Resources.SSISLIBRARYINITIALIZEERROR,
                    version, @"SSISElementLoadingEngine initialization");

                throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
                    ExceptionSeverity.Error, message);
            }

            this.version = version;
            AddRangeLoaders(SsisLoadingEngineData.GetLoaders(version));
        }

        #endregion

        #region Properties

        internal Dictionary<Type, ElementLoader> Loaders
        {
            get { return loaders; }
        }

        internal ElementFilter Filter
        {
            get { return filter; }
            set { filter = value; }
        }

        /// <summary>
        /// Option to process system variables when loading 
        /// </summary>
        public bool IsProcessSystemVariables
        {
            get { return isProcessSystemVariables; }
            set { isProcessSystemVariables = value; }
        }

        internal IProgressInfo ProgressInfo
        {
            get { return progressInfo; }
            set { progressInfo = value; }
        }

        internal int ProgressDetail
        {
            get { return progressDetail; }
            set { progressDetail = value; }
        }

        internal bool StopNeeded
        {
            get
            {
                // False when no progress sink is attached, so loading without one cannot be
                // stopped this way.
                return (progressInfo != null) && progressInfo.StopNeeded;
            }
        }

        internal DateTime PackageLoadTimeOut
        {
            get { return packageLoadTimeOut; }
            set { packageLoadTimeOut = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Disposes object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The protected/virtual implementation of IDisposable pattern
        /// </summary>
        /// <param name="disposing">The disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only managed state exists: the flag makes repeated Dispose calls harmless, and with
            // disposing false nothing happens.
            if (disposing)
            {
                //
                // Dispose managed resources
                //
                if (!disposed)
                {
                    this.Loaders.Clear();
                    disposed = true;
                }
            }
        }

        #endregion

        #region Internal methods

        private void AddLoader(ElementLoader loader)
        {
            // Dictionary.Add throws ArgumentException if two loaders report the same type. The
            // back-reference lets loaders recurse through the engine and read Filter and
            // IsProcessSystemVariables.
            this.Loaders.Add(loader.GetObjectType(), loader);
            loader.Engine = this;
        }

        private void AddRangeLoaders(ElementLoader[] inLoaders)
        {
            foreach (ElementLoader loader in inLoaders)
            {
                AddLoader(loader);
            }
        }

        /// <summary>
        /// Loads SSIS package
        /// </summary>
        /// <param name="package">DTS package - Microsoft.SqlServer.Dts.Runtime.Package</param>
        internal PackageVersion DtsPackageToPackageVersion(object package)
        {
            Type packageType = FindObjectType(package, version);
            // Loads to depth ProgressDetail with Name as the key, the same key StartProgress uses
            // for packages; the cast throws InvalidCastException unless the package's creator
            // returns a PackageVersion.
            return (PackageVersion)ObjectToElement(package, packageType, ProgressDetail, new[] { "Name" });
        }

        private ElementAlgorithm FindAlgorithm(IDictionary algorithms, object obj, Type type)
        {
            if (type == null)
            {
                // With no type given, the type is resolved the same way as for callers that pass
                // none.
                type = FindObjectType(obj, version);
            }

            // Example: if type is an unregistered interface, the walk jumps to the runtime class
            // (say a package class) and then its base classes up to object. A registration for
            // typeof(object) therefore catches any class chain, and null comes back only when no
            // class in the chain is registered.
            while (type != null)
            {
                if (algorithms.Contains(type))
                {
                    return (algorithms[type] as ElementAlgorithm);
                }

                type = type.IsInterface ? obj.GetType() : type.BaseType;
            }
            return null;
        }

        internal ElementCreator FindCreator(object obj, Type type)
        {
            // Creators live in the static per-version data shared by all engines of that version,
            // while loaders belong to each engine.
            SsisElementLoadingEngineData engineData = SsisElementLoadingEngineData.GetInstance(version);
            return (FindAlgorithm(engineData.Creators, obj, type) as ElementCreator);
        }

        internal ElementLoader FindLoader(object obj, Type type)
        {
            return (FindAlgorithm(Loaders, obj, type) as ElementLoader);
        }

        internal static Type FindObjectType(object obj, SsisVersion version)
        {
            SsisElementLoadingEngineData engineData = SsisElementLoadingEngineData.GetInstance(version);
            // List order decides: the first interface the object implements wins, even if a later
            // one is more specific.
            foreach (Type interfaceType in engineData.Interfaces)
            {
                if (interfaceType.IsInstanceOfType(obj))
                {
                    return interfaceType;
                }
            }

            return obj.GetType();
        }

        private Element CreateElement(object obj, Type type)
        {
            ElementCreator creator = FindCreator(obj, type);
            // With no matching creator this yields null, and ObjectToElement then returns null
            // without loading anything.
            return (creator == null) ? null : creator.CreateElement(obj, type);
        }

        internal Element ObjectToElement(object obj, int deep, string[] collectionKeys)
        {
            // Overloads without a type resolve it with FindObjectType first.
            return ObjectToElement(obj, FindObjectType(obj, version), deep, collectionKeys);
        }

        internal Element ObjectToElement(object obj, Type type, int deep, string[] collectionKeys)
        {
            Element element = CreateElement(obj, type);
            if (element != null)
            {
                ObjectToElement(obj, type, element, deep, collectionKeys);
            }
            return element;
        }

        internal void ObjectToElement(object obj, Element element, int deep, string[] collectionKeys)
        {
            ObjectToElement(obj, FindObjectType(obj, version), element, deep, collectionKeys);
        }

        private void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // Both checks run at every nested object, so a timeout or stop request interrupts
            // loading at the next element: a stop is reported as a warning, a timeout as an error.
            if (packageLoadTimeOut < DateTime.Now)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error, Resources.PACKAGELOADINGTIMEOUT);
            }
            if (StopNeeded)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Warning, Resources.ABORTEDBYUSER);
            }

            ElementLoader loader = FindLoader(obj, type);
            // An object with no loader keeps the empty element its creator produced.
            if (loader != null)
            {
                try
                {
                    loader.ObjectToElement(obj, type, element, deep, collectionKeys);
                }
                catch (SsisPackageComparisonEngineException e)
                {
                    Property property;
                    // The Name property exists only if the loader got that far; otherwise the type
                    // name identifies the element. Because the wrapper below is also this
                    // exception type, each outer level catches it in this clause and adds its own
                    // name as it rises.
                    if (element.Properties.TryGetValue("Name", out property))
                    {
                        e.AddElementName(property.Value != null ? property.Value.ToString() : string.Empty);
                    }
                    else
                    {
                        e.AddElementName(type.Name);
                    }
                    throw;
                }
                catch (Exception e)
                {
                    // Any other failure is wrapped as a LoadingFault error that names the type and
                    // keeps the original exception as the inner exception.
                    SsisPackageComparisonEngineException wrapper = new SsisPackageComparisonEngineException(
                        ExceptionType.LoadingFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture,
                        Resources.ELEMENTLOADERROR, type.Name), e);

                    Property property;
                    if (element.Properties.TryGetValue("Name", out property))
                    {
                        wrapper.AddElementName(property.Value != null ? property.Value.ToString() : string.Empty);
                    }
                    else
                    {
                        wrapper.AddElementName(type.Name);
                    }
                    throw wrapper;
                }
            }
        }

        internal static Type FindCollectionType(object obj, SsisVersion version)
        {
            IndirectIEnumerable indir = (obj as IndirectIEnumerable);
            // IndirectIEnumerable wrappers are unwrapped, so the registration table is matched
            // against the underlying object.
            object target = (indir == null) ? obj : indir.Obj;

            SsisElementLoadingEngineData engineData = SsisElementLoadingEngineData.GetInstance(version);
            // The first match in list order wins; null means the value is not a registered
            // collection.
            foreach (KeyValuePair<Type, Type> kvp in engineData.Collections)
            {
                if (kvp.Key.IsInstanceOfType(target))
                {
                    return kvp.Key;
                }
            }
            return null;
        }

        internal static Type FindCollectionItemType(object obj, SsisVersion version)
        {
            IndirectIEnumerable indir = (obj as IndirectIEnumerable);
            object target = (indir == null) ? obj : indir.Obj;

            SsisElementLoadingEngineData engineData = SsisElementLoadingEngineData.GetInstance(version);
            foreach (KeyValuePair<Type, Type> kvp in engineData.Collections)
            {
                if (kvp.Key.IsInstanceOfType(target))
                {
                    // Returns the item type paired with the same first match that
                    // FindCollectionType reports.
                    return kvp.Value;
                }
            }
            return null;
        }

        internal static string[] GetCollectionKeys(object obj, SsisVersion version)
        {
            // Unlike the two lookups above, obj is matched as given, without unwrapping
            // IndirectIEnumerable.
            if (obj != null)
            {
                SsisElementLoadingEngineData engineData = SsisElementLoadingEngineData.GetInstance(version);
                foreach (KeyValuePair<Type, string[]> kvp in engineData.CollectionKeys)
                {
                    if (kvp.Key.IsInstanceOfType(obj))
                    {
                        // The array is cloned, so callers can modify their copy without changing
                        // the shared per-version table; null or unmatched objects get an empty
                        // array.
                        return (string[])kvp.Value.Clone();
                    }
                }
            }

            return new string[0];
        }

        internal int GetEnabledCollectionCount(object obj, int deep, string[] collectionKeys)
        {
            // Returns zero for a depth of zero or less or for an object without a loader;
            // otherwise it returns the loader's count, which includes the object itself.
            if (deep > 0)
            {
                Type type = FindObjectType(obj, version);
                ElementLoader loader = FindLoader(obj, type);
                if (loader != null)
                {
                    return loader.GetEnabledCollectionCount(obj, type, deep, collectionKeys);
                }
            }
            return 0;
        }

        internal void StartProgress(object obj)
        {
            if (ProgressInfo != null)
            {
                ProgressInfo.SetTo(0);
                ProgressInfo.SetMin(0);

                // Name keys are used only when the runtime type is exactly the package type,
                // matching DtsPackageToPackageVersion; otherwise there are no keys, so filtered
                // properties get no exemption.
                string[] collectionKeys = (obj.GetType().Equals(SsisLibraryManager.GetInstance(version).PackageType))
                    ? new[] { "Name" }
                    : null;

                // The maximum equals the objects and collections counted down to ProgressDetail
                // levels.
                ProgressInfo.SetMax(GetEnabledCollectionCount(obj, ProgressDetail, collectionKeys));
            }
        }

        internal void IncProgress()
        {
            if (ProgressInfo != null)
            {
                ProgressInfo.Inc();
            }
        }
        #endregion
    }
}
