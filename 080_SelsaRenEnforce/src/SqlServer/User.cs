/*
 * Wraps the database users that both the scripter and SMO know about. UserCollection walks the
 * scripter's user list and keeps only names that SmoDatabase.Users also contains, so each User's
 * later SMO lookup by name has a match. A User reads id, dates, default schema and login from its
 * Sql2005User record, and keys, access, SID and type from the cached SMO user. EnumRoles finds
 * role membership by scanning the members of every database role.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class UserCollection : SqlObjectsBase<User>
    {
        internal UserCollection (Database aDatabase)
        {
            Parent = aDatabase;
            foreach (Sql2005User user in aDatabase.Scripter.Users)
            {
                // A scripter user absent from SMO's user list is skipped entirely rather than
                // wrapped without SMO data.
                if (aDatabase.SmoDatabase.Users.Contains(user.Name))
                {
                    Add(new User(user, aDatabase));
                }
            }
        }
        /// <summary>
        /// Set only by callers; the constructor leaves it null.
        /// </summary>
        public User ActiveUser { get; set; }

        public Database Parent { get; private set; }

    }




    public sealed class User :
        DatabaseSubObject,
        IScriptable
    {
        internal User(Sql2005User user, Database db)
            : base(db, user)
        {
    		scripterUser = user;
        }
        public string AsymmetricKey 
        {
            get
            {
                // Asymmetric key and certificate are empty strings before 2005, and SMO is not
                // queried then.
                if (Parent.Parent.IsSql2005OrGreater == false)
                {
                    return string.Empty;
                }
                return SmoUser.AsymmetricKey;
            }
        }


        public string Certificate 
        {
            get
            {
                if (Parent.Parent.IsSql2005OrGreater == false)
                {
                    return string.Empty;
                }
                return SmoUser.Certificate;
            }
        }


        public DateTime CreateDate 
        {
            get
            {
                return scripterUser.CreateDate;
            }
        }


        public DateTime DateLastModified 
        {
            get
            {
                return SmoUser.DateLastModified;
            }
        }


        public string DefaultSchema 
        {
            get
            {
                return scripterUser.DefaultSchemaName;
            }
        }



        public ExtendedPropertyCollection ExtendedProperties 
        {
            get
            {
                if (extendedProperties == null)
                {
                    extendedProperties = new ExtendedPropertyCollection(scripterUser, this);
                }
                return extendedProperties;
            }
        }
        ExtendedPropertyCollection extendedProperties;


        public bool HasDBAccess 
        {
            get
            {
                return SmoUser.HasDBAccess;
            }
        }


        public int ID 
        {
            get
            {
                return scripterUser.Id;
            }
        }
        public bool IsSystemObject 
        {
            get
            {
                return scripterUser.IsSystemObject;
            }
        }


        public string Login 
        {
            get
            {
                // Login comes from the scripter record, while LoginType below comes from SMO.
                return scripterUser.Login;
            }
        }



        public Microsoft.SqlServer.Management.Smo.LoginType LoginType 
        {
            get
            {
                return SmoUser.LoginType;
            }
        }

        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                return Parent;
            }
        }
        public byte[] Sid 
        {
            get
            {
                return SmoUser.Sid;
            }
        }

        internal Microsoft.SqlServer.Management.Smo.User SmoUser
        {
            get
            {
				if (smoUser == null)
				{
					// Users are looked up by name alone and cached in smoUser after the first
					// lookup.
					smoUser = Database.SmoDatabase.Users[Name];
				}
                return smoUser;
            }
        }
		Microsoft.SqlServer.Management.Smo.User smoUser;


        public override SqlObjectTypeScope SqlObjectType 
        {
            get
            {
                return SqlObjectTypeScope.User;
            }
        }


        public UserType UserType 
        {
            get
            {
                // Numeric cast from SMO's user type to SqlMetaData.UserType, which relies on
                // matching underlying values.
                return (SqlMetaData.UserType)SmoUser.UserType;
            }
        }

        public string Script()
        {
            string sql;
            // ScriptCreate fills sql through its out parameter.
            scripterUser.ScriptCreate(out sql);
            return sql;
        }

        public DatabaseRole[] EnumRoles()
        {
            List<DatabaseRole> ret = new List<DatabaseRole>();
            // Checks each role's members by ID, and the inner break stops at the first match, so a
            // role appears at most once in the result. For 5 roles of 20 members each, up to 100
            // comparisons are made; a user in no role gets an empty array.
            foreach (DatabaseRole role in Database.Roles)
            {
                foreach (User user in role.EnumMembers())
                {
                    if (user.ID == ID)
                    {
                        ret.Add(role);
                        break;
                    }
                }
            }
            return ret.ToArray();
        }
		private readonly Sql2005User scripterUser;
    }
}
