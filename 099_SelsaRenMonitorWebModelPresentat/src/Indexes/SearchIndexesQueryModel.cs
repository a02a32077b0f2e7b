/*
 * Search criteria for indexes: a server Guid plus database and index name text.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Indexes
{
    public class SearchIndexesQueryModel
    {
        public Guid ServerId { get; set; }
        public string DatabaseName { get; set; }
        public string IndexName { get; set; }
    }
}
