/*
 * WPF user control for before/after data alert conditions; it binds to the given view model and
 * hands that model's property list and root condition tree to the inner conditions control.
 */
namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BeforeAfterDataAlertConditionsControl.xaml
    /// </summary>
    public partial class BeforeAfterDataAlertConditionsControl : UserControl
    {
        public BeforeAfterDataAlertConditionsControl(BeforeAfterDataAlertConditionsViewModel model)
        {
            DataContext = model;
            InitializeComponent();
            // conditionsControl only exists after InitializeComponent has run, so these
            // assignments must follow it; reading RootCondition here builds the tree if needed.
            conditionsControl.Properties = model.Properties;
            conditionsControl.RootCondition = model.RootCondition;
        }

        public BeforeAfterDataAlertConditionsViewModel Model
        {
            get { return DataContext as BeforeAfterDataAlertConditionsViewModel; }
        }
    }
}
