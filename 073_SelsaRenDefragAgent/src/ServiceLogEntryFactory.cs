/*
 * Builds a ServiceLogEntry from the given description, policy, message and level, always with Seen
 * set to false.
 */
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Agent
{
    internal class ServiceLogEntryFactory
    {
        public static ServiceLogEntry Create(string description, string policy, string message, ServiceLogEntryLevel level)
        {
            return new ServiceLogEntry()
            {
                Policy = policy,
                Description = description,
                Level = level,
                Message = message,
                Seen = false
            };
        }
    }
}
