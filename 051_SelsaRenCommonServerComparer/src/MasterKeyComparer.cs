/*
 * Compares two MasterKey objects, returning null for two nulls and otherwise the base result
 * tagged MASTERKEY. The two dates, the server-encryption flag, the name and the open flag are
 * compared only when the base result is Equal.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class MasterKeyComparer : BaseComparer<MasterKey>
    {
        public override ComparedObject CompareObjects(MasterKey master, MasterKey target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.MASTERKEY;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                // Both flags are compared as bool, and nothing is added to options.Resultset here.
                CompareProps<bool>("IsEncryptedByServer", comparedObject);
                CompareString("Name", comparedObject, options);
                CompareProps<bool>("IsOpen", comparedObject);


            }
            return comparedObject;
        }


    }
}
