/*
 * Lists the baselines for a selected server with an optional start and end date; the constructor
 * creates the list empty so it is not null initially.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class BaseLinesViewModel
    {
        public Guid SelectedServer { get; set; }
        public DateTimeOffset? BaseLineDateStart { get; set; }
        public DateTimeOffset? BaseLineDateEnd { get; set; }
        public List<BaseLineModel> BaseLines { get; set; }

        public BaseLinesViewModel()
        {
            BaseLines = new List<BaseLineModel>();
        }
    }
}
