/*
 * Base for loaders whose objects should not expose "ID". It narrows DtsObjectLoader's property
 * filter, and subclasses stack their own lists on top by calling this check first.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    abstract class DtsObjectNoIdLoader : DtsObjectLoader
    {
        static readonly string[] hiddenProperties = { "ID" };

        protected DtsObjectNoIdLoader(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of DtsObjectLoader

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }

        #endregion
    }
}
