/*
 * Mirrors the four query execution settings held in the shared Instance.QueryExecutionOptions as
 * bindable properties for the options dialog. The constructor and LoadOptionsData copy the stored
 * values in and subscribe to changes. Those changes are copied back while the shared object's
 * RaiseOptionsChanged is true. SetDefaults changes only this view model; OptionsViewModel.OK
 * writes the values back to Instance.
 */
using static SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model.ApplicationOptions;
using System.ComponentModel;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Options
{
    public class QueryExecutionOptionsViewModel : ViewModelBase, IOptionsViewModel
    {
        private bool m_queryTraceOn;
        private bool m_wordWrap;
        private bool m_showSystemProcedures;
        private bool m_showExecutionResults;

        public QueryExecutionOptionsViewModel()
        {
            LoadOptionsData();
        }

        public bool QueryTraceOn
        {
            get { return m_queryTraceOn; }
            set { m_queryTraceOn = value; base.RaisePropertyChanged(() => QueryTraceOn); }
        }

        public bool ShowSystemProcedures
        {
            get { return m_showSystemProcedures; }
            set { m_showSystemProcedures = value; RaisePropertyChanged(() => ShowSystemProcedures); }
        }
        public bool ShowExecutionResults
        {
            get { return m_showExecutionResults; }
            set { m_showExecutionResults = value; RaisePropertyChanged(() => ShowExecutionResults); }
        }
        public bool WordWrap
        {
            get { return m_wordWrap; }
            set { m_wordWrap = value; base.RaisePropertyChanged(() => WordWrap); }
        }

        /// <summary>
        /// Called by the constructor and again by OptionsViewModel.Cancel. Each call overwrites any
        /// unsaved edits with the stored values.
        /// </summary>
        public void LoadOptionsData(bool isInitialize = true)
        {
            // Removing the handler before adding it keeps exactly one subscription from this
            // instance, however many times this method runs.
            Instance.QueryExecutionOptions.PropertyChanged -= QueryExecutionOptions_PropertyChanged;
            Instance.QueryExecutionOptions.PropertyChanged += QueryExecutionOptions_PropertyChanged;

            QueryTraceOn = Instance.QueryExecutionOptions.QueryTraceOn;
            ShowExecutionResults = Instance.QueryExecutionOptions.ShowExecutionResults;
            ShowSystemProcedures = Instance.QueryExecutionOptions.ShowSystemProcedures;
            WordWrap = Instance.QueryExecutionOptions.WordWrap;
        }
        /// <summary>
        /// Default state: every option is off except WordWrap, which is on.
        /// </summary>
        public void SetDefaults()
        {
            QueryTraceOn = false;
            ShowSystemProcedures = false;
            ShowExecutionResults = false;
            WordWrap = true;
        }

        /// <summary>
        /// Any property change on the shared options refreshes all four values, not only the one
        /// named in e.
        /// </summary>
        private void QueryExecutionOptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When RaiseOptionsChanged is false, the change is ignored and this view model keeps
            // its current values.
            if (Instance.QueryExecutionOptions.RaiseOptionsChanged)
            {
                QueryTraceOn = Instance.QueryExecutionOptions.QueryTraceOn;
                ShowExecutionResults = Instance.QueryExecutionOptions.ShowExecutionResults;
                ShowSystemProcedures = Instance.QueryExecutionOptions.ShowSystemProcedures;
                WordWrap = Instance.QueryExecutionOptions.WordWrap;
            }
        }
    }
}
