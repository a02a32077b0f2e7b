using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Event raised when package loading is completed.
    /// </summary>
    public delegate void LoadingCompletedHandler(Object sender, LoadingEventArgs e);
}
