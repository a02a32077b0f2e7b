/*
 * Represents a report entry as a tree: each item carries a Guid id, a name, filter options and
 * capability flags, and Items holds child entries of the same type, which stays null unless a
 * caller sets it.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ReportsItem
    {
        #region Properties

        public Guid Id { get; set; }

        public string Name { get; set; }

        public FilterOptions FilterOptions { get; set; }

        public bool IsTemplate { get; set; }

        public bool CanBeClicked { get; set; }

        public bool CanBeDeleted { get; set; }

        public bool HasWaitType { get; set; }

        public bool HasAlertSeverity { get; set; }

        public bool HasAlertState { get; set; }

        public bool HasFragmentation { get; set; }

        public bool HasMetrics { get; set; }

        public bool HasTimePeriods { get; set; }

        public List<ReportsItem> Items { get; set; }

        #endregion
    }
}
