using SelsaRen.Common.Scripting.Properties;

namespace SelsaRen.Common.Scripting
{
    #region Assembly, AssemblyFile

    /// <summary>
    /// Class representing SQL Server 2016 Assembly
    /// </summary>
    public class Sql2016Assembly: Sql2014Assembly, ISql2016ServerScopedObject
    {
        /// <summary>
        /// Assembly files loaded for this assembly become the 2016 kind through this override.
        /// </summary>
        internal override Sql2005AssemblyFile CreateAssemblyFile()
        {
            return new Sql2016AssemblyFile();
        }
    }
    #endregion

    #region CLR

    /// <summary>
    /// Class representing SQL Server 2016 aggregate
    /// </summary>
    public class Sql2016Aggregate : Sql2014Aggregate, ISql2016AssemblyModule
    {
        /// <summary>
        /// Aggregate parameters are created as Sql2016Parameter, so inherited loading code yields
        /// the 2016 kind.
        /// </summary>
        internal override SqlParameter CreateParameter()
        {
            return new Sql2016Parameter();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2016 CLR DDL trigger
    /// </summary>
    public class Sql2016ClrDdlTrigger : Sql2014ClrDdlTrigger, ISql2016AssemblyModule, ISql2016ClrTrigger
    {
        /// <summary>
        /// Event types collected for this trigger become Sql2016EventType through this override.
        /// </summary>
        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2016EventType();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2016 CLR function
    /// </summary>
    public class Sql2016ClrFunction : Sql2014ClrFunction, ISql2016AssemblyModule
    {
        #region constructor

        internal Sql2016ClrFunction()
        {
            // Runs after the base constructors and replaces their return parameter. The return
            // value then matches the Sql2016Parameter kind from CreateParameter.
            this.ReturnParameter = new Sql2016Parameter();
        }

        #endregion constructor

        internal override SqlParameter CreateParameter()
        {
            return new Sql2016Parameter();
        }

        /// <summary>
        /// Order columns created by inherited code become the 2016 kind.
        /// </summary>
        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2016OrderColumn();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2016 CLR procedure
    /// </summary>
    public class Sql2016ClrProcedure : Sql2014ClrProcedure, ISql2016AssemblyModule
    {
        internal override SqlParameter CreateParameter()
        {
            return new Sql2016Parameter();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2016 CLR table-valued function
    /// </summary>
    public class Sql2016ClrTableValuedFunction : Sql2014ClrTableValuedFunction, ISql2016AssemblyModule
    {
        #region constructor

        internal Sql2016ClrTableValuedFunction()
        {
            // Replaces the inherited return parameter set by the base constructors with the 2016
            // kind.
            base.ReturnParameter = new Sql2016Parameter();
        }

        #endregion constructor

        internal override SqlParameter CreateParameter()
        {
            return new Sql2016Parameter();
        }

        internal override Sql2008OrderColumn CreateOrderColumn()
        {
            return new Sql2016OrderColumn();
        }

        /// <summary>
        /// Result columns created by inherited code become Sql2016Column.
        /// </summary>
        internal override SqlColumn CreateColumn()
        {
            return new Sql2016Column();
        }
    }

    /// <summary>
    /// Class representing SQL Server 2016 CLR trigger
    /// </summary>
    public class Sql2016ClrTrigger : Sql2014ClrTrigger, ISql2016AssemblyModule, ISql2016ClrTrigger
    {
        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2016EventType();
        }
    }
    #endregion CLR
    #region Encryption and security

    /// <summary>
    /// Class representing SQL Server 2016 asymmetric key
    /// </summary>
    public class Sql2016AsymmetricKey : Sql2014AsymmetricKey, ISql2016ServerScopedObject { }

    /// <summary>
    /// Class representing SQL Server 2016 certificate
    /// </summary>
    public class Sql2016Certificate : Sql2014Certificate, ISql2016ServerScopedObject { }

    #endregion Encryption and security

    #region Service Broker

    /// <summary>
    /// Class representing the SQL Server 2016 service broker contract
    /// </summary>
    public class Sql2016Contract : Sql2014Contract, ISql2016ServerScopedObject
    {
    }

    #endregion Service Broker

    #region Security

    /// <summary>
    /// Class representing SQL Server 2016 credential
    /// </summary>
    public class Sql2016Credential : Sql2014Credential, ISql2016ServerScopedObject { }
    #endregion Security
    #region Trigger
    /// <summary>
    /// Class representing SQL Server 2016 DDL trigger
    /// </summary>
    public class Sql2016DdlTrigger : Sql2014DdlTrigger, ISql2016ServerScopedObject { }

    #endregion Trigger

    #region Table Types

    /// <summary>
    /// Class representing default
    /// </summary>
    public class Sql2016Default : Sql2014Default, ISql2016ModuleObject { }
    #endregion

    #region Notifications

    /// <summary>
    /// Class representing SQL Server 2016 EVENT NOTIFICATION
    /// </summary>
    public class Sql2016EventNotification : Sql2014EventNotification, ISql2016ServerScopedObject
    {
        /// <summary>
        /// Event types for this notification become Sql2016EventType, in line with the 2016 CLR
        /// triggers.
        /// </summary>
        internal override Sql2005EventType CreateEventType()
        {
            return new Sql2016EventType();
        }
    }
    #endregion Notifications

}
