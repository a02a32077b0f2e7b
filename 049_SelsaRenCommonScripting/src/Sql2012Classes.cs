using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    #region CLR

    /// <summary>
    /// Class representing SQL Server 2012 CLR DDL trigger
    /// </summary>
    public class Sql2012ClrDdlTrigger : Sql2008CLRDDLTrigger, ISql2012AssemblyModule, ISql2012ClrTrigger
    {
        #region constructors

        /// <summary>
        /// Internal, so only this assembly creates instances, normally through the version-specific
        /// factory methods.
        /// </summary>
        internal Sql2012ClrDdlTrigger()
        {
        }

        #endregion
        #region methods

        /// <summary>
        /// Factory override. Event types created by inherited code through this method come out as
        /// Sql2012EventType instead of the older kind.
        /// </summary>
        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2012EventType();
        }

        #endregion methods
    }

    /// <summary>
    /// Class representing SQL Server 2012 CLR function
    /// </summary>
    public class Sql2012ClrFunction : Sql2008CLRFunction, ISql2012AssemblyModule
    {
        #region constructor

        internal Sql2012ClrFunction()
        {
            // The base constructor runs first, so this replaces whatever return parameter it set.
            // The return value then matches the Sql2012Parameter kind produced by CreateParameter.
            this.ReturnParameter = new Sql2012Parameter();
        }

        #endregion constructor

        internal override SqlParameter CreateParameter()
        {
            return new Sql2012Parameter();
        }

        /// <summary>
        /// Order columns created by inherited code become the 2012 kind through this override.
        /// </summary>
        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2012OrderColumn();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2012 CLR procedure
    /// </summary>
    public class Sql2012ClrProcedure : Sql2008CLRProcedure, ISql2012AssemblyModule
    {
        #region constructor

        internal Sql2012ClrProcedure()
        {
        }

        #endregion constructor

        internal override SqlParameter CreateParameter()
        {
            return new Sql2012Parameter();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2012 CLR table-valued function
    /// </summary>
    public class Sql2012ClrTableValuedFunction : Sql2008CLRTableValuedFunction, ISql2012AssemblyModule
    {
        #region constructor

        internal Sql2012ClrTableValuedFunction()
        {
            this.ReturnParameter = new Sql2012Parameter();
        }

        #endregion constructor

        internal override SqlParameter CreateParameter()
        {
            return new Sql2012Parameter();
        }

        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2012OrderColumn();
        }

        /// <summary>
        /// Result columns created by inherited code become the 2012 kind through this override.
        /// </summary>
        internal override SqlColumn CreateColumn()
        {
            return new Sql2012Column();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2012 CLR trigger
    /// </summary>
    public class Sql2012ClrTrigger : Sql2008CLRTrigger, ISql2012AssemblyModule, ISql2012ClrTrigger
    {
        #region constructors

        internal Sql2012ClrTrigger()
        {
        }

        #endregion
        #region methods

        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2012EventType();
        }

        #endregion methods
    }
    #endregion CLR

    #region Trigger
    /// <summary>
    /// Class representing SQL Server 2012 DDL trigger
    /// </summary>
    public class Sql2012DdlTrigger : Sql2008DDLTrigger, ISql2012ServerScopedObject
    {
        #region constructor

        internal Sql2012DdlTrigger()
        {
        }

        #endregion constructor
    }

    #endregion Trigger

    #region CDC

    /// <summary>
    /// The class representing SQL Server 2012 CDC captured column
    /// </summary>
    public class Sql2012CapturedColumn : Sql2008CapturedColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Sql2012CapturedColumn"/> class.
        /// </summary>
        public Sql2012CapturedColumn()
            : base()
        {
        }
    }

    /// <summary>
    /// The class representing SQL Server 2012 CDC info
    /// </summary>
    public class Sql2012CdcInformation : Sql2008CDCInformation
    {
        /// <summary>
        /// Captured columns built while loading CDC information become Sql2012CapturedColumn
        /// through this override.
        /// </summary>
        internal override Sql2008CapturedColumn CreateCapturedColumn()
        {
            return new Sql2012CapturedColumn();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Sql2012CdcInformation()
        {
        }
    }
    #endregion CDC
}
