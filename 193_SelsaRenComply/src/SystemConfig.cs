/*
 * Holds the system-wide settings (central host and port, root folder, product version and the list
 * of instances) and persists them as one XML value named SystemConfig under the service's key in
 * HKEY_LOCAL_MACHINE. Create makes sure the key exists and saves a fresh config; SaveInstance
 * reads the stored config, adds an instance and saves it back; Read returns null when the key or
 * value is absent. Other helpers delete that value or grant an account full control of the key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Shared.Helpers;
using Microsoft.Win32;

namespace SelsaRen.Comply
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class SystemConfig
	{
		public List<InstanceData> Instances { get; set; }
		public string CentralHostName { get; set; }
		public int CentralPort { get; set; }
		public string Folder { get; set; }
		public string Version { get; set; }

		/// <summary>
		/// Needs Instances to be non-null; returns the first central instance, or null if none is
		/// central.
		/// </summary>
		public InstanceData CentralData
		{
			get { return Instances.FirstOrDefault(p => p.Instance.IsCentral); }
		}

		public static SystemConfig Read()
		{
			try
			{
				RegistryKey reg = Registry.LocalMachine.OpenSubKey(
					@"System\CurrentControlSet\services\SelsaRenComply", false);
				// A missing key or a missing value both end in returning null; only read or
				// deserialisation failures are logged and rethrown.
				if (reg != null)
				{
					string value = (string)reg.GetValue("SystemConfig");
					if (value != null)
					{
						return Serialization.FromXmlString<SystemConfig>(value);
					}
					else Logger.Info("Value not found in registry: {0}", "SystemConfig");
				}
				Logger.Info(@"Path not found in registry: {0}", @"System\CurrentControlSet\services\SelsaRenComply");
				return null;
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, @"Error reading value {0}\{1} from registry.",
					@"System\CurrentControlSet\services\SelsaRenComply", "SystemConfig");
				throw;
			}
		}

		public void Save()
		{
			// Both checks run before the registry is touched, so an invalid config writes nothing.
			if (Version == null)
			{
				throw new Exception("Version is not allowed to be null in {0}.SystemConfig");
			}

			if (StringHelper.IsNullOrWhiteSpace(Folder))
			{
				throw new Exception("TempFolder must not be null or empty {0}.SystemConfig");
			}
			try
			{
				// Opens the key writable without creating it; if it does not exist the write fails
				// and the error is logged and rethrown. Create calls EnsureServiceKeyExists before
				// Save.
				RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", true);
				reg.SetValue("SystemConfig", Serialization.ToXmlString(this));
				// The version is also written as its own CurrentVersion value, apart from the XML.
				reg.SetValue("CurrentVersion", Version);

				reg.Close();
			}
			catch (Exception ex)
			{
				LogHelper.Log(ex, "Error storing {0} to registry.", "SystemConfig");
				throw;
			}
		}

		public static void SaveInstance(InstanceData instance)
		{
			// Read-modify-write: Read returns null when nothing is stored, so a config must have
			// been created first.
			var system = SystemConfig.Read();
			system.AddInstance(instance);
			system.Save();
		}

		public static void Create(string centralHostName, int centralPort, string folder = null)
		{
			centralHostName = SelsaRen.Comply.Shared.Helpers.Misc.ExtractServerName(centralHostName);
			LogHelper.Log("Creating {0} value and storing to registry path {1}", "SystemConfig", "System\\CurrentControlSet\\services\\SelsaRenComply");
			LogHelper.Log("Central instance host name {0}, Central instance port {1}, Root folder {2}", centralHostName, centralPort, folder);
			EnsureServiceKeyExists();
			if (StringHelper.IsNullOrWhiteSpace(folder))
			{
				folder = ComplyFileSystem.DefaultFolder;
			}
			// Instances stays null here and is created by the first AddInstance.
			var sys = new SystemConfig
			          	{
			          		CentralHostName = centralHostName,
			          		CentralPort = centralPort,
							Folder = folder,
			          		Version = ProductInfo.Instance.Version.ToString()
			          	};
			sys.Save();
		}

		public static void EnsureServiceKeyExists()
		{
			if (Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", false) == null)
			{
				Logger.Info(@"Registry key for service wasn't found so it is being created.");
				Registry.LocalMachine.CreateSubKey(@"System\CurrentControlSet\services\SelsaRenComply");
			}
		}

		public static void DeleteFromRegistry()
		{
			Logger.Info("Deleting {0} value from registry path {1}", "SystemConfig", "System\\CurrentControlSet\\services\\SelsaRenComply");

			var key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\services\SelsaRenComply", true);
			if (key != null)
			{
				// Checked first, case-insensitively, because RegistryKey.DeleteValue throws when
				// the value does not exist.
				if (key.GetValueNames().Any(vn => String.Compare(vn, "SystemConfig", true) == 0))
				{
					key.DeleteValue("SystemConfig");
				}
			}
		}

		public static void EnsureRegistryWriteAccess(NTAccount account)
		{
			Logger.Info("Updating permission on {0} value in the Windows Registry for {1}", "SystemConfig", account.Value);
			// Giving all permissions to this user on regedit
			GrantAllAccessPermissionOnLocalMachineSubKey(@"System\CurrentControlSet\services\SelsaRenComply", account);
		}

		public static void GrantAllAccessPermissionOnLocalMachineSubKey(string key, NTAccount account)
		{
			try
			{
				using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(key, /*writable:*/true))
				{
					// The rule allows full control and is marked to inherit to child keys; the
					// security object passed to SetAccessControl holds only this rule.
					var fullControl = new RegistryAccessRule(account.ToString(),
					                                         RegistryRights.FullControl,
					                                         InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
					                                         PropagationFlags.None, AccessControlType.Allow);

					var rs = new RegistrySecurity();
					rs.AddAccessRule(fullControl);

					rk.SetAccessControl(rs);
				}
			}
			catch (System.Security.SecurityException sex)
			{
				LogHelper.Log(sex, "Error in GrantAllAccessPermission ({0}), security exception:", key);
				throw;
			}
			catch (UnauthorizedAccessException ex)
			{
				LogHelper.Log(ex, "Error in GrantAllAccessPermission ({0}), access denied:", key);
				throw;
			}
		}

		public void AddInstance(InstanceData instance)
		{
			if (Instances == null)
			{
				Instances = new List<InstanceData>();
			}
			// No instance folder. Use the general folder.
			if (StringHelper.IsNullOrWhiteSpace(instance.Folder))
			{
				instance.Folder = Folder;
			}

			// Duplicates are found with InstanceData's equality; the Folder default above is
			// applied even when this then throws.
			if (!Instances.Contains(instance))
			{
				Instances.Add(instance);
				return;
			}

			throw new Exception("Can't add instance to {0} because it already contains this instance: {1}".FormatAuto("SystemConfig", instance.Instance));
		}

		internal InstanceData GetInstanceData(InstanceId id)
		{
			// Matches with the == operator of InstanceId; returns null when no instance matches.
			return Instances.Where(i => i.Instance == id).FirstOrDefault();
		}

		public IEnumerable<InstanceData> GetAuditingInstances()
		{
			// Lazy: every non-central instance, evaluated each time the result is enumerated.
			return Instances.Where(i => !i.Instance.IsCentral);
		}
	}
}
