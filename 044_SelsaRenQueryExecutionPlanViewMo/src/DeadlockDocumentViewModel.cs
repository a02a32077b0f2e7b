using System.Collections.Generic;
using GalaSoft.MvvmLight;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.Deadlocks.Model;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Document showing a deadlock, with its control model built from the first victim.
    /// </summary>
    public class DeadlockDocumentViewModel : DocumentViewModel
    {
        private List<Victim> _victims;
        private DeadlocksControlViewModel _deadlocksControlVM;

        public List<Victim> Victims
        {
            get
            {
                return _victims;
            }
            set
            {
                _victims = value;
            }
        }

        public DeadlocksControlViewModel DeadlocksControlVM
        {
            get
            {
                return _deadlocksControlVM;
            }
            set
            {
                _deadlocksControlVM = value;
            }
        }

        /// <summary>
        /// The victims list must not be null; an empty list leaves DeadlocksControlVM null.
        /// </summary>
        public DeadlockDocumentViewModel(List<Victim> victims)
        {
            _victims = victims;            
            if(this._victims.Count > 0)
            {
                // Only the first victim drives the control view; the full list stays in Victims.
                Victim Result = this._victims[0];
                this.DeadlocksControlVM = new DeadlocksControlViewModel(Result);
            }                        
            this.PaneHeader = "deadlock";
        }
    }
}
