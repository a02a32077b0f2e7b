using System.Windows;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Gui.Shared.StatusController;
using SelsaRen.Comply.Gui.Shared.StatusController.Status;
using SelsaRen.Comply.Gui.Shared.Wizards.AddWizard.Controls;
using SelsaRen.Comply.Gui.Shared.Wizards.AddWizard.Controls.LeftPanels;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Non-generic base so XAML can derive from BaseComplyControl with IncludeExcludeFilterModel as
    /// its view model.
    /// </summary>
    public class BaseIncludeExcludeControl : BaseComplyControl<IncludeExcludeFilterModel>
    {
    }
}
