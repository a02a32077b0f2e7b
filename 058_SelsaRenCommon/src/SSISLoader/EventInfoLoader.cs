/*
 * Loads SSIS event descriptions matched by EventInfoType and inherits the hidden ID from
 * DtsObjectNoIdLoader.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class EventInfoLoader : DtsObjectNoIdLoader
    {
        public EventInfoLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).EventInfoType;
        }
    }
}
