using SelsaRen.Comply.Processor.Distributed.Parser;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Distributed.Managers
{
    /// <summary>
    /// Resolves database, schema and object names for a trace event, preferring the parsed SQL and
    /// falling back to the event's own fields.
    /// </summary>
    public class TraceParseResult
    {
        public TraceParseResult(OperationMap map, TraceEvent traceEvent, SqlParsedObject parsedObject)
        {
            Map = map;
            TraceEvent = traceEvent;
            ParsedObject = parsedObject;
            // Database name always comes from the trace event, never from the parsed object.
            DatabaseName = SqlHelper.UnquoteSqlName(TraceEvent.DatabaseName);

            // With no parsed object, every name comes from the trace event, with ParentName
            // standing for the schema.
            if (ParsedObject == null)
            {
                ObjectName = SqlHelper.UnquoteSqlName(TraceEvent.ObjectName);
                SchemaName = SqlHelper.UnquoteSqlName(TraceEvent.ParentName);
                return;
            }

            ObjectName = SqlHelper.UnquoteSqlName(ParsedObject.ObjectName);
            SchemaName = SqlHelper.UnquoteSqlName(ParsedObject.SchemaName);

            // Xml column change trace event does not contain object name
            // which is needed by EventProcessingActor to be populated.
            // If column name inside the table is changed using ALTER COLUMN
            // command - parsed object will be the column itself not the table
            // itself
            if (StringHelper.IsNullOrWhiteSpace(ObjectName))
            {
                ObjectName = SqlHelper.UnquoteSqlName(TraceEvent.ObjectName);
            }

            // But... if column is change using sp_rename - parsed object is the 
            // table itself - containing the name of the column... so schemaName
            // will be empty. Just take it from the trace event itself.
            if (StringHelper.IsNullOrWhiteSpace(SchemaName))
            {
                SchemaName = SqlHelper.UnquoteSqlName(TraceEvent.ParentName);
            }
        }

        public string DatabaseName { get; private set; }
        public OperationMap Map { get; private set; }
        public string ObjectName { get; private set; }
        public SqlParsedObject ParsedObject { get; private set; }
        public string SchemaName { get; private set; }
        public TraceEvent TraceEvent { get; private set; }
    }
}
