using SelsaRen.Enforce.SqlMetaData;
using System;
using static SelsaRen.Enforce.Engine.Model.Controller;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// EventArgs for events related to rule engine state.
    /// </summary>
    public class ControllerStateEventArgs : EventArgs
    {
        /// <summary>
        /// State of the rule engine.
        /// </summary>
        public EngineState State;
        /// <summary>
        /// Constructor for EventArgs with a state of teh rule engine as its argument.
        /// </summary>
        public ControllerStateEventArgs( EngineState newState)
        {
            // The state is copied once at construction; later changes to the engine are not
            // reflected here.
            State = newState;
        }
    }

    /// <summary>
    /// EventArgs for events related to rules.
    /// </summary>
    public class EnforceRuleEventArgs : EventArgs
    {
        /// <summary>
        /// EnforceRule that triggered this EventArgs.
        /// </summary>
        public EnforceRulePrincipal Rule;
        /// <summary>
        /// Flag for the defining if there is a change in the results.
        /// </summary>
        public readonly bool Changed;
        /// <summary>
        /// EventArgs constructor.
        /// </summary>
        /// <param name="aRule">EnforceRule that raisesthe event.</param>
        /// <param name="hasChanged">Wheather the rule engine results has changed.</param>
        public EnforceRuleEventArgs(EnforceRulePrincipal aRule, bool hasChanged)
        {
            // Rule is a public mutable field, so handlers can replace it; Changed is readonly and
            // fixed at construction.
            Rule = aRule;
            Changed = hasChanged;
        }
    }

    /// <summary>
    /// EventArgs related to the rule engine's resuletset generation.
    /// </summary>
    public class ResultsetEventArgs : EventArgs
    {
        /// <summary>
        /// Id of the new ResultSet. May be -1 if not applicable to the event.
        /// </summary>
        public int  ResultsetId { get; } = -1;
        /// <summary>
        /// Constructor for the EventArgs.
        /// </summary>
        /// <param name="aResultsetId">Id of the new ResultSet. May be -1 if not applicable to the event.</param>
        /// <param name="eRunStage">Metadata related to the event arg sub-class..</param>
        public ResultsetEventArgs(int aResultsetId, RunStageScope eRunStage)
        {
            // The property initializer of -1 is always overwritten here, so callers must pass -1
            // themselves when no result set applies.
            ResultsetId = aResultsetId;
            // RunStage is get-only, so the stage cannot change after the event is raised.
            RunStage = eRunStage;
        }
        /// <summary>
        /// Run stage during the new <c>Resultset</c> structure generation.
        /// </summary>
        /// <remarks>
        /// Metadata related to the event arg sub-class.
        /// </remarks>
        public RunStageScope RunStage { get; }
    }

    /// <summary>
    /// Event args for progress while the results are scanned.
    /// </summary>
    public class ResultsetItemScanEventArgs : EventArgs
    {
        /// <summary>
        /// Running count of the ResultsetItems scanned.
        /// </summary>
        public readonly int Count;
        /// <summary>
        /// EnforcRule that was being examined when event was called.
        /// </summary>
        public readonly EnforceRulePrincipal Rule;
        /// <summary>
        /// ResultsetItem count.
        /// </summary>
        internal ResultsetItemScanEventArgs(int newValue, EnforceRulePrincipal aRule)
        {
            // Count is the running total at the moment of raising, not the number scanned for this
            // rule alone.
            Count = newValue;
            Rule = aRule;
        }
    }

    /// <summary>
    /// EventArgs for events of Servers being connected or disconnected.
    /// </summary>
    public class ServerEventArgs : EventArgs
    {
        /// <summary>
        /// Server related to the event.
        /// </summary>
        public readonly SqlServer.Server Server;
        /// <summary>
        /// Username related to the event.
        /// </summary>
        public readonly string Username;
        /// <summary>
        /// Constructor the ServerEventArgs.
        /// </summary>
        /// <param name="server">Server related to the<see cref="Server"/> being connected or disconnectedi.</param>
        public ServerEventArgs(SqlServer.Server server)
        {
            // A null server is accepted; Server then stays null and Username is left null.
            Server = server;
            // Username is read once here, so a later login change on the server does not update
            // this event.
            if (server != null)
                Username = server.TrueLogin;
        }
    }

    /// <summary>
    /// Represents changes to a Database object's list of children.
    /// </summary>
    public class SqlDbObjectEventArgs : EventArgs
    {
        /// <summary>
        /// Databse object triggering event.
        /// </summary>
        public readonly IRuledObjectBase dbObject;
        /// <summary>
        /// Constructor for the SqlDbObjectEventArgs.
        /// </summary>
        public SqlDbObjectEventArgs(IRuledObjectBase aDbObject)
        {
            // The object is stored as given; a null is not rejected.
            dbObject = aDbObject;
        }
    }

    /// <summary>
    /// EventArgs for rule violations.
    /// </summary>
    public class ViolateEventArgs : EventArgs
    {
        /// <summary>
        /// Context of the violation.
        /// </summary>
        public readonly object Context;
        /// <summary>
        /// Index of item violating EnforceRulePrincipal.
        /// </summary>
        public readonly int Index;
        /// <summary>
        /// String describing violation.
        /// </summary>
        public readonly string Message;
        /// <summary>
        /// Item violating EnforceRulePrincipal.
        /// </summary>
        public readonly object SubObject;
        /// <summary>
        /// Constructor for ViolateEvenArgs
        /// </summary>
        public ViolateEventArgs(object subObject, object context, int index, string message)
        {
            // Index and Context describe where the item sits in the rule's subject.
            SubObject = subObject;
            Context = context;
            Message = message;
            Index = index;
        }
        /// <summary>
        /// Constructor for ViolateEvenArgs
        /// </summary>
        public ViolateEventArgs(string message)
        {
            // With only a message, SubObject and Context stay null and Index stays 0, so handlers
            // cannot tell index 0 from "no index".
            Message = message;
        }
    }
}
