/*
 * Compares two certificates once the base comparison of the pair reports Equal, and returns null
 * when both are missing. The calls cover dates, IDs, Service Broker activity, private-key
 * encryption type and the issuer, owner, serial and subject strings. SID and thumbprint go through
 * CompareBytes. Every call writes into the single result object, and this comparer adds nothing to
 * options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class CertificateComparer : BaseComparer<Certificate>
    {
        public override ComparedObject CompareObjects(Certificate master, Certificate target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.CERTIFICATE;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<Boolean>("ActiveForServiceBrokerDialog", result);
                CompareProps<DateTime>("ExpirationDate", result);
                CompareProps<Int32>("ID", result);
                CompareString("Issuer", result, options);
                CompareProps<DateTime>("LastBackupDate", result);
                CompareString("Owner", result, options);
                CompareProps<PrivateKeyEncryptionType>("PrivateKeyEncryptionType", result);
                CompareString("Serial", result, options);
                CompareBytes("Sid", result);
                CompareProps<DateTime>("StartDate", result);
                CompareString("Subject", result, options);
                CompareBytes("Thumbprint", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
