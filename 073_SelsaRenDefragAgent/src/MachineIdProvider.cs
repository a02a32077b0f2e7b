using System;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Names the machine the agent runs on; the repository keeps it to stay bound to one agent.
    /// </summary>
    public class MachineIdProvider : IMachineIdProvider
    {
        public string GetMachineId()
        {
            return Environment.MachineName;
        }
    }
}
