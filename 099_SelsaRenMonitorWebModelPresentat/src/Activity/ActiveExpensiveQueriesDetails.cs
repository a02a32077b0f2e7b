/*
 * Holds one expensive-query row as plain auto-properties with no defaults. It has a Guid Id and a
 * string LocalId, the query text, session and database, integer CPU, elapsed, read, write and row
 * counts, and an IsLink flag.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Activity
{
    public class ActiveExpensiveQueriesDetails
    {
        public Guid Id { get; set; }

        public string LocalId { get; set; }

        public string Query { get; set; }

        public int SessionID { get; set; }

        public int Cpu { get; set; }

        public string Database { get; set; }

        public int ElapsedTime { get; set; }

        public int PhysicalReads { get; set; }

        public int Writes { get; set; }

        public int LogicalReads { get; set; }

        public int RowCount { get; set; }

        public bool IsLink { get; set; }
    }
}
