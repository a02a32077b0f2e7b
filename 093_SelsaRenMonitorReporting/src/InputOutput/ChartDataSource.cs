using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Reporting.Model;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public class ChartDataSource
    {
        /// <summary>
        /// Returns null when the rows look too sparse to draw. A 2-column result needs at least 2
        /// rows, and a 3-column result needs at least 3 rows.
        /// </summary>
        public ChartPoint[] GetPoints( string sqlQuery, Dictionary<string, object> sqlParameters )
        {
            List<Dictionary<string, object>> rows = Generator.FetchDataAsDictionariesCallback( sqlQuery, sqlParameters, false );

            // Check that the resultset is well formed and contains enough data for line charts
            if( rows != null && rows.Count > 0 )
            {
                if ( ( rows.First().Count == 2 && rows.Count < 2 ) ||
                     ( rows.First().Count == 3 && rows.Count < 3 ) )
                {
                    return null;
                }
            }

            // An empty or null result is not filtered above; a null result returns null here.
            return rows == null ? null : rows.Select( record => new ChartPoint( record ) ).ToArray();
        }
    }
}
