/*
 * Command that hands an exported report item to the open delegate set by the model; it is enabled
 * unless the item's ExportingStatusId is 0. To keep bound controls current, it listens to
 * PropertyChanged on every item in the model's collection at construction and on every item added
 * later. It raises CanExecuteChanged whenever ExportingStatusId changes.
 */
#region Namespaces
using System;
using System.ComponentModel;
using System.Windows.Input;
using SelsaRen.Comply.Shared.Reports;
#endregion

namespace SelsaRen.Comply.Reports.Exporting
{
    public class OpenCommand : ICommand
    {
        #region Properties
        public ExportModel Model { get; set; }

        public Action<ExportedReportItem> OpenDelegate { get; set; }
        #endregion

        #region Ctors
        public OpenCommand(ExportModel model)
        {
            Model = model;

            // interdependency mitigation
            WireUpCanExecuteChangedLogic();
        }
        #endregion

        #region Instance Methods
        private void WireUpCanExecuteChangedLogic()
        {
            foreach (ExportedReportItem r in Model.ExportedReports)
            {
                // iteration only over currently displayed items
                AddCanExecuteChangedTrigger(r);
            }

            // Only additions are handled. Removed items keep their handler, and a reset carries no
            // new items.
            Model.ExportedReports.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                {
                    foreach (ExportedReportItem r in e.NewItems)
                    {
                        // iteration over newly added items only
                        AddCanExecuteChangedTrigger(r);
                    }
                }
            };
        }

        public void AddCanExecuteChangedTrigger(ExportedReportItem r)
        {
            r.PropertyChanged += OnExportedReportPropertyChanged;
        }

        /// <summary>
        /// A null parameter counts as executable. A parameter of any other type throws on the cast.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return parameter == null || ((ExportedReportItem)parameter).ExportingStatusId != 0;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// With no delegate set, nothing happens.
        /// </summary>
        public void Execute(object parameter)
        {
            if (OpenDelegate != null)
            {
                OpenDelegate((ExportedReportItem)parameter);
            }
        }

        /// <summary>
        /// Other property changes are ignored, so the command is re-queried only when the status it
        /// depends on changes.
        /// </summary>
        void OnExportedReportPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // mitigate interdependency
            if (e.PropertyName == Meta.GetName((ExportedReportItem p) => p.ExportingStatusId))
            {
                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion
    }
}
