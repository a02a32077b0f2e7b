/*
 * Two value kinds; Strings is zero and so the default.
 */
namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public enum ValuesType
    {
        Strings,
        Operations
    }
}
