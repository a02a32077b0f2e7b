/*
 * Resolves the database, schema, object and operation for one trace event. The database name
 * always comes from the event. Object and schema come from the parsed SQL object when there is
 * one, and each falls back to the event's ObjectName or ParentName when blank. Every name passes
 * through SqlHelper.UnquoteSqlName.
 */
using SelsaRen.Audit.Processor.Distributed.Parser;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Distributed.Managers
{
	public class TraceParseResult
	{
		public TraceParseResult(OperationMap map, TraceEvent traceEvent, SqlParsedObject parsedObject)
		{
			Map = map;
			TraceEvent = traceEvent;
			DatabaseName = SqlHelper.UnquoteSqlName(TraceEvent.DatabaseName);
			Operation = Map.Operation;

			if (parsedObject == null)
			{
				// With no parsed object, the event's ParentName serves as the schema name.
				ObjectName = SqlHelper.UnquoteSqlName(TraceEvent.ObjectName);
				SchemaName = SqlHelper.UnquoteSqlName(TraceEvent.ParentName);
			}
			else
			{
				ObjectName = SqlHelper.UnquoteSqlName(parsedObject.ObjectName);
				SchemaName = SqlHelper.UnquoteSqlName(parsedObject.SchemaName);

				// The fallback is checked separately for each name, so a parsed object with only a
				// schema still gets its object name from the event.
				if (string.IsNullOrWhiteSpace(ObjectName))
					ObjectName = SqlHelper.UnquoteSqlName(TraceEvent.ObjectName);

				if (string.IsNullOrWhiteSpace(SchemaName))
					SchemaName = SqlHelper.UnquoteSqlName(TraceEvent.ParentName);

				// Only DeadlockGraph events are reclassified, and only when the parser found a
				// valid operation; every other mapped operation is kept.
				if (Operation == OperationType.DeadlockGraph &&
				    parsedObject.Operation != OperationType.NotValid)
					Operation = parsedObject.Operation;
			}
		}

		public string DatabaseName { get; private set; }

		public OperationMap Map { get; private set; }

		public string ObjectName { get; private set; }

		public OperationType Operation { get; private set; }

		public string SchemaName { get; private set; }

		public TraceEvent TraceEvent { get; private set; }
	}
}
