using System;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Provides comparison functionality between two OperatorCategory instances
    /// </summary>
    public class OperatorCategoryComparer : BaseComparer<OperatorCategory>
    {
        /// <summary>
		/// Compares the source OperatorCategory against the target OperatorCategory
        /// </summary>
        public override ComparedObject CompareObjects(OperatorCategory master, OperatorCategory target, ComparisonOptions options)
        {            
            // if both are null => no comparison needed
            if (null == master && null == target) return null;
            // One null side still yields a result that marks the operator category as present on
            // only one server.
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.OPERATORCATEGORY;

            // ID and Name are checked only when both sides are present.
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
