using System;
using System.Collections.Concurrent;

namespace SelsaRen.Comply.Processor.Distributed.Parser
{
	/// <summary>
	/// Class approximating a pool of SQL Parsers
	/// </summary>
	public static class SqlParserPool
	{
		private static ConcurrentQueue<SqlParserHelper> s_availableParsersPool = new ConcurrentQueue<SqlParserHelper>();
		/// <summary>
		/// Keys compare without case under the current culture, so statements differing only in
		/// letter case share one cache entry.
		/// </summary>
		private static ConcurrentDictionary<string, SqlParsedObject> m_cache = new ConcurrentDictionary<string, SqlParsedObject>(StringComparer.CurrentCultureIgnoreCase);

		/// <summary>
		/// Gets parsed object
		/// </summary>
		/// <param name="sql"></param>
		/// <param name="parseNames"></param>
		public static SqlParsedObject GetParsedObject(string sql, bool parseNames = true)
		{
			// A cached entry is returned as is, whatever parseNames is now; only entries parsed
			// with names are cached, so a cached entry always carries names.
			SqlParsedObject parsed = GetParsedObject(sql);

			if (parsed != null)
			{
				return parsed;
			}

			// The queue is empty on first use or under load, so a new parser is created; parsers
			// are never discarded, so the pool grows to the peak number of concurrent callers.
			SqlParserHelper parser = GetParser();

			if (parseNames)
			{
				parsed = parser.GetParsedObject(sql);
			}
			else
			{
				// just get operation, object parsing is too slow
				parsed = new SqlParsedObject();
				parsed.Operation = parser.GetOperation(sql);
			}

			// The parser goes back to the pool only when parsing returns; if parsing throws, that
			// parser is dropped.
			SetParser(parser);
			if (parseNames)
			{
				SetParsedObject(sql, parsed);
			}

			return parsed;
		}

		private static SqlParserHelper GetParser()
		{
			SqlParserHelper parser = null;

			if (!s_availableParsersPool.TryDequeue(out parser))
			{
				parser = new SqlParserHelper();
			}

			return parser;
		}

		private static void SetParser(SqlParserHelper parser)
		{
			s_availableParsersPool.Enqueue(parser);
		}

		/// <summary>
		/// Gets previously cached parsed object
		/// </summary>
		/// <param name="sql">SQL source to get cached parsed object</param>
		/// <returns></returns>
		private static SqlParsedObject GetParsedObject(string sql)
		{
			SqlParsedObject parsedObject;

            if (m_cache.TryGetValue(sql, out parsedObject))
            {
                return parsedObject;
            }

			return null;
		}

        /// <summary>
        /// Sets parsed object to cache
        /// </summary>
        /// <param name="sql">Sql source to parse</param>
        /// <param name="parsedObject">Parse object</param>
        private static void SetParsedObject(string sql, SqlParsedObject parsedObject)
        {
            // Once more than 10000 entries exist the whole cache is emptied instead of evicting
            // single entries, bounding memory at the cost of re-parsing everything afterwards.
            if (m_cache.Count > 10000)
            {
                m_cache.Clear();
            }

            // Two threads parsing the same statement both store a result; the last write wins.
            m_cache[sql] = parsedObject;
        }

	}
}
