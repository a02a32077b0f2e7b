using System;
using System.Collections.Generic;

namespace SelsaRen.Enforce.SqlMetaData
{
    /// <summary>
    /// Numeric object and statement kinds. Values leave gaps so new kinds can be slotted between
    /// neighbours without renumbering, and values may be stored or compared, so existing numbers
    /// should not change.
    /// </summary>
    public enum SqlObjectTypeScope
    {
        None = 0,

        Rulebase = 1,

        /// <summary>
        /// Represents SqlServer.
        /// </summary>
        Server = 100,

        AsymmetricKey = 200,

        Certificate = 210,
        Endpoint = 220,

        SymmetricKey = 240,

        Login = 300,

        ServerRole = 400,

        /// <summary>
        /// ServerDdlTrigger object type.
        /// </summary>
        ServerDdlTrigger = 450,

        /// <summary>
        /// Represents a Sql Server Database.
        /// </summary>
        Database = 1000,

        DatabaseFile = 1010,
        LogFile = 1015,
        /// <summary>
        /// Represents a Sql Server FileGroup.
        /// </summary>
        FileGroup = 1025,

        /// <summary>
        /// Represents a Sql Server DataFile.
        /// </summary>
        DataFile = 1035,

        /// <summary>
        /// Represents a Sql Server Schema.
        /// </summary>
        Schema = 1050,

        /// <summary>
        /// Represents a Sql Server Table.
        /// </summary>
        Table = 1100,

        /// <summary>
        /// Represents a Sql Server Column.
        /// </summary>
        Column = 1200,

        /// <summary>
        /// Represents a Sql Server DataType.
        /// </summary>
        DataType = 1250,

        /// <summary>
        /// Represents a Sql Server PrimaryKey.
        /// </summary>
        PrimaryKey = 1300,

        /// <summary>
        /// Represents a Sql Server ForeignKeyConstraint.
        /// </summary>
        ForeignKey = 1400,

        /// <summary>
        /// Represents a Sql Server ForeignKeyColumn.
        /// </summary>
        ForeignKeyColumn = 1410,

        /// <summary>
        /// Represents a Sql Server DefaultCostraint.
        /// </summary>
        DefaultConstraint = 1450,

        /// <summary>
        /// Represents a Sql Server Index.
        /// </summary>
        Index = 1500,

        /// <summary>
        /// Represents a Sql Server IndexColumn.
        /// </summary>
        IndexedColumn = 1510,

        /// <summary>
        /// FullTextIndex object type.
        /// </summary>
        FullTextIndex = 1550,

        /// <summary>
        /// FullTextIndexColumn object type.
        /// </summary>
        FullTextIndexColumn = 1555,

        /// <summary>
        /// Represents a Sql Server Check.
        /// </summary>
        Check = 1600,

        Credential = 1650,
        Statistic = 1670,
        StatisticColumn = 1675,

        /// <summary>
        /// Trrigger database object type.
        /// </summary>
        Trigger = 1700,

        /// <summary>
        /// Represents a Sql Server DatabaseDdlTrigger.
        /// </summary>
        DatabaseDdlTrigger = 1750,

        /// <summary>
        /// Represents a Sql Server View.
        /// </summary>
        View = 1800,

        Assembly = 1850,
        ExtendedProperty = 1900,

        /// <summary>
        /// Represents a Sql Server StoredProcedure.
        /// </summary>
        StoredProcedure = 2000,

        /// <summary>
        /// Represents a Sql Server StoredProcedureParameter.
        /// </summary>
        StoredProcedureParameter = 2100,

        /// <summary>
        /// Represents a Sql Server UserDefinedFunction.
        /// </summary>
        UserDefinedFunction = 2200,

        /// <summary>
        /// Represents a Sql Server UserDefinedFunctionParameter.
        /// </summary>
        UserDefinedFunctionParameter = 2300,

        /// <summary>
        /// Represents a Sql Server User.
        /// </summary>
        User = 2400,

        DatabaseRole = 2500,
        Rule = 2600,
        Default = 2700,

        /// <summary>
        /// UserDefinedDataType object type.
        /// </summary>
        UserDefinedDataType = 2800,

        /// <summary>
        /// UserDefinedTableType object type.
        /// </summary>
        UserDefinedTableType = 2810,

        FullTextCatalog = 2900,
        FullTextStoplist = 2950,
        PartitionFunction = 3000,
        PartitionFunctionParameter = 3010,
        PartitionScheme = 3050,
        PartitionSchemeParameter = 3060,
        Synonym = 3100,
        XmlSchemaCollection = 3200,
        ApplicationRole = 3300,
        Contract = 3500,
        MessageType = 3600,
        EventNotification = 3800,
        Queue = 4000,
        RemoteServiceBinding = 4030,
        Route = 4050,
        Service = 5000,
        ServiceBroker = 5010,
        /// <summary>
        /// MessageTypeMapping sits far above the other object kinds at 10000, below the script
        /// range that starts at 30100.
        /// </summary>
        MessageTypeMapping = 10000,

        /// <summary>
        /// Values from 30100 upward name parts of parsed T-SQL scripts rather than catalogued
        /// database objects, keeping the two groups in separate numeric ranges.
        /// </summary>
        SqlScript = 30100,
        Batch = 30150,
        DDLStatement = 30200,
        SelectStatement = 30300,
        InsertStatement = 30400,
        UpdateStatement = 30500,
        DeleteStatement = 30600,
        MergeStatement = 30700,
        ExecStatement = 30800,
        CursorDeclare = 30900,
        DynamicSQL = 31000,
        ScriptError = 31100,
        DeclareTable = 31200,
        CreateTable = 31300,
        CreateProcedure = 31400,
        CreateTrigger = 31500,
        CreateFunction = 31600,
        CreateView = 31700,
        DMLStatement = 31800,
        ChangeDataStatement = 31900,
        CallProc = 32000,
        Declaration = 32100,
        SetStatement = 32200,
        AssignVarExpr = 32300,
        AlterTable = 32400,
        DropStatement = 32500,
        Label = 32600,
        GoTo = 32700,
        TryCatch = 32800,
        Use = 32900,
        Waitfor = 33000,
        Comment = 33100,
        Raiserror = 33200,
        CreateIndex = 33300,
        CreateType = 33400,
        IfElse = 33500,
        While = 33600,
        CursorOpen = 33700,
        CursorFetch = 33800,
        CursorClose = 33900,
        CursorDeallocate = 34000,
        BeginTransaction = 34100,
        Commit = 34200,
        Rollback = 34300,
        Print = 34400,
        DBCC = 34500,
        SetUser = 34600,
        UPDATETEXT = 34700,
        WRITETEXT = 34800,
        READTEXT = 34900,
        /// <summary>
        /// Module through Other are broad groupings of script statements, not single statement
        /// kinds.
        /// </summary>
        Module = 35000,
        Multi = 35100,
        Objects = 35200,
        CommonStatement = 35300,
        DataManagement = 35400,
        Execute = 35500,
        Other = 35600
    }
}
