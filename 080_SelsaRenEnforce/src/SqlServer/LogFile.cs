/*
 * Presents one database log file from SMO as a rule object. The SMO file is kept by the
 * DatabaseFile base and cast back to the log-file type on each access. Flags added in SQL Server
 * 2005 read false on older servers, because the version check on Parent.Parent short-circuits
 * before SMO is touched.
 */
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class LogFile : DatabaseFile
	{
		internal LogFile(Microsoft.SqlServer.Management.Smo.LogFile aSmoLogFile, Database db) : base (aSmoLogFile, db)
		{
		}

		public string FileName
		{
			get
			{
				return SmoLogFile.FileName;
			}
		}
		public double Growth
		{
			get
			{
				return SmoLogFile.Growth;
			}
		}
		public Microsoft.SqlServer.Management.Smo.FileGrowthType GrowthType
		{
			get
			{
				return SmoLogFile.GrowthType;
			}
		}
		public int ID
		{
			get
			{
				return SmoLogFile.ID;
			}
		}
		public bool IsOffline
		{
			get
			{
				return Parent.Parent.IsSql2005OrGreater && SmoLogFile.IsOffline;
			}
		}
		public bool IsReadOnly
		{
			get
			{
				return Parent.Parent.IsSql2005OrGreater && SmoLogFile.IsReadOnly;
			}
		}
		public bool IsReadOnlyMedia
		{
			get
			{
				return Parent.Parent.IsSql2005OrGreater && SmoLogFile.IsReadOnlyMedia;
			}
		}
		public bool IsSparse
		{
			get
			{
				return Parent.Parent.IsSql2005OrGreater && SmoLogFile.IsSparse;
			}
		}
		public double MaxSize
		{
			get
			{
				return SmoLogFile.MaxSize;
			}
		}
		protected override RuledObjectBase ParentSqlObject
		{
			get
			{
				return Parent;
			}
		}
		public double Size
		{
			get
			{
				return SmoLogFile.Size;
			}
		}
		internal Microsoft.SqlServer.Management.Smo.LogFile SmoLogFile
		{
			get
			{
				// The as-cast yields null if the stored file is not an SMO LogFile, and the
				// forwarding properties would then throw NullReferenceException.
				return SmoDatabaseFile as Microsoft.SqlServer.Management.Smo.LogFile;
			}
		}
		public override SqlObjectTypeScope SqlObjectType
		{
			get
			{
				return SqlObjectTypeScope.LogFile;
			}
		}
		public double UsedSpace
		{
			get
			{
				return SmoLogFile.UsedSpace;
			}
		}
	}
}
