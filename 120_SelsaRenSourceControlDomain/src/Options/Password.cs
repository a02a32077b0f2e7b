// The cipher of passwords the new options file keeps encrypted (StoreEncryptedPassword); it is the old options' machine-keyed Crypto2.
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;

namespace SelsaRen.SourceControl.Domain.Options
{
    public static class Password
    {
        public static string Encrypt(string password)
        {
            return Crypto2.Encrypt(password);
        }

        public static string Decrypt(string password)
        {
            return Crypto2.Decrypt(password);
        }
    }
}
