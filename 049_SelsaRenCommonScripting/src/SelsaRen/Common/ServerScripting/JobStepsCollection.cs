using SelsaRen.Common.Scripting;
using System.Data;

namespace SelsaRen.Common.ServerScripting
{
    /// <summary>
    /// Class providing type safe collecting of JobStep objects
    /// </summary>
    public class JobStepsCollection : ObjectsCollection
    {
        /// <summary>
        /// Initilizes new instance of JobStepsCollection class
        /// </summary>
        public JobStepsCollection()
            : base("JobSteps")
        {
        }

        /// <summary>
        /// Replaces all contents with the rows of the table.
        /// </summary>
        internal bool Fill(DataTable table)
        {
            Clear();
            foreach (DataRow row in table.Rows)
            {
                // Each key is "Caption." followed by the step name, so duplicate step names give
                // the same key.
                JobStep step = new JobStep(Caption + ".");
                step.Init(row);
                Add(step.Key, step);
            }
            return true;
        }
    }
}
