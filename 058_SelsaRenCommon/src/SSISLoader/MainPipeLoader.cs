/*
 * Loads the data-flow pipeline object matched by MainPipeType and hides its BufferManager
 * property.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class MainPipeLoader : ObjectElementLoader
    {
        private static readonly string[] hiddenProperties = { "BufferManager" };

        public MainPipeLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).MainPipeType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // BufferManager is dropped once the base checks pass.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
