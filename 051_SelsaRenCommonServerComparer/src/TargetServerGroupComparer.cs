/*
 * Compares a target server group on master and target, checking only its id and name after an
 * Equal base comparison.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class TargetServerGroupComparer : BaseComparer<TargetServerGroup>
    {
        public override ComparedObject CompareObjects(TargetServerGroup master, TargetServerGroup target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.TARGETSERVERGROUP;
            // With no child collections here, the id and name checks are the only work beyond the
            // base comparison.
            if (co.Result == ComparisonResult.Equal)
            { 
				CompareProps<int> ("ID",  co);
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}
