/*
 * Turns Always On availability-group enum values into display strings for a status page, using
 * GuiStrings.NA for values no case matches. It also parses role names back into ReplicaRole.
 * GetServers collects the servers of several availability groups through one Communication call
 * per group id and removes repeats. ParseDateTime reads a date string and treats DateTime.MinValue
 * as no value.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Properties;
using SelsaRen.Monitor.Communication;

namespace SelsaRen.BusinessLayer.Helpers
{
    public static class AlwaysOnHelpers
    {
        #region Status page

        /// <summary>
        /// Only the setting that matches the role is read. Any role other than Primary, including
        /// Resolving, is described by the secondary setting.
        /// </summary>
        public static string GetClientConnection(ReplicaRole replicaRole, PrimaryRoleAllowConnections replicaPrimary, SecondaryRoleAllowConnections replicaSecondary)
        {
            if (replicaRole == ReplicaRole.Primary)
            {
                switch (replicaPrimary)
                {
                    case PrimaryRoleAllowConnections.All:
                        return "All";
                    case PrimaryRoleAllowConnections.ReadWrite:
                        return "Read write";
                    default:
                        return GuiStrings.NA;
                }
            }
            else
            {
                switch (replicaSecondary)
                {
                    case SecondaryRoleAllowConnections.No:
                        return "No";
                    case SecondaryRoleAllowConnections.All:
                        return "All";
                    case SecondaryRoleAllowConnections.ReadOnly:
                        return "Read only";
                    default:
                        return GuiStrings.NA;
                }
            }

        }


        public static string GetReplicaRoleString(ReplicaRole role)
        {
            switch (role)
            {
                case ReplicaRole.Secondary:
                    return GuiStrings.Secondary;
                case ReplicaRole.Primary:
                    return GuiStrings.Primary;
                case ReplicaRole.Resolving:
                    return GuiStrings.Resolving;
                default:
                    return GuiStrings.NA;
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive, so "primary" falls to the default branch.
        /// </summary>
        public static ReplicaRole GetReplicaRole(string role)
        {
            switch (role)
            {
                case "Secondary":
                    return ReplicaRole.Secondary;
                case "Primary":
                    return ReplicaRole.Primary;
                case "Resolving":
                    return ReplicaRole.Resolving;
                default:
                    // An unknown name yields the cast value 1000 instead of throwing. Unless the
                    // enum names that value, GetReplicaRoleString renders it as GuiStrings.NA.
                    return (ReplicaRole)1000;
            }
        }

        public static string GetFailoverMode(FailoverMode mode)
        {
            switch (mode)
            {
                case FailoverMode.Automatic:
                    return "Automatic";
                case FailoverMode.Manually:
                    return "Manual";
                default:
                    return GuiStrings.NA;
            }
        }

        public static string GetAvailabilityMode(AvailabilityMode mode)
        {
            switch (mode)
            {
                case AvailabilityMode.ASYNCHRONOUS_COMMIT:
                    return "Asynchronous";
                case AvailabilityMode.SYNCHRONOUS_COMMIT:
                    return "Synchronous";
                default:
                    return GuiStrings.NA;
            }
        }

         /// <summary>
         /// Gets all servers associated with selected AG groups that can be added as instances for reporting
        /// </summary>
        /// <param name="avGroupsIds">AG group Ids</param>
        public static List<MonitorServer> GetServers(List<Guid> avGroupsIds)
        {
            // An empty id list returns an empty list without making any remote call.
            var servers = new List<MonitorServer>();

            foreach (var avGroupId in avGroupsIds)
            {
                servers.AddRange(Communication.Invoke.GetServersByAvailabilityGroupId(avGroupId).ToList());
            }
            // Distinct uses MonitorServer's default equality comparer. It drops repeats such as a
            // server that is returned for two groups.
            return servers.Distinct().ToList();
        }

        #endregion

        /// <summary>
        /// DateTime.Parse uses the current culture and throws on null or unparsable text. The only
        /// case that turns into null is a parsed value equal to DateTime.MinValue.
        /// </summary>
        public static DateTime? ParseDateTime(string dateTime)
        {
            var parsedDate = new DateTime?(DateTime.Parse(dateTime));

            if (parsedDate == DateTime.MinValue)
                parsedDate = null;

            return parsedDate;
        }
    }
}
