/*
 * Pairs a link with the tooltip text shown for an image item.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AlwaysOnImageItem
    {
        public string Link { get; set; }
        public string ToolTipText { get; set; }
    }
}
