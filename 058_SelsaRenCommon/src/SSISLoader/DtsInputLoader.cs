/*
 * Loads data-flow inputs and hides their Buffer and Component properties. The 90 and 100
 * subclasses differ only in the interface type they are matched to.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsInputLoader : ObjectElementLoader
    {
        /// <summary>
        /// Checked in IsEnabledProperty. Both tests must pass, so any property the base already
        /// rejects stays rejected.
        /// </summary>
        private static readonly string[] hiddenProperties = { "Buffer", "Component" };

        public DtsInputLoader(SsisVersion version) : base(version)
        {
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;            
        }
    }

    internal class DtsInput90Loader : DtsInputLoader
    {
        public DtsInput90Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsInput90Type;
        }
    }

    internal class DtsInput100Loader : DtsInputLoader
    {
        public DtsInput100Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsInput100Type;
        }
    }
}
