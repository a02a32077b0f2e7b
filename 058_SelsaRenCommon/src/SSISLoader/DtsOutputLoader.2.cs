/*
 * Loads data-flow outputs of the 90 and 100 kinds. The shared base hides "Buffer" and "Component",
 * and each subclass only names the interface type for its version.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class DtsOutputLoader : ObjectElementLoader
    {
        static readonly string[] hiddenProperties = { "Buffer", "Component" };

        public DtsOutputLoader(SsisVersion version)
            : base(version)
        {
        }

        /// <summary>
        /// The name test runs only after the inherited filter accepts the property, so this list
        /// can remove properties but never bring back one the base rejected.
        /// </summary>
        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }

    class DtsOutput90Loader : DtsOutputLoader
    {
        public DtsOutput90Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsOutput90Type;
        }
    }

    class DtsOutput100Loader : DtsOutputLoader
    {
        public DtsOutput100Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsOutput100Type;
        }
    }
}
