/*
 * Keeps two collections of plan trees for a view and exposes the one chosen by the tree-mode flag
 * as the active collection, re-announcing it whenever the flag or either collection is replaced.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using SelsaRen.Plan.DataModel;

namespace SelsaRen.Plan.ViewModel
{
    public class OperationsViewModel : ViewModelBase
    {
        #region Tree mode/top operation mode
        private bool _isTreeMode = true;
        public bool IsTreeMode
        {
            get { return _isTreeMode; }
            set
            {
                _isTreeMode = value;
                RaisePropertyChanged(() => IsTreeMode);
                // ActiveCollection is computed and has no setter, so views bound to it learn of
                // the mode switch through this notification.
                RaisePropertyChanged(() => ActiveCollection);
            }
        }
        #endregion

        #region Collections

        private ObservableCollection<PlanTree> _planTreeCollection = new ObservableCollection<PlanTree>();

        public ObservableCollection<PlanTree> PlanTreeCollection
        {
            get { return _planTreeCollection; }
            set
            {
                _planTreeCollection = value;
                RaisePropertyChanged(() => PlanTreeCollection);
                // Raised whatever the current mode, so a binding refreshes even when this
                // collection is not the active one.
                RaisePropertyChanged(() => ActiveCollection);
            }
        }

        private ObservableCollection<PlanTree> _topOperationsCollection = new ObservableCollection<PlanTree>();

        public ObservableCollection<PlanTree> TopOperationsCollection
        {
            get { return _topOperationsCollection; }
            set
            {
                _topOperationsCollection = value;
                RaisePropertyChanged(() => TopOperationsCollection);
                RaisePropertyChanged(() => ActiveCollection);
            }
        }

        public ObservableCollection<PlanTree> ActiveCollection
        {
            get
            {
                // With the default IsTreeMode of true the plan tree collection is returned;
                // setting it false returns the top operations collection.
                return IsTreeMode ? PlanTreeCollection : TopOperationsCollection;
            }
        }
        #endregion
    }
}
