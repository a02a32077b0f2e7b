using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two AlertCategory instances
    /// </summary>
    public class AlertCategoryComparer : BaseComparer<AlertCategory>
    {
        /// <summary>
		/// Compares the source AlertCategory against the target AlertCategory
        /// </summary>
        public override ComparedObject CompareObjects(AlertCategory master, AlertCategory target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // The base comparison decides the overall result; when exactly one side is null the
            // result is still returned, so callers can see an object that exists on only one
            // server.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.ALERTCATEGORY;

            // Property checks run only when both sides are present.
            if (result.Result == ComparisonResult.Equal)
            {
                // compare generic properties
                CompareProps<Int32>("ID", result);
                CompareString("Name", result, options);
            } 
            return result;
		}
    }
}
