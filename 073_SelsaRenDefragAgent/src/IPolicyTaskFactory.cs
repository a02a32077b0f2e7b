/*
 * Declares creation of a PolicyTask for a given integer policy id.
 */
namespace SelsaRen.Defrag.Agent
{
    interface IPolicyTaskFactory
    {
        PolicyTask Create(int policyId);
    }
}
