/*
 * Loads error objects, hiding "TimeStamp" in addition to the "ID" already hidden by
 * DtsObjectNoIdLoader.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class DtsErrorLoader : DtsObjectNoIdLoader
    {
        static readonly string[] hiddenProperties = { "TimeStamp" };

        public DtsErrorLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsErrorType;
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // A property shows only if the base rules allow it and its name is not in
            // hiddenProperties. The match is exact and case-sensitive.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
