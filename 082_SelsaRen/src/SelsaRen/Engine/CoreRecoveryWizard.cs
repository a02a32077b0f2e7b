/*
 * Holds a database and lets callers subscribe to recovery progress reports and stop checks. Two
 * static helpers turn native table and row handles into managed objects and pass them to visitors.
 * Event add and remove are serialized, and raising copies the delegate first so the invoked list
 * stays fixed. Disposal follows the Dispose(bool) pattern.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using std;

using SelsaRen.Common;
using SelsaRen.Engine.Common;
using SelsaRen.EngineCore;

namespace SelsaRen.Engine
{
    public sealed class CoreRecoveryWizard : IDisposable
    {
        private static int EXISTING_OPERATIONS_CACHE_SIZE = 10000;

        [return: MarshalAs(UnmanagedType.U1)]
        public delegate bool CheckRecoveryStopEventHandler(CoreRecoveryWizard wizard);
        public delegate void RecoveryProgressEventHandler(CoreRecoveryWizard wizard, double percentageDone, ulong rowsRecovered, uint objectsRecovered);

        private CoreRecoveryWizard.RecoveryProgressEventHandler m_recoveryProgress;
        private CoreRecoveryWizard.CheckRecoveryStopEventHandler m_checkRecoveryStop;

        public event CoreRecoveryWizard.RecoveryProgressEventHandler OnRecoveryProgress
        {
            // Synchronized on an instance accessor locks on this, so concurrent subscribe and
            // unsubscribe calls cannot lose an update to the combined delegate.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_recoveryProgress = (CoreRecoveryWizard.RecoveryProgressEventHandler)Delegate.Combine(this.m_recoveryProgress, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_recoveryProgress = (CoreRecoveryWizard.RecoveryProgressEventHandler)Delegate.Remove(this.m_recoveryProgress, value);
            }
        }

        [SpecialName]
        protected void raise_OnRecoveryProgress(CoreRecoveryWizard value0, double value1, ulong value2, uint value3)
        {
            CoreRecoveryWizard.RecoveryProgressEventHandler handler;
            // Reading the field into a local first means a remove on another thread between the
            // check and the call cannot leave a null delegate to invoke.
            if ((handler = this.m_recoveryProgress) != null)
            {
                handler(value0, value1, value2, value3);
            }
        }

        public event CoreRecoveryWizard.CheckRecoveryStopEventHandler OnCheckRecoveryStop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_checkRecoveryStop = (CoreRecoveryWizard.CheckRecoveryStopEventHandler)Delegate.Combine(this.m_checkRecoveryStop, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_checkRecoveryStop = (CoreRecoveryWizard.CheckRecoveryStopEventHandler)Delegate.Remove(this.m_checkRecoveryStop, value);
            }
        }

        [SpecialName]
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool raise_OnCheckRecoveryStop(CoreRecoveryWizard value0)
        {
            CoreRecoveryWizard.CheckRecoveryStopEventHandler handler;

            // With no subscribers the answer is false, meaning do not stop. With several
            // subscribers only the last handler's return value counts.
            return (handler = this.m_checkRecoveryStop) != null ? handler(value0) : false;
        }

        public CoreRecoveryWizard(Database database)
        {
            this.m_db = database;
            // Each wizard has its own lock object, separate from the static one in CoreEngineer.
            this.m_monitor = new object();
        }

        public static unsafe void RedirectVisit(ITableVisitor visitor, DataSource dataSource, std.apx *coreTable)
        {
            // The first 8 bytes of the native table handle hold a pointer. Zero means there is no
            // table, so the visitor is not called.
            if (*(long*)coreTable != 0)
            {
                var tbl = (ITable)dataSource.GetExistingObject(coreTable);

                visitor.Visit(tbl);
            }
        }

        public static unsafe void RedirectVisit(IRowVisitor visitor, DataSource dataSource, std.ats *coreRow)
        {
            // The row handle's first 8 bytes are an address. That address, cast to a table handle,
            // is the key used to look up the existing managed table. Row.Create is called with
            // index 0.
            long rowAddress = *(long*)coreRow;
            if (rowAddress != 0)
            {
                SelsaRen.EngineCore.Row* nativeRow = (SelsaRen.EngineCore.Row*)rowAddress;
                var tbl = (ITable)dataSource.GetExistingObject((std.apx*)nativeRow);

                visitor.Visit((IRow)Row.Create(tbl, coreRow, 0));
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // Dispose(true) runs the managed cleanup path, then SuppressFinalize skips the
            // finalizer.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void ReleaseManaged()
        {
        }

        private void ReleaseUnmanaged()
        {
        }

        // Instance Fields
        private Database m_db;
        private object m_monitor;
    }
}
