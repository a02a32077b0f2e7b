/*
 * Dialog view model that holds the editable parameter list for a stored procedure. Confirming the
 * dialog first asks the parent view model to validate, and the dialog closes only when that check
 * succeeds.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    public class StoredProcedureParameters : DialogViewModelBase
    {
        /// <summary>
        /// Starts as an empty collection, so bindings see a list before any other is assigned.
        /// </summary>
        private ObservableCollection<StoredProcedureParametersViewModel> m_procedureParameters = new ObservableCollection<StoredProcedureParametersViewModel>();

        public StoredProcedureParameters(StoredProcedureViewModel parentViewModel)
        {
            ParentViewModel = parentViewModel;
        }

        public StoredProcedureViewModel ParentViewModel { get; }

        public ObservableCollection<StoredProcedureParametersViewModel> ProcedureParameters
        {
            get { return m_procedureParameters; }
            set
            {
                m_procedureParameters = value;
                RaisePropertyChanged("ProcedureParameters");
            }
        }

        /// <summary>
        /// base.OK runs only after ValidateData completes with true. On false the dialog stays
        /// open, and an exception from ValidateData is not caught here.
        /// </summary>
        public override async void OK(object obj)
        {
            if (await ParentViewModel.ValidateData())
            {
                base.OK(obj);
            }
        }
    }
}
