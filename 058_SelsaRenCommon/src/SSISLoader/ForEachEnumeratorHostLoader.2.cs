/*
 * Connects the task-host loading path to ForEach enumerator hosts: it reports the library's
 * enumerator host type and reads the wrapped object from that type's InnerObject property.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// ForEach enumerator host Dts object loader
    /// </summary>
    internal class ForEachEnumeratorHostLoader : TaskHostLoader
    {
        public ForEachEnumeratorHostLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets object type
        /// </summary>
        /// <returns></returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachEnumeratorHostType;
        }

        protected override object GetInnerObject(object obj)
        {
            // The empty argument array reads InnerObject as a plain, non-indexed property.
            return SsisLibraryManager.GetPropertyValue
                (SsisLibraryManager.GetInstance(Version).ForEachEnumeratorHostType, obj, "InnerObject", new object[0]);
        }
    }
}
