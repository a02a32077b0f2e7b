#region Using Directives

using System;

using SelsaRen.Engine;

#endregion

namespace SelsaRen.Backup
{
	/// <summary>
	/// Column Class
	/// </summary>
	public sealed class Column : IColumn
	{
        /// <summary>
        /// Default value if something goes wrong
        /// </summary>
        private static String NULL_STRING = "NULL";

		/// <summary>
		/// Id of the owning table; 0 until set.
		/// </summary>
		public int TableOwnerId
		{
			get { return m_tableId; }
		}
		
		/// <summary>
		/// Column Id
		/// </summary>
		public int Id
		{
			get { return m_id; }
		}

		/// <summary>
		/// Column Name
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Column type declaration from SqlServer 
		/// </summary>
		public string SqlServerTypeDeclaration
		{
			get { return m_sqlServerTypeDeclaration; }
		}

		/// <summary>
		/// Column full type name. The same as FullTypeDeclaration.
		/// </summary>
		[Obsolete("This property is now obsolete and will be removed in future versions of API. Use FullTypeDeclaration property instead of it.")]
		public string FullTypeName
		{
			// Alias only; both properties return the same string.
			get { return this.FullTypeDeclaration; }
		}

		/// <summary>
		/// Column full type declaration string from SqlServer 
		/// </summary>
		public string FullTypeDeclaration
		{
			get { return this.m_fullTypeDeclaration; }
		}

		/// <summary>
		/// Column TypeInfo
		/// </summary>
		public DatabaseFieldType Type
		{
			get 
			{
				// The byte xtype is widened to int before being compared with xusertype.
				byte xtype = m_xtype;
				int xusertype = m_xusertype;
				// A mismatch with a user type id that names a DatabaseFieldType (sysname, the CLR
				// system types) reports that id. An alias type reports its system type: xtype 167
				// with xusertype 300 gives VarChar, and equal ids give the system type.
				if (xtype != xusertype && Enum.IsDefined(typeof(DatabaseFieldType), xusertype))
				{
					// User data type
					return (DatabaseFieldType)xusertype;
				}
				else
				{
					// System data type
					return (DatabaseFieldType)xtype;
				}
			}
		}

		/// <summary>
		/// An ID for the data type that is supplied by SQL Server.
		/// </summary>
		public int TypeId
		{
			// Always the system type id, unlike Type, which prefers the user type.
			get { return m_xtype; }
		}

		/// <summary>
		/// User data type of the column.
		/// </summary>
		public int UserTypeId
		{
			get { return m_xusertype; }
		}

		/// <summary>
		/// Gets the physical length of a value in a column, in bytes.
		/// </summary>
		public int Length
		{
			get { return m_length; }
		}

		/// <summary>
		/// Gets the minimum length of a value in a column, in bytes.
		/// </summary>
		public int MinLength
		{
			get { return m_minLength; }
		}

		/// <summary>
		/// Gets the precision of a value in a column.
		/// </summary>
		public int Precision
		{
			get { return m_xprec; }
		}

		/// <summary>
		/// Gets the scale of a value in a column.
		/// </summary>
		public int Scale
		{
			get { return m_xscale; }
		}

		/// <summary>
		/// Gets the ID of the column’s collation.
		/// </summary>
		public int CollationId
		{
			get { return m_collationid; }
		}

		/// <summary>
		/// Gets the name of the column’s collation.
		/// </summary>
		public string CollationName
		{
			// Resolved on every read through a new SystemProperties object; nothing is cached
			// here.
			get { return SystemProperties.Instance().GetCollationName(m_collationid); }
		}

		/// <summary>
		/// With these defaults an unpopulated column has id 0, and every declaration string reads
		/// "NULL".
		/// </summary>
		private int m_tableId = 0;

		/// <summary>
		/// Column Id
		/// </summary>
		private int  m_id = 0; 
        /// <summary>
		/// Column name
		/// </summary>
		private String m_name = NULL_STRING;

		/// <summary>
		/// SQLServer declaration string for current column.
		/// </summary>
		private string m_sqlServerTypeDeclaration = NULL_STRING;

		/// <summary>
		/// Full SQLServer declaration string for current column.
		/// </summary>
		private string m_fullTypeDeclaration = NULL_STRING;

		/// <summary>
		/// Column is part of PrimaryKey.
		/// </summary>
		private bool m_isPartOfPrimaryKey = false;

		/// <summary>
		/// Column is used in clustered index
		/// </summary>
		private bool m_isPartOfClusteredIndex = false;

		/// <summary>
		/// Data type information as stored in syscolumns.xtype
		/// <remarks>This value was call ID in the old code.</remarks>
		/// </summary>
		private byte m_xtype = 0;

		/// <summary>
		/// User type information as stored in syscolumns.xusertype
		/// <remarks>This value was call UserID in the old code.</remarks> 
		/// </summary>
		private int m_xusertype = 0;

		/// <summary>
		/// Physical storage length as stored in syscolumns.length
		/// </summary>
		private int m_length = 0;

		/// <summary>
		/// Minimum length of the column
		/// <remarks>
		/// As a result of the inability to tell based on length alone whether a column can 
		/// hold zero bytes or whether it holds NULL we need a more flexible way to store this 
		/// length value that in most cases is going to be the same as m_Length. 
		/// In cases where m_Length is returning 
		/// an incorrect value min length will be set to zero or a the minimum of 
		/// defined length value which is a non zero value.</remarks>
		/// </summary>
		private int m_minLength = 0;

		/// <summary>
		/// Offset as stored in syscolumns.offset
		/// </summary>
		private int m_xoffset = 0;

		/// <summary>
		/// Storage bit position as stored in syscolumns.bitpos
		/// </summary>
		private short m_bitpos = 0; 

		/// <summary>
		/// Precision as stored in syscolumns.xprec
		/// </summary>
		private byte m_xprec = 0; 

		/// <summary>
		/// Scale as stored in syscolumns.xscale
		/// </summary>
		private byte m_xscale = 0;

		/// <summary>
		/// Nullity bit as stored in syscolumns.nullbit
		/// </summary>
		private int m_nullbit = 0;

		/// <summary>
		/// Data type information as stored in syscolumns.typestat
		/// </summary>
		private byte m_typestat = 0;

		/// <summary>
		/// Collation ID as stored in syscolumns.cid
		/// </summary>
		private int m_collationid = 0;

		// Extended info
		/// <summary>
		/// Column is variable lenght type
		/// </summary>
		private bool m_isVariable = false;

		/// <summary>
		/// Column is Blob type
		/// <remarks>
		/// By definition blob types are: any text, ntext, image, 
		/// xml and all varbinary and varchar(max) and nvarchar(max) types.
		/// </remarks>
		/// </summary>
		private bool m_isBlob = false;

		/// <summary>
		/// Column is identity column
		/// </summary>
		private bool m_isIdentity = false;

		/// <summary>
		/// Column is sparse column
		/// </summary>
		private bool m_isSparse = false;

		/// <summary>
		/// Column constructor
		/// </summary>
		private Column()
		{
		}

		/// <summary>
		/// Shared placeholder built by the private constructor, so every field keeps its default.
		/// One instance serves all callers, so nothing may change its state.
		/// </summary>
		private static Column s_nullColumn = new Column();

		internal static Column NullColumn
		{
			get { return s_nullColumn; }
		}
	}
}
