/*
 * Loads jobs from the server into the collection and finds them by name. A list-only load runs one
 * text query and creates a job per row, with no child tables. A full load first fetches every job
 * name when no list is given. It then calls two stored procedures per name, one returning the job
 * row and its steps and one returning its schedules, and passes the results to Job.Init.
 */
using System.Data;
using System.Data.SqlClient;
using SelsaRen.Common.Scripting;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Job collection
    /// </summary>
    public class JobCollection : SqlObjectsCollection
    {
        #region constructor
        /// <summary>
        /// ctor
        /// </summary>
        public JobCollection()
            : base("Jobs")
        {
        }
        #endregion

        #region internal methods
        /// <summary>
        /// fills the collection
        /// </summary>
        /// <param name="connection">the server</param>
        /// <param name="fullReload">full load (with metadata) or not</param>
        /// <param name="list">the list of job names to be fetch</param>
        /// <returns>true if it succeds</returns>
        internal bool Fill(SqlConnection connection, bool fullReload, StringCollection list, Scripting.IScriptFormatProvider formatProvider)
        {
            SqlCommand cmd = connection.CreateCommand();
            // The 7200-second timeout applies to cmd and to the name-list command; the schedules
            // command keeps the default timeout.
            cmd.CommandTimeout = 7200;

            if (fullReload)
            {
                #region fill the list
                // A null list means all jobs, whose names come from the same list query the light
                // load uses. An empty list is kept as it is and loads no jobs.
                if (list == null)
                {
                    list = new StringCollection();
                    SqlCommand lcmd = connection.CreateCommand();
                    lcmd.CommandTimeout = 7200;
                    lcmd.CommandType = CommandType.Text;
                    lcmd.CommandText = QueryConstants.ReloadListJob;
                    DataTable ltable = new DataTable();
                    SqlDataAdapter ladp = new SqlDataAdapter(lcmd);
                    ladp.Fill(ltable);
                    ladp.Dispose();

                    foreach (DataRow row in ltable.Rows)
                    {
                        list.Add(row["name"].ToString());
                    }
                }

                #endregion

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = QueryConstants.EnumJobs;
                // The parameters are created once and only their values change per name, so both
                // commands are reused for every job.
                cmd.Parameters.Add("@job_name", SqlDbType.NVarChar);
                SqlCommand cmdSchedules = connection.CreateCommand();
                cmdSchedules.CommandType = CommandType.StoredProcedure;
                cmdSchedules.CommandText = QueryConstants.EnumJobSchedules;
                cmdSchedules.Parameters.Add("@include_description", SqlDbType.NVarChar);
                cmdSchedules.Parameters.Add("@job_name", SqlDbType.NVarChar);
                foreach (string s in list)
                {
                    cmd.CommandText = QueryConstants.EnumJobs;
                    cmd.Parameters["@job_name"].Value = s;
                    DataSet tableHolder = new DataSet();
                    SqlDataAdapter adp = new SqlDataAdapter(cmd);
                    // Filling a DataSet keeps each result set of the procedure as its own table:
                    // table 0 is taken as the job row and table 1 as its steps.
                    adp.Fill(tableHolder);
                    adp.Dispose();

                    cmdSchedules.Parameters["@job_name"].Value = s;
                    // The include_description parameter is passed as the string "1".
                    cmdSchedules.Parameters["@include_description"].Value = "1";
                    DataTable tablea = new DataTable();
                    SqlDataAdapter adp2 = new SqlDataAdapter(cmdSchedules);
                    adp2.Fill(tablea);
                    adp2.Dispose();

                    Job job = new Job();
                    // The row is null when the procedure returned no table or no rows, for example
                    // for a name that matches no job; Init then returns false at once.
                    DataRow rw = tableHolder.Tables.Count > 0 ? tableHolder.Tables[0].Rows.Count > 0 ? tableHolder.Tables[0].Rows[0] : null : null;
                    // Steps become null when only one table came back, which makes Init return
                    // false after it has set the key.
                    job.Init(rw, tableHolder.Tables.Count > 1 ? tableHolder.Tables[1] : null, tablea, fullReload);
                    job.Formater = formatProvider;
                    this.Add(job.Key, job);
                }
            }
            else
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = QueryConstants.ReloadListJob;
                DataTable table = new DataTable();
                SqlDataAdapter adp = new SqlDataAdapter(cmd);
                adp.Fill(table);
                adp.Dispose();

                foreach (DataRow row in table.Rows)
                {
                    Job job = new Job();
                    // This path has no child tables, so Init returns false after setting the id,
                    // name and key; the job is added whatever Init returns.
                    job.Init(row, null, null, fullReload);
                    job.Formater = formatProvider;
                    this.Add(job.Key, job);
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// gets job by name
        /// </summary>
        /// <param name="name">name of the job</param>
        /// <returns>the job object</returns>
        public Job GetByName(string name)
        {
            // A linear scan that returns the first job whose name equals name exactly. String ==
            // is ordinal and case-sensitive, so "nightly" does not find "Nightly". The method
            // returns null when nothing matches.
            foreach (Job job in this.AsICollection)
            {
                if (job.Name == name)
                    return job;
            }

            return null;
        }
    }
}
