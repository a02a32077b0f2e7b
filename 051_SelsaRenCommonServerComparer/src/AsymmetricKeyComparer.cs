/*
 * Compares two asymmetric keys: a null pair returns null, and the per-property checks run only
 * when the base comparison already reports Equal. Algorithm, length and encryption settings go
 * through CompareProps. Owner, provider and name go through CompareString, which alone also
 * receives the options. Public key, SID and thumbprint go through CompareBytes. This comparer
 * starts no child comparisons, so it writes nothing into options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class AsymmetricKeyComparer : BaseComparer<AsymmetricKey>
    {
        public override ComparedObject CompareObjects(AsymmetricKey master, AsymmetricKey target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.ASYMMETRICKEY;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", result);
                CompareProps<AsymmetricKeyEncryptionAlgorithm>("KeyEncryptionAlgorithm", result);
                CompareProps<int>("KeyLength", result);
                CompareString("Owner", result, options);
                CompareProps<PrivateKeyEncryptionType>("PrivateKeyEncryptionType", result);
                CompareString("ProviderName", result, options);
                CompareBytes("PublicKey", result);
                CompareBytes("Sid", result);
                CompareBytes("Thumbprint", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
