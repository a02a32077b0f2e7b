/*
 * A report's Name, an ExportName and its rendered Html as text.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ReportHtmlModel
    {
        public string Name { get; set; }
        public string ExportName { get; set; }
        public string Html { get; set; }
    }
}
