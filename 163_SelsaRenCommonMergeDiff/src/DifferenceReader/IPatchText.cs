using System;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Event handler for progress changed event
    /// </summary>    
    public delegate void ProgressChangedEventHandler(DifferentEventArgs e);

    /// <summary>
    /// Internal, so only code in this assembly can implement or call it. Through IWorkEvents it
    /// raises the same progress and completion events that IDifferenceReader exposes to listeners.
    /// </summary>
    internal interface IPatchText : IWorkEvents
    {
        #region Methods

        /// <summary>
        /// Makes all Diff objects into Patch objects
        /// </summary>
        void Patch();
        #endregion
    }

    /// <summary>
    /// A delegate type for display hooking Kind of eventhandler used by GUI part to hook messages from backgroundworker
    /// </summary>
    public delegate void WorkCompletedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// Interface defining events 
    /// </summary>
    public interface IWorkEvents
    {
        /// <summary>
        /// Event used for listening to progress
        /// </summary>
        event EventHandler ReportBatchProgressEventHandler;
        /// <summary>
        /// Event used for listening to finished work
        /// </summary>
        event EventHandler WorkCompletedEventHandler;
    }
}
