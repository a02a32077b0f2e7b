/*
 * Specialises ExceptionHandler for EntityException. A handled exception raises Disconnected, and
 * each timer tick runs a minimal query, raising Connected on success and Disconnected again on
 * failure. Events come on the caller's thread from HandleException and on a thread-pool thread
 * from the timer check.
 */
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using System;
using System.Data.Entity.Core;

namespace SelsaRen.Defrag.Shared
{
    public class CrdExceptionEventArgs
    {
        /// <summary>
        /// Null when the cast in HandleException fails, which only happens if an override of
        /// IsHandledException accepts other types.
        /// </summary>
        public EntityException Exception { get; private set; }

        public CrdExceptionEventArgs(EntityException ex)
        {
            Exception = ex;
        }
    }

    public class RepositoryExceptionHandler : ExceptionHandler<EntityException>
    {
        public delegate void CrdExceptionEventHandler(object sender, CrdExceptionEventArgs args);

        private readonly IDataContextFactory m_dataContextFactory;

        public event EventHandler Connected;

        public event CrdExceptionEventHandler Disconnected;

        public RepositoryExceptionHandler(IDataContextFactory dbFactory, bool continual, double reconnectIntervalSec = 5)
            : base(reconnectIntervalSec, continual)
        {
            m_dataContextFactory = dbFactory;
        }

        public override bool HandleException(Exception ex)
        {
            bool result = base.HandleException(ex);
            if (result)
            {
                // In one-shot mode, the base call has already started polling before subscribers
                // hear of the loss.
                OnDisconnected(new CrdExceptionEventArgs(ex as EntityException));
            }

            return result;
        }

        protected override async Task<bool> CheckExceptionAsync()
        {
            try
            {
                using (var db = m_dataContextFactory.Create())
                {
                    // Reading one server id is enough to show the database answers; the value
                    // itself is discarded.
                    await db.Servers.Select(s => s.Id).FirstOrDefaultAsync();

                    OnConnected();

                    // True stops a one-shot handler's timer, while continual handlers keep
                    // checking and raise Connected on every successful tick.
                    return true;
                }
            }
            catch (EntityException ex)
            {
                // Only EntityException is caught here, and returning false keeps the timer
                // running.
                OnDisconnected(new CrdExceptionEventArgs(ex));

                return false;
            }
        }

        protected virtual void OnConnected()
        {
            var handler = Connected;
            handler?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDisconnected(CrdExceptionEventArgs args)
        {
            var handler = Disconnected;
            handler?.Invoke(this, args);
        }
    }
}
