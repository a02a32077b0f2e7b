/*
 * Command that hands an exported report to an optional save delegate, and is disabled while that
 * report's export status is Pending. It subscribes to PropertyChanged on every report in the
 * model's collection, including reports added later. Whenever a report's ExportingStatusId
 * changes, it raises CanExecuteChanged so that bound controls query CanExecute again.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Exporting
{
    public class SaveCommand : ICommand
    {
        public ExportModel Model { get; set; }
        public Action<ExportedReportEntity> SaveDelegate { get; set; }

        public SaveCommand(ExportModel model)
        {
            this.Model = model;
            // Model must already be set, since the wiring reads its ExportedReports collection.
            this.WireUpCanExecuteChangedLogic();
        }

        void WireUpCanExecuteChangedLogic()
        {
            // attach handlers for existing items
            foreach (var item in this.Model.ExportedReports)
                this.AddCanExecuteChangedTrigger(item);
            // also subscribe to changes to the collection, in case items are added or removed
            this.Model.ExportedReports.CollectionChanged += (s, e) =>
            {
                // Only added items are handled; NewItems is null for removals and resets.
                if (e.NewItems != null)
                    foreach (var item in e.NewItems)
                        this.AddCanExecuteChangedTrigger((ExportedReportEntity)item);
            };
        }

        public void AddCanExecuteChangedTrigger(ExportedReportEntity r)
        {
            r.PropertyChanged += HandlePropertyChanged;
        }

        public bool CanExecute(object parameter)
        {
            // A null parameter counts as executable; otherwise the parameter must be an
            // ExportedReportEntity.
            return parameter == null ? true : 
                ((ExportedReportEntity)parameter).ExportingStatusId != (int)ExportingStatus.Pending;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // With no delegate assigned, executing does nothing.
            if (this.SaveDelegate != null)
                this.SaveDelegate((ExportedReportEntity)parameter);
        }

        void HandlePropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // The event is raised only when the changed property name matches what Meta.GetName
            // returns for ExportingStatusId, and only when a handler is attached.
            if (e.PropertyName == Meta.GetName((ExportedReportEntity p) => p.ExportingStatusId) && CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }
    }
}
