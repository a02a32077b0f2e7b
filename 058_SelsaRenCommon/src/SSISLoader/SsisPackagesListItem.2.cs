/*
 * List entry for one SSIS package that can also hold the loaded package object and its
 * SsisVersion. Source serializes that package to XML through reflection after temporarily changing
 * its ProtectionLevel, then swaps the VersionGUID value in the XML for the item's own VersionGUID.
 * SetPackageBaseData copies Name, ID and VersionGUID from the package into the item.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
	public class SsisPackagesListItem : PackagesListItem
	{
		private const string VERSION_GUID_START = "<DTS:Property DTS:Name=\"VersionGUID\">";
		private const string VERSION_GUID_END = "</DTS:Property>";

		private object package;
		private SsisVersion version;

		/// <summary>
		/// The package field stays null here, so Source returns null until SetPackage supplies a
		/// package.
		/// </summary>
		public SsisPackagesListItem(StorageType storageType, string packagePath) : base(storageType, packagePath)
		{
		}

		public SsisPackagesListItem(StorageType storageType, string packagePath, object package, string packagePassword, SsisVersion version) :
			base(storageType, String.Empty, packagePath, packagePassword)
		{
			this.package = package;
			this.version = version;
		}

		public override string ToString()
		{
			object name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(version).PackageType, package, "Name", new object[] {});
			if (name == null) return "<null>";
			return name.ToString();
		}

		public void SetPackage(object inPackage, SsisVersion inVersion)
		{
			package = inPackage;
			version = inVersion;
		}

		private string GetSource()
		{
			// Returns null when no package is attached or the version is Unknown.
			if (package == null || version == SsisVersion.Unknown) return null;

			Type packageType = SsisLibraryManager.GetInstance(version).PackageType;
			// The current protection level is saved, then set to 0 for the save; the finally block
			// restores it even if SaveToXML throws.
			object protectionLevel = SsisLibraryManager.GetPropertyValue(packageType, package, "ProtectionLevel");
			SsisLibraryManager.SetPropertyValue(packageType, package, "ProtectionLevel", 0);
			string source;
			try
			{
				// SaveToXML writes its XML into the first argument; the modifier marks that
				// argument as by-reference, so the text comes back in parameters[0].
				object[] parameters = new object[] { string.Empty, null };
				System.Reflection.ParameterModifier[] modifiers = new[] { new System.Reflection.ParameterModifier(2) };
				modifiers[0][0] = true;
				SsisLibraryManager.CallMethod(packageType, package, "SaveToXML", parameters, modifiers);
				source = parameters[0] as string;
			}
			finally
			{
				SsisLibraryManager.SetPropertyValue(packageType, package, "ProtectionLevel", protectionLevel);
			}
			if (String.IsNullOrEmpty(source)) return source;

			// Only the first VersionGUID property is rewritten. If either marker is missing, the
			// XML is returned unchanged.
			int versionGuidStartIndex = source.IndexOf(VERSION_GUID_START, StringComparison.Ordinal);
			if (versionGuidStartIndex < 0) return source;
			versionGuidStartIndex += VERSION_GUID_START.Length;
			int versionGuidEndIndex = source.IndexOf(VERSION_GUID_END, versionGuidStartIndex, StringComparison.Ordinal);
			if (versionGuidEndIndex < 0) return source;

			// The text between the markers is replaced by the item's VersionGUID, or removed when
			// it is null. For example, ">{A}</" with VersionGUID "{B}" becomes ">{B}</".
			return source.Remove(versionGuidStartIndex, versionGuidEndIndex - versionGuidStartIndex).Insert(
				versionGuidStartIndex, VersionGUID ?? string.Empty);
		}

		#region public properties

		public object Package
		{
			get { return package; }
		}

		public string Source
		{
			get { return GetSource(); }
		}

		#endregion

		#region private methods

		private string GetName(Type packageType, object packageObject)
		{
			object objName = SsisLibraryManager.GetPropertyValue(packageType, packageObject, "Name", new object[] { });
			if (objName == null) return null;
			return objName.ToString();
		}
		private string GetId(Type packageType, object packageObject)
		{
			object id = SsisLibraryManager.GetPropertyValue(packageType, packageObject, "ID", new object[] { });
			if (id == null) return null;
			return id.ToString();
		}
		private string GetVersionId(Type packageType, object packageObject)
		{
			object id = SsisLibraryManager.GetPropertyValue(packageType, packageObject, "VersionGUID", new object[] { });
			if (id == null) return null;
			return id.ToString();
		}

		#endregion

		#region public methods
		public PackageProtection GetProtectionLevel(Type packageType, object packageObject)
		{
			// Reads ProtectionLevel through reflection and hands its ToString text to
			// PackageProtectionHelper for conversion.
			return SelsaRen.Common.SsisLoader.Helpers.PackageProtectionHelper.GetPackageProtectionLevel((SsisLibraryManager.GetPropertyValue(packageType, packageObject, "ProtectionLevel", new object[] { })).ToString());
		}

		/// <summary>
		/// Uses the version argument rather than the stored field, and overwrites Name, PackageGUID
		/// and VersionGUID with null wherever the package property returns null.
		/// </summary>
		public void SetPackageBaseData(SsisVersion version)
		{
			Name = GetName(SsisLibraryManager.GetInstance(version).PackageType, Package);
			PackageGUID = GetId(SsisLibraryManager.GetInstance(version).PackageType, Package);
			VersionGUID = GetVersionId(SsisLibraryManager.GetInstance(version).PackageType, Package);
		}
		#endregion
	}
}
