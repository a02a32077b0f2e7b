/*
 * Represents a set of SQL object kinds as a 128-bit BitArray with one bit per kind, so kinds can
 * be combined and intersected like flag-enum values past the 64-bit limit. Named kinds are built
 * once as static fields: the first 64 come from a ulong mask through FromFlag, and the later ones
 * are set by bit index through FromIdx. The grouped sets at the end are unions of those kinds. The
 * |, & and Not members copy before combining, so they leave their operands, including the shared
 * static instances, unchanged. Equality and hashing both walk the bits, so instances with the same
 * bits compare equal and hash alike.
 */
using System.Collections;
using System.Reflection;

namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{

    /// <summary>
    /// Type of SQL object
    /// Each kind of object is assigned its exact bit
    /// and operator semantics (|, &amp;) are kept for easier and lighter set operations - we practically get
    /// a Set over enum type
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)] 
    internal class SqlTypes
    {
        /// <summary>
        /// Max size of BitArray
        /// </summary>
        private const int MAX_VAlUE = 128;

        /// <summary>
        /// For assigning flags to BitArray
        /// </summary>
        private static SqlTypes FromFlag(ulong flag)
        {
            // The new instance starts with all 128 bits false, so only the bits present in the
            // mask end up set.
            SqlTypes ret = new SqlTypes();
            ulong j = 1;
            // A ulong can only fill bits 0 to 63; kinds above that are created with FromIdx
            // instead.
            for (int i = 0; i < 64; i++)
            {
                // j walks the powers of two, so the loop index is the bit's position; for example,
                // 0x10 matches when i is 4, which sets bit 4 (Role).
                if ((j & flag) != 0)
                    ret.m_data[i] = true;
                j <<= 1;
            }
            return ret;
        }

        private static SqlTypes FromFlag(SqlTypes flag)
        {
            // Copying the BitArray means the result shares no storage with the argument, so later
            // changes to one do not affect the other.
            return new SqlTypes() { m_data = new BitArray(flag.m_data) };
        }

        /// <summary>
        /// For setting one bit in BitArray
        /// </summary>
        private static SqlTypes FromIdx(int idx)
        {
            // The initializer indexes into the 128-bit array already created by the field
            // initializer; an idx outside 0 to 127 makes BitArray throw
            // ArgumentOutOfRangeException.
            return new SqlTypes() { m_data = { [idx] = true } };
        }

        public static bool operator ==(SqlTypes a, SqlTypes b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Every instance built in this class holds 128 bits, so indexing b with a's length
            // stays in range.
            for (int i = 0; i < a.m_data.Length; i++)
            {
                if (a.m_data[i] != b.m_data[i])
                    return false;
            }
            return true;
        }

        public override bool Equals(System.Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Any object that is not a SqlTypes becomes null here and is reported as unequal.
            SqlTypes other = obj as SqlTypes;
            if (other as object == null)
            {
                return false;
            }

            return this == other;
        }

        public SqlTypes Not()
        {
            // BitArray.Not flips bits in place, so the copy keeps this instance, which may be a
            // shared static, unchanged.
            SqlTypes ret = new SqlTypes() { m_data = new BitArray(m_data) };
            ret.m_data = ret.m_data.Not();
            return ret;
        }

        public static bool operator !=(SqlTypes a, SqlTypes b)
        {
            return !(a == b);
        }

        public static SqlTypes operator |(SqlTypes a, SqlTypes b)
        {
            // A null operand yields null instead of throwing; passing that result to
            // FromFlag(SqlTypes) would then fail when it reads flag.m_data.
            if (((object)a == null) || ((object)b == null))
            {
                return null;
            }
            // BitArray.Or modifies the array it is called on, so a's bits are copied first and the
            // result is a new set holding the union.
            SqlTypes ret = new SqlTypes() { m_data = new BitArray(a.m_data) };
            ret.m_data = ret.m_data.Or(b.m_data);
            return ret;
        }

        public static SqlTypes operator &(SqlTypes a, SqlTypes b)
        {
            if (((object)a == null) || ((object)b == null))
            {
                return null;
            }
            // Copies a for the same reason as in |, because BitArray.And also works in place; the
            // result holds only the bits set in both operands.
            SqlTypes ret = new SqlTypes() { m_data = new BitArray(a.m_data) };
            ret.m_data = ret.m_data.And(b.m_data);
            return ret;
        }

        public static bool operator >(SqlTypes a, int val)
        {
            if ((object)a == null)
                return false;
            // Only a comparison with zero is supported, and it means "has at least one bit set":
            // (Index & Constraint) > 0 is true, while (Table & Constraint) > 0 is false.
            if (val == 0)
                return a != Null;
            else
                throw new System.NotSupportedException();
        }

        public static bool operator <(SqlTypes a, int val)
        {
            if ((object)a == null)
                return false;
            // Any non-null set throws here; only a null left operand returns false.
            throw new System.NotSupportedException();
        }

        public override int GetHashCode()
        {
            int hash = 0;
            // Two sets with equal bits go through the same steps, so the hash agrees with ==; for
            // example, Function | Table (bits 0 and 2) gives 0*31+1 = 1, then 1*31+3 = 34.
            for (int i = 0; i < m_data.Length; i++)
            {
                if (m_data[i])
                    hash = hash * 31 + i + 1;
            }
            return hash;
        }

        /// <summary>
        /// Fixed at 128 bits for every instance, which the bitwise operators rely on because
        /// BitArray.And and Or need arrays of equal length.
        /// </summary>
        private BitArray m_data = new BitArray(MAX_VAlUE);

        /// <summary>
        /// Null holds no bits, and operator &gt; compares against it to decide whether a set is
        /// non-empty.
        /// </summary>
        public static SqlTypes Null = FromFlag(0x0);

        /// <summary>
        /// Each kind takes exactly one bit: the mask's bit position becomes the BitArray index, so
        /// 0x1 is bit 0 and 0x8 is bit 3.
        /// </summary>
        public static SqlTypes Function = FromFlag(0x1);
        public static SqlTypes View = FromFlag(0x2);
        public static SqlTypes Table = FromFlag(0x4);
        public static SqlTypes Procedure = FromFlag(0x8);
        public static SqlTypes Role = FromFlag(0x10);
        public static SqlTypes Default = FromFlag(0x20);
        public static SqlTypes Rule = FromFlag(0x40);
        public static SqlTypes Trigger = FromFlag(0x80);
        public static SqlTypes AppRole = FromFlag(0x100);
        public static SqlTypes DataType = FromFlag(0x200);
        public static SqlTypes User = FromFlag(0x400);
        public static SqlTypes Schema = FromFlag(0x800);
        public static SqlTypes XmlSchemaCollection = FromFlag(0x1000);
        public static SqlTypes FulltextCatalog = FromFlag(0x2000);
        public static SqlTypes Synonym = FromFlag(0x4000);
        public static SqlTypes Credential = FromFlag(0x8000);

        public static SqlTypes DdlTrigger = FromFlag(0x10000);
        public static SqlTypes PartitionFunction = FromFlag(0x20000);
        public static SqlTypes PartitionScheme = FromFlag(0x40000);
        public static SqlTypes Service = FromFlag(0x80000);
        public static SqlTypes Route = FromFlag(0x100000);
        public static SqlTypes Queue = FromFlag(0x200000);
        public static SqlTypes MessageType = FromFlag(0x400000);
        public static SqlTypes Contract = FromFlag(0x800000);
        public static SqlTypes Assembly = FromFlag(0x1000000);
        public static SqlTypes FileGroup = FromFlag(0x2000000);
        public static SqlTypes Certificate = FromFlag(0x4000000);
        public static SqlTypes EventNotification = FromFlag(0x8000000);
        public static SqlTypes RemoteServiceBinding = FromFlag(0x10000000);
        public static SqlTypes SymmetricKey = FromFlag(0x20000000);
        public static SqlTypes AsymmetricKey = FromFlag(0x40000000);

        public static SqlTypes Endpoint = FromFlag(0x80000000);
        /// <summary>
        /// 0x100000000 is bit 32, the first mask that needs more than 32 bits.
        /// </summary>
        public static SqlTypes FulltextStopList = FromFlag(0x100000000);

        /// <summary>
        /// Masks need not appear in bit order: this one is bit 36, while the next two are bits 34
        /// and 35.
        /// </summary>
        public static SqlTypes TableType = FromFlag(0x1000000000);
        public static SqlTypes Partition = FromFlag(0x400000000);
        public static SqlTypes TableColumn = FromFlag(0x800000000);
        public static SqlTypes CheckConstraint = FromFlag(0x2000000000);
        public static SqlTypes DefaultConstraint = FromFlag(0x4000000000);
        public static SqlTypes Index = FromFlag(0x8000000000);
        public static SqlTypes IndexColumn = FromFlag(0x10000000000);
        public static SqlTypes XmlIndex = FromFlag(0x20000000000);

        public static SqlTypes ForeignKey = FromFlag(0x40000000000);
        public static SqlTypes ForeignKeyColumn = FromFlag(0x80000000000);
        public static SqlTypes Statistics = FromFlag(0x100000000000);
        public static SqlTypes Parameter = FromFlag(0x200000000000);
        public static SqlTypes OrderColumn = FromFlag(0x400000000000);
        public static SqlTypes TriggerEvent = FromFlag(0x800000000000);
        public static SqlTypes FulltextIndex = FromFlag(0x1000000000000);
        public static SqlTypes FulltextIndexColumn = FromFlag(0x2000000000000);

        public static SqlTypes ExProperty = FromFlag(0x4000000000000); // support old sql 2000 props
        public static SqlTypes FulltextStopWord = FromFlag(0x8000000000000);

        public static SqlTypes ContractsMessageUsage = FromFlag(0x10000000000000);
        public static SqlTypes PartitionColumn = FromFlag(0x20000000000000);
        public static SqlTypes Permission = FromFlag(0x40000000000000);
        public static SqlTypes ServiceContractsUsage = FromFlag(0x80000000000000);

        public static SqlTypes EventTypesForNotification = FromFlag(0x100000000000000);
        public static SqlTypes RoleMember = FromFlag(0x200000000000000);
        public static SqlTypes NumberedProcedure = FromFlag(0x400000000000000);
        public static SqlTypes AssemblyFile = FromFlag(0x800000000000000);

        public static SqlTypes CdcTable = FromFlag(0x1000000000000000);
        public static SqlTypes CdcColumn= FromFlag(0x2000000000000000);
        public static SqlTypes Sequence= FromFlag(0x4000000000000000);
        /// <summary>
        /// 0x8000000000000000 is bit 63, the highest bit a ulong mask can reach.
        /// </summary>
        public static SqlTypes SearchPropertyList = FromFlag(0x8000000000000000);
        /// <summary>
        /// Bits 64 and up cannot be written as a ulong mask, so they are set directly by index.
        /// </summary>
        public static SqlTypes SearchProperty = FromIdx(64);
        public static SqlTypes ExternalDataSource = FromIdx(65);
        public static SqlTypes ExternalFileFormat = FromIdx(66);


        // mixed flags
        public static SqlTypes SchemedObject =
            FromFlag(Function | View | Table | Procedure | Default | Rule | Trigger | DataType |
                    XmlSchemaCollection | Synonym | DdlTrigger | Queue | Sequence);
        /// <summary>
        /// Static field initializers run in textual order, so these groups have to stay below the
        /// kinds they combine; an operand read before it is assigned is null, | then returns null,
        /// and FromFlag(SqlTypes) throws.
        /// </summary>
        public static SqlTypes Object =
            FromFlag(Function | View | Table | Procedure | Default | Rule | Trigger | Synonym | DdlTrigger |
                    CheckConstraint | DefaultConstraint | ForeignKey | TableType | Queue | Sequence);
        /// <summary>
        /// Like every group here, it is one set holding each listed kind's bit, so intersecting it
        /// with a single kind and testing &gt; 0 checks membership.
        /// </summary>
        public static SqlTypes UniqueIdGroup1 =
            FromFlag(Schema | Service | Queue | DdlTrigger | EventNotification | Function);
        /// <summary>
        /// Collects the three principal kinds: Role, AppRole and User.
        /// </summary>
        public static SqlTypes Principal =
            FromFlag(Role | AppRole | User);
        /// <summary>
        /// Holds the PartitionScheme and FileGroup bits.
        /// </summary>
        public static SqlTypes DataSpace =
            FromFlag(PartitionScheme | FileGroup);
        public static SqlTypes UniqueNameObject =
            FromFlag(Assembly | AsymmetricKey | Certificate | Contract | Credential | DataType | Endpoint | EventNotification |
                     FulltextCatalog | FulltextStopList | MessageType | PartitionFunction | RemoteServiceBinding | Route | Schema | Service |
                     SymmetricKey | Synonym | XmlSchemaCollection);

        // list all objects which have a parent object (like a table for a column or index)
        public static SqlTypes SubObjectParentName =
            FromFlag(FulltextIndex | Index | Statistics);


        // list all objects which have a ignore dups
        public static SqlTypes IgnoreDuplicateObjects =
            FromFlag(FulltextIndexColumn | IndexColumn | ForeignKeyColumn | Partition);

        // gather all constraints
        public static SqlTypes Constraint = FromFlag(Index | CheckConstraint | DefaultConstraint | ForeignKey);
    }
}
