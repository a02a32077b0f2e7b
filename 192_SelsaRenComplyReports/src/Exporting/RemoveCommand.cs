/*
 * Command that removes an exported report from the model by its Id; it is always executable and
 * expects its parameter to be an ExportedReportEntity.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Exporting
{
    public class RemoveCommand : ICommand
    {
        public ExportModel Model { get; set; }

        public RemoveCommand(ExportModel model)
        {
            this.Model = model;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            // A parameter of any other type throws InvalidCastException.
            Model.Remove(((ExportedReportEntity)parameter).Id);
        }
    }
}
