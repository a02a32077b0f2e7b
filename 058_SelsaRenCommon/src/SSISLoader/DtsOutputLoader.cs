/*
 * Loads data-flow outputs the same way inputs are loaded, hiding Buffer and Component. The 90 and
 * 100 subclasses only name the interface type each one matches.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsOutputLoader : ObjectElementLoader
    {
        private static readonly string[] hiddenProperties = { "Buffer", "Component" };

        public DtsOutputLoader(SsisVersion version) : base(version)
        {
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // A property is kept only if the base accepts it and its name is neither Buffer nor
            // Component.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;            
        }
    }

    internal class DtsOutput90Loader : DtsOutputLoader
    {
        public DtsOutput90Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsOutput90Type;
        }
    }

    internal class DtsOutput100Loader : DtsOutputLoader
    {
        public DtsOutput100Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsOutput100Type;
        }
    }
}
