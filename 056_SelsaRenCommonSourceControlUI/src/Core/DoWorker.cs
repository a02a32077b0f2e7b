using System;
using System.ComponentModel;

namespace SelsaRen.Common.SourceControl.UI.Core
{
    /// <summary>
    /// Outcome of a background task.
    /// </summary>
    /// <typeparam name="T">Task's output type</typeparam>
    public class WorkerResult<T>
    {
        /// <summary>
        /// Cancelled comes from the caller; the instance DoWork passes its own flag rather than the
        /// worker's.
        /// </summary>
        public WorkerResult(T result, Exception error, bool cancelled)
        {
            this.Result = result;
            this.Error = error;
            this.Cancelled = cancelled;
        }

        public Boolean Cancelled { get; private set; }

        public Exception Error { get; private set; }

        public T Result { get; private set; }
    }

    /// <summary>
    /// A simple structure, which is responsible for holding copamanion data for Argument.
    /// </summary>
    /// <typeparam name="T">Task's input type</typeparam>
    public class DoWorkArgument<T>
    {
        public DoWorkArgument(T argument, TypeSafeBackgroundWorker typeSaveBackgroundWorker)
        {
            this.Argument = argument;
            this.TypeSaveBackgroundWorker = typeSaveBackgroundWorker;
        }

        public T Argument { get; private set; }

        /// <summary>
        /// A reference to TypeSafeBackgroundWorker class for this task. 
        /// It can be usefull, when the task is running asynchronously and user should cancel this task using TypeSafeBackgroundWorker.Cancel
        /// </summary>
        public TypeSafeBackgroundWorker TypeSaveBackgroundWorker { get; private set; }
    }


    public class ReportProgressArguments<T>
    {
        public ReportProgressArguments(Int32 percentage, T argument)
        {
            this.Percentage = percentage;
            this.Argument = argument;
        }

        public T Argument { get; private set; }

        public Int32 Percentage
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Wrapper for BackgroundWorker to avoid explicit casting
    /// </summary>
    public class TypeSafeBackgroundWorker
    {
        #region Properties
        /// <summary>
        /// Throws before DoWork has created the worker; IsBusy checks for that case.
        /// </summary>
        public bool CancelationPending
        {
            get { return m_backgroundWorker.CancellationPending; }
        }

        /// <summary>
        /// Gets whether the worker is busy doing some task
        /// </summary>
        public bool IsBusy
        {
            get
            {
                if (m_backgroundWorker == null)
                    return false;

                return m_backgroundWorker.IsBusy;
            }
        }
        #endregion

        #region Methods

        public static TypeSafeBackgroundWorker CreateInstance()
        {
            return new TypeSafeBackgroundWorker();
        }

        /// <summary>
        /// Runs a specified function as background task and calls the specified action, when the task is completed
        /// </summary>
        /// <typeparam name="TIn">Task input type</typeparam>
        /// <typeparam name="TOut">Task output type</typeparam>
        /// <param name="inputArgument">Task's input argument</param>
        /// <param name="doWork">Function which should be run in background thread</param>
        /// <param name="workerCompleted">Action which should be called, when the task is done</param>
        /// <returns>An instance of BackgroundWorker.</returns>
        /// <remarks>Feature: this method doesn't provide the way to cancel the task.
        /// <see cref="DoWork"/>, <see cref="CancelAsync"/></remarks>
        public static BackgroundWorker DoWork<TIn, TOut>(TIn inputArgument, Func<DoWorkArgument<TIn>, TOut> doWork, Action<WorkerResult<TOut>> workerCompleted)
        {
            BackgroundWorker result = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = false };

            result.DoWork += (sender, args) =>
            {
                if (doWork != null)
                    args.Result = doWork(new DoWorkArgument<TIn>((TIn)args.Argument, default(TypeSafeBackgroundWorker)));
            };

            result.RunWorkerCompleted += (sender, args) =>
            {
                if (workerCompleted != null)
                    workerCompleted(new WorkerResult<TOut>(args.Error == null ? (TOut)args.Result : default(TOut), args.Error, args.Cancelled));
            };

            result.RunWorkerAsync(inputArgument);

            return result;
        }

        /// <summary>
        /// Requests cancellation of the task started with DoWork and marks it as cancelled.
        /// </summary>
        public void CancelAsync()
        {
            m_backgroundWorker.CancelAsync();
            m_cancelled = true;
        }


        /// <summary>
        /// Configures a task and starts it in a background thread. 
        /// It should be called before calling ReportProgress 
        /// </summary>
        /// <typeparam name="TIn">Task input type</typeparam>
        /// <typeparam name="TOut">Task output type</typeparam>
        /// <typeparam name="TUserState">Task progress result type</typeparam>
        /// <param name="inputArgument">Task's input argument</param>
        /// <param name="doWork">Action, which should be called asynchroniously in backgound thread.</param>
        /// <param name="workerCompleted">Action, which should be executed when the task is completed.</param>
        /// <param name="reportProgress">Action, which should be called from ReportProgress method.</param>
        public void DoWork<TIn, TOut, TUserState>(TIn inputArgument, Func<DoWorkArgument<TIn>, TOut> doWork, Action<WorkerResult<TOut>> workerCompleted, Action<ReportProgressArguments<TUserState>> reportProgress)
        {
            // Each call replaces the worker and resets the m_cancelled flag.
            m_cancelled = false;
            m_backgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            m_backgroundWorker.ProgressChanged += (sender, args) =>
            {
                if (reportProgress != null)
                    reportProgress(new ReportProgressArguments<TUserState>(args.ProgressPercentage, (TUserState)args.UserState));
            };

            m_backgroundWorker.DoWork += (sender, args) =>
            {
                if (doWork != null)
                    args.Result = doWork(new DoWorkArgument<TIn>((TIn)args.Argument, this));
            };

            m_backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                if (workerCompleted != null)
                    workerCompleted(new WorkerResult<TOut>(args.Error == null ? (TOut)args.Result : default(TOut), args.Error, m_cancelled));
            };

            m_backgroundWorker.RunWorkerAsync(inputArgument);
        }

        /// <summary>
        /// A public method for worker thread. Call this method to update the GUI, inform a user about progress, etc.
        /// </summary>
        /// <typeparam name="TUserState">Should be the same type as that was choosen in DoWork method</typeparam>
        /// <param name="percentage">Progress percentage report</param>
        /// <param name="userState">Additional info about progress. It's public on callback the client's side</param>
        public void ReportProgress<TUserState>(Int32 percentage, TUserState userState)
        {
            // Throws unless the instance DoWork has already created the worker.
            m_backgroundWorker.ReportProgress(percentage, userState);
        }

        #endregion

        #region Fields
        private BackgroundWorker m_backgroundWorker;
        private Boolean m_cancelled = false;
        #endregion

        #region Constructors
        private TypeSafeBackgroundWorker()
        {
        }
        #endregion
    }
}
