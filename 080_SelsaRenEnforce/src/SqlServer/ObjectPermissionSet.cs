using System;
using System.Linq;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Defines a set of object-related permissions.
    /// </summary>
    public sealed class ObjectPermissionSet : PermissionSetBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectPermissionSet"/> class.
        /// </summary>
        public ObjectPermissionSet()
            : base(Enum.GetValues(typeof(ObjectPermissionSetValue)).Length)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectPermissionSet"/> from a specified <see cref="ObjectPermission"/> value.
        /// </summary>
        /// <param name="permission">An <see cref="ObjectPermission"/> value.</param>
        public ObjectPermissionSet(ObjectPermission permission)
            : this()
        {
            // Delegates to the parameterless constructor first, so storage is sized before the bit
            // is set.
            SetBit(permission);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectPermissionSet"/> from the specified <see cref="ObjectPermissionSet"/>.
        /// </summary>
        /// <param name="permissionSet">An <see cref="ObjectPermissionSet"/> object.</param>
        public ObjectPermissionSet(ObjectPermissionSet permissionSet)
            : base(permissionSet)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectPermissionSet"/> from the specified array of 
        /// <see cref="ObjectPermission"/> values.
        /// </summary>
        /// <param name="permissions">Array of <see cref="ObjectPermission"/> values.</param>
        public ObjectPermissionSet(params ObjectPermission[] permissions)
            : this()
        {
            // The permissions array is used without a null check. An empty array leaves every bit
            // clear, and listing a permission twice sets the same bit twice.
            foreach (ObjectPermission permission in permissions)
            {
                SetBit(permission);
            }
        }

        /// <summary>
        /// Gets or sets permission to change and edit specified objects.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Alter
        {
            get
            {
                // Indexes storage by the ObjectPermissionSetValue position. That has the same
                // effect as SetBit or ResetBit only while ObjectPermission values share that
                // numbering.
                return Storage.Get((int)ObjectPermissionSetValue.Alter);
            }

            set
            {
                // Assigning false clears the bit, which is the same as
                // Remove(ObjectPermission.Alter).
                Storage.Set((int)ObjectPermissionSetValue.Alter, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to connect to the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Connect
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Connect);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Connect, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to grant or revoke permissions using the object owner automatic mapping.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Control
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Control);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Control, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to delete the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Delete
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Delete);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Delete, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to run the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Execute
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Execute);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Execute, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to impersonate the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Impersonate
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Impersonate);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Impersonate, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to create new entries in the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Insert
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Insert);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Insert, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to get the next message off a specified queue.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Receive
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Receive);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Receive, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to reference another object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool References
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.References);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.References, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to return data from the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Select
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Select);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Select, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to send a new message to the specified service.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Send
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Send);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Send, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to take ownership of the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool TakeOwnership
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.TakeOwnership);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.TakeOwnership, value);
            }
        }

        /// <summary>
        /// Gets or sets permission to change values in the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool Update
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.Update);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.Update, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates permission to get the metadata of the specified object.
        /// </summary>
        /// <value>
        /// Value of true grants the permission; otherwise, false.
        /// </value>
        public bool ViewDefinition
        {
            get
            {
                return Storage.Get((int)ObjectPermissionSetValue.ViewDefinition);
            }

            set
            {
                Storage.Set((int)ObjectPermissionSetValue.ViewDefinition, value);
            }
        }

        /// <summary>
        /// Adds a object permission to the set.
        /// </summary>
        /// <param name="permission">The permission to add.</param>
        /// <returns>A <see cref="ObjectPermissionSet"/> that is the result of the union of this instance and 
        /// object permission specified in the parameter.</returns>      
        public ObjectPermissionSet Add(ObjectPermission permission)
        {
            // Changes this instance in place, unlike the static Add and operator +, which return a
            // new set.
            SetBit(permission);

            // Returning this lets calls chain, as in set.Add(a).Add(b). Every reference to this
            // set sees the change.
            return this;
        }

        /// <summary>
        /// Adds the object permission to a specified object permission set.
        /// </summary>
        /// <param name="permissionLeft">The set to which object permission is added.</param>
        /// <param name="permissionRight">The object permission to add.</param>
        /// <returns>A <see cref="ObjectPermissionSet"/> that is the result of the union of the set specified 
        /// in the first parameter and object permission specified in the second parameter.</returns>
        public static ObjectPermissionSet Add(ObjectPermissionSet permissionLeft, ObjectPermission permissionRight)
        {
            // Routes through operator +, so permissionLeft is left untouched and a new set is
            // returned.
            return permissionLeft + permissionRight;
        }

        /// <summary>
        /// Compares this object instance to another object and returns a value indicating whether both instances are equal.
        /// </summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns>True if <i>obj</i> is equal to this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Kept beside GetHashCode and the == operator so all three stay consistent. Equality
            // comes from the base class.
            return base.Equals(obj);
        }

        /// <summary>
        /// Returns a hash code for this instance. 
        /// </summary>
        /// <returns>Hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Sets that compare equal must hash equally, so both come from the same base class.
            return base.GetHashCode();
        }

        /// <summary>
        /// Adds the specified <see cref="ObjectPermission"/> to an <see cref="ObjectPermissionSet"/>.
        /// </summary>
        /// <param name="permissionSet">The set to which <i>permission</i> is added.</param>
        /// <param name="permission">The <see cref="ObjectPermission"/> to add.</param>
        /// <returns>An <see cref="ObjectPermissionSet"/> that is the result of the union of the 
        /// <see cref="ObjectPermissionSet"/> and the <see cref="ObjectPermission"/>.</returns>
        public static ObjectPermissionSet operator +(ObjectPermissionSet permissionSet, ObjectPermission permission)
        {
            // The operand is copied first, so the caller's set is never changed. This differs from
            // the instance Add, which changes this set.
            ObjectPermissionSet newSet = new ObjectPermissionSet(permissionSet);

            newSet.SetBit(permission);

            return newSet;
        }

        /// <summary>
        /// Returns a value indicating whether two <see cref="ObjectPermissionSet"/> instances are equal. 
        /// </summary>
        /// <param name="p1">An instance to compare to another instance.</param>
        /// <param name="p2">An instance to compare to another instance.</param>
        /// <returns>True if the instances are equal; otherwise, false.</returns>
        public static bool operator ==(ObjectPermissionSet p1, ObjectPermissionSet p2)
        {
            // The casts to object make these reference checks on null, so this operator is not
            // called again. Two nulls are equal, and null on the left against a non-null set is
            // unequal.
            if ((object)p1 == null)
            {
                return (object)p2 == null;
            }

            // A non-null left operand defers to Equals, so == and Equals cannot disagree.
            return p1.Equals(p2);
        }

        /// <summary>
        /// Returns a value indicating whether two <see cref="ObjectPermissionSet"/> instances are unequal. 
        /// </summary>
        /// <param name="p1">An instance to compare to another instance.</param>
        /// <param name="p2">An instance to compare to another instance.</param>
        /// <returns>True if the instances are unequal; otherwise, false.</returns>
        public static bool operator !=(ObjectPermissionSet p1, ObjectPermissionSet p2)
        {
            // Defined through == so the two operators always give opposite answers.
            return !(p1 == p2);
        }

        /// <summary>
        /// Compares a set of object permissions with an object permission and returns a new set that is the result of 
        /// the comparison with specified object permission removed.
        /// </summary>
        /// <param name="permissionSet">The set to compare with object permission.</param>
        /// <param name="permission">The permission to subtract with the set.</param>
        /// <returns>A <see cref="ObjectPermissionSet"/> that contains comparison result of the specified set with
        /// the specified permission subtracted.</returns>      
        public static ObjectPermissionSet operator -(ObjectPermissionSet permissionSet, ObjectPermission permission)
        {
            // Copies like operator +, so the operand keeps the permission and only the result
            // loses it.
            ObjectPermissionSet newSet = new ObjectPermissionSet(permissionSet);

            newSet.ResetBit(permission);

            return newSet;
        }

        /// <summary>
        /// Removes the specified permission from the set.
        /// </summary>
        /// <param name="permission">The object permission to remove.</param>
        /// <returns>A <see cref="ObjectPermissionSet"/> that contains comparison result of the specified set with
        /// the specified permission subtracted.</returns> 
        public ObjectPermissionSet Remove(ObjectPermission permission)
        {
            // Changes this instance in place, unlike Subtract and operator -, which leave their
            // operand alone.
            ResetBit(permission);

            return this;
        }

        /// <summary>
        /// Removes the specified permission from the set.
        /// </summary>
        /// <param name="permissionSet">The set to compare with object permission.</param>
        /// <param name="permission">The permission to subtract with the set.</param>
        /// <returns>A <see cref="ObjectPermissionSet"/> that contains comparison result of the specified set with
        /// the specified permission subtracted.</returns> 
        public static ObjectPermissionSet Subtract(ObjectPermissionSet permissionSet, ObjectPermission permission)
        {
            // Routes through operator -, so the set passed in keeps the permission.
            return permissionSet - permission;
        }

        internal Microsoft.SqlServer.Management.Smo.ObjectPermissionSet ConvertToSmo()
        {
            // Starts empty and adds one SMO permission for each bit that is set, so a set with no
            // bits converts to an empty SMO set. The order of the checks does not matter because
            // each step is a union.
            Microsoft.SqlServer.Management.Smo.ObjectPermissionSet permissionSet = new Microsoft.SqlServer.Management.Smo.ObjectPermissionSet();

            if (Alter == true)
            {
                // The SMO += yields a set that is assigned back to permissionSet, which keeps the
                // permissions added before it.
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Alter;
            }

            if (Connect == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Connect;
            }

            if (Control == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Control;
            }

            if (Delete == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Delete;
            }

            if (Execute == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Execute;
            }

            if (Impersonate == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Impersonate;
            }

            if (Insert == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Insert;
            }

            if (Receive == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Receive;
            }

            if (References == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.References;
            }

            if (Select == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Select;
            }

            if (Send == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Send;
            }

            if (TakeOwnership == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.TakeOwnership;
            }

            if (Update == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.Update;
            }

            if (ViewDefinition == true)
            {
                permissionSet += Microsoft.SqlServer.Management.Smo.ObjectPermission.ViewDefinition;
            }

            return permissionSet;
        }

        internal static ObjectPermissionSet CreateFromSmo(Microsoft.SqlServer.Management.Smo.ObjectPermissionSet smoSet)
        {
            // Each += below goes through operator +, which copies the set before adding. That
            // means up to fourteen intermediate sets, and the order of the checks does not change
            // the result.
            ObjectPermissionSet newSet = new ObjectPermissionSet();

            // smoSet is read without a null check, so a null argument fails on this first access.
            if (smoSet.Alter == true)
            {
                newSet += ObjectPermission.Alter;
            }

            if (smoSet.Connect == true)
            {
                newSet += ObjectPermission.Connect;
            }

            if (smoSet.Control == true)
            {
                newSet += ObjectPermission.Control;
            }

            if (smoSet.Delete == true)
            {
                newSet += ObjectPermission.Delete;
            }

            if (smoSet.Execute == true)
            {
                newSet += ObjectPermission.Execute;
            }

            if (smoSet.Impersonate == true)
            {
                newSet += ObjectPermission.Impersonate;
            }

            if (smoSet.Insert == true)
            {
                newSet += ObjectPermission.Insert;
            }

            if (smoSet.Receive == true)
            {
                newSet += ObjectPermission.Receive;
            }

            if (smoSet.References == true)
            {
                newSet += ObjectPermission.References;
            }

            if (smoSet.Select == true)
            {
                newSet += ObjectPermission.Select;
            }

            if (smoSet.Send == true)
            {
                newSet += ObjectPermission.Send;
            }

            if (smoSet.TakeOwnership == true)
            {
                newSet += ObjectPermission.TakeOwnership;
            }

            if (smoSet.Update == true)
            {
                newSet += ObjectPermission.Update;
            }

            if (smoSet.ViewDefinition == true)
            {
                newSet += ObjectPermission.ViewDefinition;
            }

            return newSet;
        }

        /// <summary>
        /// Maps a bit position to the keyword used in GRANT, DENY and REVOKE statements. Two-word
        /// permissions keep their space, as "TAKE OWNERSHIP" and "VIEW DEFINITION". A code outside
        /// ObjectPermissionSetValue falls to the default and yields an empty string rather than
        /// throwing.
        /// </summary>
        internal override string PermissionEnumToString(int permCode)
        {
            switch ((ObjectPermissionSetValue)permCode)
            {
                case ObjectPermissionSetValue.Alter:

                    return "ALTER";

                case ObjectPermissionSetValue.Control:

                    return "CONTROL";

                case ObjectPermissionSetValue.Connect:

                    return "CONNECT";

                case ObjectPermissionSetValue.Delete:

                    return "DELETE";

                case ObjectPermissionSetValue.Execute:

                    return "EXECUTE";

                case ObjectPermissionSetValue.Impersonate:

                    return "IMPERSONATE";

                case ObjectPermissionSetValue.Insert:

                    return "INSERT";

                case ObjectPermissionSetValue.Receive:

                    return "RECEIVE";

                case ObjectPermissionSetValue.References:

                    return "REFERENCES";

                case ObjectPermissionSetValue.Select:

                    return "SELECT";

                case ObjectPermissionSetValue.Send:

                    return "SEND";

                case ObjectPermissionSetValue.TakeOwnership:

                    return "TAKE OWNERSHIP";

                case ObjectPermissionSetValue.Update:

                    return "UPDATE";

                case ObjectPermissionSetValue.ViewDefinition:

                    return "VIEW DEFINITION";

                default:

                    return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same index as SetBit. Clearing a bit that is not set leaves the set unchanged.
        /// </summary>
        internal void ResetBit(ObjectPermission permission)
        {
            Storage.Set((int)permission.Value, false);
        }

        /// <summary>
        /// The bit index is the permission's Value cast to int. The properties index by
        /// ObjectPermissionSetValue, so both reach the same bit only while the two share one
        /// numbering. Setting a bit that is already set leaves the set unchanged.
        /// </summary>
        internal void SetBit(ObjectPermission permission)
        {
            Storage.Set((int)permission.Value, true);
        }
    }
}
