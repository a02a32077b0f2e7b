using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// view model for query operations and suboperations
    /// </summary>
    public class OperationsViewModel : ViewModelBase
    {
        /// <summary>
        /// backing field for IsTreeMode property
        /// </summary>
        private bool _isTreeMode = true;

        /// <summary>
        /// Binding source for the operations view; it switches between the tree and the flat
        /// top-operations list based on IsTreeMode.
        /// </summary>
        public ObservableCollection<DataModel.PlanTree> ActiveCollection
        {
            get
            {
                if (!_isTreeMode)
                {
                    return _topOperationsCollection;
                }

                return _planTreeCollection;
            }
        }

        /// <summary>
        /// flag if tree or just plain list of operations is selected
        /// </summary>
        public bool IsTreeMode
        {
            get => _isTreeMode;
            set
            {
                _isTreeMode = value;
                RaisePropertyChanged(() => IsTreeMode);
                // ActiveCollection has no backing field, so it is raised here so bindings re-read
                // it when the mode changes.
                RaisePropertyChanged(() => ActiveCollection);

            }
        }

        /// <summary>
        /// backing field for PlanTreeCollection property
        /// </summary>
        private ObservableCollection<DataModel.PlanTree> _planTreeCollection = new ObservableCollection<DataModel.PlanTree>();

        /// <summary>
        /// collection used for holding the operations tree
        /// </summary>
        public ObservableCollection<DataModel.PlanTree> PlanTreeCollection
        {
            get => _planTreeCollection;
            set
            {

                // Replacing the collection also raises ActiveCollection, so a view bound to it
                // picks up the new instance.
                _planTreeCollection = value;
                RaisePropertyChanged(() => PlanTreeCollection);
                RaisePropertyChanged(() => ActiveCollection);
            }
        }

        /// <summary>
        /// backing field for TopOperationsCollection property
        /// </summary>
        private ObservableCollection<DataModel.PlanTree> _topOperationsCollection = new ObservableCollection<DataModel.PlanTree>();

        /// <summary>
        /// collection used for holding top operations
        /// </summary>
        public ObservableCollection<DataModel.PlanTree> TopOperationsCollection
        {
            get => _topOperationsCollection;
            set
            {
                _topOperationsCollection = value;
                RaisePropertyChanged(() => TopOperationsCollection);
                RaisePropertyChanged(() => ActiveCollection);
            }
        }
    }
}
