/*
 * A data source whose project node loads without effect: LoadFromXml reads nothing, while
 * comparing, disposing, initializing and finalizing all throw NotSupportedException, so only
 * loading from the project succeeds for this type.
 */
using System;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class SharePointServerDatasource : DataSource, IComparable<ServerDataSource>, IDisposable
    {
        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        public int CompareTo(ServerDataSource other)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            throw new NotSupportedException();
        }

        internal override void FinalizeDatasource()
        {
            throw new NotSupportedException();
        }

        internal override void InitializeDatasource(DocumentGenerator generator)
        {
            throw new NotSupportedException();
        }

        internal override void LoadFromXml(XmlNode node)
        {
        }
    }
}
