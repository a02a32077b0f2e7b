/*
 * Specializes the shared control base for the object browser view model.
 */
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    public class BaseObjectBrowserControl : BaseComplyControl<ObjectBrowserControlViewModel>
    {
    }
}
