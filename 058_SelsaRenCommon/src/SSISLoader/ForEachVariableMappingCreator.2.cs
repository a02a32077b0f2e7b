/*
 * Registers the library's ForEach variable mapping type, so its objects get a plain Element from
 * the inherited CreateElement.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// ForEach variable mapping element creator
    /// </summary>
    internal class ForEachVariableMappingCreator : ElementCreator
    {
        public ForEachVariableMappingCreator(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachVariableMappingType;
        }
    }
}
