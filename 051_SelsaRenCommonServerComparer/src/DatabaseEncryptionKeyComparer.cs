/*
 * Compares two database encryption keys, returning null for a null pair. When the base comparison
 * reports Equal, it checks algorithm, state, type, encryptor name, the
 * creation/modify/open/regenerate/set dates and the thumbprint. The thumbprint goes through
 * CompareBytes. Unlike most comparers here, no Name property is compared and no extended
 * properties are examined, so options.Resultset is not touched.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseEncryptionKeyComparer : BaseComparer<DatabaseEncryptionKey>
    {
        public override ComparedObject CompareObjects(DatabaseEncryptionKey master, DatabaseEncryptionKey target,
            ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATABASEENCRYPTIONKEY;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DatabaseEncryptionAlgorithm>("EncryptionAlgorithm", result);
                CompareProps<DatabaseEncryptionState>("EncryptionState", result);
                CompareProps<DatabaseEncryptionType>("EncryptionType", result);
                CompareString("EncryptorName", result, options);
                CompareProps<DateTime>("ModifyDate", result);
                CompareProps<DateTime>("OpenedDate", result);
                CompareProps<DateTime>("RegenerateDate", result);
                CompareProps<DateTime>("SetDate", result);
                CompareBytes("Thumbprint", result);
            }
            return result;
        }
    }
}
