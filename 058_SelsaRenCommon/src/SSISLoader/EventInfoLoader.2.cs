/*
 * Loads event info objects through their library type, with "ID" hidden by DtsObjectNoIdLoader.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class EventInfoLoader : DtsObjectNoIdLoader
    {
        public EventInfoLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).EventInfoType;
        }
    }
}
