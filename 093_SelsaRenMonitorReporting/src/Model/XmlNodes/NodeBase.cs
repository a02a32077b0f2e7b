using SelsaRen.Monitor.Reporting.Model.HtmlModels.Base;
using SelsaRen.Monitor.Reporting.Model.ReportParams;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Reporting.Model.XmlNodes
{
    /// <summary>
    /// Custom classes for the parsed data structure must inherit from this
    /// </summary>
    public abstract class NodeBase
    {
        public abstract void Validate();

        public virtual void Compute(HtmlContext context, ReportParameters parameters) { }
    }
}
