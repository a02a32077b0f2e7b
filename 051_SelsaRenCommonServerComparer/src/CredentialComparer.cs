/*
 * Compares two credentials. A pair where both are null gives no result. Otherwise the base
 * comparison creates the result and it is tagged as a credential. On an Equal base outcome, seven
 * properties are checked into that same result.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class CredentialComparer : BaseComparer<SelsaRen.Common.ServerLoader.Credential>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.Credential master, SelsaRen.Common.ServerLoader.Credential target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.CREDENTIAL;
            
            // Text fields go through CompareString with the options. The dates, the ID and the
            // mapped class type use CompareProps, which gets no options.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", res);
                CompareProps<DateTime>("DateLastModified", res);
                CompareProps<int>("ID", res);
                CompareString("Identity", res, options);
                CompareProps<MappedClassType>("MappedClassType", res);
                CompareString("ProviderName", res, options);
                CompareString("Name", res, options);
            }

            return res;
        }
    }
}
