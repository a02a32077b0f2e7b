/*
 * Declares one synchronous member that returns a machine identifier as a string.
 */
namespace SelsaRen.Defrag.Agent
{
    public interface IMachineIdProvider
    {
        string GetMachineId();
    }
}
