/*
 * Read-only facade over the SMO server Information of one Server. Every property forwards to SMO.
 * Properties introduced with SQL Server 2005 first check the server's IsSql2005OrGreater flag and
 * return a neutral default on older servers: an empty string, a Version of 0.0, or
 * DateTime.MinValue. Nothing is cached here, so each property read goes back through
 * server.SmoServer.
 */
using System;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class Information
	{
		/// <summary>
		/// Owning wrapper set in the constructor; all reads go through its SmoServer.
		/// </summary>
		private readonly Server server = null;
		internal Information(Server aServer)
		{
			server = aServer;
		}
		public Version BuildClrVersion
		{
			get
			{
				// new Version() is 0.0, the value returned for pre-2005 servers.
				return server.IsSql2005OrGreater ? information.BuildClrVersion : new Version();
			}
		}
		public string BuildClrVersionString
		{
			get
			{
				return server.IsSql2005OrGreater ? information.BuildClrVersionString : string.Empty;
			}
		}
		public int BuildNumber
		{
			get
			{
				return information.BuildNumber;
			}
		}
		public string Collation
		{
			get
			{
				return information.Collation;
			}
		}
		public int CollationID
		{
			get
			{
				return information.CollationID;
			}
		}
		public int ComparisonStyle
		{
			get
			{
				return information.ComparisonStyle;
			}
		}
		public string ComputerNamePhysicalNetBIOS
		{
			get
			{
				// The physical NetBIOS name is read only from 2005 on; older servers give an empty
				// string.
				return server.IsSql2005OrGreater ? information.ComputerNamePhysicalNetBIOS : string.Empty;
			}
		}
		public string Edition
		{
			get
			{
				return information.Edition;
			}
		}
		public string ErrorLogPath
		{
			get
			{
				return information.ErrorLogPath;
			}
		}
		/// <summary>
		/// Fetched from server.SmoServer on every access rather than stored, so each property
		/// reports whatever that object holds at the time.
		/// </summary>
		private Microsoft.SqlServer.Management.Smo.Information information
		{
			get
			{
				return server.SmoServer.Information;
			}
		}
		public bool IsCaseSensitive
		{
			get
			{
				return information.IsCaseSensitive;
			}
		}
		public bool IsClustered
		{
			get
			{
				return information.IsClustered;
			}
		}
		public bool IsFullTextInstalled
		{
			get
			{
				return information.IsFullTextInstalled;
			}
		}
		public bool IsSingleUser
		{
			get
			{
				return information.IsSingleUser;
			}
		}
		public string Language
		{
			get
			{
				return information.Language;
			}
		}
		public string MasterDBLogPath
		{
			get
			{
				return information.MasterDBLogPath;
			}
		}
		public string MasterDBPath
		{
			get
			{
				return information.MasterDBPath;
			}
		}
		public byte MaxPrecision
		{
			get
			{
				return information.MaxPrecision;
			}
		}
		public string NetName
		{
			get
			{
				return information.NetName;
			}
		}
		public string OSVersion
		{
			get
			{
				return information.OSVersion;
			}
		}
		public string OSName
		{
			get
			{
				// OSName is filled from SMO's HostDistribution, not from OSVersion or Platform.
				return information.HostDistribution;
			}
		}
		public int PhysicalMemory
		{
			get
			{
				return information.PhysicalMemory;
			}
		}
		public string Platform
		{
			get
			{
				return information.Platform;
			}
		}
		public int Processors
		{
			get
			{
				return information.Processors;
			}
		}
		public string Product
		{
			get
			{
				return information.Product;
			}
		}
		public string ProductLevel
		{
			get
			{
				return information.ProductLevel;
			}
		}
		public DateTime ResourceLastUpdateDateTime
		{
			get
			{
				// DateTime.MinValue is returned for servers before 2005.
				return server.IsSql2005OrGreater ? information.ResourceLastUpdateDateTime : DateTime.MinValue;
			}
		}
		public Version ResourceVersion
		{
			get
			{
				// Same 0.0 value as BuildClrVersion for pre-2005 servers.
				return server.IsSql2005OrGreater ? information.ResourceVersion : new Version();
			}
		}
		public string ResourceVersionString
		{
			get
			{
				return server.IsSql2005OrGreater ? information.ResourceVersionString : string.Empty;
			}
		}
		public string RootDirectory
		{
			get
			{
				return information.RootDirectory;
			}
		}
		public short SqlCharSet
		{
			get
			{
				return information.SqlCharSet;
			}
		}
		public string SqlCharSetName
		{
			get
			{
				return information.SqlCharSetName;
			}
		}
		public short SqlSortOrder
		{
			get
			{
				return information.SqlSortOrder;
			}
		}
		public string SqlSortOrderName
		{
			get
			{
				return information.SqlSortOrderName;
			}
		}
		public Version Version
		{
			get
			{
				return information.Version;
			}
		}
		public string VersionString
		{
			get
			{
				return information.VersionString;
			}
		}
	}
}
