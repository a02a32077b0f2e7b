/*
 * Loads the data-flow main pipe object and hides its "BufferManager" property on top of the
 * inherited filter.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class MainPipeLoader : ObjectElementLoader
    {
        static readonly string[] hiddenProperties = { "BufferManager" };

        public MainPipeLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).MainPipeType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // The property passes only if the base allows it and its name is not exactly
            // "BufferManager".
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
