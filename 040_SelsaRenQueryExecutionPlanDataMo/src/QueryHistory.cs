/*
 * One row of aggregated execution statistics for a query, holding its text and plan for display in
 * a WPF view. The constructor wires CopySqlTextCommand to copy QueryText to the clipboard. The
 * setter raises a property-change notification, so bound controls pick up a replaced command.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel
{
	using System;
	using System.Windows;
	using System.Windows.Input;
	using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.CommandWpf;
	using Command = GalaSoft.MvvmLight.Command.RelayCommand;

	public class QueryHistory : AbstractModelBase, IHaveQueryPlan
	{
		public QueryHistory()
		{
			_copySqlTextCommand = new Command(CopySqlText);
		}

		public double? AvgCPUTime { get; set; }
		public double? AvgExecutionTime { get; set; }
		public double? AvgIOPerSec { get; set; }
		public double? AvgLogicalReads { get; set; }
		public double? AvgLogicalWrites { get; set; }
		public double? AvgPhysicalReads { get; set; }

		private ICommand _copySqlTextCommand;
		public ICommand CopySqlTextCommand
		{
			get { return _copySqlTextCommand; }
			set
			{
				_copySqlTextCommand = value;
				this.RaisePropertyChanged(() => CopySqlTextCommand);
			}
		}
		public string Database { get; set; }

		public double? ExecutionCount { get; set; }

		public DateTime? LastExecutionTime { get; set; }
		public string QueryText { get; set; }
		public string QueryPlan { get; set; }
		public double? TotlaExecutionTime { get; set; }

		private void CopySqlText()
		{
			// Clipboard.SetText throws on null, so the command does nothing when there is no query
			// text.
			if (QueryText != null)
			{
				Clipboard.SetText(QueryText);
			}
		}
	}
}
