/*
 * Runs the options dialog, which keeps one child view model per options page, shows one of them at
 * a time, and on OK writes the children's edited values into the shared ApplicationOptions
 * Instance and saves it. InitializeData builds the child list, and the open-page commands, Cancel,
 * Defaults and OK all read that list, so it must run before any of them. Cancel reloads each child
 * from Instance. Defaults resets only the children, and those values reach Instance only if OK
 * follows.
 */
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using static SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model.ApplicationOptions;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Options
{
    public class OptionsViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Each command field stays null until its property is first read, then holds one
        /// RelayCommand that is reused on every later read.
        /// </summary>
        private RelayCommand m_cmdOpenAnotherSetOfOptions;
        private RelayCommand m_cmdOpenColorScalingOptions;
        private RelayCommand m_cmdOpenQueryExecutionOptionsOptions;
        private RelayCommand m_cmdOpenExportOptions;

        private bool m_isColorScalingSelected;
        private bool m_isQueryExecutionOptionsSelected;

        /// <summary>
        /// Holds at most one child per options type in normal use. It is created in InitializeData
        /// and replaced only through the OptionsChildViewModels setter.
        /// </summary>
        private List<IOptionsViewModel> m_optionsChildViewModels;
        private IOptionsViewModel m_selectedOptionsChildViewModel;
        private bool m_isExportOptionsSelected;

        public OptionsViewModel()
        {
            // Makes the Defaults button visible in this dialog, with its caption taken from the
            // resource strings.
            IsDefaultsVisible = System.Windows.Visibility.Visible;
            CaptionDefaults = ViewModelStrings.SelsaRenDefaults;
        }

        public RelayCommand CmdOpenAnotherSetOfOptions
        {
            get
            {
                if (m_cmdOpenAnotherSetOfOptions == null)
                {
                    m_cmdOpenAnotherSetOfOptions = new RelayCommand(() =>
                    {
                    });
                }

                return m_cmdOpenAnotherSetOfOptions;
            }
        }

        public RelayCommand CmdOpenColorScalingOptions
        {
            get
            {
                if (m_cmdOpenColorScalingOptions == null)
                {
                    m_cmdOpenColorScalingOptions = new RelayCommand(() =>
                    {
                        // Looks for a child whose exact runtime type is
                        // ColorScalingOptionsViewModel, so a subclass does not match.
                        // SingleOrDefault throws InvalidOperationException if the list holds two
                        // such children, and returns null if it holds none.
                        SelectedOptionsChildViewModel = OptionsChildViewModels.SingleOrDefault(i => i.GetType() == typeof(ColorScalingOptionsViewModel));
                        // After InitializeData the page is normally already in the list. A new one
                        // is created and added only if the list was replaced without it.
                        if (SelectedOptionsChildViewModel == null)
                        {
                            var temp = new ColorScalingOptionsViewModel();
                            OptionsChildViewModels.Add(temp);
                            SelectedOptionsChildViewModel = temp;
                        }
                    });
                }

                return m_cmdOpenColorScalingOptions;
            }
        }

        public RelayCommand CmdOpenQueryExecutionOptionsOptions
        {
            get
            {
                if (m_cmdOpenQueryExecutionOptionsOptions == null)
                {
                    m_cmdOpenQueryExecutionOptionsOptions = new RelayCommand(() =>
                    {
                        SelectedOptionsChildViewModel = OptionsChildViewModels.SingleOrDefault(i => i.GetType() == typeof(QueryExecutionOptionsViewModel));
                        if (SelectedOptionsChildViewModel == null)
                        {
                            var temp = new QueryExecutionOptionsViewModel();
                            OptionsChildViewModels.Add(temp);
                            SelectedOptionsChildViewModel = temp;
                        }
                    });
                }

                return m_cmdOpenQueryExecutionOptionsOptions;
            }
        }

        public RelayCommand CmdOpenExportOptions
        {
            get
            {
                if (m_cmdOpenExportOptions == null)
                {
                    m_cmdOpenExportOptions = new RelayCommand(() =>
                    {
                        // Unlike the other two commands, this match uses 'is', so subclasses also
                        // match. FirstOrDefault takes the first match rather than throwing when
                        // there are several.
                        SelectedOptionsChildViewModel = OptionsChildViewModels.FirstOrDefault(i => i is ExportOptionsViewModel);
                        if (SelectedOptionsChildViewModel == null)
                        {
                            var temp = new ExportOptionsViewModel();
                            OptionsChildViewModels.Add(temp);
                            SelectedOptionsChildViewModel = temp;
                        }
                    });
                }

                return m_cmdOpenExportOptions;
            }
        }

        /// <summary>
        /// These flags only store the value and raise change notification. Of the three, only
        /// IsColorScalingSelected is set here, in InitializeData.
        /// </summary>
        public bool IsColorScalingSelected
        {
            get { return m_isColorScalingSelected; }
            set
            {
                this.m_isColorScalingSelected = value;
                RaisePropertyChanged(() => IsColorScalingSelected);
            }
        }
        public bool IsQueryExecutionOptionsSelected
        {
            get { return m_isQueryExecutionOptionsSelected; }
            set
            {
                this.m_isQueryExecutionOptionsSelected = value;
                RaisePropertyChanged(() => IsQueryExecutionOptionsSelected);
            }
        }

        public bool IsExportOptionsSelected
        {
            get { return m_isExportOptionsSelected; }
            set
            {
                this.m_isExportOptionsSelected = value;
                RaisePropertyChanged(() => IsExportOptionsSelected);
            }
        }

        /// <summary>
        /// The setter raises no change notification, so a UI bound to this property does not see
        /// the list being replaced.
        /// </summary>
        public List<IOptionsViewModel> OptionsChildViewModels
        {
            get { return m_optionsChildViewModels; }
            set { m_optionsChildViewModels = value; }
        }

        /// <summary>
        /// This is the page the dialog displays. Each open command sets it, and it raises change
        /// notification each time, even when the command picks the same child again.
        /// </summary>
        public IOptionsViewModel SelectedOptionsChildViewModel
        {
            get { return m_selectedOptionsChildViewModel; }
            set { m_selectedOptionsChildViewModel = value; RaisePropertyChanged(() => SelectedOptionsChildViewModel); }
        }

        /// <summary>
        /// Discards unsaved edits by reloading every child from the values currently stored in
        /// Instance, then lets the base class handle closing.
        /// </summary>
        public override void Cancel(object obj)
        {
            foreach (var item in OptionsChildViewModels)
            {
                item.LoadOptionsData(true);
            }

            base.Cancel(obj);
        }

        /// <summary>
        /// Resets only the in-memory child values. Nothing reaches Instance or is saved until OK
        /// runs.
        /// </summary>
        public override void Defaults(object obj)
        {
            foreach (var item in OptionsChildViewModels)
            {
                item.SetDefaults();
            }
        }

        /// <summary>
        /// Copies each child's values into the matching section of Instance by type test, so a
        /// child of any other type is skipped. Then it saves once, after all the children.
        /// </summary>
        public override void OK(object obj)
        {
            foreach (var item in OptionsChildViewModels)
            {
                if (item is ColorScalingOptionsViewModel)
                {
                    var colorScalingOptionsViewModel = item as ColorScalingOptionsViewModel;

                    // The color scaling assignments sit between DiableScalingOptionsChanged and
                    // EnabeScalingOptionsChanged, and the query execution ones between
                    // DisableOptionsChanged and EnableOptionsChanged. The export assignments have
                    // no such bracket.
                    Instance.ColorScalingOptions.DiableScalingOptionsChanged();

                    Instance.ColorScalingOptions.LowCostMinValue = colorScalingOptionsViewModel.LowThresholdMin;
                    Instance.ColorScalingOptions.LowCostMaxValue = colorScalingOptionsViewModel.LowThresholdMax;

                    Instance.ColorScalingOptions.MediumCostMinValue = colorScalingOptionsViewModel.MediumThresholdMin;
                    Instance.ColorScalingOptions.MediumCostMaxValue = colorScalingOptionsViewModel.MediumThresholdMax;

                    Instance.ColorScalingOptions.HighCostMinValue = colorScalingOptionsViewModel.HighThresholdMin;
                    Instance.ColorScalingOptions.HighCostMaxValue = colorScalingOptionsViewModel.HighThresholdMax;

                    Instance.ColorScalingOptions.HighCostEnabled = colorScalingOptionsViewModel.HighCostEnabled;
                    Instance.ColorScalingOptions.MediumCostEnabled = colorScalingOptionsViewModel.MediumCostEnabled;

                    Instance.ColorScalingOptions.Theme = colorScalingOptionsViewModel.SelectedTheme;
                    
                    Instance.ColorScalingOptions.EnabeScalingOptionsChanged();
                }

                if (item is QueryExecutionOptionsViewModel)
                {
                    var queryExecutionOptionsViewModel = item as QueryExecutionOptionsViewModel;

                    // QueryExecutionOptionsViewModel refreshes itself from Instance only while
                    // RaiseOptionsChanged is true.
                    Instance.QueryExecutionOptions.DisableOptionsChanged();

                    Instance.QueryExecutionOptions.ShowExecutionResults = queryExecutionOptionsViewModel.ShowExecutionResults;
                    Instance.QueryExecutionOptions.ShowSystemProcedures = queryExecutionOptionsViewModel.ShowSystemProcedures;
                    Instance.QueryExecutionOptions.QueryTraceOn = queryExecutionOptionsViewModel.QueryTraceOn;
                    Instance.QueryExecutionOptions.WordWrap = queryExecutionOptionsViewModel.WordWrap;

                    Instance.QueryExecutionOptions.EnableOptionsChanged();
                }

                if (item is ExportOptionsViewModel)
                {
                    var exportOptionsViewModel = item as ExportOptionsViewModel;

                    Instance.ExportOptions.Author = exportOptionsViewModel.Author;
                    Instance.ExportOptions.Legal = exportOptionsViewModel.Legal;
                    Instance.ExportOptions.ExportAuthor = exportOptionsViewModel.ExportAuthor;
                    Instance.ExportOptions.ExportLegal = exportOptionsViewModel.ExportLegal;
                    Instance.ExportOptions.ExportDate = exportOptionsViewModel.ExportDate;
                    // Comparing with true turns a null ExportHeader into false and leaves true or
                    // false unchanged.
                    Instance.ExportOptions.ExportHeader = exportOptionsViewModel.ExportHeader == true;
                }
            }

            // Save returns an error text. Null or empty means success; anything else is shown to
            // the user as an information message.
            var errorMsg = Instance.Save(true);
            if (!string.IsNullOrEmpty(errorMsg))
            {
                Helpers.DialogInvocationHelper.Instance.ShowInformationMessage(string.Format(ViewModelStrings.ErrorSavingSettings, errorMsg));
            }

            // The base OK runs even when saving failed, after the message has been shown.
            base.OK(obj);
        }

        protected override void InitializeData()
        {
            base.InitializeData();

            // Builds the list in a fixed order: color scaling, query execution, then export. Each
            // child loads its values from Instance in its own constructor.
            OptionsChildViewModels = new List<IOptionsViewModel>();

            var colorScalingOptionsViewModel = new ColorScalingOptionsViewModel();
            OptionsChildViewModels.Add(colorScalingOptionsViewModel);
            OptionsChildViewModels.Add(new QueryExecutionOptionsViewModel());
            OptionsChildViewModels.Add(new ExportOptionsViewModel());

            // The color scaling page is shown first, and its selection flag is set to match.
            SelectedOptionsChildViewModel = colorScalingOptionsViewModel;
            IsColorScalingSelected = true;
        }
    }
}
