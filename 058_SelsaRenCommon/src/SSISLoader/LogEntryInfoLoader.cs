/*
 * Loads SSIS log entry descriptions matched by LogEntryInfoType and inherits the hidden ID from
 * DtsObjectNoIdLoader.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class LogEntryInfoLoader : DtsObjectNoIdLoader
    {
        public LogEntryInfoLoader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).LogEntryInfoType;
        }
    }
}
