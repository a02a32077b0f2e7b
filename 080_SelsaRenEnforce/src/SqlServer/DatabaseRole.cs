/*
 * Wraps one database role, pairing the scripter's Sql2005Role with the matching SMO role. The SMO
 * role is looked up by name in the parent database's SMO Roles only on first use and then cached.
 * CreateDate, ID, Owner and the extended properties are read from the scripter role, while
 * DateLastModified, IsFixedRole and Script go through SMO. EnumMembers and EnumRoles turn the
 * scripter role's member list into the database's existing User and DatabaseRole wrappers by
 * matching IDs.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.SqlServer.Management.Common;

using SelsaRen.Common.Scripting;
using RuledObjectBase = SelsaRen.Enforce.SqlMetaData.RuledObjectBase;
using SqlObjectTypeScope = SelsaRen.Enforce.SqlMetaData.SqlObjectTypeScope;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Represents a SQL Server database user-defined role
    /// </summary>
    public sealed class DatabaseRole : DatabaseSubObject, SqlMetaData.IScriptable
    {
        //---------------------------------------------------------------
        public System.DateTime CreateDate
        {
            get { return this.scripterRole.CreateDate; }
        }
        //---------------------------------------------------------------
        public System.DateTime DateLastModified
        {
            // Reading this property is enough to trigger the SMO lookup in SmoRole if it has not
            // happened yet.
            get { return this.SmoRole.DateLastModified; }
        }
        //---------------------------------------------------------------
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // The collection is created on first read and the same instance is returned
                // afterwards.
                if (this.extendedProperties == null)
                    this.extendedProperties = new ExtendedPropertyCollection(
                        this.scripterRole, this);
                return this.extendedProperties;
            }
        }
        //---------------------------------------------------------------
        public int ID
        {
            get { return this.scripterRole.Id; }
        }
        //---------------------------------------------------------------
        public bool IsFixedRole
        {
            get { return this.SmoRole.IsFixedRole; }
        }
        //---------------------------------------------------------------
        public string Owner
        {
            get { return (this.scripterRole.Owner); }
        }
        //---------------------------------------------------------------


        internal DatabaseRole(Sql2005Role role, Database db)
            : base(db, role)
        {
            // Only the scripter role is kept here; the SMO role is fetched lazily by SmoRole.
            this.scripterRole = role;
        }

        //---------------------------------------------------------------
        private readonly Sql2005Role scripterRole;
        private ExtendedPropertyCollection extendedProperties;
        private Microsoft.SqlServer.Management.Smo.DatabaseRole smoRole;

        //-------------------------------------------------------------------
        protected override RuledObjectBase ParentSqlObject { get { return this.Parent; } }
        //-------------------------------------------------------------------
        internal Microsoft.SqlServer.Management.Smo.DatabaseRole SmoRole
        {
            get
            {
                // The cache check is on null, so if the name lookup yields null it is simply tried
                // again on the next read.
                if (this.smoRole == null)
                    this.smoRole = this.Parent.SmoDatabase.Roles[this.scripterRole.Name];
                return this.smoRole;
            }
        }
        //---------------------------------------------------------------
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.DatabaseRole; }
        }

        //---------------------------------------------------------------
        public string Script()
        {
            // The script comes from the SMO object, so this always goes through the lazy SMO
            // lookup.
            return GetSqlScript(this.SmoRole);
        }
        //---------------------------------------------------------------
        public User[] EnumMembers()
        {
            List<User> result = new List<User>();

            // Only Sql2005User members are considered; each is matched by ID with a linear scan of
            // Database.Users, and the break stops at the first match, so each member entry adds at
            // most one user. Members with no matching wrapper are skipped silently.
            foreach (SqlObject so in this.scripterRole.MembersList)
                if (so is Sql2005User)
                    foreach (User user in this.Database.Users)
                        if (so.Id == user.ID)
                        {
                            result.Add(user);
                            break;
                        }
            return result.ToArray();
        }
        //---------------------------------------------------------------
        public DatabaseRole[] EnumRoles()
        {
            List<DatabaseRole> result = new List<DatabaseRole>();

            // Same matching as EnumMembers, but for nested roles: only Sql2005Role members are
            // kept, resolved by ID against Database.Roles.
            foreach (SqlObject so in this.scripterRole.MembersList)
                if (so is Sql2005Role)
                    foreach (DatabaseRole role in this.Database.Roles)
                        if (so.Id == role.ID)
                        {
                            result.Add(role);
                            break;
                        }
            return result.ToArray();
        }
        //---------------------------------------------------------------
    }
}
