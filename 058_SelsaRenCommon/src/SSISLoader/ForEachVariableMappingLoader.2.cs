/*
 * Loads foreach variable mappings directly from DtsObjectLoader, hiding both "ID" and "Name" so
 * only the mapping's other properties remain.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class ForEachVariableMappingLoader : DtsObjectLoader
    {
        static readonly string[] hiddenProperties = { "ID", "Name" };

        public ForEachVariableMappingLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementLoader

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachVariableMappingType;
        }

        #endregion

        #region Overrides of DtsObjectLoader

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // Exact, case-sensitive match against hiddenProperties, applied only after the
            // inherited filter accepts the property.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }

        #endregion
    }
}
