using System;
using System.Linq;
using SelsaRen.Common.Documenter.Controls.Commands;
using SelsaRen.Common.Scripting;
using IServers = SelsaRen.Common.Documenter.Classes.Objects.IServers;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Defines an instance of base server collection
    /// </summary>
    /// <typeparam name="TBaseObject">DB object inherited from SqlObject</typeparam>
    public abstract class ServerLevelBaseCollection<TBaseObject>: BaseCollection<TBaseObject>, IServers where TBaseObject : SqlObject
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="server">Server instance</param>
        protected ServerLevelBaseCollection(Instance server)
        {
            // The scripter is created per collection and its progress event is forwarded, so
            // listeners subscribe to IncrementProgress on the collection rather than to the
            // scripter.
            Server = server;
            Scripter = new Common.Scripting.Scripting();
            Scripter.OnIncrementProgress += ScripterOnIncrementProgress;
        }

        protected Common.Scripting.Scripting Scripter { get; }

        /// <summary>
        /// Gets the server instance
        /// </summary>
        protected Instance Server { get; }

        #region events

        private void ScripterOnIncrementProgress(string text)
        {
            // With no subscribers the progress tick is dropped; the null check avoids a
            // NullReferenceException.
            if (IncrementProgress != null) 
                IncrementProgress(this, EventArgs.Empty);
        }

        public event EventHandler IncrementProgress;

        #endregion  
    }
}
