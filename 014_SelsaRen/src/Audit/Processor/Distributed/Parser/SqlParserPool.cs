/*
 * Keeps a thread-safe pool of reusable SqlParserHelper instances so that concurrent parse calls
 * each borrow a parser, use it and hand it back. It also turns a parsed Select into SelectInto
 * when the trace says SelectInto is possible.
 */
using System.Collections.Concurrent;
using System.Linq;

namespace SelsaRen.Audit.Processor.Distributed.Parser
{
    public static class SqlParserPool
    {
        /// <summary>
        /// New parsers are created only when every pooled parser is in use, so the pool grows to
        /// the peak number of concurrent parses.
        /// </summary>
        private static ConcurrentQueue<SqlParserHelper> s_availableParsersPool = new ConcurrentQueue<SqlParserHelper>();

        public static SqlParsedObject CheckSelectInto(SqlParsedObject parsedObject, System.Collections.Generic.IEnumerable<SelsaRen.Audit.Shared.OperationType> possibleOperationsByTrace)
        {
            //fix the operation type - from a possibly select to a select into
            parsedObject.Operation = parsedObject.Operation;
            // For example, a Select with possible operations {Select, SelectInto} becomes a new
            // SelectInto object; without SelectInto it is returned unchanged.
            if (parsedObject.Operation == SelsaRen.Audit.Shared.OperationType.Select && possibleOperationsByTrace.Any(p => p == SelsaRen.Audit.Shared.OperationType.SelectInto)) parsedObject = new SqlParsedObject(SelsaRen.Audit.Shared.OperationType.SelectInto, parsedObject);

            return parsedObject;
        }

        public static SqlParsedObject GetParsedObject(string sql)
        {
            SqlParserHelper parser = GetParser();
            SqlParsedObject parsedObject = parser.GetParsedObject(sql);
            SetParser(parser);
            return parsedObject;
        }

        private static SqlParserHelper GetParser()
        {
            SqlParserHelper parserObject = null;
            // An empty queue means every parser is busy, so a new one is created.
            if (!s_availableParsersPool.TryDequeue(out parserObject)) parserObject = new SqlParserHelper();
            return parserObject;
        }
        private static void SetParser(SqlParserHelper parser)
        {
            s_availableParsersPool.Enqueue(parser);
        }
    }
}
