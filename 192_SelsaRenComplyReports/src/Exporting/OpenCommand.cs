/*
 * Command that asks the model to open an exported report, disabled while that report's export is
 * pending. It raises CanExecuteChanged whenever ExportingStatusId changes on a report in the
 * model's list, hooking reports present at construction and any added later. Execute forwards the
 * report to OpenDelegate, which the model wires to its Opening event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Exporting {
	public class OpenCommand : ICommand {
		public ExportModel Model { get; set; }

		public OpenCommand(ExportModel model) {
			Model = model;
			WireUpCanExecuteChangedLogic();
		}

		private void WireUpCanExecuteChangedLogic() {
			foreach(var report in Model.ExportedReports) {
				AddCanExecuteChangedTrigger(report);
			}

			Model.ExportedReports.CollectionChanged += delegate(object s, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
				if(e.NewItems != null) {
					foreach(var report in e.NewItems) {
						AddCanExecuteChangedTrigger((ExportedReportEntity)report);
					}
				}
			};
		}

		public void AddCanExecuteChangedTrigger(ExportedReportEntity r) {
			r.PropertyChanged += delegate(object s, System.ComponentModel.PropertyChangedEventArgs e) {
				if(e.PropertyName == Meta.GetName<ExportedReportEntity>(p => p.ExportingStatusId)) {
					if(CanExecuteChanged != null) {
						CanExecuteChanged(this, EventArgs.Empty);
					}
				}
			};
		}

		/// <summary>
		/// A null parameter counts as executable; any other value must be an ExportedReportEntity
		/// or the cast throws.
		/// </summary>
		public bool CanExecute(object parameter) {
			return (parameter == null || ((ExportedReportEntity)parameter).ExportingStatusId != (int)(ExportingStatus.Pending));
		}

		public event EventHandler CanExecuteChanged;
		public Action<ExportedReportEntity> OpenDelegate { get; set; }

		public void Execute(object parameter) {
			if(OpenDelegate != null) {
				OpenDelegate((ExportedReportEntity)parameter);
			}
		}
	}
}
