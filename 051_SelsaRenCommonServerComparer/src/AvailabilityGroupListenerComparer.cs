/*
 * Compares an availability group listener on master and target. When the base comparison is Equal,
 * it checks the listener's own properties and, unless they are ignored, adds the comparison of its
 * IP address collection to the shared options.Resultset.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class AvailabilityGroupListenerComparer : BaseComparer<AvailabilityGroupListener>
    {
        public override ComparedObject CompareObjects(AvailabilityGroupListener master, AvailabilityGroupListener target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.AVAILABILITYGROUPLISTENER;
            if (co.Result == ComparisonResult.Equal)
            { 
				CompareString ("ClusterIPConfiguration",  co, options);
				CompareProps<bool> ("IsConformant",  co);
				CompareProps<int> ("PortNumber",  co);
				// UniqueId is compared as a string through CompareString, which takes the options,
				// while the other comparers here use CompareProps<Guid> for it.
				CompareString ("UniqueId",  co, options);
                // IP address results go to options.Resultset alongside the group-level child
                // results, not onto this listener's ComparedObject.
                if (!options.IgnoreObjectType [ObjectType.AVAILABILITYGROUPLISTENERIPADDRESS]) 
                { 
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(AvailabilityGroupListenerIPAddressCollection)).CompareObjects(master.AvailabilityGroupListenerIPAddresses, target.AvailabilityGroupListenerIPAddresses, options)); 
                } 	
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}
