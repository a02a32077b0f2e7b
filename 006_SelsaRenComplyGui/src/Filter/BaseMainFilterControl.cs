/*
 * Supplies a concrete base class that binds MainFilterViewModel to the shared control.
 */
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
	public class BaseMainFilterControl : BaseComplyControl<MainFilterViewModel>
	{
		
	}
}
