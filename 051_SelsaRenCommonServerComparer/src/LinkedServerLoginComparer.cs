/*
 * Compares two linked-server logins. A pair where both are null gives no result. Otherwise the
 * base comparison creates the result and it is tagged as a linked-server login. On an Equal
 * outcome, four properties are checked into that result.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class LinkedServerLoginComparer : BaseComparer<SelsaRen.Common.ServerLoader.LinkedServerLogin>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.LinkedServerLogin master, SelsaRen.Common.ServerLoader.LinkedServerLogin target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;


            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.LINKEDSERVERLOGIN;

            // The remote user and the name go through CompareString with the options. The
            // modification date and the impersonation flag use CompareProps without them.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("DateLastModified", res);
                CompareProps<bool>("Impersonate", res);
                CompareString("RemoteUser", res, options);
                CompareString("Name", res, options);
            }

            return res;
        }
    }
}
