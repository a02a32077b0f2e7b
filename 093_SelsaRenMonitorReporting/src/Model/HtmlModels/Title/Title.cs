/*
 * Report item that renders its already-evaluated Name as a title div. The div's CSS class follows
 * the Big, Medium or Small size; any other Type renders nothing, and the item emits no script.
 */
using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Types.XmlTypes;

namespace SelsaRen.Monitor.Reporting.Model.HtmlModels.Title
{
    public class Title : ReportItem
    {
        public TitleType Type { get; set; }

        public override string ToHtml()
        {
            switch (Type)
            {
                case TitleType.Big: return "<div class='report-title report-title-big'>" + Name + "</div>";
                case TitleType.Medium: return "<div class='report-title report-title-medium'>" + Name + "</div>";
                case TitleType.Small: return "<div class='report-title report-title-small'>" + Name + "</div>";
                default: return string.Empty;
            }
        }
    }
}
