/*
 * Runs a delegate on a thread-pool thread as soon as the object is built, and exposes the run
 * through IAsyncResult. The worker stores the result or the caught exception, then sets the
 * completion flag, signals the wait handle and invokes the callback. End blocks until then, and
 * either rethrows the stored exception or returns the result.
 */
using System;
using System.Threading;

namespace SelsaRen.Common
{
  public class SimpleAsyncResult<T> : IAsyncResult
  {
    private readonly AsyncCallback    m_callback;
    private readonly object           m_asyncState;
    private readonly ManualResetEvent m_waitHandle = new ManualResetEvent(false);
    private          Exception        m_exception;
    private volatile int              m_isCompleted;
    private          T                m_result;

    public SimpleAsyncResult(WorkFunction work, AsyncCallback callback, object state)
    {
      this.m_callback   = callback;
      this.m_asyncState = state;
      RunWorkAsynchronously(work);
    }

    #region IAsyncResult Members

    public bool CompletedSynchronously
    {
      get { return false; }
    }

    public bool IsCompleted
    {
      get { return (m_isCompleted == 1 ? true : false); }
    }

    public object AsyncState
    {
      get { return m_asyncState; }
    }

    // End work function
    public T End
    {
      get
      {
        // After the first blocking wait the handle is closed, so AsyncWaitHandle is unusable once
        // End has waited.
        if (m_isCompleted == 0)
        {
          m_waitHandle.WaitOne();
          m_waitHandle.Close();
        }
        if (m_exception != null)
        {
          throw m_exception;
        }
        return m_result;
      }
    }

    #endregion

    public WaitHandle AsyncWaitHandle
    {
      get { return m_waitHandle; }
    }

    // Work function which is invoked on a thread pool thread
    public delegate T WorkFunction();

    #region Private Methods

    private void RunWorkAsynchronously(WorkFunction work)
    {
      ThreadPool.QueueUserWorkItem(
          state =>
          {
            try
            {
              m_result = work();
            }
            catch (Exception ex)
            {
              m_exception = ex;
            }
            finally
            {
              SignalCompletition();
            }
          });
    }

    private void SignalCompletition()
    {
      // The flag and the handle are set before the callback runs, so End called from the callback
      // returns without waiting.
      m_isCompleted = 1;
      m_waitHandle.Set();
      if (m_callback != null)
      {
        m_callback(this);
      }
    }

    #endregion
  }
}
