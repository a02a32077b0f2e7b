using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Summary description for sqlType.
    /// </summary>
    internal class SqlType : DataObject, ISchemaObject, IOwnerObject
    {
        /// <summary>
        /// Defaults that hold unless the 24-value constructor fills them: schema "dbo", principal
        /// -1, max length -1 and nullable true.
        /// </summary>
        int nativeTypeId;
        string nativeTypeName = String.Empty;
        int schemaId = 0;
        string schemaName = "dbo";
        int principalId = -1;
        bool isUserType;
        bool isAssemblyType;
        bool isTableType;
        int precision;
        int scale;
        int maxLength = -1;

        int boundDefaultId;
        string boundDefaultName = String.Empty;
        string boundDefaultOwnerName = String.Empty;
        int boundRuleId;
        string boundRuleName = String.Empty;
        string boundRuleOwnerName = String.Empty;
        string collationName = String.Empty;

        string assemblyClass = String.Empty;
        int assemblyId;
        string assemblyName = String.Empty;

        int typeTableObjectId;

        bool isNullable = true;
        bool isMemoryOptimized;


        public SqlType(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.DataType)
        {
        }

        /// <summary>
        /// Only an array of exactly 24 entries is read. Any other length leaves every default in
        /// place, including Id and Name.
        /// </summary>
        public SqlType(object[] data, DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.DataType)
        {
            if (data.Length == 24)
            {
                // The int and bool slots are unboxed with direct casts. A null or differently
                // typed value there throws instead of falling back to a default.
                Id = (int)data[0];
                Name = data[1] as string;
                isUserType = (bool)data[2];
                precision = (int)data[3];
                scale = (int)data[4];
                isNullable = (bool)data[5];
                nativeTypeId = (int)data[6];
                nativeTypeName = data[7] as string;
                boundDefaultId = (int)data[8];
                boundDefaultName = data[9] as string;
                boundDefaultOwnerName = data[10] as string;
                boundRuleId = (int)data[11];
                boundRuleName = data[12] as string;
                boundRuleOwnerName = data[13] as string;
                maxLength = (int)data[14];
                collationName = data[15] as string;
                isAssemblyType = (bool)data[16];
                assemblyClass = data[17] as string;
                assemblyId = (int)data[18];
                // Slot 21 is read before slots 19 and 20 because slots follow the row layout of
                // SaveData, not the field order.
                assemblyName = data[21] as string;
                schemaId = (int)data[19];
                principalId = (int)data[20];
                isTableType = (bool)data[22];
                typeTableObjectId = (int)data[23];
            }
        }

        /// <summary>
        /// Get or Set the native type id for this type - if the type is a user defined type.
        /// </summary>
        public int NativeTypeId
        {
            get { return nativeTypeId; }
            set { nativeTypeId = value; }
        }
        /// <summary>
        /// Get or Set the native type name for this object - if the type is a user defined type
        /// </summary>
        public string NativeTypeName
        {
            get { return nativeTypeName; }
            set { nativeTypeName = value; }
        }

        /// <summary>
        /// Get or Set the schema id
        /// </summary>
        public int SchemaId
        {
            get { return schemaId; }
            set { schemaId = value; }
        }

        /// <summary>
        /// Get or Set the principal name
        /// </summary>
        public string PrincipalName
        {
            // Always returns null and the setter discards its value, so slot 25 of the types row
            // is always null.
            get { return null; }
            set { } //Do nothing - implement not to break the IOwnerObject interface
        }

        /// <summary>
        /// Get or Set the principal id
        /// </summary>
        public int PrincipalId
        {
            get { return principalId; }
            set { principalId = value; }
        }

        /// <summary>
        /// Get or set the is a user defined flag
        /// </summary>
        public bool IsUserType
        {
            get { return isUserType; }
            set { isUserType = value; }
        }
        /// <summary>
        /// Get or Set the is a nullable type
        /// </summary>
        public bool IsNullable
        {
            get { return isNullable; }
            set { isNullable = value; }
        }

        /// <summary>
        /// Get or Set the is a CLR assembly type
        /// </summary>
        public bool IsAssemblyType
        {
            get
            {
                return isAssemblyType;
            }
            set
            {
                isAssemblyType = value;
            }
        }

        /// <summary>
        /// Get or Set the is a table type
        /// </summary>
        public bool IsTableType
        {
            get
            {
                return isTableType;
            }
            set
            {
                isTableType = value;
            }
        }
        /// <summary>
        /// Get or Set the precision for the object.
        /// </summary>
        public int Precision
        {
            get
            {
                return precision;
            }
            set
            {
                precision = value;
            }
        }
        /// <summary>
        /// Get or Set the scale of the type
        /// </summary>
        public int Scale
        {
            get
            {
                return scale;
            }
            set
            {
                scale = value;
            }
        }
        /// <summary>
        /// Get or Set the max length of the type.
        /// </summary>
        public int MaxLength
        {
            get
            {
                return maxLength;
            }
            set
            {
                maxLength = value;
            }
        }
        /// <summary>
        /// Get or Set the bound default id
        /// </summary>
        public int BoundDefaultId
        {
            get { return boundDefaultId; }
            set { boundDefaultId = value; }
        }
        /// <summary>
        /// Get or Set the bound default name
        /// </summary>
        public string BoundDefaultName
        {
            get { return boundDefaultName; }
            set { boundDefaultName = value; }
        }

        /// <summary>
        /// Get or Set the bound default owner name
        /// </summary>
        public string BoundDefaultOwnerName
        {
            get { return boundDefaultOwnerName; }
            set { boundDefaultOwnerName = value; }
        }
        /// <summary>
        /// Get or Set the bound rule id
        /// </summary>
        public int BoundRuleId
        {
            get { return boundRuleId; }
            set { boundRuleId = value; }
        }
        /// <summary>
        /// Get or Set the bound rule name
        /// </summary>
        public string BoundRuleName
        {
            get { return boundRuleName; }
            set { boundRuleName = value; }
        }

        public string BoundRuleOwnerName
        {
            get { return boundRuleOwnerName; }
            set { boundRuleOwnerName = value; }
        }
        /// <summary>
        /// Get or Set the collation name for this object
        /// </summary>
        public string CollationName
        {
            get { return collationName; }
            set { collationName = value; }
        }

        /// <summary>
        /// Get or Set access to the CLR assembly class containing this user - defined type.
        /// </summary>
        public string AssemblyClass
        {
            get { return assemblyClass; }
            set { assemblyClass = value; }
        }
        /// <summary>
        /// Get or Set the assembly id
        /// </summary>
        public int AssemblyId
        {
            get { return assemblyId; }
            set { assemblyId = value; }
        }

        /// <summary>
        /// Gets or sets the name of the assembly.
        /// </summary>
        public string AssemblyName
        {
            get
            {
                return assemblyName;
            }
            set
            {
                assemblyName = ProcessStringField(SqlTypes.Assembly, assemblyName, value);
            }
        }

        /// <summary>
        /// Get or set the typeTableObject id
        /// </summary>
        public int TypeTableObjectId
        {
            get
            {
                return typeTableObjectId;
            }
            set
            {
                typeTableObjectId = value;
            }
        }

        /// <summary>
        /// Get or Set schema name
        /// </summary>
        public string SchemaName
        {
            get { return schemaName; }
            // A null or empty name is replaced by the store's default schema name before
            // ProcessStringField runs.
            set { schemaName = ProcessStringField(SqlTypes.Schema, schemaName, (String.IsNullOrEmpty(value) ? this.DataObjectsStore.DefaultSchemaName : value)); }
        }

        /// <summary>
        /// Get/Set memory optimized attribute for UddTypes
        /// </summary>
        public bool IsMemoryOptimized
        {
            get { return isMemoryOptimized; }
            set { isMemoryOptimized = value; }
        }

        /// <summary>
        /// Initial parameter if object is TVP
        /// </summary>
        internal void InitialTableType()
        {
            // Fixed values for a table-valued parameter type. Precision, scale and
            // typeTableObjectId are left unchanged.
            nativeTypeId = 243;
            nativeTypeName = "table type";
            maxLength = -1;
            isTableType = true;
        }
        /// <summary>
        /// Setter for schemaId
        /// </summary>
        /// <param name="id"></param>
        internal void SetSchemaId(int id)
        {
            schemaId = id;
        }
        /// <summary>
        /// Resolve dependency for DataObject
        /// </summary>
        /// <param name="generate"></param>
        /// <param name="dependentObjects"></param>
        /// <returns></returns>
        internal override bool ResolveLinks(bool generate, System.Collections.Generic.List<DependentObject> dependentObjects)
        {
            // Only runs when an assembly name is set. The name is looked up as a ScriptAssembly,
            // so a match of another kind counts as not found.
            if (!String.IsNullOrEmpty(assemblyName))
            {
                ScriptAssembly assembly = this.DataObjectsStore.FindObject(SqlTypes.Assembly, assemblyName) as ScriptAssembly;
                if (assembly == null)
                {
                    if (generate)
                    {
                        // The error is saved only when generating, but the dependency below is
                        // always recorded.
                        this.DataObjectsStore.SaveError(Resources.IgnoreAlterObject, SqlTypes.Assembly, assemblyName);
                    }
                    AddDependentObject(dependentObjects, SqlObjClass.Assembly, assemblyName);
                    // Returning here skips base.ResolveLinks, so the base class links are not
                    // resolved for this type.
                    return false;
                }
                this.AssemblyId = assembly.Id;
                // Replaces the name with the store's spelling. Assigning it goes through
                // ProcessStringField again.
                this.AssemblyName = assembly.Name;
            }
            return base.ResolveLinks(generate, dependentObjects);
        }

        /// <summary>
        /// Save data for storage.
        /// </summary>
        /// <param name="values">Data array for store into store.</param>
        /// <param name="saveDataEnum">Mark type of object for storage </param>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            // Only the types list is written, as 27 slots from 0 to 26. Every other list kind
            // returns false without calling the base class.
            if (saveDataEnum == SaveDataEnum.types)
            {
                values[0] = Id;                 //type_id
                values[1] = Name;               //type_name
                values[2] = isUserType;             //is_user_defined
                // The narrowing casts keep only the low bits unless the code is compiled in a
                // checked context. For example, precision 38 fits in a byte, and max length -1
                // stays -1 as a short, but values above 32767 wrap around.
                values[3] = (byte)precision;        //precision
                values[4] = (byte)scale;              //scale
                values[5] = isNullable;               //is_nullable
                values[6] = (byte)nativeTypeId; //native_type_id
                values[7] = nativeTypeName;         //native_type_name
                values[8] = boundDefaultId;         //bound_default_id
                values[9] = boundDefaultName;       //bound_default_name
                values[10] = boundDefaultOwnerName; //bound_default_owner_name
                values[11] = boundRuleId;             //bound_rule_id
                values[12] = boundRuleName;             //bound_rule_name
                values[13] = boundRuleOwnerName;        //bound_rule_owner_name
                values[14] = (short)maxLength;         //max_length
                values[15] = collationName;           //collation_name
                values[16] = isAssemblyType;        //is_assembly_type
                values[17] = assemblyClass;       //assembly_class
                values[18] = assemblyId;              //assembly_id
                values[19] = schemaId;         //schema_id
                values[20] = principalId;                        //principal_id
                values[21] = assemblyName;                      //assembly_name
                values[22] = isTableType;            //is_table_type
                values[23] = typeTableObjectId;              //type_object_id 
                values[24] = schemaName;             //schema_name
                values[25] = PrincipalName;                     //principal_name
                values[26] = isMemoryOptimized;            //isMemoryOptimized
                return true;
            }
            return false;
        }
    }
}
