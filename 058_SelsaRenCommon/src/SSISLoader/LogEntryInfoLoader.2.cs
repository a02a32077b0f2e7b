/*
 * Loads log entry info objects through their library type, with "ID" hidden by
 * DtsObjectNoIdLoader.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class LogEntryInfoLoader : DtsObjectNoIdLoader
    {
        public LogEntryInfoLoader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).LogEntryInfoType;
        }
    }
}
