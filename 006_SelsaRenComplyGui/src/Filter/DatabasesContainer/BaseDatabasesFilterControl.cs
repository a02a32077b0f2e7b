/*
 * Gives the databases filter control a non-generic base class bound to DatabasesFilterViewModel.
 */
namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    public class BaseDatabasesFilterControl : Shared.Controls.BaseComplyControl<DatabasesFilterViewModel>
    {
        public BaseDatabasesFilterControl()
		{

        }
    }
}
