/*
 * Index monitoring setting for a server: an enable flag and an optional minimum index size.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class IndexesMinSizeModel
    {
        public Guid SelectedServer { get; set; }
        public bool EnableIndexMonitoring { get; set; }
        public int? MinimumIndexSize { get; set; }
    }
}
