/*
 * Declares asynchronous add, remove, update, run and cancel operations, each keyed by policy id;
 * implementers must also be disposable.
 */
using System;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent
{
    public interface IScheduler : IDisposable
    {
        Task AddPolicyAsync(int policyId);
        Task RemovePolicyAsync(int policyId);
        Task UpdatePolicyAsync(int policyId);
        Task RunPolicyAsync(int policyId);
        Task CancelPolicyExecution(int policyId);
    }
}
