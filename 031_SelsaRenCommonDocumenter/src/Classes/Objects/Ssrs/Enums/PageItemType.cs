/*
 * Lists the kinds of items found on an SSRS report page. Values count from zero in declaration
 * order, so inserting a member renumbers all the later ones.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums
{
    public enum PageItemType
    {
        Chart,
        DataBar,
        Gauge,
        GaugePanel,
        Image,
        Indicator,
        List,
        Line,
        Map,
        Matrix,
        Rectangle,
        Sparkline,
        Table,
        Tablix,
        Textbox
    }
}
