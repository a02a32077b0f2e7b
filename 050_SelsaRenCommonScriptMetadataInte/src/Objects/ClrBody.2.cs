/*
 * Models CLR-backed modules. ClrBody holds the assembly class, method, null-input flag, assembly
 * name and execute-as principal, and its three subclasses fix the object class and object_type.
 * ResolveLinks looks up the assembly and the principal by name in the DataObjectsStore and stores
 * their ids. SaveData then emits an assemblyModules row and, for other row sets, defers to
 * SqlObject. ClrTrigger adds event and ordering flags and writes its own triggers and subobjects
 * rows. Until ResolveLinks has found the assembly, SaveData writes nothing for any of these
 * classes.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ClrBody : SqlObject
    {
        string assembly_class;
        string assembly_method;
        bool null_on_null_input;
        /// <summary>
        /// -1 means the assembly has not been resolved; SaveData writes no row while it stays
        /// negative.
        /// </summary>
        int assembly_id = -1;
        /// <summary>
        /// DBNull.Value marks a principal id that has not been resolved; SaveData turns it into -1.
        /// </summary>
        object execute_as_principal_id = DBNull.Value;
        string execute_as_principal_name = string.Empty;
        string assembly_name = string.Empty;
        /// <summary>
        /// When false, SaveData fills only the assemblyModules set and reports false for every set
        /// handled by SqlObject.
        /// </summary>
        protected bool needSaveIntoObjects = true;
        public ClrBody(DataObjectsStore dataObjectsStore, SqlTypes objectClass)
            : base(dataObjectsStore, objectClass)
        {
        }

        #region . Public Properties .
        public string AssemblyClass
        {
            get { return assembly_class; }
            set { assembly_class = value; }
        }

        public string AssemblyMethod
        {
            get { return assembly_method; }
            set { assembly_method = value; }
        }

        public bool NullOnNullInput
        {
            get { return null_on_null_input; }
            set { null_on_null_input = value; }
        }

        public string ExecuteAsPrincipalName
        {
            get { return execute_as_principal_name; }
            set { execute_as_principal_name = ProcessStringField(SqlTypes.Principal, execute_as_principal_name, value); }
        }

        public string AssemblyName
        {
            get { return assembly_name; }
            set { assembly_name = ProcessStringField(SqlTypes.Assembly, assembly_name, value); }
        }

        public object ExecuteAsPrincipalId
        {
            get { return execute_as_principal_id; }
            set { execute_as_principal_id = value; }
        }
        #endregion

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // Gate on the resolved assembly: an unresolved module produces no row in any set,
            // including the base object sets.
            if (assembly_id >= 0)
            {
                if (saveDataEnum == SaveDataEnum.assemblyModules)
                {
                    values[0] = Id;
                    values[1] = assembly_id;
                    values[2] = assembly_class;
                    values[3] = assembly_method;
                    values[4] = null_on_null_input;
                    // Slot 5 holds -1 when no principal was resolved. Slot 7 is empty unless an id
                    // was resolved and a name is also present.
                    values[5] = (execute_as_principal_id == DBNull.Value) ? -1 : execute_as_principal_id;
                    values[6] = assembly_name;
                    values[7] = (execute_as_principal_id == DBNull.Value || string.IsNullOrEmpty(execute_as_principal_name)) ? string.Empty : execute_as_principal_name;

                    return true;
                }
                else
                {
                    // Other sets reach SqlObject only when needSaveIntoObjects is true.
                    return needSaveIntoObjects && base.SaveData(values, saveDataEnum);
                }
            }
            else
            {
                return false;
            }
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // The return value comes from the base resolution only. A missing assembly or
            // principal logs an error in generate mode and records a dependent object, but does
            // not change the result.
            bool result = base.ResolveLinks(generate, dependentObjects);
            // A failed lookup keeps assembly_id at -1, which later makes SaveData return false.
            DataObject assembly = DataObjectsStore.FindObject(SqlTypes.Assembly, assembly_name);

            if (assembly is DataObject)
            {
                assembly_id = (assembly as DataObject).Id;
            }
            else
            {
                if (generate)
                {
                    DataObjectsStore.SaveError(Resources.IgnoreObjectAssemblyNotFound, ObjectClass, this, assembly_name);
                }
                AddDependentObject(dependentObjects, Scripting.SqlObjClass.AssemblyObjClass, assembly_name);
            }

            // An empty principal name skips the lookup, leaving ExecuteAsPrincipalId at its
            // current value.
            if (!string.IsNullOrEmpty(execute_as_principal_name))
            {
                DataObject principal = DataObjectsStore.FindObject(SqlTypes.Principal, execute_as_principal_name);
                if (principal is DataObject)
                {
                    ExecuteAsPrincipalId = (principal as DataObject).Id;
                }
                else
                {
                    if (generate)
                    {
                        DataObjectsStore.SaveError(Resources.IgnoreObjectPrincipalNotFound, ObjectClass, this, execute_as_principal_name);
                    }

                    AddDependentObject(dependentObjects, SqlTypes.Principal, execute_as_principal_name);
                }
            }

            return result;
        }

    }

    internal class ClrFunction : ClrBody
    {
        /// <summary>
        /// object_type comes from the caller, while the ANSI nulls and quoted identifier settings
        /// are copied from the store at construction time.
        /// </summary>
        public ClrFunction(DataObjectsStore dataObjectsStore, string objectType)
            : base(dataObjectsStore, SqlTypes.Function)
        {
            this.object_type = objectType;
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
        }
    }

    internal class ClrProcedure : ClrBody
    {
        public ClrProcedure(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.Procedure)
        { 
            // Procedures use the fixed object type code PC.
            this.object_type = "PC";
        }
    }

    /// <summary>
    /// Adds trigger flags and the parent table or view to the CLR body. Flags are kept as 0 or 1
    /// integers so SaveData writes numbers, while the properties expose them as booleans.
    /// </summary>
    internal class ClrTrigger : ClrBody, ITrigger, IParentedNameObject
    {
        private int m_isInsertTrigger = 0;
        private int m_isUpdateTrigger = 0;
        private int m_isDeleteTrigger = 0;
        private int m_isDisabled = 0;
        private int m_isInsteadOfTrigger = 0;

        /// <summary>
        /// Plain string kept alongside ParentName and written unchanged into the triggers row.
        /// </summary>
        private string m_parentQualifiedName;
        private ObjectName m_parentName;
        private int m_isFirstDelete;
        private int m_isLastDelete;
        private int m_isFirstInsert;
        private int m_isLastInsert;
        private int m_isFirstUpdate;
        private int m_isLastUpdate;
        private int m_isNotForReplication;

        public ClrTrigger(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.Trigger)
        {
            object_type = "TA";
            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
        }

        #region ITrigger Members

        public bool IsInsertTrigger
        {
            get { return m_isInsertTrigger != 0; }
            set { m_isInsertTrigger = value ? 1 : 0; }
        }

        public bool IsUpdateTrigger
        {
            get { return m_isUpdateTrigger != 0; }
            set { m_isUpdateTrigger = value ? 1 : 0; }
        }

        public bool IsDeleteTrigger
        {
            get { return m_isDeleteTrigger != 0; }
            set { m_isDeleteTrigger = value ? 1 : 0; }
        }

        public bool IsDisabled
        {
            get { return m_isDisabled != 0; }
            set { m_isDisabled = value ? 1 : 0; } 
        }

        public bool IsInsteadOfTrigger
        {
            get { return m_isInsteadOfTrigger != 0; }
            set { m_isInsteadOfTrigger = value ? 1 : 0; } 
        }

        public ObjectName ParentName
        {
            get { return m_parentName; }
            // Tables and views are passed as combined flags to ProcessObjectNameField as the
            // allowed parent types.
            set { m_parentName = ProcessObjectNameField(SqlTypes.Table | SqlTypes.View, m_parentName, value); }
        }

        public string ParentQualifiedName
        {
            get { return m_parentQualifiedName; }
            set { m_parentQualifiedName = value; }
        }

        public bool IsFirstDelete
        {
            get { return m_isFirstDelete > 0; }
            set { m_isFirstDelete = value ? 1 : 0; }
        }

        public bool IsLastDelete
        {
            get { return m_isLastDelete > 0; }
            set { m_isLastDelete = value ? 1 : 0; }
        }

        public bool IsFirstInsert
        {
            get { return m_isFirstInsert > 0; }
            set { m_isFirstInsert = value ? 1 : 0; }
        }

        public bool IsLastInsert
        {
            get { return m_isLastInsert > 0; }
            set { m_isLastInsert = value ? 1 : 0; }
        }

        public bool IsFirstUpdate
        {
            get { return m_isFirstUpdate > 0; }
            set { m_isFirstUpdate = value ? 1 : 0; }
        }

        public bool IsLastUpdate
        {
            get { return m_isLastUpdate > 0; }
            set { m_isLastUpdate = value ? 1 : 0; }
        }

        public bool IsNotForReplication
        {
            get { return m_isNotForReplication > 0; }
            set { m_isNotForReplication = value ? 1 : 0; }
        }

        #endregion //ITrigger Members

        /// <summary>
        /// The triggers set fills slots 0 to 14. The subobjects set fills six slots only when
        /// ParentId is non-zero, otherwise it returns false. Any other set goes through
        /// ClrBody.SaveData, which still needs a resolved assembly.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            switch (saveDataEnum)
            {
                case SaveDataEnum.triggers:
                    values[0] = Id;
                    values[1] = ParentId;
                    values[2] = m_isInsertTrigger;
                    values[3] = m_isUpdateTrigger;
                    values[4] = m_isDeleteTrigger;
                    values[5] = m_isDisabled;
                    values[6] = IsInsteadOfTrigger;
                    values[7] = m_parentQualifiedName;
                    values[8] = m_isFirstDelete;
                    values[9] = m_isFirstInsert;
                    values[10] = m_isFirstUpdate;
                    values[11] = m_isLastDelete;
                    values[12] = m_isLastInsert;
                    values[13] = m_isLastUpdate;
                    values[14] = m_isNotForReplication;

                    return true;
                case SaveDataEnum.subobjects:
                    if (ParentId != 0)
                    {
                        values[0] = Id;
                        values[1] = Name;
                        values[2] = ObjectType;
                        values[3] = ParentId;
                        values[4] = ParentName.Name;
                        values[5] = ParentName.SchemaName;

                        return true;
                    }
                    return false;
                default:
                    return base.SaveData(values, saveDataEnum);
            }
        }

    }
}
