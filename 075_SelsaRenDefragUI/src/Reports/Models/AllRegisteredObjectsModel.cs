/*
 * Links flat lists of registered servers, databases, tables and indexes into a tree by matching
 * string ids, then flattens that tree into report rows. FillData assigns the Databases, Tables and
 * Indexes fields on each object and builds an outline with one row per object. FillReportData
 * reads those same fields, so FillData must run first. It then replaces ReportData with rows in
 * which each parent name appears only on the first row of its group.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class AllRegisteredObjectsModel
    {
        public List<RegDatabase> Databases { get; set; }
        public List<RegIndex> Indexes { get; set; }

        /// <summary>
        /// Holds the output of whichever of FillData or FillReportData ran last; each call builds a
        /// new list instead of appending.
        /// </summary>
        public List<AllRegisteredObjectsReportData> ReportData { get; set; }
        public List<RegServer> Servers { get; set; }

        public List<RegTable> Tables { get; set; }

        /// <summary>
        /// Builds the outline form: a server row, then for each of its databases a database row
        /// followed by each table row and that table's index rows, with each row carrying a single
        /// non-empty name. For server S with database D, table T1 holding I1 and I2, and table T2
        /// with no indexes, the rows are S, D, T1, I1, I2, T2.
        /// </summary>
        public void FillData()
        {

            foreach (var server in Servers)
            {
                // Each Where scans the whole child list, so linking costs servers times databases
                // comparisons. A database whose ServerId matches no server is never reached from
                // Servers and gets no row, and a null ServerId makes ToString throw. The three
                // linking loops can run in any order because they set fields on shared instances.
                server.Databases = Databases.Where(x => server.Id == x.ServerId.ToString()).ToList();

            }

            foreach (var database in Databases)
            {
                database.Tables = Tables.Where(x => database.Id == x.DatabaseId.ToString()).ToList();

            }

            foreach (var table in Tables)
            {
                table.Indexes = Indexes.Where(x => table.Id == x.TableId.ToString()).ToList();

            }

            // A fresh list keeps repeated calls from appending duplicate rows.
            ReportData = new List<AllRegisteredObjectsReportData>();
            foreach (var server in Servers)
            {
                // A server row is added even when the server has no databases.
                ReportData.Add(new AllRegisteredObjectsReportData() { ServerName = server.Name, DatabaseName = "", IndexName = "", TableName = "" });
                foreach (var database in server.Databases)
                {
                    ReportData.Add(new AllRegisteredObjectsReportData() { ServerName = "", DatabaseName = database.Name, IndexName = "", TableName = "" });
                    foreach (var table in database.Tables)
                    {
                        ReportData.Add(new AllRegisteredObjectsReportData() { ServerName = "", DatabaseName = "", IndexName = "", TableName = table.Name });
                        foreach (var index in table.Indexes)
                        {
                            ReportData.Add(new AllRegisteredObjectsReportData() { ServerName = "", DatabaseName = "", IndexName = index.Name, TableName = "" });

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the flattened form: one row per index, per table without indexes, or per database
        /// without tables. For the FillData example it yields (S, D, T1, I1), then a row with only
        /// I2, then a row with only T2, three rows in all. A server with no databases yields no
        /// row, and a null Databases, Tables or Indexes field makes Count() throw.
        /// </summary>
        public void FillReportData()
        {
            var allRegisteredObjectsReportData = new List<AllRegisteredObjectsReportData>();
            var serverCount = Servers.Count;

            for (var i = 0; i < serverCount; i++)
            {
                var serverName = Servers[i].Name;
                var databaseCount = Servers[i].Databases.Count();

                for (var j = 0; j < databaseCount; j++)
                {
                    var databaseName = Servers[i].Databases[j].Name;

                    var tableCount = Servers[i].Databases[j].Tables.Count();
                    if (tableCount != 0)
                    {
                        for (int k = 0; k < tableCount; k++)
                        {
                            string tableName = Servers[i].Databases[j].Tables[k].Name;          
                            var indexCount = Servers[i].Databases[j].Tables[k].Indexes.Count(); 

                            if (indexCount > 0)
                            {
                                for (int s = 0; s < indexCount; s++)
                                {
                                    string indexName = Servers[i].Databases[j].Tables[k].Indexes[s].Name;
                                    var reportModel = new AllRegisteredObjectsReportData();


                                    // The nested checks pick which parent names the row repeats: s
                                    // == 0 starts a table group, k == 0 a database group and j ==
                                    // 0 the server group. As a result, only the first index of the
                                    // first table of the first database shows the server name.
                                    if (s == 0)
                                    {
                                        if (k == 0)
                                        {
                                            if (j == 0)
                                            {
                                                reportModel.ServerName = serverName;
                                                reportModel.DatabaseName = databaseName;
                                                reportModel.TableName = tableName;
                                                reportModel.IndexName = indexName;
                                            }
                                            else
                                            {
                                                reportModel.DatabaseName = databaseName;
                                                reportModel.TableName = tableName;
                                                reportModel.IndexName = indexName;
                                            }
                                        }
                                        else
                                        {
                                            reportModel.TableName = tableName;
                                            reportModel.IndexName = indexName;
                                        }
                                    }
                                    else
                                    {
                                        reportModel.IndexName = indexName;
                                    }
                                    allRegisteredObjectsReportData.Add(reportModel);
                                }

                            }
                            else
                            {
                                // A table without indexes still gets one row, the server name
                                // appears only on the first table of the first database, and the
                                // database name on the first table of each database.
                                if (k == 0 && j==0)
                                {
                                    var reportModel = new AllRegisteredObjectsReportData { ServerName = serverName, DatabaseName = databaseName, TableName = tableName};
                                    allRegisteredObjectsReportData.Add(reportModel);
                                }
                                else if (k == 0)
                                {
                                    var reportModel = new AllRegisteredObjectsReportData { DatabaseName = databaseName, TableName = tableName};
                                    allRegisteredObjectsReportData.Add(reportModel);
                                }
                               else
                                {

                                    var reportModel = new AllRegisteredObjectsReportData { TableName = tableName};
                                    allRegisteredObjectsReportData.Add(reportModel);

                                }
                            }


                        }

                        
                    }
                    else
                    {
                        // A database with no tables still gets one row, and that row carries the
                        // server name whatever j is.
                        var reportModel = new AllRegisteredObjectsReportData { ServerName = serverName, DatabaseName = databaseName};
                        allRegisteredObjectsReportData.Add(reportModel);
                    }
                }
            }
            // Assigned only after the whole build, so ReportData is left as it was if an exception
            // stops the loops.
            ReportData = allRegisteredObjectsReportData;

        }
    }
}
