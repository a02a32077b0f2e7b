namespace SelsaRen.Common.SsisLoader
{
	public class CustomPropertyNames
	{
		/// <summary>
		/// Storage type property name
		/// </summary>		
		public const string STORAGETYPEPROPERTYNAME = "PackageStorageType";
		/// <summary>
		/// Package path property name
		/// </summary>
		public const string PACKAGEPATHPROPERTYNAME = "PackagePath";
		/// <summary>
		/// Package server property name
		/// </summary>
		public const string PACKAGESERVERNAMEPROPERTYNAME = "PackageServerName";
		/// <summary>
		/// Properties collection name
		/// </summary>
		public const string PROPERTIESCOLLECTIONNAME = "Properties";		
		/// <summary>
		/// Package version GUID
		/// </summary>
		public const string VERSIONGUID = "VersionGUID";
		/// <summary>
		/// ProtectionLevel
		/// </summary>
		public const string PROTECTIONLEVEL = "ProtectionLevel";
	}
}
