/*
 * Represents sets of SQL object kinds as 128-bit sets, where each named kind holds one bit and the
 * broader categories are unions of those bits. Single kinds are built from a ulong flag by
 * FromFlag (bits 0 to 63) or from a bit index by FromIdx (64 and up). Categories are copied from
 * the result of the | operator. The &, | and Not operations build new instances rather than
 * altering their operands, so combining the shared static fields leaves them unchanged. Equality
 * and hashing look only at which bits are set, and > 0 tests whether any bit is set.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
    using System;
    using System.Collections;
    using System.Reflection;

    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal class SqlTypes
    {
        /// <summary>
        /// Bit capacity of every instance: room for the 64 ulong-based kinds plus the index-based
        /// kinds from 64 upward.
        /// </summary>
        private const int MAX_VAlUE = 128;

        /// <summary>
        /// FromFlag(0) sets no bit, so Null is the empty set, the one value that &gt; 0 reports as
        /// false.
        /// </summary>
        public static SqlTypes Null                     = FromFlag(0);
        public static SqlTypes Function                 = FromFlag(1);
        public static SqlTypes View                     = FromFlag(2);
        public static SqlTypes Table                    = FromFlag(4);
        public static SqlTypes Procedure                = FromFlag(8);
        public static SqlTypes Role                     = FromFlag(16);
        public static SqlTypes Default                  = FromFlag(32);
        public static SqlTypes Rule                     = FromFlag(64);
        public static SqlTypes Trigger                  = FromFlag(128);
        public static SqlTypes AppRole                  = FromFlag(256);
        public static SqlTypes DataType                 = FromFlag(512);
        public static SqlTypes User                     = FromFlag(1024);
        public static SqlTypes Schema                   = FromFlag(2048);
        public static SqlTypes XmlSchemaCollection      = FromFlag(4096);
        public static SqlTypes FulltextCatalog          = FromFlag(8192);
        public static SqlTypes Synonym                  = FromFlag(16384);
        public static SqlTypes Credential               = FromFlag(32768);
        public static SqlTypes DdlTrigger               = FromFlag(65536);
        public static SqlTypes PartitionFunction        = FromFlag(131072);
        public static SqlTypes PartitionScheme          = FromFlag(262144);
        public static SqlTypes Service                  = FromFlag(524288);
        public static SqlTypes Route                    = FromFlag(1048576);
        public static SqlTypes Queue                    = FromFlag(2097152);
        public static SqlTypes MessageType              = FromFlag(4194304);
        public static SqlTypes Contract                 = FromFlag(8388608);
        public static SqlTypes Assembly                 = FromFlag(16777216);
        public static SqlTypes FileGroup                = FromFlag(33554432);
        public static SqlTypes Certificate              = FromFlag(67108864);
        public static SqlTypes EventNotification        = FromFlag(134217728);
        public static SqlTypes RemoteServiceBinding     = FromFlag(268435456);
        public static SqlTypes SymmetricKey             = FromFlag(536870912);
        public static SqlTypes AsymmetricKey            = FromFlag(1073741824);
        public static SqlTypes Endpoint                 = FromFlag(2147483648);
        public static SqlTypes FulltextStopList         = FromFlag(4294967296);
        public static SqlTypes TableType                = FromFlag(68719476736);
        public static SqlTypes Partition                = FromFlag(17179869184);
        public static SqlTypes TableColumn              = FromFlag(34359738368);
        public static SqlTypes CheckConstraint          = FromFlag(137438953472);
        public static SqlTypes DefaultConstraint        = FromFlag(274877906944);
        public static SqlTypes Index                    = FromFlag(549755813888);
        public static SqlTypes IndexColumn              = FromFlag(1099511627776);
        public static SqlTypes XmlIndex                 = FromFlag(2199023255552);
        public static SqlTypes ForeignKey               = FromFlag(4398046511104);
        public static SqlTypes ForeignKeyColumn         = FromFlag(8796093022208);
        public static SqlTypes Statistics               = FromFlag(17592186044416);
        public static SqlTypes Parameter                = FromFlag(35184372088832);
        public static SqlTypes OrderColumn              = FromFlag(70368744177664);
        public static SqlTypes TriggerEvent             = FromFlag(140737488355328);
        public static SqlTypes FulltextIndex            = FromFlag(281474976710656);
        public static SqlTypes FulltextIndexColumn      = FromFlag(562949953421312);
        public static SqlTypes ExProperty               = FromFlag(1125899906842624);
        public static SqlTypes FulltextStopWord         = FromFlag(2251799813685248);
        public static SqlTypes ContractsMessageUsage    = FromFlag(4503599627370496);
        public static SqlTypes PartitionColumn          = FromFlag(9007199254740992);
        public static SqlTypes Permission               = FromFlag(18014398509481984);
        public static SqlTypes ServiceContractsUsage    = FromFlag(36028797018963968);
        public static SqlTypes EventTypesForNotification = FromFlag(72057594037927936);
        public static SqlTypes RoleMember               = FromFlag(144115188075855872);
        public static SqlTypes NumberedProcedure        = FromFlag(288230376151711744);
        public static SqlTypes AssemblyFile             = FromFlag(576460752303423488);
        public static SqlTypes CdcTable                 = FromFlag(1152921504606846976);
        public static SqlTypes CdcColumn                = FromFlag(2305843009213693952);
        public static SqlTypes Sequence                 = FromFlag(4611686018427387904);
        public static SqlTypes SearchPropertyList       = FromFlag(9223372036854775808);
        /// <summary>
        /// Kinds past bit 63 can't be expressed as a ulong, so they are set by index; FromIdx(64)
        /// marks the first bit beyond the flag range.
        /// </summary>
        public static SqlTypes SearchProperty           = FromIdx(64);
        public static SqlTypes ExternalDataSource       = FromIdx(65);
        public static SqlTypes ExternalFileFormat       = FromIdx(66);

        /// <summary>
        /// Categories are unions built with the | operator and then copied by the SqlTypes overload
        /// of FromFlag. Static fields initialize in textual order, so each category must be
        /// declared after the kinds it combines. Referenced too early, a kind would still be null,
        /// | would return null, and FromFlag would fail dereferencing it.
        /// </summary>
        public static SqlTypes SchemedObject
            = FromFlag(Function | View | Table | Procedure | Default | Rule |
                       Trigger | DataType | XmlSchemaCollection | Synonym | DdlTrigger | Queue | Sequence);

        public static SqlTypes Object
            = FromFlag(Function | View | Table | Procedure | Default | Rule |
                       Trigger | Synonym | DdlTrigger | CheckConstraint | DefaultConstraint |
                       ForeignKey | TableType | Queue | Sequence);

        public static SqlTypes UniqueIdGroup1
            = FromFlag(Schema | Service | Queue | DdlTrigger | EventNotification | Function);

        public static SqlTypes Principal
            = FromFlag(Role | AppRole | User);

        public static SqlTypes DataSpace
            = FromFlag(PartitionScheme | FileGroup);

        public static SqlTypes UniqueNameObject
            = FromFlag(Assembly | AsymmetricKey | Certificate | Contract |
                       Credential | DataType | Endpoint | EventNotification |
                       FulltextCatalog | FulltextStopList | MessageType |
                       PartitionFunction | RemoteServiceBinding | Route | Schema |
                       Service | SymmetricKey | Synonym | XmlSchemaCollection);

        public static SqlTypes SubObjectParentName
            = FromFlag(FulltextIndex | Index | Statistics);

        public static SqlTypes IgnoreDuplicateObjects
            = FromFlag(FulltextIndexColumn | IndexColumn | ForeignKeyColumn | Partition);

        public static SqlTypes Constraint
            = FromFlag(Index | CheckConstraint | DefaultConstraint | ForeignKey);

        #region private members

        /// <summary>
        /// Every instance starts with MAX_VAlUE bits, all false, and the copies made by the
        /// operators keep that length. The bitwise BitArray operations and the loop in == rely on
        /// both sides having this same length.
        /// </summary>
        private BitArray m_data = new BitArray(MAX_VAlUE); 

        #endregion

        #region  overrides

        public override bool Equals( object obj )
        {
            if( obj == null )
                return false;
            // Casting to object avoids the overloaded == while checking the cast; the bit
            // comparison itself is left to ==.
            var sqlTypes = obj as SqlTypes;
            if( (object)sqlTypes == null )
                return false;
            return (this==sqlTypes);
        }

        public override int GetHashCode()
        {
            // Mixes in the index of each set bit, so sets equal under == hash alike. For Table,
            // only bit 2 is set, giving 17 * 31 + 2 = 529.
            int hash = 17;
            for( int i = 0; i < m_data.Length; i++ )
            {
                if( m_data[i] )
                    hash = unchecked( hash * 31 + i );
            }
            return hash;
        }

        public SqlTypes Not()
        {
            // BitArray.Not flips in place, so the bits are copied first to leave this instance
            // unchanged. All 128 bits flip, including those no named kind uses, so Null.Not() sets
            // every bit.
            var st = new SqlTypes
                       {
                           m_data = new BitArray(m_data)
                       };
            st.m_data = st.m_data.Not();
            return st;
        }

        #endregion

        #region static members

        public static SqlTypes operator &( SqlTypes a, SqlTypes b )
        {
            // A null operand yields null rather than an exception.
            if( (object) a == null || (object) b == null )
                return null;
            // BitArray.And modifies its target, so a copy of a's bits takes the result and the
            // shared static sets stay intact. For example, Object & Constraint leaves only the
            // CheckConstraint, DefaultConstraint and ForeignKey bits, since Object lacks Index.
            var st = new SqlTypes
            {
                m_data = new BitArray( a.m_data )
            };
            st.m_data = st.m_data.And( b.m_data );
            return st;
        }

        public static SqlTypes operator |( SqlTypes a, SqlTypes b )
        {
            if( (object) a == null || (object) b == null )
                return null;
            // As with &, a's bits are copied before Or so neither operand changes; Table | View
            // sets bits 2 and 1.
            var st = new SqlTypes
            {
                m_data = new BitArray( a.m_data )
            };
            st.m_data = st.m_data.Or( b.m_data );
            return st;
        }

        public static bool operator ==( SqlTypes a, SqlTypes b )
        {
            // The object casts keep these checks from recursing into this operator. Two nulls or
            // the same instance compare equal, while exactly one null does not.
            if( (object) a == (object) b )
                return true;
            if( (object) a == null || (object) b == null )
                return false;
            // Walks a's full length, which matches b's because every instance holds MAX_VAlUE
            // bits.
            for( int i = 0; i < a.m_data.Length; i++ )
            {
                if( a.m_data[i] != b.m_data[i] )
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Only comparison with 0 is supported, meaning "has any bit set": Table &gt; 0 is true and
        /// Null &gt; 0 is false. A null a gives false, and any other val throws.
        /// </summary>
        public static bool operator>(SqlTypes a, int val)
        {
            if (a == null)
                return false;
            if( val == 0 )
                return (a != SqlTypes.Null);
            throw new NotSupportedException();
        }

        public static bool operator !=(SqlTypes a, SqlTypes b)
        {
            return !(a==b);
        }

        /// <summary>
        /// No ordering is defined: apart from a null a, which gives false, every call throws.
        /// </summary>
        public static bool operator<(SqlTypes a, int val)
        {
            if (a == null)
                return false;
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Copies each bit i of the ulong to bit i of the set, covering the 64 low bits. A flag of
        /// 12 sets bits 2 and 3, the same set as Table | Procedure.
        /// </summary>
        private static SqlTypes FromFlag(ulong flag)
        {
            var sqlTypes = new SqlTypes();
            ulong mask = 1;
            for (int i = 0; i < sizeof( ulong ) * 8; i++)
            {
                if( (mask & flag) != 0 )
                    sqlTypes.m_data[i] = true;
                mask = mask << 1;
            }
            return sqlTypes;
        }

        /// <summary>
        /// Copies the bits of an existing set so that each category field owns its own BitArray;
        /// flag must not be null, since its bits are read directly.
        /// </summary>
        private static SqlTypes FromFlag(SqlTypes flag)
        {
            var sqlTypes = new SqlTypes
                       {
                           m_data = new BitArray( flag.m_data )
                       };
            return sqlTypes;
        }

        private static SqlTypes FromIdx(int idx)
        {
            // The nested initializer sets one bit through the indexer of the BitArray created by
            // the field initializer rather than replacing it. idx must lie between 0 and MAX_VAlUE
            // - 1.
            var sqlTypes = new SqlTypes
                       {
                           m_data =
                           {
                               [idx] = true
                           }
                       };
            return sqlTypes;
        }
    }
}
