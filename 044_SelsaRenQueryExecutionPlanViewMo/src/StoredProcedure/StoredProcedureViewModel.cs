/*
 * Drives a stored-procedure debugging document: it holds the procedure's parameter inputs, builds
 * an exec statement from them, validates them, runs the procedure through StoredProcedureProvider
 * and reshapes the results into summary and lazy-report collections. The expected order is
 * ValidateData, which checks values locally, asks the provider to parse the statement and requires
 * a report type, followed by ExecuteStoredProcedureAsync, which runs the procedure and then builds
 * LazyViewModels when IsLazy is set. SummaryDetailsViewModels and SummuryHistoryViewModels are
 * rebuilt on every read from DetailsViewModels and ParametersHistoryViewModels, so replacing
 * DetailsViewModels raises change notices for both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    public class StoredProcedureViewModel : DocumentWithConnectionViewModel
    {
        private bool m_isLazy;
        private bool m_isRegular;
        private ObservableCollection<ProcedureDetailsViewModel> m_detailsViewModels = new ObservableCollection<ProcedureDetailsViewModel>();
        private ObservableCollection<LazyReportViewModel> m_lazyViewModels = new ObservableCollection<LazyReportViewModel>();
        private ObservableCollection<ProcedureParametersHistoryViewModel> m_parametersHistory = new ObservableCollection<ProcedureParametersHistoryViewModel>();
        private StoredProcedureParameters m_parameters;
        private ProcedureScriptViewModel m_scriptViewModel = new ProcedureScriptViewModel();

        /// <summary>
        /// XmlIgnore keeps this out of XML serialization; public read-write properties without it,
        /// such as the flags below, are written by XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public ProcedureTabActiveContentViewModel ActiveTabContent { get; } = new ProcedureTabActiveContentViewModel();
        
        public bool Rollback { get; set; } = true;
        public bool SetConnectionEnabled { get; set; } = true;
        public bool StepIntoChild { get; set; } = true;

        /// <summary>
        /// Points the shared connection dialog at stored-procedure mode, then creates the parameter
        /// set with a back-reference to this view model and hides its defaults column.
        /// </summary>
        public StoredProcedureViewModel()
        {
            DbConnectionViewModel.ConnectionWindowHeader = ViewModelStrings.StoredProcedureConnection;
            DbConnectionViewModel.StoredProcedurePanelVisibile = true;

            Parameters = new StoredProcedureParameters(this);
            Parameters.IsDefaultsVisible = System.Windows.Visibility.Collapsed;
        }

        [XmlIgnore]
        public override bool ProcedureTabVisible { get { return true; } }

        public ObservableCollection<ProcedureDetailsViewModel> DetailsViewModels
        {
            get { return m_detailsViewModels; }
            // The two derived collections are computed on read, so notifying their names here
            // makes bound views fetch fresh copies.
            set
            {
                m_detailsViewModels = value;
                RaisePropertyChanged("DetailsViewModels");
                RaisePropertyChanged("SummaryDetailsViewModels");
                RaisePropertyChanged("SummuryHistoryViewModels");
            }
        }
        
        public bool IsLazy
        {
            get { return m_isLazy; }
            set
            {
                m_isLazy = value;
                RaisePropertyChanged("IsLazy");
            }
        }
        
        public bool IsRegular
        {
            get { return m_isRegular; }
            set
            {
                m_isRegular = value;
                RaisePropertyChanged("IsRegular");
            }
        }

        public ObservableCollection<LazyReportViewModel> LazyViewModels
        {
            get { return m_lazyViewModels; }
            set
            {
                m_lazyViewModels = value;
                RaisePropertyChanged("LazyViewModels");
            }
        }

        public StoredProcedureParameters Parameters
        {
            get { return m_parameters; }
            set
            {
                m_parameters = value;
                RaisePropertyChanged("Parameters");
            }
        }

        public ObservableCollection<ProcedureParametersHistoryViewModel> ParametersHistoryViewModels
        {
            get { return m_parametersHistory; }
            set
            {
                m_parametersHistory = value;
                RaisePropertyChanged("ParametersHistoryViewModels");
            }
        }

        public string ProcedureWithParametersQuery
        {
            get
            {
                string sql = $"exec {DbConnectionViewModel.ProcedureName} ";
                foreach (var param in Parameters.ProcedureParameters)
                {
                    if (!param.UseDefaultValue)
                    {
                        if (param.UseNullValue || string.IsNullOrEmpty(param.Value))
                        {
                            sql += " " + param.ParameterName + "=null" + ",";
                        }
                        else
                        {
                            sql += " " + param.ParameterName + "='" + param.Value.Replace("'", "''") + "'" + ",";
                        }
                    }
                }

                return sql.TrimEnd(',');
            }
        }

        public ProcedureScriptViewModel ScriptViewModel
        {
            get { return m_scriptViewModel; }
            set
            {
                m_scriptViewModel = value;
                RaisePropertyChanged("ScriptViewModel");
            }
        }
        
        public bool ShowVariableModifications { get; set; }

        public ObservableCollection<ProcedureSummaryViewModel> SummaryDetailsViewModels
        {
            get
            {
                if (DetailsViewModels != null)
                {
                    var items = ParametersHistoryViewModels?.GroupBy(d => d.ParameterName)
                        .Select(p => new ProcedureSummaryViewModel
                        {
                            ParameterName = p.Key,
                            Text = p.FirstOrDefault(l => l.BeforeValue != null && l.BeforeValue == p.Min(s => s.BeforeValue))?.Text ??
                                   string.Empty,
                            MaxLineText =
                                p.FirstOrDefault(l => l.BeforeValue != null && l.BeforeValue == p.Max(s => s.BeforeValue))?.Text ??
                                   string.Empty,
                            BeforeValue = p.Min(s => s.BeforeValue),
                            AfterValue = p.Max(s => s.AfterValue),
                            SchemaName = p.FirstOrDefault()?.SchemaName ??
                                         string.Empty,
                            ObjectName = p.FirstOrDefault()?.ObjectName ??
                                         string.Empty,
                            LineNumber = p.FirstOrDefault(l => l.BeforeValue != null && l.BeforeValue == p.Min(s => s.BeforeValue))?.LineNumber ?? 0,
                            MaxLineNumber = p.FirstOrDefault(l => l.BeforeValue == p.Max(s => s.AfterValue))?.LineNumber ?? 0
                        })
                        .ToArray();

                    // A null history makes items null, so the property returns null, as it does
                    // when DetailsViewModels is null.
                    if (items != null)
                        return new ObservableCollection<ProcedureSummaryViewModel>(items);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the five details with the longest ExecutionTime, newest collection on every
        /// read; DetailsViewModels must be non-null here, as LINQ rejects a null source.
        /// </summary>
        public ObservableCollection<ProcedureDetailsViewModel> SummuryHistoryViewModels
        {
            get
            {
                return new ObservableCollection<ProcedureDetailsViewModel>(
                    DetailsViewModels.OrderByDescending(h => h.ExecutionTime).Take(5)
                        .ToArray());
            }
        }

        /// <summary>
        /// Any exception from the run or from lazy-report building is shown as a warning and
        /// logged, and the method returns false instead of rethrowing.
        /// </summary>
        public async Task<bool> ExecuteStoredProcedureAsync()
        {
            try
            {
                await StoredProcedureProvider.ExecudeDebuggerAsync(DbConnectionViewModel, this);
                
                // Lazy rows are built only after the provider call completes without throwing.
                if (IsLazy)
                {
                    ProcessLazyReportParameters();
                }

                return true;
            }
            catch (Exception ex)
            {
                DialogInvocationHelper.Instance.ShowWarningMessage(ex.Message, true);
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Without a connection view model, or with one lacking a valid connection, this returns
        /// false without calling the provider.
        /// </summary>
        public async Task<bool> GetParametersAsync()
        {
            if (DbConnectionViewModel?.HasValidConnection != true)
                return false;

            return await StoredProcedureProvider
                .GetStoredProcedureParametersAsync(DbConnectionViewModel,
                    Parameters.ProcedureParameters);
        }

        /// <summary>
        /// Parameter checks run first, so the report-type prompt appears only once every parameter
        /// passes.
        /// </summary>
        public async Task<bool> ValidateData()
        {
            if (!await ParseParameters())
                return false;

            if (!IsRegular && !IsLazy)
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(ViewModelStrings.SelectReportType);
                return false;
            }

            return true;
        }

        /// <summary>
        /// While SetConnectionEnabled is false, incoming connections are ignored and the current
        /// one is kept.
        /// </summary>
        protected internal override void SetConnection(DbConnectionViewModel dbConnectionViewModel)
        {
            if (SetConnectionEnabled)
                base.SetConnection(dbConnectionViewModel);
        }
        
        /// <summary>
        /// Every parameter that is neither null-flagged nor defaulted must have a value. All empty
        /// ones are collected into a single message rather than stopping at the first. The provider
        /// parse of ProcedureWithParametersQuery runs only when none are empty.
        /// </summary>
        private async Task<bool> ParseParameters()
        {
            var message = new StringBuilder();
            var result = false;
            foreach (var parameter in Parameters.ProcedureParameters)
            {
                if (!parameter.UseNullValue && !parameter.UseDefaultValue)
                {
                    if (string.IsNullOrEmpty(parameter.Value))
                    {
                        message.AppendLine(string.Format(ViewModelStrings.EmptyParameterValue,
                            parameter.ParameterName));
                        result = true;
                    }
                }
            }

            if (result)
            {
                DialogInvocationHelper.Instance.ShowInformationMessage(message.ToString());
                return false;
            }

            return await StoredProcedureProvider
                .ParseProcedureParameters(DbConnectionViewModel,
                    ProcedureWithParametersQuery);
        }

        private void ProcessLazyReportParameters()
        {
            var lazyViewModels = new List<LazyReportViewModel>();

            foreach (var item in DetailsViewModels)
            {
                var model = new LazyReportViewModel { Text = item.Text, Line = item.LineNumber, Time = item.ExecutionTime };
                var paramModels = ParametersHistoryViewModels.Where(p => p.Text.Equals(model.Text)).ToArray();

                if (paramModels.Any())
                {
                    foreach (var param in paramModels)
                    {
                        if (!param.BeforeValue.Equals(param.AfterValue))
                        {
                            if (model.Details == null)
                                model.Details = new ObservableCollection<LazyReportDetailsViewModel>();

                            model.Details.Add(new LazyReportDetailsViewModel
                            {
                                AfterValue = param.AfterValue,
                                BeforeValue = param.BeforeValue,
                                ParameterName = param.ParameterName
                            });
                        }
                    }
                }

                lazyViewModels.Add(model);
            }

            // With ShowVariableModifications on, rows whose Details is null or empty are dropped,
            // leaving only lines that changed a value. Otherwise every row is kept.
            LazyViewModels = ShowVariableModifications ? new ObservableCollection<LazyReportViewModel>(lazyViewModels.Where(p => p.Details != null && p.Details.Count > 0)) : new ObservableCollection<LazyReportViewModel>(lazyViewModels);
        }
    }
}
