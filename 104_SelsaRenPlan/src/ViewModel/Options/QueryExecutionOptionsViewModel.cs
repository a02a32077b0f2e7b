/*
 * Mirrors the query trace and actual-plan warning flags of the shared query execution options for
 * editing. It loads them on construction and refreshes them when that object reports a property
 * change.
 */
using System.ComponentModel;
using SelsaRen.ExecutionPlanModel.Model;
namespace SelsaRen.Plan.ViewModel.Options
{
	public class QueryExecutionOptionsViewModel : ViewModelBase
	{

		private bool m_queryTraceOn;
		public bool QueryTraceOn
		{
			get
			{
				return m_queryTraceOn;
			}
			set
			{
				m_queryTraceOn = value;
				RaisePropertyChanged(() => QueryTraceOn);
			}
		}
		private bool m_warnActualPlan;
		public bool WarnActualPlan
		{
			get
			{
				return m_warnActualPlan;
			}
			set
			{
				m_warnActualPlan = value;
				RaisePropertyChanged(() => WarnActualPlan);
			}
		}

		public QueryExecutionOptionsViewModel()
		{
			LoadOptionsData();
		}

		public void LoadOptionsData(bool isInitialize = true)
		{
			// Removing the handler before adding it keeps a single subscription across repeated
			// loads.
			ApplicationOptions.Instance.QueryExecutionOptions.PropertyChanged -= QueryExecutionOptions_PropertyChanged;
			ApplicationOptions.Instance.QueryExecutionOptions.PropertyChanged += QueryExecutionOptions_PropertyChanged;
			
			QueryTraceOn = ApplicationOptions.Instance.QueryExecutionOptions.QueryTraceOn;
			WarnActualPlan = ApplicationOptions.Instance.QueryExecutionOptions.WarnActualPlan;
		}

		private void QueryExecutionOptions_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// While the shared options have RaiseOptionsChanged off, their changes do not
			// overwrite the local values.
			if (!ApplicationOptions.Instance.QueryExecutionOptions.RaiseOptionsChanged) return;
			QueryTraceOn = ApplicationOptions.Instance.QueryExecutionOptions.QueryTraceOn;
			WarnActualPlan = ApplicationOptions.Instance.QueryExecutionOptions.WarnActualPlan;
		}

		/// <summary>
		/// By default, tracing is off and the actual-plan warning is on.
		/// </summary>
		public void SetDefaults()
		{
			QueryTraceOn = false;
			WarnActualPlan = true;
		}
	}
}
