/*
 * Identifies a server instance by its name plus a flag marking it as central. Equality and hashing
 * compare a "Name.IsCentral" string while ignoring case, so two objects with the same name and
 * flag count as equal. The class also maps itself to communication IDs and to its own working
 * folder under DefaultFolder, creating that folder on request.
 */
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.Comply
{
	[Serializable]
	[Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class InstanceId
	{
		public InstanceId(InstanceName fullInstance, bool isCentral = false)
		{
			Name = fullInstance;
			IsCentral = isCentral;
		}

		public InstanceId()
		{
		}

		public bool IsCentral { get; set; }
		public InstanceName Name { get; set; }

		public InstanceId Clone()
		{
			return new InstanceId(Name, IsCentral);
		}

		/// <summary>
		/// Defined through ==, so the null and reference checks below apply to both operators.
		/// </summary>
		public static bool operator !=(InstanceId a, InstanceId b)
		{
			return !(a == b);
		}

		public static bool operator ==(InstanceId a, InstanceId b)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			// The object casts force reference comparison, which avoids recursing back into this
			// operator.
			if (((object)a == null) || ((object)b == null))
			{
				return false;
			}

			return a.Equals(b);
		}

		public override bool Equals(object obj)
		{
			InstanceId instance = obj as InstanceId;
			if (instance == (InstanceId)null)
			{
				return false;
			}

			// Name and flag become, for example, "host\inst.True", and the comparison ignores
			// case, so "HOST\INST.True" is equal.
			string currentInstance = String.Format("{0}.{1}",
				Name, IsCentral);

			string compareWithInstance =
				String.Format("{0}.{1}", instance.Name, instance.IsCentral);

			return currentInstance.Equals(compareWithInstance, StringComparison.InvariantCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			// Lower-casing before hashing keeps the hash code in step with the case-insensitive
			// comparison in Equals.
			return String.Format("{0}.{1}",
				Name, IsCentral).ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return String.Format(@"{0}\{1}",
				Name, IsCentral);
		}

		public CommunicationId AsInstanceManagerClientId()
		{
			// Only the host name is used, so every instance on the same host maps to the same
			// instance-manager ID.
			return new InstanceManagerCommunicationId(Name.HostName);
		}

		public CommunicationId AsAuditingClientId()
		{
			return new AuditingCommunicationId(Name);
		}

		public string GetInternalFolder(string subFolder = null)
		{
			string result = System.IO.Path.Combine(ComplyFileSystem.DefaultFolder,
				ComplyFileSystem.GetInstanceSubFolderPart(this));

			// A subFolder with an extension is logged as an error, but the code goes on and still
			// appends it to the path.
			if (Path.HasExtension(subFolder))
			{
				LogHelper.Error("GetInternalFolder expects a relative directory path, not a relative filename path:", subFolder);
			}

			if (!StringHelper.IsNullOrWhiteSpace(subFolder))
			{
				result = Path.Combine(result, subFolder);
			}

			// The returned directory is ensured to exist, so callers can write into it directly.
			SelsaRen.Comply.Shared.Helpers.IOHelper.EnsureDirectoryExists(result);

			return result;
		}
	}
}
