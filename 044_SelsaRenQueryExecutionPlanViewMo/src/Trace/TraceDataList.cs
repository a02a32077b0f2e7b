namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using SelsaRen.QueryExecutionPlan.DataModel.EventArgs;

	/// <summary>
	/// Reads the rows of sp_trace_getdata (column id, length, bytes) into events. A row of the
	/// event class column starts an event; the event before it is then complete. The text
	/// column's bytes are Unicode.
	/// </summary>
	public class TraceDataList : List<TraceData>
	{
		private const int TextDataColumn = 1;
		private const int EventClassColumn = 27;
		private const int NestLevelColumn = 29;

		private TraceEvent m_current;

		public event EventHandler<EventArgs<TraceData>> NewItem;

		public event EventHandler<EventArgs<TraceEvent>> EventCompleted;

		public event EventHandler<EventArgs<TraceEvent>> EventTextDataReady;

		public new void Add(TraceData item)
		{
			base.Add(item);

			switch (item.columnid)
			{
				case EventClassColumn:
					Complete();
					m_current = new TraceEvent { Type = item.data == null ? 0 : item.AsInt32() };
					break;
				case TextDataColumn:
					if (m_current != null && item.data != null)
					{
						m_current.Text = Encoding.Unicode.GetString(item.data).TrimEnd('\0');
						EventTextDataReady?.Invoke(this, new EventArgs<TraceEvent>(m_current));
					}
					break;
				case NestLevelColumn:
					if (m_current != null && item.data != null)
					{
						m_current.NestLevel = item.AsInt32();
					}
					break;
			}

			NewItem?.Invoke(this, new EventArgs<TraceData>(item));
		}

		/// <summary>
		/// Raises the completion of the event read last, if any.
		/// </summary>
		public void Complete()
		{
			if (m_current != null)
			{
				var done = m_current;
				m_current = null;
				EventCompleted?.Invoke(this, new EventArgs<TraceEvent>(done));
			}
		}
	}
}
