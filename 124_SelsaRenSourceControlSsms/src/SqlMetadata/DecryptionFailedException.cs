/*
 * Exception raised when decryption fails, wrapping the underlying error. One constructor uses a
 * fixed message; the other formats a resource string with the name of the object.
 */
using System;
using SelsaRen.SourceControl.Ssms.Properties;

namespace SelsaRen.SourceControl.Ssms.SqlMetadata
{
    internal class DecryptionFailedException : Exception
    {
        public DecryptionFailedException(Exception innerException)
            : base("Could not create decryptor", innerException)
        {
        }

        public DecryptionFailedException(string objectName, Exception innerException)
            : base(GetErrorMessage(objectName), innerException)
        {
        }

        static string GetErrorMessage(string objectName)
        {
            // The resource string is a format pattern whose first placeholder receives objectName.
            return string.Format(GuiStrings.ERROR_DURING_DECRYPT, objectName);
        }
    }
}
