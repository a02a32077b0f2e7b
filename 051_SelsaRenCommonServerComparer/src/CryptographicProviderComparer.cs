/*
 * Compares two cryptographic providers. A pair where both are null gives no result. Otherwise the
 * base comparison creates the result, and it is tagged as a cryptographic provider. Only on an
 * Equal outcome are the key capability flags, the DLL path, the enabled state, the identifiers and
 * the versions checked into it.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class CryptographicProviderComparer : BaseComparer<SelsaRen.Common.ServerLoader.CryptographicProvider>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.CryptographicProvider master, SelsaRen.Common.ServerLoader.CryptographicProvider target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.CRYPTOGRAPHICPROVIDER;
            
            // Nothing below runs unless the base reports Equal. The eight asymmetric and symmetric
            // key flags are separate bool checks, so each capability is compared on its own.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("AsymmetricKeyExportable", res);
                CompareProps<bool>("AsymmetricKeyImportable", res);
                CompareProps<bool>("AsymmetricKeyPersistable", res);
                CompareProps<bool>("AsymmetricKeySupported", res);
                CompareString("DllPath", res, options);
                CompareProps<bool>("Enabled", res);
                CompareProps<int>("ID", res);
                // ProviderGuid is compared as a Guid through CompareProps, not as text, so the
                // string options do not apply to it.
                CompareProps<Guid>("ProviderGuid", res);
                CompareProps<bool>("SymmetricKeyExportable", res);
                CompareProps<bool>("SymmetricKeyImportable", res);
                CompareProps<bool>("SymmetricKeyPersistable", res);
                CompareProps<bool>("SymmetricKeySupported", res);
                CompareString("Name", res, options);
                // Both version properties use CompareProps with System.Version as the type
                // argument, so they never reach the options-based string path.
                CompareProps<Version>("Version", res);
                CompareProps<Version>("SqlCryptographicVersion", res);
            }

            return res;
        }
    }      
}
