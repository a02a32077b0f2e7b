/*
 * Abstract base for DTS object loaders whose elements do not show an ID property.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal abstract class DtsObjectNoIdLoader : DtsObjectLoader
    {
        private static readonly string[] hiddenProperties = {"ID"};

        protected DtsObjectNoIdLoader(SsisVersion version) : base(version)
        {
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // Subclasses with their own hidden lists call this first, so ID stays hidden for each
            // of them.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;            
        }
    }
}
