/*
 * Loads SSIS error entries, hiding their TimeStamp in addition to the ID that DtsObjectNoIdLoader
 * already hides.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsErrorLoader : DtsObjectNoIdLoader
    {
        private static readonly string[] hiddenProperties = { "TimeStamp"};

        public DtsErrorLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsErrorType;
        }


        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // Both lists apply: the base call filters out ID, and this check filters out
            // TimeStamp.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }
}
