using System;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Enum contains all SQL operations categories used in the product.
    /// </summary>

    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum SqlOperationCategory : short
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// DML,
        /// </summary>
        Dml,
        /// <summary>
        /// Query
        /// </summary>
        Query,
        /// <summary>
        /// Execute
        /// </summary>
        Execute,
        /// <summary>
        /// Db changes (DDL)
        /// </summary>
        Ddl,
        /// <summary>
        /// Security auditing
        /// </summary>
        SecurityAuditing,
        /// <summary>
        /// Errors
        /// </summary>
        Error,
        /// <summary>
        /// Warnings
        /// </summary>
        Warning,
        /// <summary>
        /// Backup/restore
        /// </summary>
        BackupRestore
    };

    /// <summary>
    /// Enum contains all SQL operations types used in the product for fine-grained event management.
    /// </summary>
    /// <remarks>
    /// Currently (2012-10-26) we are not using fine-grained events so for now this is unused.
    /// </remarks>
    [Obsolete("Currently (2012-10-26) we are not using fine-grained events so for now this is unused.")]
    [Flags]
    public enum SqlOperationType : long
    {
        /// <summary>
        /// None
        /// </summary>
        [XmlEnum("None")]
        None = 0,

        // DML
        /// <summary>
        /// Insert
        /// </summary>
        [XmlEnum("Insert")]
        Insert = (1L << 0),
        /// <summary>
        /// Update
        /// </summary>
        [XmlEnum("Update")]
        Update = (1L << 1),
        /// <summary>
        /// Delete
        /// </summary>
        [XmlEnum("Delete")]
        Delete = (1L << 2),
        /// <summary>
        /// BulkInsert
        /// </summary>
        [XmlEnum("BulkInsert")]
        BulkInsert = (1L << 3),
        /// <summary>
        /// SelectInto
        /// </summary>
        [XmlEnum("SelectInto")]
        SelectInto = (1L << 4),
        /// <summary>
        /// WriteText
        /// </summary>
        [XmlEnum("WriteText")]
        WriteText = (1L << 5),
        /// <summary>
        /// Merge_cs
        /// </summary>
        [XmlEnum("Merge")]
        Merge = (1L << 6),
        /// <summary>
        /// UpdateText
        /// </summary>
        [XmlEnum("UpdateText")]
        UpdateText = (1L << 7),

        // Query
        /// <summary>
        /// Query
        /// </summary>
        [XmlEnum("Select")]
        Select = (1L << 8),
        /// <summary>
        /// ReadText
        /// </summary>
        [XmlEnum("ReadText")]
        ReadText = (1L << 9),

        // Execute
        /// <summary>
        /// Exec
        /// </summary>
        [XmlEnum("Exec")]
        Exec = (1L << 10),

        // Db changes (DDL)
        /// <summary>
        /// CreateTable
        /// </summary>
        [XmlEnum("CreateTable")]
        CreateTable = (1L << 11),
        /// <summary>
        /// DropTable
        /// </summary>
        [XmlEnum("DropTable")]
        DropTable = (1L << 12),
        /// <summary>
        /// AlterTable
        /// </summary>
        [XmlEnum("AlterTable")]
        AlterTable = (1L << 13),
        /// <summary>
        /// CreateView
        /// </summary>
        [XmlEnum("CreateView")]
        CreateView = (1L << 14),
        /// <summary>
        /// DropView
        /// </summary>
        [XmlEnum("DropView")]
        DropView = (1L << 15),
        /// <summary>
        /// AlterView
        /// </summary>
        [XmlEnum("AlterView")]
        AlterView = (1L << 16),
        /// <summary>
        /// CreateProcedure
        /// </summary>
        [XmlEnum("CreateProcedure")]
        CreateProcedure = (1L << 17),
        /// <summary>
        /// DropProcedure
        /// </summary>
        [XmlEnum("DropProcedure")]
        DropProcedure = (1L << 18),
        /// <summary>
        /// AlterProcedure
        /// </summary>
        [XmlEnum("AlterProcedure")]
        AlterProcedure = (1L << 19),
        /// <summary>
        /// CreateIndex
        /// </summary>
        [XmlEnum("CreateIndex")]
        CreateIndex = (1L << 20),
        /// <summary>
        /// DropIndex
        /// </summary>
        [XmlEnum("DropIndex")]
        DropIndex = (1L << 21),
        /// <summary>
        /// CreateFunction
        /// </summary>
        [XmlEnum("CreateFunction")]
        CreateFunction = (1L << 22),
        /// <summary>
        /// DropFunction
        /// </summary>
        [XmlEnum("DropFunction")]
        DropFunction = (1L << 23),
        /// <summary>
        /// AlterFunction
        /// </summary>
        [XmlEnum("AlterFunction")]
        AlterFunction = (1L << 24),
        /// <summary>
        /// CreateTrigger
        /// </summary>
        [XmlEnum("CreateTrigger")]
        CreateTrigger = (1L << 25),
        /// <summary>
        /// DropTrigger
        /// </summary>
        [XmlEnum("DropTrigger")]
        DropTrigger = (1L << 26),
        /// <summary>
        /// AlterTrigger
        /// </summary>
        [XmlEnum("AlterTrigger")]
        AlterTrigger = (1L << 27),
        /// <summary>
        /// EnableDisableTrigger
        /// </summary>
        [XmlEnum("EnableDisableTrigger")]
        EnableDisableTrigger = (1L << 28),
        /// <summary>
        /// CreateRule
        /// </summary>
        [XmlEnum("CreateRule")]
        CreateRule = (1L << 29),
        /// <summary>
        /// DropRule
        /// </summary>
        [XmlEnum("DropRule")]
        DropRule = (1L << 30),
        /// <summary> 
        /// RenameObject 
        /// </summary> 
        [XmlEnum("RenameObject")]
        RenameObject = (1L << 31),
        /// <summary>
        /// CreatePK
        /// </summary>
        [XmlEnum("CreatePrimaryKey")]
        CreatePrimaryKey = (1L << 32),
        /// <summary>
        /// DropPK
        /// </summary>
        [XmlEnum("DropPrimaryKey")]
        DropPrimaryKey = (1L << 33),
        /// <summary>
        /// CreateFK
        /// </summary>
        [XmlEnum("CreateForeignKey")]
        CreateForeignKey = (1L << 34),
        /// <summary>
        /// DropFK
        /// </summary>
        [XmlEnum("DropForeignKey")]
        DropForeignKey = (1L << 35),
        /// <summary>
        /// CreateDefault
        /// </summary>
        [XmlEnum("CreateDefault")]
        CreateDefault = (1L << 36),
        /// <summary>
        /// DropDefault
        /// </summary>
        [XmlEnum("DropDefault")]
        DropDefault = (1L << 37),
        /// <summary>
        /// CreateDefaultConstraint
        /// </summary>
        [XmlEnum("CreateDefaultConstraint")]
        CreateDefaultConstraint = (1L << 38),
        /// <summary>
        /// DropDefaultConstraint
        /// </summary>
        [XmlEnum("DropDefaultConstraint")]
        DropDefaultConstraint = (1L << 39),
        /// <summary>
        /// CreateCheckConstraint
        /// </summary>
        [XmlEnum("CreateCheckConstraint")]
        CreateCheckConstraint = (1L << 40),
        /// <summary>
        /// DropCheckConstraint
        /// </summary>
        [XmlEnum("DropCheckConstraint")]
        DropCheckConstraint = (1L << 41),
        /// <summary>
        /// CreateType
        /// </summary>
        [XmlEnum("CreateType")]
        CreateType = (1L << 42),
        /// <summary>
        /// DropType
        /// </summary>
        [XmlEnum("DropType")]
        DropType = (1L << 43),
        /// <summary>
        /// CreateStatistics
        /// </summary>
        [XmlEnum("CreateStatistics")]
        CreateStatistics = (1L << 44),
        /// <summary>
        /// DropStatistics
        /// </summary>
        [XmlEnum("DropStatistics")]
        DropStatistics = (1L << 45),
        /// <summary>
        /// CreateSchema
        /// </summary>
        [XmlEnum("CreateSchema")]
        CreateSchema = (1L << 46),
        /// <summary>
        /// DropSchema
        /// </summary>
        [XmlEnum("DropSchema")]
        DropSchema = (1L << 47),
        /// <summary>
        /// CreateSequence
        /// </summary>
        [XmlEnum("CreateSequence")]
        CreateSequence = (1L << 48),
        /// <summary>
        /// AlterSequence
        /// </summary>
        [XmlEnum("AlterSequence")]
        AlterSequence = (1L << 49),
        /// <summary>
        /// DropSequence
        /// </summary>
        [XmlEnum("DropSequence")]
        DropSequence = (1L << 50),

        // Security auditing
        /// <summary>
        /// GrantPermissions
        /// </summary>
        [XmlEnum("GrantPermissions")]
        GrantPermissions = (1L << 51),
        /// <summary>
        /// DenyPermissions
        /// </summary>
        [XmlEnum("DenyPermissions")]
        DenyPermissions = (1L << 52),
        /// <summary>
        /// RevokePermissions
        /// </summary>
        [XmlEnum("RevokePermissions")]
        RevokePermissions = (1L << 53),

        /// <summary>
        /// ALL
        /// </summary>
        [XmlEnum("AllOperations")]
        AllOperations = Int64.MaxValue
    };

}
