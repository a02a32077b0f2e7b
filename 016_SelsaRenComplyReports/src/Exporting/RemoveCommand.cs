/*
 * Command that passes an exported report item to the remove delegate set by the model. It is
 * always executable and never raises CanExecuteChanged.
 */
#region Namespaces
using System;
using System.Windows.Input;
using SelsaRen.Comply.Shared.Reports;
#endregion

namespace SelsaRen.Comply.Reports.Exporting
{
    public class RemoveCommand : ICommand
    {
        #region Properties
        public ExportModel Model { get; set; }

        public Action<ExportedReportItem> RemoveDelegate { get; set; }
        #endregion

        #region Ctors
        public RemoveCommand(ExportModel model)
        {
            Model = model;
        }
        #endregion

        #region Instance Methods
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Does nothing when no delegate is set. A parameter that isn't an ExportedReportItem
        /// throws on the cast, and null is passed on as null.
        /// </summary>
        public void Execute(object parameter)
        {
            if (RemoveDelegate != null)
            {
                RemoveDelegate((ExportedReportItem)parameter);
            }
        }
        #endregion
    }
}
