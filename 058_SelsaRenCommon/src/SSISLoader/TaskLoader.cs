/*
 * Base loader for SSIS tasks, matched by TaskType, which hides ExecutionValue. Many task loaders
 * derive from it and add their own property handling.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class TaskLoader : ObjectElementLoader
    {
        private static readonly string[] hiddenProperties = { "ExecutionValue" };

        public TaskLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).TaskType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // Subclasses with their own hidden lists call this, so ExecutionValue stays hidden for
            // them.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
