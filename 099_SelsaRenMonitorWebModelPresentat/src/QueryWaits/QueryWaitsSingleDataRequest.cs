/*
 * Asks for the data of one query wait record on one server, limited to a DateTime range.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QueryWaitsSingleDataRequest
    {
        public QueryWaitsSingleDataRequest()
        {
        }

        public Guid ServerId { get; set; }
        public Guid QueryWaitsId { get; set; }
        public DateTime DateFrom { set; get; }
        public DateTime DateTo { set; get; }
    }
}
