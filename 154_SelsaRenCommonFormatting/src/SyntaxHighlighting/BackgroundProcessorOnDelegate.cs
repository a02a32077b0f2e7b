namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Background worker with delegate implementation to define a thread to serialize any background work
    /// </summary>
    /// <typeparam name="T">Task reference to define the work to be done in the background</typeparam>   
    public class BackgroundProcessorOnDelegate<T> : BackgroundProcessor<T>
        where T : class
    {
        /// <summary>
        /// Delegate definition of process work
        /// </summary>
        /// <param name="task"></param>
        public delegate void ProcessWorkDelegate(T task);

        /// <summary>
        /// Delegate definition of after wakeup and before sleep actions
        /// </summary>
        public delegate void AfterWakeupActionDelegate();

        /// <summary>
        /// Gets/sets handler of process work function
        /// </summary>
        public ProcessWorkDelegate ProcessWorkHandler { get; set; }

        /// <summary>
        /// Gets/sets handler of after wakeup action function
        /// </summary>
        public AfterWakeupActionDelegate AfterWakeupActionHandler { get; set; }

        /// <summary>
        /// Gets/sets handler of before sleep action function
        /// </summary>
        public AfterWakeupActionDelegate BeforeSleepActionHandler { get; set; }
    
        /// <summary>
        /// Every handler is optional. A missing handler makes its step a no-op. All three run on
        /// the background worker thread, not the caller's.
        /// </summary>
        protected override void AfterWakeupAction()
        {
            AfterWakeupActionHandler?.Invoke();
        }

        protected override void BeforeSleepAction()
        {
            BeforeSleepActionHandler?.Invoke();
        }

        /// <summary>
        /// With no ProcessWorkHandler, the task is still dequeued and is simply discarded.
        /// </summary>
        protected override void ProcessWork(T task)
        {
            ProcessWorkHandler?.Invoke(task);
        }
    }
}
