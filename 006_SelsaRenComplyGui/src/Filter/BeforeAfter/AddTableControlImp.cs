/*
 * Control class tied to AddTableControlViewModel through the generic BaseComplyControl base type;
 * it adds no behavior of its own.
 */
namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public class AddTableControlImp : SelsaRen.Comply.Gui.Shared.Controls.BaseComplyControl<SelsaRen.Comply.Gui.Filter.BeforeAfter.AddTableControlViewModel>
    {
        public AddTableControlImp()
        {
        }
    }
}
