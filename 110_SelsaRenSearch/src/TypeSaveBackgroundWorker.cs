/*
 * Wraps BackgroundWorker so the work, progress and completion callbacks take typed arguments
 * instead of object. The static DoWork starts a worker without progress or cancellation and gives
 * the work function a DoWorkArgument whose worker is null. The instance DoWork stores a fresh
 * worker in m_backgoundWorker and passes this, so the work function can poll CancelationPending
 * and call ReportProgress. Those members and CancelAsync need that call first, because the field
 * is null until then. Completion delivers a WorkerResult with the result or the error.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Search
{
    public class TypeSafeBackgroundWorker
    {
        BackgroundWorker m_backgoundWorker;
        /// <summary>
        /// Set by CancelAsync and reported as Cancelled on completion, because the DoWork handler
        /// never sets the event's Cancel flag.
        /// </summary>
        bool m_cancelled;

        /// <summary>
        /// Private, so instances come only from CreateInstance.
        /// </summary>
        private TypeSafeBackgroundWorker() { }

        public bool CancelationPending
        {
            get { return m_backgoundWorker.CancellationPending; }
        }

        public static TypeSafeBackgroundWorker CreateInstance()
        {
            return new TypeSafeBackgroundWorker();
        }

        public static BackgroundWorker DoWork<TIn, TOut>(TIn inputArgument, Func<DoWorkArgument<TIn>, TOut> doWork, Action<WorkerResult<TOut>> workerCompleted)
        {
            BackgroundWorker backgroundWorker = new BackgroundWorker { WorkerReportsProgress = false, WorkerSupportsCancellation = false };
            backgroundWorker.DoWork += (sender, args) =>
            {
                if (doWork != null)
                    args.Result = doWork(new DoWorkArgument<TIn>((TIn)args.Argument, null));
            };

            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                // args.Result is read only when there was no error, because reading it after an
                // error throws; when there is an error the result is default(TOut).
                if (workerCompleted != null)
                    workerCompleted(new WorkerResult<TOut>(args.Error == null ? (TOut)args.Result : default(TOut), args.Error, args.Cancelled));
            };

            backgroundWorker.RunWorkerAsync(inputArgument);

            return backgroundWorker;
        }

        /// <summary>
        /// Only requests cancellation, so the work function has to check CancelationPending and
        /// return by itself.
        /// </summary>
        public void CancelAsync()
        {
            m_backgoundWorker.CancelAsync();

            m_cancelled = true;
        }

        public void DoWork<TIn, TOut, TUserState>(TIn inputArgument, Func<DoWorkArgument<TIn>, TOut> doWork, Action<WorkerResult<TOut>> workerCompleted, Action<ReportProgressArguments<TUserState>> reportProgress)
        {
            // The flag is reset so an earlier CancelAsync does not mark this run as cancelled, and
            // each call replaces the stored worker.
            m_cancelled = false;
            m_backgoundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            m_backgoundWorker.ProgressChanged += (sender, args) =>
            {
                // The cast needs ReportProgress to be called with this same TUserState; otherwise
                // it throws InvalidCastException while the event is handled.
                if (reportProgress != null)
                    reportProgress(new ReportProgressArguments<TUserState>(args.ProgressPercentage, (TUserState)args.UserState));
            };
            m_backgoundWorker.DoWork += (sender, args) =>
            {
                if (doWork != null)
                    args.Result = doWork(new DoWorkArgument<TIn>((TIn)args.Argument, this));
            };
            m_backgoundWorker.RunWorkerCompleted += (sender, args) =>
            {
                // Cancelled comes from m_cancelled, so a cancel request made after the work
                // function finished still reports true.
                if (workerCompleted != null)
                    workerCompleted(new WorkerResult<TOut>(args.Error == null ? (TOut)args.Result : default(TOut), args.Error, m_cancelled));
            };

            m_backgoundWorker.RunWorkerAsync(inputArgument);
        }

        public void ReportProgress<TUserState>(int percentage, TUserState userState)
        {
            m_backgoundWorker.ReportProgress(percentage, userState);
        }
    }

    public class DoWorkArgument<T>
    {
        public DoWorkArgument(T argument, TypeSafeBackgroundWorker typeSaveBackgroundWorker)
        {
            Argument = argument;
            TypeSaveBackgroundWorker = typeSaveBackgroundWorker;
        }

        public T Argument { get; private set; }
        public TypeSafeBackgroundWorker TypeSaveBackgroundWorker { get; private set; }
    }

    public class ReportProgressArguments<T>
    {
        public ReportProgressArguments(int percentage, T argument)
        {
            Percentage = percentage;
            Argument = argument;
        }

        public T Argument { get; private set; }
        public int Percentage { get; private set; }
    }

    public class WorkerResult<T>
    {
        public WorkerResult(T result, Exception error, bool cancelled)
        {
            Result = result;
            Error = error;
            Cancelled = cancelled;
        }

        public bool Cancelled { get; private set; }
        public Exception Error { get; private set; }
        public T Result { get; private set; }
    }
}
