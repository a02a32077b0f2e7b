/*
 * Compares a proxy account on master and target. After an Equal base comparison, it checks the
 * credential fields, description, id, enabled flag and name.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class ProxyAccountComparer : BaseComparer<ProxyAccount>
    {
        public override ComparedObject CompareObjects(ProxyAccount master, ProxyAccount target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject co = base.CompareObjects(master, target, options);
            co.Type = ObjectType.PROXYACCOUNT;
            // A non-Equal base result is returned as it is, with no per-property checks.
            if (co.Result == ComparisonResult.Equal)
            { 
				CompareProps<int> ("CredentialID",  co);
				// Credential identity, credential name and description are text, compared through
				// CompareString under the options.
				CompareString ("CredentialIdentity",  co, options);
				CompareString ("CredentialName",  co, options);
				CompareString ("Description",  co, options);
				CompareProps<int> ("ID",  co);
				CompareProps<bool> ("IsEnabled",  co);
				CompareString ("Name",  co, options);
            }
			return co;
        }
	}
}
