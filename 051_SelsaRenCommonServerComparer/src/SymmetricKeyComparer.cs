/*
 * Compares a master and a target symmetric key and returns one ComparedObject tagged SYMMETRICKEY,
 * or null when both keys are null. The base comparison decides the outcome first. Only an Equal
 * outcome leads on to ten checks of single properties, each recorded on that same result. No child
 * collections are compared for keys.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Compares symmetric keys; property checks run only when both sides are present.
    /// </summary>
    public class SymmetricKeyComparer : BaseComparer<SymmetricKey>
    {
        public override ComparedObject CompareObjects(SymmetricKey master, SymmetricKey target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            // Whatever the base returns is written to at once, so it must not be null when either
            // key is given.
            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.SYMMETRICKEY;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<SymmetricKeyEncryptionAlgorithm>("EncryptionAlgorithm", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsOpen", result);
                CompareProps<Guid>("KeyGuid", result);
                CompareProps<int>("KeyLength", result);
                CompareString("Owner", result, options);
                CompareString("ProviderName", result, options);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
