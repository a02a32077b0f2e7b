/*
 * Declares an asynchronous, cancellable start and a synchronous stop.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Agent
{
    public interface IStatisticsUpdater
    {
        Task StartAsync(CancellationToken cancellationToken);
        void Stop();
    }
}
