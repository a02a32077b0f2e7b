/*
 * A machine source reached through WMI connection settings, counted as available when it answers a
 * ping by IP, a ping by machine name, or a WMI check.
 */
using System;

using SelsaRen.Monitor.Core.Wmi;
using SelsaRen.Monitor.Core.Sql;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Core.Sources
{
    public class MachineSource : SourceBase
    {
        private WmiConnectionParams m_params;

        public MachineSource(Guid id, WmiConnectionParams connectionParams)
            :base(id)
        {
            Type = SourceType.Machine;
            m_params = connectionParams;
        }

        public override LoginInfo ConnectionParams
        {
            get
            {
                return m_params;
            }
        }

        public override bool CheckAvailable()
        {
            try
            {
                // Short-circuits, so later checks run only when earlier ones fail; an exception
                // from any check is logged and marks the machine unavailable.
                IsAvailable = WmiConnection.IsAccessiblePing(m_params.IP) ||
                              WmiConnection.IsAccessiblePing(m_params.MachineName) ||
                              WmiConnection.IsAccessibleWMI(m_params);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                IsAvailable = false;
            }

            return IsAvailable;
        }
    }
}
