/*
 * Describes one routing target machine: its availability, outgoing host, port and scheme, ping
 * settings and a static weighting, along with the base persisted fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class RoutingMachineInfo : PersistedBaseItem
    {
        internal RoutingMachineInfo(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public RoutingMachineAvailability Availability
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string OutgoingHost
        {
            get;
            internal set;
        }

        /// <summary>
        /// Nullable, so a missing port stays null rather than turning into 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public int? OutgoingPort
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public RoutingOutgoingScheme OutgoingScheme
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool PingEnabled
        {
            get;
            internal set;
        }

        /// <summary>
        /// TimeSpan, so the timeout carries its own unit, for example 5 seconds as 00:00:05.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TimeSpan PingTimeout
        {
            get;
            internal set;
        }

        /// <summary>
        /// Stored as double so fractional weights such as 0.5 keep their value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public double StaticWeighting
        {
            get;
            internal set;
        }
    }
}
