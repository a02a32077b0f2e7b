/*
 * Closes BaseComplyControl over DatabaseControlViewModel as a non-generic base for database filter
 * controls.
 */
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Filter
{
    public class BaseDatabaseFilterControl : BaseComplyControl<DatabaseControlViewModel>
    {

    }
}
