using SelsaRen.Comply.Gui.Filter.BeforeAfter;
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer.ServerDatabaseTree
{
    public class BaseAdvancedFilterBeforeAfterControl : BaseComplyControl<BeforeAfterControlViewModel>
    {
    }

    /// <summary>
    /// The before/after page's condition tree, edited in its own dialog.
    /// </summary>
    public partial class AdvancedFilterBeforeAfterControl : BaseAdvancedFilterBeforeAfterControl
    {
        public AdvancedFilterBeforeAfterControl()
        {
            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            Model.UnhookFromEvents();

            conditionControl.Properties = Model.Properties;
            conditionControl.RootCondition = Model.RootCondition;

            Model.HookOnEvents();
        }
    }
}
