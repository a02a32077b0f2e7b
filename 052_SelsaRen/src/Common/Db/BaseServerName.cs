using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// The name of a server instance, as each server kind splits it.
    /// </summary>
    [Serializable]
    public abstract class BaseServerName
    {
        public abstract string FullServerName { get; }

        public string InstanceName { get; protected set; }
    }
}
