/*
 * Runs the job-history stored procedure and turns each returned row into a JobHistory. Each entry
 * gets the caller's format provider and is stored under the key built from class, instance id and
 * step id.
 */
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    ///  Container class for holding, filling and accessing job history
    /// </summary>
    public class JobHistoryCollection : SelsaRen.Common.Scripting.SqlObjectsCollection
    {
        /// <summary>
        ///  Creates new instance of JobHistoryCollection
        /// </summary>
        public JobHistoryCollection()
            : base("JobHistories")
        {

        }

        internal bool Fill(SqlConnection connection, bool fullReload, StringCollection list, SelsaRen.Common.Scripting.IScriptFormatProvider formatProvider)
        {
            DataTable table;
            SqlCommand cmd = connection.CreateCommand();
            // The timeout is in seconds, so 7200 gives the procedure up to two hours.
            cmd.CommandTimeout = 7200;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = QueryConstants.EnumJobHistory;
            cmd.Parameters.Add("@mode", SqlDbType.NVarChar);
            // The procedure always runs in FULL mode here; neither fullReload nor list changes the
            // call.
            cmd.Parameters["@mode"].Value = "FULL";
            table = new DataTable();
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            adapter.Fill(table);
            adapter.Dispose();
            cmd.Dispose();
            foreach (DataRow row in table.Rows)
            {
                JobHistory jobHist = new JobHistory();
                // Init builds the key from instance id and step id, so every history row of a step
                // gets its own entry.
                jobHist.Init(row);
                jobHist.Formater = formatProvider;
                Add(jobHist.Key, jobHist);
            }
            return true;
        }
    }
}
