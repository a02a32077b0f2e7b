/*
 * One row for a schedule list. Run times, result and status are held as ready-made strings, and
 * RelatedServers is a single string. JobId links the row to its job.
 */
namespace SelsaRen.Manage.Shared.ViewModels
{
    public class SchedulesDS
    {
        public bool Checker { get; set; }

        public int JobId { get; set; }

        public string ScheduleName { get; set; }

        public string Result { get; set; }

        public string LastRun { get; set; }

        public string NextRun { get; set; }

        public string Status { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public bool Enabled { get; set; }

        public string Message { get; set; }

        public string RelatedServers { get; set; }
    }
}
