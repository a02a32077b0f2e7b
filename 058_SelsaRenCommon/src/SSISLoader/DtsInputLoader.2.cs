/*
 * Loads data-flow inputs of the 90 and 100 kinds. The shared base hides "Buffer" and "Component",
 * and each subclass only names the interface type for its version.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class DtsInputLoader : ObjectElementLoader
    {
        static readonly string[] hiddenProperties = { "Buffer", "Component" };

        public DtsInputLoader(SsisVersion version)
            : base(version)
        {
        }

        /// <summary>
        /// Both filters must pass: the inherited check, then an exact, case-sensitive name lookup
        /// in hiddenProperties.
        /// </summary>
        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }

    class DtsInput90Loader : DtsInputLoader
    {
        public DtsInput90Loader(SsisVersion version)
            : base(version)
        {
        }


        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsInput90Type;
        }
    }

    class DtsInput100Loader : DtsInputLoader
    {
        public DtsInput100Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsInput100Type;
        }
    }
}
