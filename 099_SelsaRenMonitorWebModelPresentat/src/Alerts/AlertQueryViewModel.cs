/*
 * Collects the filter, paging and selection criteria for an alert query. Severity is three
 * separate booleans, so any mix of levels can be chosen. SourceId, GroupId and MeasurementId are
 * strings here, although related models use Guids. The list properties have no initializers and
 * stay null until assigned.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertQueryViewModel
    {
        //severity
        public bool High { get; set; }

        public bool Medium { get; set; }

        public bool Low { get; set; }

        //date filter
        public int LastDate { get; set; }

        public bool CustomDates { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        //pagination
        public int ItemsOnPage { get; set; }

        public int CurrentPage { get; set; }
        
        //general structure filters
        public string SourceId { get; set; }

        public string GroupId { get; set; }

        //config
        public List<Guid> ConfigIds { get; set; }

        //subsystem
        public SubsystemEnum SubsystemType { get; set; }

        //metric
        public List<Guid> SelectedMetrics { get; set; }

        //read state
        public List<int> ReadStates { get; set; }

        //status state
        public List<string> States { get; set; }

        public string MeasurementId { get; set; }

        /// <summary>
        /// A DateTime here, while GroupedAlertResolveModel uses a DateTimeOffset for its raise
        /// time.
        /// </summary>
        public DateTime DateRaised { get; set; }
    }
}
