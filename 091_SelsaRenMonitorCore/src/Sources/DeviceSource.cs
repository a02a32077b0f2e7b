/*
 * A device source with no checks of its own; CheckAvailable returns its parent's IsAvailable flag.
 */
using System;

using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public class DeviceSource : SourceBase
    {
        public DeviceSource(Guid id)
            :base(id)
        {
            Type = SourceType.Device;
        }

        public override bool CheckAvailable()
        {
            return Parent.IsAvailable;
        }
    }
}
