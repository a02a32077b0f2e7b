/*
 * Builds the content of each tab in the alert editor window. The constructor loads the XAML, sets
 * the given view model as DataContext, then walks its Tabs and passes each one to
 * CreateTabContent. CreateTabContent picks a view model and control by tab type, and for the
 * conditions tab by the alert's type. Every created view model wraps the same AlertViewModel taken
 * from the editor model, so edits on any tab land in one shared alert, and some view models also
 * receive the MainViewModel. Tabs get both ContentModel and Content assigned, so the model side
 * can reach the per-tab view model as well as the view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Actions;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Basic;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Interval;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Servers;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Summary;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor
{
    /// <summary>
    /// Interaction logic for AlertEditor.xaml
    /// </summary>
    public partial class AlertEditor
    {
        public AlertEditor(AlertEditorViewModel model)
        {
            InitializeComponent();

            // DataContext must be set before any tab is built. CreateTabContent reads everything
            // through Model, which casts DataContext, so building first would dereference null.
            DataContext = model;

            // Tabs are already filled by the time the view model reaches this constructor, because
            // its AlertViewModel setter generates them; this loop only attaches views and per-tab
            // view models.
            foreach (var tab in model.Tabs)
            {
                CreateTabContent(tab);
            }
        }

        /// <summary>
        /// Returns null when DataContext is not an AlertEditorViewModel, for example after a caller
        /// replaces DataContext; CreateTabContent would then throw on its first Model access.
        /// </summary>
        public AlertEditorViewModel Model
        {
            get { return DataContext as AlertEditorViewModel; }
        }

        /// <summary>
        /// Unknown tab types, and unknown alert types on the conditions tab, throw
        /// ArgumentOutOfRangeException. Most cases return right after assigning. Only the
        /// System_Alert conditions path reaches the outer break, with both tab properties left as
        /// they were.
        /// </summary>
        private void CreateTabContent(TabViewModel tab)
        {
            switch (tab.TabType)
            {
                case TabType.Basic:
                    {
                        BasicSettingsViewModel viewModel = new BasicSettingsViewModel(Model.AlertViewModel);

                        tab.ContentModel = viewModel;
                        // The AdornerDecorator gives the control its own adorner layer, which WPF
                        // needs to draw adorners such as validation error templates around the
                        // child's elements.
                        tab.Content = new AdornerDecorator
                        {
                            Child = new BasicSettingsControl(viewModel)
                        };
                    }
                    return;
                case TabType.Servers:
                    {
                        ServersViewModel viewModel = new ServersViewModel(Model.AlertViewModel);

                        tab.ContentModel = viewModel;
                        // BuildPotentialServers runs after ContentModel is set and before
                        // ServersControl is constructed, so whatever it prepares on the view model
                        // is in place when the control first sees it.
                        viewModel.BuildPotentialServers(Model.MainViewModel);
                        tab.Content = new AdornerDecorator
                        {
                            Child = new ServersControl(viewModel)
                        };
                    }
                    return;
                case TabType.Conditions:
                    // The conditions tab depends on the alert's type rather than on the tab, and
                    // each handled alert type has its own view model and control pair.
                    switch (Model.AlertType)
                    {
                        // System_Alert gets no conditions content. This inner break leads to the
                        // outer break below, so ContentModel and Content are left untouched.
                        case AlertType.System_Alert:
                            break;
                        case AlertType.SystemAuditingDiskSpace:
                            {
                                AuditingDiskSpaceConditionsViewModel viewModel = new AuditingDiskSpaceConditionsViewModel(Model.AlertViewModel);

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new AuditingDiskSpaceConditionsControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.SystemCentralDiskSpace:
                            {
                                CentralDiskSpaceConditionsViewModel viewModel = new CentralDiskSpaceConditionsViewModel(Model.AlertViewModel);

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new CentralDiskSpaceConditionsControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.SystemCrdFileSize:
                            {
                                CrdSizeConditionsViewModel viewModel = new CrdSizeConditionsViewModel(Model.AlertViewModel);

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new CrdSizeConditionsControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.SystemConnectivityCentral:
                            {
                                ConnectivityConditionsViewModel viewModel = new ConnectivityConditionsViewModel(Model.AlertViewModel);

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new ConnectivityConditionsControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.SystemConnectivitySql:
                            {
                                SqlConnectivityConditionsViewModel viewModel = new SqlConnectivityConditionsViewModel(Model.AlertViewModel);

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new SqlConnectivityConditionsControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.CustomSql:
                            {
                                CustomSQLConditionsViewModel viewModel = new CustomSQLConditionsViewModel(Model.AlertViewModel);

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new CustomSQLConditionsControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.Data:
                            {
                                // MainModel is given through an object initializer, so it is
                                // assigned only after the constructor has run and is not available
                                // inside it.
                                DataAlertConditionsAdvancedViewModel viewModel = new DataAlertConditionsAdvancedViewModel(Model.AlertViewModel) {MainModel = Model.MainViewModel};

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new DataAlertConditionsAdvancedControl(viewModel)
                                };
                            }
                            return;
                        case AlertType.BeforeAfterData:
                            {
                                BeforeAfterDataAlertConditionsViewModel viewModel = new BeforeAfterDataAlertConditionsViewModel(Model.AlertViewModel) {MainModel = Model.MainViewModel};

                                tab.ContentModel = viewModel;
                                tab.Content = new AdornerDecorator
                                {
                                    Child = new BeforeAfterDataAlertConditionsControl(viewModel)
                                };
                            }
                            return;
                        default:
                            // An AlertType value without a case here makes the editor throw while
                            // its tabs are being built, instead of showing an empty conditions
                            // tab.
                            throw new ArgumentOutOfRangeException();
                    }
                    break;

                case TabType.Interval:
                    {
                        CheckIntervalViewModel viewModel = new CheckIntervalViewModel(Model.AlertViewModel);

                        tab.ContentModel = viewModel;
                        tab.Content = new AdornerDecorator
                        {
                            Child = new CheckIntervalControl(viewModel)
                        };
                    }
                    return;
                case TabType.Actions:
                    {
                        // Actions also receives the system settings from the main view model, so a
                        // null MainViewModel at this point would throw.
                        ActionsViewModel viewModel = new ActionsViewModel(Model.AlertViewModel, Model.MainViewModel.SystemSettingsModel);

                        tab.ContentModel = viewModel;
                        tab.Content = new AdornerDecorator
                        {
                            Child = new ActionsControl(viewModel)
                        };
                    }
                    return;
                case TabType.Summary:
                    {
                        SummaryViewModel viewModel = new SummaryViewModel(Model.AlertViewModel);

                        tab.ContentModel = viewModel;
                        // Summary content is the control itself with no AdornerDecorator, unlike
                        // the other tabs.
                        tab.Content = new SummaryControl(viewModel);
                    }
                    return;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
