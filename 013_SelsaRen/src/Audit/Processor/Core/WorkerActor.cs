/*
 * Base class for actors that work for a manager, keeping a typed reference to the ManagerActor
 * supplied at construction.
 */
namespace SelsaRen.Audit.Processor.Core
{
    public class WorkerActor<TManager> : Actor
          where TManager : ManagerActor
    {
        #region Properties

        public TManager ManagerActor { get; private set; }

        #endregion

        #region Methods
        public WorkerActor(TManager managerActor) 
        {
            this.ManagerActor = managerActor;
        }

        
        #endregion
    }
}
