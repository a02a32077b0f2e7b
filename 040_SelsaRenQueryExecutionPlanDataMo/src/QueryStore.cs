/*
 * One row of Query Store statistics, with properties named after the source columns. The many
 * object-typed members keep raw column values. CopySqlTextCommand copies query_sql_text as a
 * string to the clipboard. Compare decides whether two rows carry identical figures.
 * interval_start_timeFormatted converts the raw interval start to local time.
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

	public class QueryStore : AbstractModelBase, IHaveQueryPlan
	{
		public QueryStore()
		{
			_copySqlTextCommand = new Command(CopySqlText);
		}

		public double? avg_compile_duration { get; set; }
		public double? avg_cpu_time_microseconds { get; set; }
		public double? avg_duration_microseconds { get; set; }
		public double? avg_logical_io_reads { get; set; }
		public double? avg_logical_io_writes { get; set; }
		public double? avg_physical_io_reads { get; set; }
		public double? avg_query_max_used_memory { get; set; }
		public double? avg_query_max_used_memory_8k_pages { get; set; }
		public double? avg_rowcount { get; set; }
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
		public long? count_executions { get; set; }

		public object first_execution_time { get; set; }

		public object interval_end_time { get; set; }

		/// <summary>
		/// interval_start_time in local time
		/// </summary>
		/// <value>intervla datetime.</value>
		public DateTime? interval_start_timeFormatted
		{
			get
			{
				// A non-null interval_start_time must hold a boxed DateTimeOffset, or the cast
				// throws InvalidCastException. Null gives null.
				return interval_start_time != null ? ((DateTimeOffset) interval_start_time).LocalDateTime : (DateTime?)null;
			}
		}
		public object interval_start_time { get; set; }

		
		public object is_forced_plan { get; set; }
		public object last_cpu_time_microseconds { get; set; }
		public object last_duration_microseconds { get; set; }
		public object last_execution_time { get; set; }
		public object last_logical_io_reads { get; set; }
		public object last_query_max_used_memory_8k_pages { get; set; }
		public object last_rowcount { get; set; }
		public object object_name { get; set; }
		public object plan_id { get; set; }
		public object query_id { get; set; }
		public object query_plan_xml { get; set; }
		public object query_sql_text { get; set; }
		public object query_text_id { get; set; }

		public string QueryPlan { get; set; }

		/// <summary>
		/// item and both query_sql_text values must be non-null, because ToString is called on
		/// each.
		/// </summary>
		public bool Compare(QueryStore item)
		{
			if (this.query_id?.Equals(item.query_id) == true)
			{
				// Every compared value must be non-null on this row, because ?. yields null and
				// null == true is false. So two rows whose plan_id are both null compare as
				// different. Doubles use exact equality, so 1.0 and 1.0000001 differ. The text
				// comparison ignores case.
				if (this.plan_id?.Equals(item.plan_id) == true
				    && string.Equals(this.query_sql_text.ToString(), item.query_sql_text.ToString(), StringComparison.OrdinalIgnoreCase)
				    && this.interval_start_time?.Equals(item.interval_start_time) == true
				    && this.avg_duration_microseconds?.Equals(item.avg_duration_microseconds) == true
				    && this.count_executions?.Equals(item.count_executions) == true
				    && this.avg_cpu_time_microseconds?.Equals(item.avg_cpu_time_microseconds) == true
				    && this.avg_logical_io_reads?.Equals(item.avg_logical_io_reads) == true
				    && this.avg_logical_io_writes?.Equals(item.avg_logical_io_writes) == true
				    && this.avg_physical_io_reads?.Equals(item.avg_physical_io_reads) == true
				    && this.avg_query_max_used_memory?.Equals(item.avg_query_max_used_memory) == true
				    && this.avg_rowcount?.Equals(item.avg_rowcount) == true
				    )
				{
					return true;
				}
			}

			// Reached when query_id differs or any later field does not match.
			return false;
		}
		private void CopySqlText()
		{
			// Clipboard.SetText throws on null, so nothing is copied when the text is missing.
			if (query_sql_text != null)
			{

				Clipboard.SetText(query_sql_text.ToString());
			}
		}
	}
}
