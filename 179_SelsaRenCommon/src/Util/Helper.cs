/*
 * Shortcuts for running work on a background thread and finishing on the calling context, built on
 * ExtendedAsyncWorker. The file also adds an extension that creates data bindings from lambda
 * expressions. The timed overloads sleep on the worker thread before the work runs.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Common.Util
{
    public static class Helper
    {
        public static void CallTimeout(System.Action action, uint timeout)
        {
            // The timeout is spent sleeping in the worker thread, so the action runs on the
            // completion context after roughly that many milliseconds.
            Helper.CallAsync(()=> { }, action, timeout);
        }

        public static void CallAsync<T>(Func<T> workerMethod, Action<T> finishMethod)
        {
            ExtendedAsyncWorker<T> extAsync = new ExtendedAsyncWorker<T>(workerMethod, finishMethod);
            extAsync.Start();         
        }

        public static void CallAsyncUI<T>(Func<AsyncOperationEx, T> workerMethod, Action<T> finishMethod)
        {
            // The operation captures the caller's synchronization context, so the worker can post
            // actions back through it while it is still running.
            AsyncOperationEx asyncOperation = new AsyncOperationEx(AsyncOperationManager.CreateOperation(null));
            ExtendedAsyncWorker<T> extAsync = new ExtendedAsyncWorker<T>(() => { return workerMethod(asyncOperation); }, finishMethod);
            extAsync.Start();
        }

        public static void CallAsync(System.Action workerMethod, System.Action finishMethod)
        {
            Helper.CallAsync(workerMethod, finishMethod, 0);
        }

        public static void CallAsync(System.Action workerMethod, System.Action finishMethod, uint timeout)
        {
            ExtendedAsyncWorker<object> extAsync = new ExtendedAsyncWorker<object>(() => 
            {
                if (timeout > 0)
                    System.Threading.Thread.Sleep((int)timeout);
                workerMethod(); 
                return null; 
            }, (object arg) => 
            { 
                // The finish delegate ignores its argument, so finishMethod runs even when
                // workerMethod threw.
                finishMethod();
            });
            extAsync.Start();   
        }

        public static void AddBinding<T, D>(this T control, System.Linq.Expressions.Expression<Func<T, Object>> controlProperty, D dataSource, System.Linq.Expressions.Expression<Func<D, Object>> sourceProperty) where T : System.Windows.Forms.Control
        {
            // Example: textBox.AddBinding(c => c.Text, model, m => m.Name) binds "Text" to "Name",
            // with formatting off and updates pushed to the source on each property change.
            control.DataBindings.Add(Meta.GetName<T>(controlProperty), dataSource,  Meta.GetName<D>(sourceProperty), false, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }
        
    }
}
