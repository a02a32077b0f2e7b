using SelsaRen.Common.Scripting;
using System.Data;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Class providing type safe collecting of JobSchedule objects
    /// </summary>
    public class JobSchedulesCollection : ObjectsCollection
    {
        /// <summary>
        /// Initializes new instance of JobSchedulesCollection class
        /// </summary>
        public JobSchedulesCollection()
            : base("JobSchedules")
        {
        }

        /// <summary>
        /// Replaces the whole contents of the collection with the rows of the table; an empty table
        /// leaves it empty.
        /// </summary>
        internal bool Fill(DataTable table)
        {
            Clear();
            foreach (DataRow row in table.Rows)
            {
                // Each key is "Caption." followed by the schedule name, so two schedules with the
                // same name give the same key.
                JobSchedule schedule = new JobSchedule(Caption + ".");
                schedule.Init(row);
                Add(schedule.Key, schedule);
            }
            return true;
        }
    }
}
