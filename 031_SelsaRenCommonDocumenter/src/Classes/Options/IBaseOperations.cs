/*
 * Contract for option objects that write themselves into an XML StringBuilder and read themselves
 * back from an XmlNode.
 */
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Documenter.Classes.Options
{
    public interface IBaseOperations
    {
        void ExportToXml(StringBuilder xml);
        
        void ImportFromXml(XmlNode node);
    }
}
