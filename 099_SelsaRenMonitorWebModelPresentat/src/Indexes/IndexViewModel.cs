/*
 * Describes one index for display. Size, row count and fill factor are preformatted strings, and
 * pie data covers its size. IndexImage prefers the primary key image and otherwise falls back to
 * IndexTypeImage, which maps the index type to a relative Uri.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Indexes
{
    public class IndexViewModel
    {
        public Guid Id { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public string IndexName { get; set; }

        public string IndexType { get; set; }
        public MonitorIndexType IndexTypeValue { get; set; }
        public bool IsUnique { get; set; }
        public bool IsPrimaryKey { get; set; }
        public string DataSpaceType { get; set; }
        public string RowCount { get; set; }
        public string FillFactor { get; set; }
        public string IndexSize { get; set; }
        public List<PieChartData> IndexSizeData { get; set; }

        /// <summary>
        /// For example, a clustered primary key gives the PrimaryKey Uri, while a clustered index
        /// that is not a primary key gives ClusteredIndex.
        /// </summary>
        public Uri IndexImage
        {
            get
            {
                if (IsPrimaryKey)
                {
                    return new Uri("PrimaryKey", UriKind.Relative);
                }
                else
                {
                    return IndexTypeImage;
                }
            }
        }
        /// <summary>
        /// Any index type without a case yields null, so callers must handle a missing image.
        /// </summary>
        public Uri IndexTypeImage
        {
            get
            {
                switch (IndexTypeValue)
                {
                    case MonitorIndexType.HeapIndex:
                        // Unlike the other cases, heap indexes map to a relative image file path
                        // rather than a bare name.
                        return new Uri(@"..\..\assets\images\Network Computer.png", UriKind.Relative);
                    case MonitorIndexType.NonclusteredIndex:
                        return new Uri("Index", UriKind.Relative);
                    case MonitorIndexType.ClusteredIndex:
                        return new Uri("ClusteredIndex", UriKind.Relative);
                    default:
                        return null;
                }
            }
        }
    }
}
