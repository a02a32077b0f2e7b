/*
 * Request to calculate baselines for one server over a From to To range; the items list starts
 * empty so callers can add to it directly.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class BaseLineCalculateModel
    {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public Guid ServerId { get; set; }
        public List<BaseLineCalculateItem> CalculateItems { get; set; }

        public BaseLineCalculateModel()
        {
            CalculateItems = new List<BaseLineCalculateItem>();
        }
    }
}
