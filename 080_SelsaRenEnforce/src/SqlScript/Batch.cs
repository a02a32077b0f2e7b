/*
 * A parsed SQL batch whose comments are filtered from the inherited statement list. Its execution
 * plan is asked of the server on first access and then cached. The server is told to return plan
 * XML in place of running the batch, and that mode is switched off again afterwards.
 */
using SelsaRen.Enforce.SqlMetaData;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class Batch : Module
    {
        private XmlDocument savedPlan;

        public IReadOnlyCollection<Comment> Comments => statements.WhereTyped<Comment>();
        public XmlDocument ExecutionPlan => LazyLoadedExecutionPlan();

        internal Batch(StatementBuilder builder) : base(builder)
        { }

        internal XmlDocument LazyLoadedExecutionPlan()
        {
            if (savedPlan == null)
            {
                // While SHOWPLAN_XML is on, the server returns the plan as XML and does not run
                // the statements; the finally block turns it off even when the query fails.
                server.Connection.Execute("SET SHOWPLAN_XML ON");
                try
                {
                    savedPlan = new XmlDocument();
                    string xml = server.Connection.ExecuteString(Definition);
                    string ss = $"<?xml version=\"1.0\" encoding=\"windows-{Encoding.Default.WindowsCodePage}\"?>{xml}";
                    savedPlan.LoadXml(ss);
                }
                catch (SqlException)
                {
                    // A SqlException leaves a bare sqlplan document cached, so later calls return
                    // it without asking the server again.
                    savedPlan.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><sqlplan/>");
                }
                finally
                {
                    server.Connection.Execute("SET SHOWPLAN_XML OFF");
                }
            }
            return savedPlan;
        }

    }
}
