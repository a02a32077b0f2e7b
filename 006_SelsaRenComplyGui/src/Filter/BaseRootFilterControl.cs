/*
 * Supplies a concrete base class that binds RootFilterViewModel to the shared control.
 */
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
	public class BaseRootFilterControl : BaseComplyControl<RootFilterViewModel>
	{
	}
}
