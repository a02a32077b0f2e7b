/*
 * Compares one listener IP address on master and target. After an Equal base comparison, it checks
 * the address, state, DHCP and IPv6 flags and subnet fields one by one.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class AvailabilityGroupListenerIPAddressComparer : BaseComparer<AvailabilityGroupListenerIPAddress>
    {
        public override ComparedObject CompareObjects(AvailabilityGroupListenerIPAddress master, AvailabilityGroupListenerIPAddress target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.AVAILABILITYGROUPLISTENERIPADDRESS;
            // Only an Equal base result leads to property checks; otherwise co is returned as the
            // base comparison produced it.
            if (co.Result == ComparisonResult.Equal)
            { 
				// Address and subnet text fields use CompareString with the options; the state,
				// flags and prefix length use typed CompareProps.
				CompareString ("IPAddress",  co, options);
				CompareProps<AvailabilityGroupListenerIPState> ("IPAddressState",  co);
				CompareString ("IPAddressStateDescription",  co, options);
				CompareProps<bool> ("IsDHCP",  co);
				CompareProps<bool> ("IsIPv6",  co);
				CompareString ("SubnetIP",  co, options);
				CompareString ("SubnetIPv4Mask",  co, options);
				CompareString ("SubnetMask",  co, options);
				CompareProps<int> ("SubnetPrefixLength",  co);
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}
