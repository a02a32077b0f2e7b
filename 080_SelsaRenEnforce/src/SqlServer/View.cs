using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;
using System;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class View : TableViewBase
    {
        /// <summary>
        /// Cached SMO view, resolved on first access through SmoView.
        /// </summary>
        Microsoft.SqlServer.Management.Smo.View smoView;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="view"></param>
        internal View(Sql2005View view, Database db) : base(view, db)
        {
            ScripterView = view;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool AnsiNullsStatus
        {
            get { return ScripterView.IsAnsiNullsOn; }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime CreateDate
        {
            get { return ScripterView.CreateDate; }
        }

        /// <summary>
        /// 
        /// </summary>
        public DateTime DateLastModified
        {
            get 
            {
                // Servers older than 2005 give DateTime.MinValue.
                if (!Parent.Parent.IsSql2005OrGreater) return DateTime.MinValue;
                return SmoView.DateLastModified;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasAfterTrigger
        {
            // The trigger, index and text members below all read SMO, so each first call triggers
            // the view lookup.
            get { return SmoView.HasAfterTrigger; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasColumnSpecification
        {
            get { return SmoView.HasColumnSpecification; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasDeleteTrigger
        {
            get { return SmoView.HasDeleteTrigger; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasIndex
        {
            get { return SmoView.HasIndex; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasInsertTrigger
        {
            get { return SmoView.HasInsertTrigger; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasInsteadOfTrigger
        {
            get { return SmoView.HasInsteadOfTrigger; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool HasUpdateTrigger
        {
            get { return SmoView.HasUpdateTrigger; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ID
        {
            get { return ScripterView.Id; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsEncrypted
        {
            get { return ScripterView.IsEncripted; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsIndexable
        {
            get { return SmoView.IsIndexable; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsSchemaBound
        {
            get { return ScripterView.IsSchemaBound; }
        }

        /// <summary>
        /// 
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return Parent; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool QuotedIdentifierStatus
        {
            get { return ScripterView.IsQuotedIdentifierOn; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool ReturnsViewMetadata
        {
            get 
            {
                // Servers older than 2005 always report false.
                if (!Parent.Parent.IsSql2005OrGreater) return false;

                return SmoView.ReturnsViewMetadata;
            }
        }

        internal Sql2005View ScripterView
        {
            get;
            private set;
        }

        /// <summary>
        /// Gives the base class the SMO view for members shared with tables.
        /// </summary>
        internal override Microsoft.SqlServer.Management.Smo.TableViewBase SmoTableViewBase
        {
            get
            {
                return SmoView;
            }
        }

        internal Microsoft.SqlServer.Management.Smo.View SmoView
        {
            get
            {
                if (smoView == null)
                {
                    // Looked up by name and the scripter's schema name in SMO's view collection.
                    smoView = Parent.SmoDatabase.Views[Name, ScripterView.SchemaName];
                }

                return smoView;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.View; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TextBody
        {
            get { return SmoView.TextBody; }
        }

        /// <summary>
        /// 
        /// </summary>
        public string TextHeader
        {
            get { return SmoView.TextHeader; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool TextMode
        {
            get { return SmoView.TextMode; }
        }

        #region ObjectPermissions

        /// <summary>
        /// Returns column permissions on the object, unfiltered.
        /// </summary>
        /// <returns>ObjectPermissionInfo array describing column permissions.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions()
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumColumnPermissions(), null);
        }

        /// <summary>
        /// Returns column permissions on the object filtered to include only selected permissions.
        /// </summary>
        /// <param name="permissions">Permission set which contains permissions which have to be present in the returned enumeration of permissions.</param>
        /// <returns>ObjectPermissionInfo array describing column permissions.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumColumnPermissions(), permissions);
        }

        /// <summary>
        /// Returns column permissions on the object filtered to include only permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <returns>ObjectPermissionInfo array describing column permissions.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumColumnPermissions(granteeName), null);
        }

        /// <summary>
        /// Returns column permissions on the object filtered to include only selected permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <param name="permissions">Permission set of column permissions that are included in the list.</param>
        /// <returns>ObjectPermissionInfo array describing column permissions given to the grantee.</returns>
        public ObjectPermissionInfo[] EnumColumnPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumColumnPermissions(granteeName), permissions);
        }

        /// <summary>
        /// Returns object permissions on the object, unfiltered.
        /// </summary>
        /// <returns>ObjectPermissionInfo array describing object permissions.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions()
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumObjectPermissions(), null);
        }

        /// <summary>
        /// Returns object permissions on the object filtered to include only permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <returns>ObjectPermissionInfo array describing object permissions.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumObjectPermissions(granteeName), null);
        }

        /// <summary>
        /// Returns object permissions on the object filtered to include only selected permissions.
        /// </summary>
        /// <param name="permissions">Permission set which contains permissions which have to be present in the returned enumeration of permissions.</param>
        /// <returns>ObjectPermissionInfo array describing object permissions.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumObjectPermissions(), permissions);
        }

        /// <summary>
        /// Returns object permissions on the object filtered to include only selected permissions with the given grantee.
        /// </summary>
        /// <param name="granteeName">The grantee name for which permissions are listed.</param>
        /// <param name="permissions">Permission set of object permissions that are included in the list.</param>
        /// <returns>ObjectPermissionInfo array describing object permissions given to the grantee.</returns>
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoView.EnumObjectPermissions(granteeName), permissions);
        }

        #endregion

        /// <summary>
        /// Statistics and triggers are built for this view on request from the base class.
        /// </summary>
        internal override StatisticCollection CreateStatistics()
        {
            return new StatisticCollection(this);
        }

        internal override TriggerCollection CreateTriggers()
        {
            return new TriggerCollection(this);
        }
    }

    /// <summary>
    /// 
    /// </summary>
    public sealed class ViewCollection : SqlObjectsBase<View>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aDatabase"></param>
        internal ViewCollection(Database aDatabase)
        {
            // A database flagged as a system object gets an empty view collection.
            if (aDatabase.SmoDatabase.IsSystemObject)
                return;

            foreach (object o in aDatabase.Scripter.Views)
            {
                // A direct cast: any item that is not a Sql2005View throws InvalidCastException.
                View v = new View((Sql2005View)o, aDatabase);
                Add(v);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public View ActiveView
        {
            get;
            set;
        }
    }
}
