/*
 * Builds comparison Element trees from SSIS object graphs, choosing version-specific creators and
 * loaders by the type of each object. The constructor registers one loader per object type for a
 * single SsisVersion and gives each loader a back-reference to this engine. A lookup starts at the
 * first registered interface the object implements, or at its runtime type, and walks up the
 * base-class chain until it finds a match. Loading creates an element through a creator, then
 * fills it through a loader, with a depth budget. Every fill checks a deadline and a stop request,
 * and failures are wrapped in the engine's exception type tagged with an element name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SSISLoader;

namespace SelsaRen.Common.SsisLoader
{
    public class SsisElementLoadingEngine : IDisposable
    {
        private readonly SsisVersion version;
        private bool disposed;

        public SsisElementLoadingEngine(SsisVersion version)
        {
            // The version selects every lookup table used below, so an undefined version is
            // rejected before any loader is registered.
            if (version == SsisVersion.Undefined)
            {
                string message = string.Format(CultureInfo.InvariantCulture,
                    SelsaRen.Common.SSISLoader.Properties.Resources.SSISLIBRARYINITIALIZEERROR, version,
                    "SSISElementLoadingEngine initialization");
                throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
                    ExceptionSeverity.Error, message);
            }

            this.version = version;

            // Loaders are keyed with Dictionary.Add, so two loaders reporting the same object type
            // make the constructor throw ArgumentException.
            AddRangeLoaders(SsisLoadingEngineData.GetLoaders(version));
        }

        internal ElementFilter Filter { get; set; }

        internal Dictionary<Type, ElementLoader> Loaders { get; } = new Dictionary<Type, ElementLoader>();

        /// <summary>
        /// MaxValue means no deadline until a caller sets one; it is compared with local
        /// DateTime.Now before every fill.
        /// </summary>
        internal DateTime PackageLoadTimeOut { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// Default depth budget passed as deep to the top-level load and to progress counting.
        /// </summary>
        internal int ProgressDetail { get; set; } = 3;

        public bool IsProcessSystemVariables { get; set; }

        internal IProgressInfo ProgressInfo { get; set; }

        /// <summary>
        /// Without a progress sink a stop can never be requested.
        /// </summary>
        internal bool StopNeeded
        {
            get
            {
                if (ProgressInfo == null)
                    return false;

                return ProgressInfo.StopNeeded;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call with disposing true clears the loaders; later calls, and calls with
        /// false, do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                Loaders.Clear();

                disposed = true;
            }
        }

        internal PackageVersion DtsPackageToPackageVersion(object package)
        {
            // The root package is loaded with the "Name" collection key, matching what
            // StartProgress counts for the package type; the cast fails if the created element is
            // not a PackageVersion.
            return (PackageVersion) ObjectToElement(package, FindObjectType(package, version), ProgressDetail,
                new[] {"Name"});
        }

        internal static Type FindCollectionItemType(object obj, SsisVersion version)
        {
            // Wrapped collections are unwrapped so matching is done on the real object.
            IndirectIEnumerable indirect = obj as IndirectIEnumerable;
            object o = indirect == null ? obj : indirect.Obj;
            // The first matching entry in enumeration order wins; this returns the mapped item
            // type, while FindCollectionType returns the matching key itself.
            foreach (KeyValuePair<Type, Type> pair in SsisElementLoadingEngineData.GetInstance(version).Collections)
                if (pair.Key.IsInstanceOfType(o))
                    return pair.Value;
            return null;
        }

        internal static Type FindCollectionType(object obj, SsisVersion version)
        {
            IndirectIEnumerable indirect = obj as IndirectIEnumerable;
            object o = indirect == null ? obj : indirect.Obj;
            foreach (KeyValuePair<Type, Type> pair in SsisElementLoadingEngineData.GetInstance(version).Collections)
                if (pair.Key.IsInstanceOfType(o))
                    return pair.Key;
            return null;
        }

        internal ElementCreator FindCreator(object obj, Type type)
        {
            return FindAlgorithm(SsisElementLoadingEngineData.GetInstance(version).Creators, obj,
                       type) as ElementCreator;
        }

        internal ElementLoader FindLoader(object obj, Type type)
        {
            return FindAlgorithm(Loaders, obj, type) as ElementLoader;
        }

        internal static Type FindObjectType(object obj, SsisVersion version)
        {
            // A null obj matches no interface and so throws at GetType.
            foreach (var o in SsisElementLoadingEngineData.GetInstance(version).Interfaces)
                if (o.IsInstanceOfType(obj))
                    return o;
            return obj.GetType();
        }

        internal static string[] GetCollectionKeys(object obj, SsisVersion version)
        {
            if (obj != null)
                foreach (KeyValuePair<Type, string[]> pair in SsisElementLoadingEngineData.GetInstance(version)
                             .CollectionKeys)
                    if (pair.Key.IsInstanceOfType(obj))
                        return (string[]) pair.Value.Clone();
            // A null or unmatched object yields an empty array, not null.
            return new string[0];
        }

        internal int GetEnabledCollectionCount(object obj, int deep, string[] collectionKeys)
        {
            // A depth of zero or less counts nothing.
            if (deep > 0)
            {
                Type type = FindObjectType(obj, version);
                ElementLoader loader = FindLoader(obj, type);
                if (loader != null)
                    return loader.GetEnabledCollectionCount(obj, type, deep, collectionKeys);
            }

            return 0;
        }

        internal void IncProgress()
        {
            if (ProgressInfo != null)
                ProgressInfo.Inc();
        }

        internal Element ObjectToElement(object obj, int deep, string[] collectionKeys)
        {
            return ObjectToElement(obj, FindObjectType(obj, version), deep, collectionKeys);
        }

        internal Element ObjectToElement(object obj, Type type, int deep, string[] collectionKeys)
        {
            Element element = CreateElement(obj, type);
            if (element != null)
                ObjectToElement(obj, type, element, deep, collectionKeys);
            return element;
        }

        internal void ObjectToElement(object obj, Element element, int deep, string[] collectionKeys)
        {
            ObjectToElement(obj, FindObjectType(obj, version), element, deep, collectionKeys);
        }

        internal void StartProgress(object obj)
        {
            if (ProgressInfo != null)
            {
                ProgressInfo.SetTo(0);
                ProgressInfo.SetMin(0);
                // Only an exact match on the package type gets the "Name" key; any other object,
                // including a subclass, gets null.
                string[] collectionKeys = obj.GetType().Equals(SsisLibraryManager.GetInstance(version).PackageType)
                    ? new[] {"Name"}
                    : null;
                ProgressInfo.SetMax(GetEnabledCollectionCount(obj, ProgressDetail, collectionKeys));
            }
        }

        private void AddLoader(ElementLoader loader)
        {
            // The key is the type the loader reports, which FindAlgorithm matches against
            // interfaces and base classes.
            Loaders.Add(loader.GetObjectType(), loader);
            loader.Engine = this;
        }

        private void AddRangeLoaders(ElementLoader[] loaders)
        {
            foreach (ElementLoader loader in loaders)
                AddLoader(loader);
        }

        private Element CreateElement(object obj, Type type)
        {
            ElementCreator creator = FindCreator(obj, type);
            if (creator != null)
                return creator.CreateElement(obj, type);
            return null;
        }

        private ElementAlgorithm FindAlgorithm(IDictionary algorithms, object obj, Type type)
        {
            if (type == null)
                type = FindObjectType(obj, version);
            while (type != null)
            {
                if (algorithms.Contains(type))
                    return algorithms[type] as ElementAlgorithm;
                if (type.IsInterface)
                    type = obj.GetType();
                else
                    type = type.BaseType;
            }

            return null;
        }

        private void ObjectToElement(object obj, Type type, Element element, int deep, string[] collectionKeys)
        {
            // The deadline is checked before the stop request, so a timeout is reported as an
            // Error and a user abort as a Warning.
            if (PackageLoadTimeOut < DateTime.Now)
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Error,
                    SelsaRen.Common.SSISLoader.Properties.Resources.PACKAGELOADINGTIMEOUT);
            if (StopNeeded)
                throw new SsisPackageComparisonEngineException(ExceptionType.LoadingFault, ExceptionSeverity.Warning,
                    SelsaRen.Common.SSISLoader.Properties.Resources.ABORTEDBYUSER);
            ElementLoader loader = FindLoader(obj, type);

            // With no loader, the element stays as the creator built it.
            if (loader == null)
                return;

            try
            {
                loader.ObjectToElement(obj, type, element, deep, collectionKeys);
            }
            catch (SsisPackageComparisonEngineException exception)
            {
                // Engine exceptions from nested loads gain a name at each level on the way up;
                // throw keeps the original stack. The Name property value is used, empty when
                // null, and the type name when there is no Name property.
                if (element.Properties.TryGetValue("Name", out var property))
                    exception.AddElementName(property.Value != null ? property.Value.ToString() : string.Empty);
                else
                    exception.AddElementName(type.Name);
                throw;
            }
            catch (Exception exception)
            {
                // Any other exception is wrapped as a loading fault, keeping the original as the
                // inner exception and naming the type in the message.
                SsisPackageComparisonEngineException exception2 = new SsisPackageComparisonEngineException(
                    ExceptionType.LoadingFault, ExceptionSeverity.Error,
                    string.Format(CultureInfo.InvariantCulture,
                        SelsaRen.Common.SSISLoader.Properties.Resources.ELEMENTLOADERROR, type.Name),
                    exception);
                if (element.Properties.TryGetValue("Name", out var property))
                    exception2.AddElementName(property.Value != null ? property.Value.ToString() : string.Empty);
                else
                    exception2.AddElementName(type.Name);
                throw exception2;
            }
        }
    }
}
