// Used by 089's health check page: one row of the health check results grid.
using System;

namespace SelsaRen.Manage.UI.Controls
{
    public class HealthGridData
    {
        public string Name { get; set; }
        public int RuleId { get; set; }
        public string Description { get; set; }
        public string DescriptionFull { get; set; }
        public string Result { get; set; }
        public string Server { get; set; }
        public int ServerId { get; set; }
        public string Severity { get; set; }
        public string Category { get; set; }
        public bool Checker { get; set; }
        public DateTime DateCheck { get; set; }
        public string Advice { get; set; }
        public string FixSql { get; set; }
        public string ExecutionTime { get; set; }
        public string ObjectType { get; set; }
        public string Database { get; set; }
        public string ObjectName { get; set; }
        public bool Ignored { get; set; }
        public string Error { get; set; }
        public string Message { get; set; }
    }
}
