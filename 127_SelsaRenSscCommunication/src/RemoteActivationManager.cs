/*
 * Builds an ActivationManager for a SQL Server name and attaches two handlers, so that activation
 * reads and writes for a remote server go through an SscController on that server's machine. Both
 * handlers do nothing when the server name is not an MsSQLServerName or is local. The read handler
 * turns the returned bytes back into an ActivationInfo with BinaryFormatter, and a nested binder
 * limits the types it may load to a fixed set of assemblies.
 */
using SelsaRen.Activation;
using SelsaRen.Common.MsSQL.Db;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SelsaRen.Ssc.Communication
{
    public class RemoteActivationManager
    {
		public static ActivationManager CreateRemoteActivationManager(MsSQLServerName sqlServerName)
		{
			var manager = ActivationManager.Instance(sqlServerName);

			manager.ExternalWriteActivation += Manager_ExternalWriteActivation;
			manager.ExternalActivationInfo += Manager_ExternalActivationInfo;

			// The handlers are attached before Refresh, so this first refresh can already use the
			// remote path.
			manager.Refresh();

			return manager;
		}

		private static ActivationInfo Manager_ExternalActivationInfo(ActivationManager manager)
		{
			var msSqlServerName = manager.ServerName as MsSQLServerName;

			// A name that is not an MsSQLServerName gives null here, and ?? true then treats it
			// like a local server.
			if (msSqlServerName?.IsLocalServer ?? true)
			{
				return null;
			}

			var sscController = new SscController(msSqlServerName.MachineNetBiosAddress);

			var data = sscController.ActivationRead(manager.ProductId, manager.MajorVersion, manager.ServerInstanceName);

			if (data == null)
			{
				return null;
			}

			var formatter = new BinaryFormatter { Binder = new ActivationInfoBinder() };
			var stream = new MemoryStream(data);
			return (ActivationInfo)formatter.Deserialize(stream);
		}

		private static bool Manager_ExternalWriteActivation(ActivationManager manager, string activationData)
		{
			var msSqlServerName = manager.ServerName as MsSQLServerName;

			// Returning false reports that nothing was written remotely.
			if (msSqlServerName?.IsLocalServer ?? true)
			{
				return false;
			}

			var sscController = new SscController(msSqlServerName.MachineNetBiosAddress);

			sscController.ActivationWrite(manager.ProductId, manager.MajorVersion, manager.ServerInstanceName, activationData);

			return true;
		}

		/// <summary>
		/// Restricts deserialized types to the activation assembly, its references and the core library
		/// </summary>
		private sealed class ActivationInfoBinder : SerializationBinder
		{
			/// <summary>
			/// The list holds the simple names of ActivationInfo's own assembly, "mscorlib" and
			/// every assembly that ActivationInfo's assembly references.
			/// </summary>
			private static readonly string[] AllowedAssemblies = new[] { typeof(ActivationInfo).Assembly.GetName().Name, "mscorlib" }
				.Concat(typeof(ActivationInfo).Assembly.GetReferencedAssemblies().Select(reference => reference.Name))
				.ToArray();

			public override Type BindToType(string assemblyName, string typeName)
			{
				var name = new AssemblyName(assemblyName).Name;

				// Only the simple name is compared, and case is ignored, so the version and key
				// parts of assemblyName do not matter.
				if (!AllowedAssemblies.Contains(name, StringComparer.OrdinalIgnoreCase))
				{
					throw new SerializationException(string.Format("Type '{0}' from assembly '{1}' is not allowed", typeName, assemblyName));
				}

				// Passing true makes GetType throw when the type cannot be loaded, instead of
				// returning null.
				return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true);
			}
		}
	}
}
