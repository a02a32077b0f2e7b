/*
 * Hosts the advanced alert-condition editor: the view model becomes the DataContext, and its
 * Properties and RootCondition are handed to conditionsControl once, after InitializeComponent has
 * created that named element.
 */
using SelsaRen.Comply.Shared.Alerts;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Filter;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    public partial class DataAlertConditionsAdvancedControl : UserControl
    {
        public DataAlertConditionsAdvancedControl(DataAlertConditionsAdvancedViewModel model)
        {
            DataContext = model;

            InitializeComponent();

            conditionsControl.Properties = model.Properties;
            conditionsControl.RootCondition = model.RootCondition;
        }

        public DataAlertConditionsAdvancedViewModel Model
        {
            get { return DataContext as DataAlertConditionsAdvancedViewModel; }
        }
    }
}
