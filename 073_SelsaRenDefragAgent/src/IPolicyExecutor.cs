/*
 * Declares a cancellable asynchronous run of one policy, chosen by integer id.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent
{
    interface IPolicyExecutor
    {
        Task ExecuteAsync(int policyId, CancellationToken cancellationToken);
    }
}
