/*
 * Six tab kinds, in declared order from Basic through Summary.
 */
namespace SelsaRen.Comply.Gui.Alerting.AlertEditor
{
    public enum TabType
    {
		Basic,
		Servers,
		Conditions,
		Interval,
		Actions,
		Summary
    }
}
