/*
 * Compares a master and a target remote service binding and returns a ComparedObject tagged as
 * such, or null when both are null. With an Equal base result it checks the certificate user, ID,
 * anonymity flag, owner and remote service by name. It then appends extended property results to
 * options.Resultset unless that kind is ignored, and checks the name last.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class RemoteServiceBindingComparer : BaseComparer<RemoteServiceBinding>
    {
        public override ComparedObject CompareObjects(RemoteServiceBinding master, RemoteServiceBinding target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.REMOTESERVICEBINDING;

            // Property and child checks run only when the base comparison found both sides present
            // and equal so far.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("CertificateUser", compObj, options);
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsAnonymous", compObj);
                CompareString("Owner", compObj, options);
                CompareString("RemoteService", compObj, options);

                // compObj is not passed to this call, so these results become separate entries in
                // Resultset.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
