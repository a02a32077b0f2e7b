/*
 * Holds the metadata of one table column as read-only properties over private fields: owner table
 * id, position, name, type ids, length, precision, scale, collation and flags. Type derives the
 * reported DatabaseFieldType from the system and user type ids. The blob helpers sort a type into
 * old-style large types (Image, Text, NText) or new-style ones (NVarChar, VarChar, VarBinary,
 * Xml). The only constructor is private and sets neutral defaults, and the one instance built here
 * is shared through NullColumn.
 */
using System;
using SelsaRen.Common;
using System.Data.SqlTypes;

namespace SelsaRen.Engine
{
    [Serializable]
    public sealed class Column : IColumn
    {
        private int m_tableId;
        private int m_id;
        private string m_name;
        private string m_sqlServerTypeDeclaration;
        private string m_fullTypeDeclaration;
        private int m_xusertype;
        private int m_length;
        private int m_minLength;
        private int m_xoffset;
        private int m_nullbit;
        private int m_collationid;
        private short m_bitpos;
        private byte m_xtype;
        private byte m_xprec;
        private byte m_xscale;
        private byte m_typestat;
        private bool m_isVariable;
        private bool m_isBlob;
        private bool m_isIdentity;
        private bool m_isNullable;
        private bool m_isSparse;
        private bool m_isFileStream;
        private bool m_isUniqueifier;
        private bool m_isDropped;
        private bool m_isComputed;
        private bool m_isPartOfPrimaryKey;
        private bool m_isPartOfClusteredIndex;

        public int TableOwnerId
        {
            get { return m_tableId; }
        }
        public int Id
        {
            get { return m_id; }
        }
        public string Name
        {
            get { return m_name; }
        }
        public string SqlServerTypeDeclaration
        {
            get { return m_sqlServerTypeDeclaration; }
        }
        public string FullTypeDeclaration
        {
            get { return m_fullTypeDeclaration; }
        }
        /// <summary>
        /// Example: when both ids are equal, the first test fails and the system type is returned.
        /// When the user id differs but is not a defined enum value, the system type is also
        /// returned.
        /// </summary>
        public DatabaseFieldType Type
        {
            get
            {
                // A user type id that differs from the system type id takes precedence where it
                // names a DatabaseFieldType (sysname, the CLR system types); alias types report
                // their base DatabaseFieldType.
                return m_xtype != m_xusertype && Enum.IsDefined(typeof(DatabaseFieldType), m_xusertype)
                    ? (DatabaseFieldType)m_xusertype
                    : (DatabaseFieldType)m_xtype;
            }
        }
        public int TypeId
        {
            get { return m_xtype; }
        }
        public int UserTypeId
        {
            get { return m_xusertype; }
        }
        public int Length
        {
            get { return m_length; }
        }
        public int MinLength
        {
            get { return m_minLength; }
        }
        /// <summary>
        /// Precision and Scale widen byte fields, so both lie in 0 to 255.
        /// </summary>
        public int Precision
        {
            get { return m_xprec; }
        }
        public int Scale
        {
            get { return m_xscale; }
        }
        public int CollationId
        {
            get { return m_collationid; }
        }
        /// <summary>
        /// Not stored in the column: each read looks up the name for m_collationid through the
        /// SystemProperties singleton.
        /// </summary>
        public string CollationName
        {
            get { return SystemProperties.Instance().GetCollationName(m_collationid); }
        }
        public bool IsPartOfPrimaryKey
        {
            get { return m_isPartOfPrimaryKey; }
        }
        public bool IsPartOfClusteredIndex
        {
            get { return m_isPartOfClusteredIndex; }
        }
        public bool IsFileStream
        {
            get { return m_isFileStream; }
        }
        public bool IsComputed
        {
            get { return m_isComputed; }
        }
        /// <summary>
        /// Every field starts at zero, false or the NULL_STRING text, except m_isNullable, which
        /// starts true. The default column therefore reports itself nullable, not an identity, and
        /// outside any key.
        /// </summary>
        private Column()
        {
            m_tableId = 0;
            m_id = 0;
            m_name = EngineUtility.NULL_STRING;
            m_sqlServerTypeDeclaration = EngineUtility.NULL_STRING;
            m_fullTypeDeclaration = EngineUtility.NULL_STRING;
            m_xusertype = 0;
            m_length = 0;
            m_minLength = 0;
            m_xoffset = 0;
            m_nullbit = 0;
            m_collationid = 0;
            m_bitpos = 0;
            m_xtype = 0;
            m_xprec = 0;
            m_xscale = 0;
            m_typestat = 0;
            m_isVariable = false;
            m_isBlob = false;
            m_isIdentity = false;
            m_isNullable = true;
            m_isSparse = false;
            m_isFileStream = false;
            m_isUniqueifier = false;
            m_isDropped = false;
            m_isComputed = false;
            m_isPartOfPrimaryKey = false;
            m_isPartOfClusteredIndex = false;
        }
        /// <summary>
        /// Returns the same shared instance on every call, so callers can compare against it by
        /// reference.
        /// </summary>
        public static Column NullColumn
        {
            get { return s_nullColumn; }
        }
        public bool IsNullable
        {
            get { return m_isNullable; }
        }
        public bool IsIdentity
        {
            get { return m_isIdentity; }
        }
        /// <summary>
        /// Goes through the Type property, so a user type id that names a DatabaseFieldType is what
        /// gets classified, not the raw system type.
        /// </summary>
        public bool IsOldBlobType()
        {
            return IsOldBlobType(Type);
        }
        /// <summary>
        /// Any type other than these three returns false.
        /// </summary>
        public static bool IsOldBlobType(DatabaseFieldType type)
        {
            switch (type)
            {
                case DatabaseFieldType.Image:
                case DatabaseFieldType.Text:
                case DatabaseFieldType.NText:
                    return true;
            }
            return false;
        }
        public bool IsNewBlobType()
        {
            return IsNewBlobType(Type);
        }
        /// <summary>
        /// Only the type is checked, not Length, so a short varchar column counts as a new blob
        /// type just like a long one.
        /// </summary>
        public static bool IsNewBlobType(DatabaseFieldType type)
        {
            switch (type)
            {
                case DatabaseFieldType.NVarChar:
                case DatabaseFieldType.VarChar:
                case DatabaseFieldType.VarBinary:
                case DatabaseFieldType.Xml:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Created by the static initializer when the type is first used, before NullColumn can be
        /// read.
        /// </summary>
        private static Column s_nullColumn = new Column();
    }
}
