/*
 * Keeps the installation's configuration as one XML-serialized value named "SystemConfig" under
 * the service key in HKLM. Read tries the "Audit" service key and then the "Comply" key. Save
 * always writes to the "Audit" key and also mirrors Version into CurrentVersion, which
 * InstallationInfo uses to locate the bin folder. Create builds and saves a config with no
 * instances. SaveInstance then performs a read, add and save cycle, so a config must already
 * exist. Registry errors are logged and rethrown, except that a missing key or value makes Read
 * return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Shared;
using Microsoft.Win32;

namespace SelsaRen.Comply
{
    //hold information about current installation
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SystemConfig
    {
        public List<InstanceData> Instances { get; set; }
        public string CentralHostName { get; set; }
        public int CentralPort { get; set; }
        public string Folder { get; set; }
        public string Version { get; set; }

        public InstanceData CentralData
        {
            // Instances stays null until AddInstance runs, so on a config created by Create with
            // no instance added yet this throws instead of returning null.
            get { return Instances.FirstOrDefault(p => p.Instance.IsCentral); }
        }

        public static SystemConfig Read()
        {
            try
            {
                // Falls back to the 2014-era service key name when the current one is missing.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenAudit", false);
                if (key == null)
                    key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", false);
                if (key != null)
                {
                    var regValue = (string)key.GetValue("SystemConfig");
                    if (regValue != null)
                        return Serialization.FromXmlString<SystemConfig>(regValue);
                    Logger.Info("Value not found in registry: {0}", "SystemConfig");
                }
                Logger.Info("Path not found in registry: {0}", @"System\CurrentControlSet\services\SelsaRenAudit");
                return null;
            }
            catch (Exception err)
            {
                LogHelper.Log(err, "Error reading value {0}\\{1} from registry.", @"System\CurrentControlSet\services\SelsaRenAudit", "SystemConfig");
                throw;
            }
        }

        public void Save()
        {
            // Version must be set because it is copied into CurrentVersion below, and Folder is
            // the default that AddInstance gives to instances.
            if (Version == null)
                throw new Exception("Version is not allowed to be null in {0}.SystemConfig");
            if (Folder.IsNullOrWhiteSpace())
                throw new Exception("TempFolder must not be null or empty {0}.SystemConfig");

            try
            {
                // The key is created first, because OpenSubKey returns null for a missing key and
                // the writes below would then fail.
                EnsureServiceKeyExists();
                RegistryKey key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenAudit", true);
                key.SetValue("SystemConfig", Serialization.ToXmlString(this));
                // CurrentVersion duplicates Version so that GetCurrentInstalledVersionFromRegistry
                // can read it without deserializing the XML.
                key.SetValue("CurrentVersion", Version);
                key.Close();
            }
            catch (Exception err)
            {
                LogHelper.Log(err, "Error storing {0} to registry.", "SystemConfig");
                throw;
            }
        }

        public static void SaveInstance(InstanceData instance)
        {
            // Requires a config saved earlier, for example by Create. Otherwise Read returns null
            // and the next call fails.
            SystemConfig sc = Read();
            sc.AddInstance(instance);
            sc.Save();
        }

        public static void Create(string centralHostName, int centralPort, string folder = null)
        {
            centralHostName = Shared.Helpers.Misc.ExtractServerName(centralHostName);

            LogHelper.Log("Creating {0} value and storing to registry path {1}", "SystemConfig", @"System\CurrentControlSet\services\SelsaRenAudit");
            LogHelper.Log("Central instance host name {0}, Central instance port {1}, Root folder {2}", centralHostName, centralPort, folder);

            EnsureServiceKeyExists();
            // A null, empty or whitespace folder falls back to the file system's default folder.
            if (folder.IsNullOrWhiteSpace())
                folder = ComplyFileSystem.DefaultFolder;

            // Version is stamped from the running build, and Instances is left null until
            // AddInstance creates the list.
            SystemConfig centralData = new SystemConfig {CentralHostName = centralHostName, CentralPort = centralPort, Folder = folder, Version = Constants.VersionString};
            centralData.Save();
        }

        public static void EnsureServiceKeyExists()
        {
            // A read-only open is enough for this existence check, and CreateSubKey runs only when
            // the check finds nothing.
            if (Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenAudit", false) == null)
            {
                Logger.Info("Registry key for service wasn't found so it is being created.");
                Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\services\SelsaRenAudit");
            }
        }

        public static void DeleteFromRegistry()
        {
            Logger.Info("Deleting {0} value from registry path {1}", "SystemConfig", @"System\CurrentControlSet\services\SelsaRenAudit");

            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenAudit", true);
            if (key != null)
            {
                // Registry value names are case-insensitive. DeleteValue(name) throws when the
                // value is absent, so the name is checked first.
                if (key.GetValueNames().Any(vn => string.Compare(vn, "SystemConfig", true) == 0))
                    key.DeleteValue("SystemConfig");
            }
        }

        public static void EnsureRegistryWriteAccess(string accountName)
        {
            Logger.Info("Updating permission on {0} value in the Windows Registry for {1}", "SystemConfig", accountName);
            GrantAllAccessPermissionOnLocalMachineSubKey(@"System\CurrentControlSet\services\SelsaRenAudit", accountName);
        }

        public static void GrantAllAccessPermissionOnLocalMachineSubKey(string key, string accountName)
        {
            try
            {
                using (RegistryKey keyPermissions = Registry.LocalMachine.OpenSubKey(key, true))
                {
                    System.Security.AccessControl.RegistrySecurity rs = new System.Security.AccessControl.RegistrySecurity();
                    // Grants full control to the account. The rule is inherited by subkeys and by
                    // values.
                    System.Security.AccessControl.RegistryAccessRule rule = new System.Security.AccessControl.RegistryAccessRule(accountName, System.Security.AccessControl.RegistryRights.FullControl, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow);
                    rs.AddAccessRule(rule);
                    // The key must exist, because OpenSubKey returns null otherwise. Only security
                    // and access-denied exceptions are logged before they are rethrown.
                    keyPermissions.SetAccessControl(rs);
                }
            }
            catch (System.Security.SecurityException exr)
            {
                LogHelper.Log(exr, "Error in GrantAllAccessPermission ({0}), security exception:", key);
                throw;
            }
            catch (System.UnauthorizedAccessException exr)
            {
                LogHelper.Log(exr, "Error in GrantAllAccessPermission ({0}), access denied:", key);
                throw;
            }
        }

        public void AddInstance(InstanceData instance)
        {
            // The list is created lazily here, which makes this the first point at which Instances
            // becomes non-null on a config built by Create.
            if (Instances == null)
                Instances = new List<InstanceData>();
            // An instance with no folder of its own takes the config's root folder.
            if (instance.Folder.IsNullOrWhiteSpace())
                instance.Folder = Folder;
            // Contains uses InstanceData's equality, and adding an instance that matches an
            // existing one throws instead of being ignored.
            if (!Instances.Contains(instance))
                Instances.Add(instance);
            else
                throw new Exception("Can't add instance to {0} because it already contains this instance: {1}".FormatAuto("SystemConfig", instance.Instance));
        }

        internal InstanceData GetInstanceData(InstanceId id)
        {
            // Returns the first instance whose id matches, or null when none does.
            return Instances.Where(i => i.Instance == id).FirstOrDefault();
        }

        public IEnumerable<InstanceData> GetAuditingInstances()
        {
            // Evaluated lazily, so it reads Instances as it is at enumeration time and returns
            // every instance except the central one.
            return Instances.Where(i => !i.Instance.IsCentral);
        }
    }
}
