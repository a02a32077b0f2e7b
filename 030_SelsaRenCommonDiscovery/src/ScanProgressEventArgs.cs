using System;

namespace SelsaRen.Common.Discovery
{
    /// <summary>
    /// Contains the arguments for the <see cref="DiscoveryHelper.ProgressChanged"/> event (class)
    /// </summary>
    public class ScanProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanProgressEventArgs"/> class
        /// </summary>
        /// <param name="progress">Current scan progress value</param>
        /// <param name="action">Current scan progress action</param>
        /// <param name="instance">Affected instance object</param>
        public ScanProgressEventArgs(int progress, ScanProgressActions action, ServiceInstance instance)
        {
            // The values are stored without checks, so Instance may be null and Progress is not
            // held to any range.
            Progress = progress;
            CurrentAction = action;
            Instance = instance;
        }

        /// <summary>
        /// Gets/Sets current scan progress action
        /// </summary>
        public ScanProgressActions CurrentAction { get; set; }

        /// <summary>
        /// Gets/Sets affected instance object
        /// </summary>
        public ServiceInstance Instance { get; set; }

        /// <summary>
        /// Gets/Sets current scan progress value
        /// </summary>
        public int Progress { get; set; }
    }
}
