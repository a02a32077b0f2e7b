/*
 * Shows the advanced filter editor for an AdvancedFilterViewModel and keeps conditionControl in
 * step with the model's Properties and RootCondition. ControlInitialize registers change
 * callbacks, then makes the first assignment with the model's dirty-tracking handlers detached,
 * and reattaches them once afterwards. When Program.ShowDebugHelpers is set, a preview text box
 * shows the current filter as user-friendly SQL after each change to the root condition.
 */
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared.Alerts;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Interaction logic for AdvancedFilter.xaml
    /// </summary>
    public class BaseAdvancedFilterControl : BaseComplyControl<AdvancedFilterViewModel>
    {
        public BaseAdvancedFilterControl()
        {

        }
    }

    public partial class AdvancedFilter : BaseAdvancedFilterControl
    {
        public AdvancedFilter()
        {
            InitializeComponent();
            if (Program.ShowDebugHelpers)
            {
                preview.Visibility = Visibility.Visible;
            }
        }

        protected override void ControlInitialize()
        {
            // Later replacements of either model property are forwarded to the control; the first
            // values are assigned further down.
            Model.Property(p => p.RootCondition).WhenChangedExecute((a, b) =>
                {
                    conditionControl.RootCondition = Model.RootCondition;
                });
            Model.Property(p => p.Properties).WhenChangedExecute((a, b) =>
                {
                    conditionControl.Properties = Model.Properties;
                });

            // Detaching first lets RootCondition events raised during the assignment bypass
            // SetDirty, and makes the following HookOnEvents attach each handler only once.
            Model.UnhookFromEvents();
            
            conditionControl.Properties = Model.Properties;
            conditionControl.RootCondition = Model.RootCondition;

            Model.HookOnEvents();

            if (Program.ShowDebugHelpers)
            {
                // These subscriptions go to the RootCondition instance current at this point.
                Model.RootCondition.ChainCurrentPropertyChanged += RootCondition_SomethingChanged;
                Model.RootCondition.ChainLogicalOperatorChanged += RootCondition_SomethingChanged;
                Model.RootCondition.ChainMatchingOperationChanged += RootCondition_SomethingChanged;
                Model.RootCondition.ChainValuesChanged += RootCondition_SomethingChanged;
                Model.RootCondition.ChildAdded += RootCondition_SomethingChanged;
                Model.RootCondition.ChildPropertyChanged += RootCondition_SomethingChanged;
                Model.RootCondition.ChildRemoved += RootCondition_SomethingChanged;
                Model.RootCondition.PropertyChanged += RootCondition_SomethingChanged;
            }
        }

        /// <summary>
        /// Rebuilds the whole preview from the root's children on each event instead of applying
        /// only the change.
        /// </summary>
        private void RootCondition_SomethingChanged(object sender, EventArgs e)
        {
            var conditions = AdvancedFilterViewModel.ConvertItemConditions(Model.RootCondition.ChildConditions).ToList();
            preview.Text = conditions.ToSql(null, isUserFriendly: true);
        }

        /// <summary>
        /// Scrolls one line per wheel event in the wheel's direction, and a Delta of zero or less
        /// scrolls down. Marking the event handled keeps child controls from also scrolling.
        /// </summary>
        private void MainScrollViewer_MouseWheelPreview(object sender, MouseWheelEventArgs e)
        {
            if(e.Delta > 0)
            {
                MainScrollViewer.LineUp();
            }
            else
            {
                MainScrollViewer.LineDown();
            }

            e.Handled = true;
        }
    }
}
