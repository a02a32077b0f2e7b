using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Provides access to default alert action profile identifiers.
    /// </summary>
    [Serializable]
    public static class AlertActionProfileGuid
    {
        /// <summary>
        /// Identifier of deadlock action profile.
        /// </summary>
        public static readonly Guid SelsaRenDeadlockInfo = Guid.Parse("EA7793C1-22E8-4F29-8B2C-0AB24D3E599D");

        /// <summary>
        /// Identifier of deadlock 2008 action profile.
        /// </summary>
        public static readonly Guid SelsaRenDeadlockInfo08 = Guid.Parse("22DB991E-D8D3-4044-99F7-F302F77A7542");

        /// <summary>
        /// Identifier of deadlock 2008 action.
        /// </summary>
        public static readonly Guid SelsaRenDeadlockInfo08Action = Guid.Parse("2A8C7EC9-687E-4235-A551-82B85E3D530F");

        /// <summary>
        /// Identifier of deadlock action.
        /// </summary>
        public static readonly Guid SelsaRenDeadlockInfoAction = Guid.Parse("9FDC4543-F8D9-43A0-BD06-7A7A489AD135");

        /// <summary>
        /// List of system actions identifier.
        /// </summary>
        public static readonly List<Guid> SystemActions = new List<Guid>
        {
            SelsaRenDeadlockInfo,
            SelsaRenDeadlockInfo08,
            SelsaRenDeadlockInfoAction,
            SelsaRenDeadlockInfo08Action,
        };
    }
}
