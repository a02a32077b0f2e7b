/*
 * Declares progress and completion delegates plus an event contract that patch runners inherit
 * through IPatchText, which adds a single Patch entry point.
 */
using System;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Unlike the completion delegate, progress handlers receive only the event data, with no
    /// sender.
    /// </summary>
    public delegate void ProgressChangedEventHandler(DifferentEventArgs e);

    public delegate void WorkCompletedEventHandler(object sender, EventArgs e);

    public interface IWorkEvents
    {
        event EventHandler ReportBatchProgressEventHandler;
        event EventHandler WorkCompletedEventHandler;
    }
    internal interface IPatchText : IWorkEvents
    {
        void Patch();
    }
}
