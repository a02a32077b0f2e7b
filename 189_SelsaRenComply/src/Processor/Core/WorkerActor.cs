using SelsaRen.Comply;

namespace SelsaRen.Comply.Processor.Core
{
    /// <summary>
    /// Base class for all Actors 
    /// </summary>
    /// <typeparam name="TManager">Root actor which should be notified on Tub filled event.</typeparam>
    public class WorkerActor<TManager> : Actor
        where TManager : ManagerActor
    {
        public TManager ManagerActor { get; private set; }
        
        public WorkerActor(TManager managerActor)
        {
            // Workers keep a reference to their manager for instance data and event writing.
            ManagerActor = managerActor;
        }
    }
}
