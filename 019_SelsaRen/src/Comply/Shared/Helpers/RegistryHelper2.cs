/*
 * Stores and reads encrypted string options as values under the SelsaRenAudit service key in
 * HKEY_LOCAL_MACHINE. WriteOption opens that key for writing, creating it if absent, and
 * WriteStringValue encrypts the text with ComplySymmetricAlgorithm before storing it. ReadOption
 * opens the key read-only, and ReadStringValue decrypts what it finds. Each public call opens a
 * fresh key handle that the value helper closes, and every failure comes back as false or null
 * rather than an exception.
 */
using System;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared.Helpers;
using Microsoft.Win32;

namespace SelsaRen.Comply.Shared.Helpers
{
    public class RegistryHelper2
    {
        public static bool WriteOption(string shortInstanceName, string optionName, string optionValue)
        {
            try
            {
                string instanceNamePart = "SelsaRenAudit";

                string baseKeyStr = String.Format("System\\CurrentControlSet\\services\\{0}", instanceNamePart);

                // GetKeyLM yields null for a missing key, and CreateKeyLM then makes it;
                // CreateSubKey also opens a key that already exists.
                RegistryKey baseKey = RegistryHelper2.GetKeyLM(baseKeyStr,true) ?? RegistryHelper2.CreateKeyLM(baseKeyStr);
                if (baseKey == null)
                    return false;

                if (RegistryHelper2.WriteStringValue(baseKey, optionName, optionValue))
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
        }

        public static string ReadOption(string shortInstanceName, string optionName)
        {
            try
            {
                string instanceNamePart = "SelsaRenAudit";

                string baseKeyStr = String.Format("System\\CurrentControlSet\\services\\{0}", instanceNamePart);

                // Opens the key read-only, so a missing key returns null without creating
                // anything.
                var baseKey = RegistryHelper2.GetKeyLM(baseKeyStr,false);
                if (baseKey == null)
                    return null;

                return RegistryHelper2.ReadStringValue(baseKey, optionName);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }        

        private static RegistryKey CreateKeyLM(string keyToCreate)
        {
            try
            {
                RegistryKey createdKey = Registry.LocalMachine.CreateSubKey(keyToCreate);
                return createdKey;
            }
            catch
            {
                return null;
            }
        }
        
        private static RegistryKey GetKeyLM(string keyToGet, bool writable)
        {
            try
            {
                var key = Registry.LocalMachine.OpenSubKey(keyToGet, writable);
                return key;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        private static bool WriteStringValue(RegistryKey keyBase, string keyName, string keyValue)
        {
            if (keyBase == null)
                return false;

            try
            {
                ComplySymmetricAlgorithm comply = new ComplySymmetricAlgorithm();
                string encryptedValue = comply.Encrypt(keyValue);                            

                keyBase.SetValue(keyName, encryptedValue);
                // Closing here releases the handle opened by the caller, so that key object cannot
                // be reused after this call.
                keyBase.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        private static string ReadStringValue(RegistryKey keyBase, string keyName)
        {
            if (keyBase == null)
                return null;
            
            try
            {
                string encValue = keyBase.GetValue(keyName) as string;
                                
                // Closes the handle before decryption. A missing or empty value returns null, as
                // does a value whose decryption throws.
                keyBase.Close();

                if (String.IsNullOrEmpty(encValue))
                    return null;

                ComplySymmetricAlgorithm comply = new ComplySymmetricAlgorithm();
                string decriptedValue = comply.Decrypt(encValue);
                return decriptedValue;
            }         
            catch 
            {
                return null;
            } 
        }
    }
}
