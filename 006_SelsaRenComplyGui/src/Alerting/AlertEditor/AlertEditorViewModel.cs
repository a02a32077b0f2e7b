/*
 * Holds the state of the alert editor window: the alert being edited, its tabs, the selected tab
 * index, the title and the dialog's starting size. One constructor wraps an existing alert and
 * puts its name in the title. The other creates a new alert from an AlertType and picks a title by
 * that type. Assigning AlertViewModel rebuilds Tabs and resets the selection to the first tab.
 * Changing SelectedIndex raises notifications for the Next, OK and Previous button visibilities
 * derived from it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Servers;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Summary;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Resources;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor
{
    public class AlertEditorViewModel : NotifyPropertyChanged<AlertEditorViewModel>
    {
        #region fields

        private AlertViewModel m_alertViewModel;
        private int m_selectedIndex;
        private ObservableCollection<TabViewModel> m_tabs = new ObservableCollection<TabViewModel>();

        #endregion

        #region constructor

        public AlertEditorViewModel(AlertViewModel alertViewModel, MainViewModel mainModel)
        {
            // Tabs are generated inside this assignment, before Title and MainViewModel are set,
            // so anything GenerateTabs reads from MainViewModel is still null at that point.
            AlertViewModel = alertViewModel;
            Title = string.Format(AlertingGuiStrings.AlertingWizard_DialogTitle_Edit, alertViewModel.Name);

            MainViewModel = mainModel;
        }

        public AlertEditorViewModel(AlertType typeOfNewAlert, MainViewModel mainModel)
        {
            // CreateAlert builds the underlying alert for the chosen type. Wrapping it triggers
            // tab generation, as in the other constructor.
            AlertViewModel = new AlertViewModel(typeOfNewAlert.CreateAlert());
            Title = AlertingGuiStrings.AlertingWizard_DialogTitle_New;

            // The final title is chosen here by type, and all six system types share one title.
            switch (typeOfNewAlert)
            {
                case AlertType.SystemAuditingDiskSpace:
                case AlertType.SystemCentralDiskSpace:
                case AlertType.SystemCrdFileSize:
                case AlertType.System_Alert:
                case AlertType.SystemConnectivityCentral:
                case AlertType.SystemConnectivitySql:
                    Title = "New system alert";
                    break;
                case AlertType.CustomSql:
                    Title = "New custom alert";
                    break;
                case AlertType.Data:
                    Title = "New auditing alert";
                    break;
                case AlertType.BeforeAfterData:
                    Title = "New before-after alert";
                    break;
                default:
                    Title = "New alert";
                    break;
            }

            MainViewModel = mainModel;
        }

        #endregion

        #region properties

        public AlertType AlertType
        {
            get { return AlertViewModel.Type; }
        }

        public AlertViewModel AlertViewModel
        {
            get { return m_alertViewModel; }
            // The setter is private, so only the constructors can swap the alert. Each assignment
            // clears and regenerates Tabs, discarding any earlier tab state, and it raises no
            // change notification for AlertViewModel itself.
            private set
            { 
                m_alertViewModel = value;
                CreateTabsForAlert();
            }
        }

        public MainViewModel MainViewModel { get; private set; }

        /// <summary>
        /// The three button visibility getters derive from this index, so the setter raises their
        /// notifications too. No range check is made, and a value outside Tabs makes
        /// IsValidCurrentTab throw.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                m_selectedIndex = value;
                OnPropertyChanged(p => p.SelectedIndex);
                OnPropertyChanged(p => p.VisibilityNextButton);
                OnPropertyChanged(p => p.VisibilityOkButton);
                OnPropertyChanged(p => p.VisibilityPreviousButton);
            }
        }

        /// <summary>
        /// Height adds 92 to the first tuple value. For a Data alert that gives 678 + 92 = 770,
        /// with a width of 800.
        /// </summary>
        public double StartupDialogHeight
        {
            get
            {
                var tuple = GetControlDimensionsForAlert(AlertViewModel.Type);
                return tuple.Item1 + 92;
            }
        }

        public double StartupDialogWidth
        {
            get
            {
                var tuple = GetControlDimensionsForAlert(AlertViewModel.Type);
                return tuple.Item2;
            }
        }

        /// <summary>
        /// Returns height then width for each type. A type without a case falls back to 678 by 800,
        /// the same as Data.
        /// </summary>
        private Tuple<int, int> GetControlDimensionsForAlert(AlertType alertType)
        {
            switch (alertType)
            {
                case AlertType.SystemAuditingDiskSpace:
                    return new Tuple<int, int>(593, 667);
                case AlertType.SystemCentralDiskSpace:
                    return new Tuple<int, int>(596, 662);
                case AlertType.SystemCrdFileSize:
                    return new Tuple<int, int>(597, 652);
                case AlertType.System_Alert:
                    return new Tuple<int, int>(576, 605);
                case AlertType.SystemConnectivityCentral:
                    return new Tuple<int, int>(594, 678);
                case AlertType.CustomSql:
                    return new Tuple<int, int>(648, 641);
                case AlertType.Data:
                    return new Tuple<int, int>(678, 800);
                case AlertType.SystemConnectivitySql:
                    return new Tuple<int, int>(577, 639);
                case AlertType.BeforeAfterData:
                    return new Tuple<int, int>(691, 800);
                default:
                    return new Tuple<int, int>(678, 800);
            }
        }

        /// <summary>
        /// Assigning a new collection raises no change notification. CreateTabsForAlert instead
        /// clears and refills the existing instance, which raises CollectionChanged for bound
        /// views.
        /// </summary>
        public ObservableCollection<TabViewModel> Tabs
        {
            get { return m_tabs; }
            set { m_tabs = value; }
        }

        /// <summary>
        /// Title raises no change notification, so a change made after the view has bound to it is
        /// not pushed to the view.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Next shows on every tab except the last. With 5 tabs, indexes 0 to 3 show it and index 4
        /// hides it. With no tabs Count - 1 is -1, so index 0 still shows Next and hides OK.
        /// </summary>
        public Visibility VisibilityNextButton
        {
            get
            {
                if (SelectedIndex != Tabs.Count - 1)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// This is exactly the complement of VisibilityNextButton, so the last tab shows OK in
        /// place of Next.
        /// </summary>
        public Visibility VisibilityOkButton
        {
            get
            {
                if (SelectedIndex == Tabs.Count - 1)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility VisibilityPreviousButton
        {
            get
            {
                if (SelectedIndex == 0)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Only the selected tab is validated. The ObservableCollection indexer throws
        /// ArgumentOutOfRangeException when SelectedIndex is outside 0..Count-1, including when
        /// Tabs is empty.
        /// </summary>
        public bool IsValidCurrentTab()
        {
            return Tabs[SelectedIndex].IsValid();
        }

        #endregion

        #region private methods

        private void CreateTabsForAlert()
        {
            Tabs.Clear();
            foreach (var tabViewModel in TabViewModel.GenerateTabs(this))
            {
                Tabs.Add(tabViewModel);
            }

            // The reset goes through the property rather than the field, so the button visibility
            // notifications are raised for the new set of tabs.
            SelectedIndex = 0;
        }

        #endregion
    }
}
