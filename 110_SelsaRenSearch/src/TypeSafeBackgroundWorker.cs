/*
 * Wraps BackgroundWorker so callers pass typed input, work and completion delegates, and the
 * object casts are done here. The static DoWork starts a one-shot worker with no progress or
 * cancellation and returns it. The instance DoWork creates a fresh worker, keeps it in a field and
 * passes this wrapper into the work delegate, so the job can call ReportProgress and read
 * CancelationPending. CancelationPending, CancelAsync and ReportProgress read that field, so the
 * instance DoWork must run first. Completion arrives as a WorkerResult, with default(TOut) as the
 * result when the work threw.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Search;

public class TypeSafeBackgroundWorker
{
    private BackgroundWorker m_backgoundWorker;
    /// <summary>
    /// Set by CancelAsync and cleared by each instance DoWork. It is reported as Cancelled because
    /// the work handler never sets args.Cancel, so args.Cancelled would always be false.
    /// </summary>
    private bool m_cancelled;

    /// <summary>
    /// A private constructor, so instances come only from CreateInstance.
    /// </summary>
    private TypeSafeBackgroundWorker() {}

    public bool CancelationPending
    {
        get { return m_backgoundWorker.CancellationPending; }
    }

    public static TypeSafeBackgroundWorker CreateInstance()
    {
        return new();
    }

    public static BackgroundWorker DoWork<TIn, TOut>(TIn inputArgument, Func<DoWorkArgument<TIn>, TOut> doWork, Action<WorkerResult<TOut>> workerCompleted)
    {
        var backgroundWorker = new BackgroundWorker
        {
            WorkerReportsProgress = false,
            WorkerSupportsCancellation = false
        };

        backgroundWorker.DoWork += (sender, args) =>
        {
            if (doWork != null)
            {
                // The wrapper reference is null here, so a one-shot job cannot report progress or
                // check cancellation through its argument.
                args.Result = doWork(new((TIn)args.Argument, null));
            }
        };

        backgroundWorker.RunWorkerCompleted += (sender, args) =>
        {
            if (workerCompleted != null)
            {
                // Result is read only when the work did not throw, so a failed job reaches the
                // completion callback with its error.
                workerCompleted(new(args.Error == null ? (TOut)args.Result : default(TOut), args.Error, args.Cancelled));
            }
        };

        backgroundWorker.RunWorkerAsync(inputArgument);

        return backgroundWorker;
    }

    public void CancelAsync()
    {
        m_backgoundWorker.CancelAsync();

        m_cancelled = true;
    }

    public void DoWork<TIn, TOut, TUserState>(TIn inputArgument, Func<DoWorkArgument<TIn>, TOut> doWork, Action<WorkerResult<TOut>> workerCompleted, Action<ReportProgressArguments<TUserState>> reportProgress)
    {
        m_cancelled = false;
        // Each call replaces the stored worker, so later CancelAsync and ReportProgress calls act
        // on the newest run.
        m_backgoundWorker = new BackgroundWorker
        {
            WorkerReportsProgress = true,
            WorkerSupportsCancellation = true
        };

        m_backgoundWorker.ProgressChanged += (sender, args) =>
        {
            if (reportProgress != null)
            {
                // UserState is cast to TUserState, so the value passed to ReportProgress must
                // match the type chosen in DoWork.
                reportProgress.Invoke(new ReportProgressArguments<TUserState>(args.ProgressPercentage, (TUserState)args.UserState));
            }
        };

        m_backgoundWorker.DoWork += (sender, args) =>
        {
            if (doWork != null)
            {
                args.Result = doWork(new DoWorkArgument<TIn>((TIn)args.Argument, this));
            }
        };

        m_backgoundWorker.RunWorkerCompleted += (sender, args) =>
        {
            if (workerCompleted != null)
            {
                // As with the static version, the result is read only when there was no error;
                // cancellation comes from m_cancelled.
                workerCompleted(new(args.Error == null ? (TOut)args.Result : default(TOut), args.Error, m_cancelled));
            }
        };
            
        m_backgoundWorker.RunWorkerAsync(inputArgument);
    }

    /// <summary>
    /// The method is generic separately from DoWork, so its TUserState must match the one given to
    /// DoWork, or the cast in the progress handler fails.
    /// </summary>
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

/// <summary>
/// Completion payload: when Error is set, Result holds default(T).
/// </summary>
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
