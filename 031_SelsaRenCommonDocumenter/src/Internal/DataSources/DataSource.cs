/*
 * Declares what every data source provides: loading its settings from an XML node, initialization
 * against a document generator, finalization, and a connection-options callback.
 */
using SelsaRen.Common.Documenter.Helpers;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal abstract class DataSource
    {
        internal abstract GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        internal abstract void FinalizeDatasource();

        internal abstract void InitializeDatasource(DocumentGenerator generator);

        internal abstract void LoadFromXml(XmlNode node);
    }
}
