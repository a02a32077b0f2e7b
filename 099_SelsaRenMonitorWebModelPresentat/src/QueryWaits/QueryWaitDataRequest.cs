/*
 * Asks for query wait data on one server between two DateTime bounds, with a numeric query option.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QueryWaitDataRequest
    {
        public QueryWaitDataRequest()
        {
        }

        public Guid ServerId { get; set; }
        public DateTime DateFrom { set; get; }
        public DateTime DateTo { set; get; }
        public int QueryOption { get; set; }
    }
}
