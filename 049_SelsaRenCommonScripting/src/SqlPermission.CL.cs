/*
 * Turns one permission record (user, object, permission type, state and an optional per-column bit
 * map) into GRANT, DENY and REVOKE script text. The enum values are mapped to SQL keywords through
 * two static lookup tables that are filled on first use, and the numeric codes are kept in step
 * with the enums so that ExistsStatement can query dbo.sysprotects. ColumnsList reads the bit map
 * through CheckBit and the parent's columns; SetBit writes to it. A null Parent stands for a
 * database-level permission: it changes the existence check, the collection key and whether an ON
 * clause is written.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using System.Globalization;
using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Represents single permission
	/// </summary>	
	public class SqlPermission : SqlSubObject
    {

        /// <summary>
        /// Create an instance of &quot;Permission&quot; class.
        /// </summary>
        public SqlPermission()
        {
        }

        /// <summary>
        /// Create an instance of &quot;Permission&quot; class.
        /// </summary>		
        /// <param name="parent">Parent object</param>		
        /// <param name="user">User</param>		
        /// <param name="columnsBitMap">Bit map of columns</param>		
        /// <param name="permissionType">Permission type</param>		
        /// <param name="permissionState">Permission state</param>		
        /// <param name="formater">Formater</param>		
        public SqlPermission(ISqlObject parent, SqlUser user, byte[] columnsBitMap, SqlPermissionType permissionType, 
            SqlPermissionState permissionState, IScriptFormatProvider formater)
            : base(parent, formater)
        {
            // The fields are set directly, bypassing the PermissionType and PermissionState
            // setters. The two code fields therefore stay at -1, and the code getters fall back to
            // casting the enum values.
            this.user = user;
            this.columnsBitMap = columnsBitMap;
            this.permissionType = permissionType;
            this.permissionState = permissionState;
        }

		
		#region attributes
        
        /// <summary>
        /// SQL scripter class name.
        /// </summary>
        public const string CLASS_NAME = "Permission";
		
		/// <summary>
		/// Object class name. Class name which methods use to scripting definition.
		/// </summary>
		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}

		#endregion 

		#region member data
		
		/// <summary>
		/// These tables are static, so every instance shares them. The capacities 15 and 3 match
		/// the number of entries that the types and states getters add.
		/// </summary>
		private static readonly Hashtable privateTypes = new Hashtable(15);
		private static readonly Hashtable privateStates = new Hashtable(3);
		
		private SqlUser user = null;
		private string userName = string.Empty;
		private int userId = 0;
		private byte[] columnsBitMap = null;
		private SqlPermissionType permissionType = SqlPermissionType.SELECT;
		private SqlPermissionState permissionState = SqlPermissionState.GRANT;
		/// <summary>
		/// -1 marks a code that has not been set. The code getters then fall back to casting the
		/// enum value.
		/// </summary>
		private int permissionStateCode = -1;
		private int permissionTypeCode = -1;
		
		#endregion
		
		#region properties
		/// <summary>
		/// User object.
		/// </summary>
		public SqlUser User
		{	
			get{return user;}
			set
			{
				// Assigning null clears the user object but leaves the previous userName in place.
				// A non-null user overwrites userName with the user's Name.
				user = value;
				if(user != null)
				{
					userName = user.Name;
				}
			}
		}

		/// <summary>
		/// User Name.
		/// </summary>
		[XmlSerializable]
		public string UserName
		{
			get{return userName;}
			set{userName = value;}
		}
	
		/// <summary>
		/// User Id.
		/// </summary>
		[XmlSerializable]
		public int UserId
		{
			get{return userId;}
			set{userId = value;}
		}
		
		/// <summary>
		/// Columns bit map which must be used instead of Columns list
		/// because it is more close to the core database.
		/// </summary>
		[XmlSerializableList(typeof(byte))]
		public byte[] ColumnsBitMap
		{
			get{return columnsBitMap;}
			set{columnsBitMap = value;}
		}

        /// <summary>
        /// Type of permission
        /// </summary>
		public SqlPermissionType PermissionType 
		{ 
			get{return permissionType;}
			set
			{
                // After this setter runs, permissionTypeCode always equals the enum's integer
                // value. The stored code and the enum therefore cannot disagree, whatever code was
                // deserialized earlier.
                permissionType = value;
                if (permissionTypeCode != (int)permissionType)
                {
                    permissionTypeCode = (int)permissionType;
                }
			}
		}

        /// <summary>
        /// State of the permission
        /// </summary>
        public SqlPermissionState PermissionState
        {
            get { return permissionState; }
            set
            {
                permissionState = value;
                if (permissionStateCode != (int)permissionState)
                {
                    permissionStateCode = (int)permissionState;
                }
            }
        }

        /// <summary>
		/// An integer value representing permission state.
		/// </summary>
		[XmlSerializable]
		public virtual int PermissionStateCode 
		{
            get
            {
                if (permissionStateCode == -1)
                {
                    return (int)PermissionState;
                }
                return permissionStateCode;
            }
			set
			{
				// Setting the code from XML also overwrites the enum with an unchecked cast. An
				// integer that has no named member still ends up in both fields.
				permissionStateCode = value;
				permissionState = (SqlPermissionState)value;
			}
		}

		/// <summary>
		/// An integer value representing permission type.
		/// </summary>
		[XmlSerializable]
		public virtual int PermissionTypeCode 
		{
            get
            {
                if (permissionTypeCode == -1)
                {
                    return (int)PermissionType;
                }
                return permissionTypeCode;
            }
			set
			{
				permissionTypeCode = value;
                permissionType = (SqlPermissionType)value;
			}
        } 
		
		#endregion 

		#region static methods

		protected static Hashtable types
		{
			get
			{
				// The table is filled under a lock only while it is empty, so concurrent first
				// callers add each entry once. The lock also keeps them from reading a half-filled
				// table.
				lock(privateTypes)
				{
					if(privateTypes.Count == 0)
					{
						privateTypes.Add(SqlPermissionType.REFERENCES, SqlPermissionTypeText.REFERENCES);
						privateTypes.Add(SqlPermissionType.CREATE_FUNCTION, SqlPermissionTypeText.CREATE_FUNCTION);
						privateTypes.Add(SqlPermissionType.SELECT, SqlPermissionTypeText.SELECT);
						privateTypes.Add(SqlPermissionType.INSERT, SqlPermissionTypeText.INSERT);
						privateTypes.Add(SqlPermissionType.DELETE, SqlPermissionTypeText.DELETE);
						privateTypes.Add(SqlPermissionType.UPDATE, SqlPermissionTypeText.UPDATE);
						privateTypes.Add(SqlPermissionType.CREATE_TABLE, SqlPermissionTypeText.CREATE_TABLE);
						privateTypes.Add(SqlPermissionType.CREATE_DATABASE, SqlPermissionTypeText.CREATE_DATABASE);
						privateTypes.Add(SqlPermissionType.CREATE_VIEW, SqlPermissionTypeText.CREATE_VIEW);
						privateTypes.Add(SqlPermissionType.CREATE_PROCEDURE, SqlPermissionTypeText.CREATE_PROCEDURE);
						privateTypes.Add(SqlPermissionType.EXECUTE, SqlPermissionTypeText.EXECUTE);
						privateTypes.Add(SqlPermissionType.BACKUP_DATABASE, SqlPermissionTypeText.BACKUP_DATABASE);
						privateTypes.Add(SqlPermissionType.CREATE_DEFAULT, SqlPermissionTypeText.CREATE_DEFAULT);
						privateTypes.Add(SqlPermissionType.BACKUP_LOG, SqlPermissionTypeText.BACKUP_LOG);
						privateTypes.Add(SqlPermissionType.CREATE_RULE, SqlPermissionTypeText.CREATE_RULE);
					}
				}
				// A key that has no entry makes the `as string` lookups in PermissionTypeText and
				// PermissionStateText return null.
				return privateTypes;
			}
		}
		
		protected static Hashtable states
		{
			get
			{
				lock(privateStates)
				{
					if(privateStates.Count == 0)
					{
						// GRANTWGRANT and GRANT both map to the text "GRANT". The
						// with-grant-option case is therefore told apart by explicit checks on
						// permissionState elsewhere, not by this text.
						privateStates.Add(SqlPermissionState.GRANTWGRANT, SqlPermissionStateText.GRANTWGRANT);
						privateStates.Add(SqlPermissionState.GRANT, SqlPermissionStateText.GRANT);
						privateStates.Add(SqlPermissionState.DENY, SqlPermissionStateText.DENY);
					}
				}
				return privateStates;
			}
		}
		#endregion

        #region methods

        /// <summary>
        /// Unique collection key for this object
        /// </summary>
        public virtual object CollectionKey
        {
            get
            {
                // With parent T, type SELECT, state GRANT and user u1, the key is
                // "T.1.SELECT.GRANT.u1.0". The last field becomes 1 for GRANTWGRANT, because its
                // state text alone would be the same as for GRANT. A null Parent puts "DATABASE"
                // in the first position.
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}.{5}",
                    (Parent != null ? Parent.Name : "DATABASE"),
                    1,
                    PermissionTypeText,
                    PermissionStateText,
                    UserName,
                    (permissionState == SqlPermissionState.GRANTWGRANT ? 1 : 0));
            }
        }

        ///<summary>
        /// Collection key string for 1:N relation [SqlPermissions] - [SqlColumns]
        ///</summary>
        public virtual string CollectionKeyString
        {
            get
            {
                // Unlike CollectionKey, this dereferences Parent.Name directly, so it needs a
                // parent object.
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}",
                    PermissionTypeText,
                    PermissionStateText,
                    UserName,
                    Parent.Name);
            }
        }

        /// <summary>
        /// Permission state text
        /// </summary>
        public virtual string PermissionStateText
        {
            get
            {
                return states[permissionState] as string;
            }
        }

        /// <summary>
        /// Permission type text
        /// </summary>
        public virtual string PermissionTypeText
        {
            get
            {
                return types[permissionType] as string;
            }
        }

		/// <summary>
		/// String list of columns to which the permission type applies. 
		/// Only retrieved for columns with SELECT or UPDATE permissions.
		/// </summary>
		public virtual string ColumnsList
		{
			get
			{
				// Every byte of a non-empty map is considered, so columns whose bits are set are
				// listed even when the first byte is zero.
				if (ColumnsBitMap != null && ColumnsBitMap.Length > 0)
				{
					StringBuilder str = new StringBuilder();
					// Columns can be resolved only when the parent implements ISecuredObject. For
					// any other parent the result is an empty string, even if bits are set.
					ISecuredObject secObj = Parent as ISecuredObject;
                    if (secObj != null)
                    {
                        foreach (ITopObjectColumn col in secObj.Columns)
                        {
                            // Each parent column's ColumnId is used as a bit index into the map.
                            // Columns whose ids lie beyond the map are simply skipped.
                            if (CheckBit(col.ColumnId))
                            {
                                if (str.Length > 0)
                                {
                                    str.Append(", ");
                                }
                                str.Append(Formater.SquareQuoted(col.Name));
                            }
                        }
                    }
					if (str.Length > 0)
					{
						return str.ToString();
					}
				}
				return string.Empty;
			}
		}

        #endregion

        #region standart methods
       
        /// <summary>
        /// Creates statement to check whether object exists. 
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                string parentId;
                if (Parent != null)
                {
                    // For an object-level permission the row is matched on the parent's object id.
                    // A database-level permission, with no parent, matches id 0.
                    parentId = string.Format(CultureInfo.InvariantCulture, "OBJECT_ID(N{0})",
                        Formater.SqlQuoted(Parent.QualifiedName));
                }
                else
                {
                    parentId = "0";
                }

                // The action and protecttype columns are compared with the numeric type and state
                // codes. A code of -1 never appears here, because the getters substitute the enum
                // value.
                return string.Format("EXISTS (SELECT * FROM dbo.sysprotects WHERE [uid]=USER_ID(N{0})" +
                                    " AND [id]={1} AND [action]={2} AND [protecttype]={3})",
                    Formater.SqlQuoted(UserName),
                    parentId,
                    PermissionTypeCode,
                    PermissionStateCode);
            }
        }

        /// <summary>
        /// Script create permission
        /// </summary>
        /// <param name="script">stream writer for script</param>
        /// <returns>true on success</returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // Permissions are skipped when IgnorePermissions is set, unless IgnoreOptions
            // overrides every ignore flag.
            if (Formater.Options.IgnorePermissions && !Formater.Options.IgnoreOptions)
            {
                return true;
            }

            ScriptCheckBeforeCreate(script);

            // Output shape: the state keyword and type keyword, an optional bracketed column list,
            // "ON" with the parent name, "TO" with the quoted user, then "WITH GRANT OPTION" for
            // GRANTWGRANT. An example is "GRANT SELECT ([a], [b]) ON <object> TO [u1]".
            script.Write("{0} {1}\r\n", PermissionStateText, PermissionTypeText);

            string list = ColumnsList;
            if (list.Length > 0)
            {
                script.Write("{0}({1}){2}", Formater.Tab, list, Formater.Cr);
            }

            if (Parent != null)
            {
                script.Write("{0}ON {1}\r\n", Formater.Tab, Parent.QualifiedName);
            }

            script.Write("{0}TO {1}", Formater.Tab, Formater.SquareQuoted(UserName));

            if (permissionState == SqlPermissionState.GRANTWGRANT)
            {
                script.Write("{1}{0}WITH GRANT OPTION{1}", Formater.Tab, Formater.Cr);
            }
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }

        /// <summary>
        /// Permission does not support alter.
        /// </summary>
        /// <param name="anotherObject">Object to compare with</param>
        /// <param name="script">Output stream</param>
        public override bool ScriptAlter(object anotherObject, System.IO.StreamWriter script)
        {
            return true;
        }

        /// <summary>
        /// Script drop permission
        /// </summary>
        /// <param name="script">stream writer for script</param>
        /// <returns>true on success</returns>
        public override bool ScriptDrop(System.IO.StreamWriter script)
        {
            if (Formater.Options.IgnorePermissions && !Formater.Options.IgnoreOptions)
            {
                return true;
            }

            ScriptCheckBeforeDrop(script);

            // REVOKE is written whatever the stored state is, so the same drop text serves grants
            // and denies alike.
            script.Write(string.Format(CultureInfo.InvariantCulture, "REVOKE {0}\r\n", PermissionTypeText));

            string list = ColumnsList;
            if (list.Length > 0)
            {
                script.Write("{0}({1}){2}", Formater.Tab, list, Formater.Cr);
            }

            if (Parent != null)
            {
                script.Write(string.Format(CultureInfo.InvariantCulture, "{0}ON {1}\r\n", Formater.Tab, Parent.QualifiedName));
            }
            script.Write(string.Format(CultureInfo.InvariantCulture, "{0}TO {1}", Formater.Tab, Formater.SquareQuoted(UserName)));

            // CASCADE is added only for GRANTWGRANT. It also removes the grants that the user
            // passed on to others.
            if (permissionState == SqlPermissionState.GRANTWGRANT)
            {
                script.Write("{0}{1}CASCADE", Formater.Tab, Formater.Cr);
            }
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Script drop all permissions for specified object
        /// </summary>
        /// <param name="script">stream writer for script</param>
        /// <returns>true on success</returns>
        public override bool ScriptDropAll(System.IO.StreamWriter script)
        {
            // Unlike ScriptCreate and ScriptDrop, IgnoreOptions does not override
            // IgnorePermissions here.
            if (Formater.Options.IgnorePermissions)
            {
                return true;
            }

            // The generated batch runs sp_executesql with a cursor over dbo.sysprotects for the
            // object and revokes all privileges from each user found. The object name is passed as
            // the @object parameter rather than spliced into the inner SQL. The doubled quotes are
            // needed because the inner SQL sits inside an N'...' literal. Parent must be non-null.
            string sql = Formater.GetPrintAndComment(Resources.SUMMARY_DROP_ALL_PERMISSIONS_FOR_OBJECT) +
"  EXEC sp_executesql N'\r\n" +
"  DECLARE @sql nvarchar(4000)\r\n" +
"  DECLARE CRPR CURSOR LOCAL FAST_FORWARD READ_ONLY FOR\r\n" +
"       SELECT DISTINCT ''REVOKE ALL PRIVILEGES ON ''+@object+'' TO ''+QUOTENAME(USER_NAME(uid))\r\n" +
"       FROM dbo.sysprotects\r\n" +
"       WHERE id=OBJECT_ID(@object)\r\n" +
"       AND USER_NAME(uid) IS NOT NULL\r\n" +
"  OPEN CRPR\r\n" +
"  FETCH CRPR INTO @sql\r\n" +
"  WHILE @@FETCH_STATUS=0\r\n" +
"  BEGIN \r\n" +
"      EXEC sp_executesql @sql\r\n" +
"      FETCH CRPR INTO @sql\r\n" +
"  END\r\n" +
"  CLOSE CRPR DEALLOCATE CRPR',N'@object nvarchar(261)',N" + Formater.SqlQuoted(Parent.QualifiedName);

            script.Write(sql);
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Create statement to check before drop.
        /// </summary>
        public override string CheckBeforeDropStatement
        {
            get
            {
                // Object-level permissions use the base check. Only database-level ones, with no
                // parent, build their own IF around ExistsStatement.
                if (Parent != null)
                {
                    return base.CheckBeforeDropStatement;
                }
                if (NeedCheckBeforeDrop)
                {
                    return string.Format(CultureInfo.InvariantCulture, "IF ({0})\r\n", ExistsStatement);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Created statement to check before drop.
        /// </summary>
        public override string CheckBeforeCreateStatement
        {
            get
            {
                if (Parent != null)
                {
                    return base.CheckBeforeCreateStatement;
                }
                // The test is negated for create, so the GRANT or DENY runs only when no matching
                // sysprotects row exists yet.
                if (NeedCheckBeforeCreate)
                {
                    return string.Format(CultureInfo.InvariantCulture, "IF NOT ({0})\r\n", ExistsStatement);
                }
                return string.Empty;
            }
        }

        #endregion
        #region static method CheckBit

        /// <summary>
        /// Indicates whether (actually) column with specific column id exists in columns bitmap.
        /// </summary>
        /// <param name="bitNumber">Bit number. real column identification.</param>
        /// <returns>true or false according to exists or not</returns>
        public bool CheckBit(int bitNumber)
        {
            // With bitNumber 10: byte 1, bit position 2, mask 0x04. The result is true only if
            // that bit is set in byte 1. A bit number past the end of the map gives false instead
            // of an index error.
            int byteNum = bitNumber / 8;
            if (byteNum >= columnsBitMap.Length) return false;
            int bitPos = bitNumber % 8;
            return (columnsBitMap[byteNum] & bits[bitPos]) == bits[bitPos];
        }

        private readonly byte[] bits = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };

        /// <summary>
        /// Sets bit in bit map
        /// </summary>
        /// <param name="bitNum">Bit number</param>
        /// <returns>True on success</returns>
        internal bool SetBit(int bitNum)
        {
            // The map is allocated on first use, one byte per parent column. Without a parent that
            // implements ISecuredObject, no map is created and the call returns false.
            if (columnsBitMap == null)
            {
                if (Parent == null)
                {
                    return false;
                }
                ISecuredObject parentSecureObject = Parent as ISecuredObject;
                if (parentSecureObject == null)
                {
                    return false;
                }
                columnsBitMap = new byte[parentSecureObject.Columns.Count];
            }
            // With bitNum 9: byte 1, mask 0x02. A byte index outside the map returns false, and
            // nothing is written.
            int bytePos = bitNum / 8;
            if (bytePos >= columnsBitMap.Length)
            {
                return false;
            }
            int bitPos = bitNum % 8;
            columnsBitMap[bytePos] |= bits[bitPos];
            return true;
        }

        #endregion
	}
}
