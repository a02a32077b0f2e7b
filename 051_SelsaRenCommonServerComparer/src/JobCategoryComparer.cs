using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two JobCategory instances
    /// </summary>
    public class JobCategoryComparer : BaseComparer<JobCategory>
    {
        /// <summary>
		/// Compares the source JobCategory against the target JobCategory
        /// </summary>
        public override ComparedObject CompareObjects(JobCategory master, JobCategory target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // One null side still produces a result; only a both-null pair returns null.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.JOBCATEGORY;

            // CategoryType is compared as a CategoryType enum value, unlike the Byte used for
            // CategoryType in the job comparer.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareProps<CategoryType>("CategoryType", result);
                // IDs are compared numerically, so categories created in a different order on each
                // server can show an ID difference even when they match by name.
                CompareProps<Int32>("ID", result);
                CompareString("Name", result, options);
            } 
            return result;
		}
    }
}
