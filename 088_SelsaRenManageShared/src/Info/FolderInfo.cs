/*
 * Describes a named folder holding a list of servers, serialized through EncryptedSerializer and
 * ordered and compared by name. Sorting puts a folder named Snapshots after all others, while
 * equality and hashing use the exact Name string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Classes;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class FolderInfo : EncryptedSerializer<FolderInfo>, IComparable<FolderInfo>, IEquatable<FolderInfo>
    {
        #region Fields

        [DataMember(EmitDefaultValue = false)]
        public bool IsSnapShot { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<SqlServerInfo> Servers { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// A folder created without a name is called General.
        /// </summary>
        public FolderInfo(string folderName = "General")
        {
            Name = folderName;
        }

        #endregion

        #region Methods

        public int CompareTo(FolderInfo other)
        {
            // A folder named Snapshots, in any letter case, sorts after every other: comparing
            // Snapshots with Alpha gives 1, and Alpha with SNAPSHOTS gives -1.
            if (IsOthers(Name)) return 1;
            if (IsOthers(other.Name)) return -1;

            // Other names order by ordinal comparison ignoring case, so general and General
            // compare as 0 even though Equals treats them as different.
            return string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Name;
        }

        static bool IsOthers(string str)
        {
            return string.Compare(str, "Snapshots", StringComparison.OrdinalIgnoreCase)==0;
        }

        public bool Equals(FolderInfo other)
        {
            if (other == null) return false;

            if (ReferenceEquals(this, other)) return true;

            return Name == other.Name;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (ReferenceEquals(this, obj)) return true;

            // An object of a different runtime type, including a subclass, is never equal.
            if (obj.GetType() != GetType()) return false;
            
            return Equals((FolderInfo) obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same Name that Equals compares, with a null Name hashing to 0, so equal
            // folders get equal hash codes.
            return Name != null ? Name.GetHashCode() : 0;
        }

        #endregion
    }
}
