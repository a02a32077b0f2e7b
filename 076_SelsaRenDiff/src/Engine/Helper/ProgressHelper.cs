using System;
using System.Windows.Forms;

using SelsaRen.Common.Dependency;
using SelsaRen.Common.Misc;


namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Wraps a progress sink so that failures in SetText, SetTo and Inc are ignored. SetMin, SetMax
    /// and StopNeeded pass exceptions through.
    /// </summary>
    internal class ProgressBar : IProgressInfo
    {
        private readonly IProgressInfo bar;

        public ProgressBar(IProgressInfo bar)
        {
            this.bar = bar;
        }

        public void SetText(string text)
        {
            try
            {
                bar.SetText(text);
            }
            catch {}
        }

        public void SetMin(int minValue)
        {
            bar.SetMin(minValue);
        }

        public void SetMax(int maxValue)
        {
            bar.SetMax(maxValue);
        }

        public void SetTo(int value)
        {
            try
            {
                bar.SetTo(value);
            }
            catch { }
        }

        public void Inc()
        {
            try
            {
                bar.Inc();
            }
            catch {}
        }

        public bool StopNeeded
        {
            get { return bar.StopNeeded; }
            set { bar.StopNeeded = value; }
        }
    }

    /// <summary>
    /// Base class for object that are visuliazing progress signalized by <see cref="TableDataCopy"/>
    /// </summary>
    public abstract class ProgressHelper
    {
        private bool canThrowCancelException;
        private SelsaRen.Common.Dependency.IProgressInfo progress;

        public ProgressHelper()
        {
        }

        #region Properties
        public IProgressInfo Progress
        {
            set
            {
                // Every non-null sink is wrapped, so Progress never returns the instance that was
                // assigned.
                if (value == null)
                {
                    progress = null;
                }
                else
                {
                    progress = new ProgressBar(value);
                }
            }
            get { return progress; }
        }

        /// <summary>
        /// Gets or sets flag indicated if <see cref="CancelledByUserException"/> should be thrown.
        /// It is important to set this flag because <see cref="CancelledByUserException"/> must be
        /// thrown while executing batch of statements on top level. That means until nested commands
        /// forwarding <see cref="CancelledByUserException"/> exception assume that it is result
        /// of executing one statement, not one executed entire script.
        /// </summary>
        public bool CanThrowCancelException
        {
            get { return canThrowCancelException; }
            set { canThrowCancelException = value; }
        }
        #endregion

        /// <summary>
        /// Checks if cancel is needed, if so, throws <see cref="CancelledByUserException"/>
        /// </summary>
        protected void CheckIfCancel()
        {
            if (progress != null 
                && progress.StopNeeded 
                && canThrowCancelException)
            {
                throw new CancelledByUserException();
            }
        }

        /// <summary>
        /// Every instance progress method checks for cancellation first, so a stop request ends
        /// work before the bar is touched.
        /// </summary>
        protected void InitProgress(String progressText,int min, int max)
        {
            CheckIfCancel();

            InitProgress(progress, progressText, min, max);
        }

        protected void IncrementProgress(String progressText)
        {
            CheckIfCancel();

            IncrementProgress(progress, progressText);
        }

        protected virtual void UpdateProgressText(String progressText)
        {
            CheckIfCancel();

            UpdateProgress(progress, progressText);
        }

        /// <summary>
        /// Updates progress bar. If progress bar doesn't exist or its modal window has been closed
        /// swallows all exceptions. One of that exceptions could be thrown by trying to set very
        /// low or very high progress value.
        /// </summary>        
        protected void UpdateProgress(String progressText, int stepValue)
        {
            CheckIfCancel();

            UpdateProgress(progress, progressText, stepValue);
        }

        /// <summary>
        /// Unlike the other instance methods, this one never checks for cancellation.
        /// </summary>
        protected void SetTo(int val)
        {
            if (progress != null)
            {
                try
                {
                    progress.SetTo(val);
                }
                catch (Exception)
                {
                }
            }
        }

        #region Static methods
        /// <summary>
        /// Initializes progress bar. If progress bar doesn't exist or its modal window has been closed
        /// swallows all exceptions (in this one may thrown in <see cref="IProgressInfo.SetText"/>,
        /// <see cref="IProgressInfo.SetMin"/>, <see cref="IProgressInfo.SetMax"/> or <see cref="IProgressInfo.SetTo"/>)
        /// </summary>        
        public static void InitProgress(IProgressInfo pi, String progressText, int min, int max)
        {
            if (pi != null)
            {
                // DoEvents keeps the window responsive and lets a Stop click set StopNeeded during
                // long work. It runs only in GUI mode, where a message loop exists.
                if (CoreProject.IsGuiMode)
                    Application.DoEvents();

                // Steps run in order, so SetTo(min) comes after the range is set. If one step
                // throws, the remaining steps are skipped.
                try
                {
                    pi.SetText(progressText);
                    pi.SetMin(min);
                    pi.SetMax(max);
                    pi.SetTo(min);
                }
                catch (Exception)
                {
                }

                if (CoreProject.IsGuiMode)
                    Application.DoEvents();
            }
        }

        /// <summary>
        /// Updates progress bar. If progress bar doesn't exist or its modal window has been closed
        /// swallows all exceptions. One of that exceptions could be thrown by trying to set very
        /// low or very high progress value.
        /// </summary>        
        public static void UpdateProgress(IProgressInfo pi, String progressText, int stepValue)
        {
            if (pi != null)
            {
                if (CoreProject.IsGuiMode)
                    Application.DoEvents();

                try
                {
                    // A null text keeps the current caption, and only the position changes.
                    if (progressText != null)
                        pi.SetText(progressText);
                    // A value outside the range may throw. It is swallowed, and the bar keeps its
                    // previous position.
                    pi.SetTo(stepValue);
                }
                catch (Exception)
                {
                }

                if (CoreProject.IsGuiMode)
                    Application.DoEvents();
            }
        }

        /// <summary>
        /// Updates progress bar. If progress bar doesn't exist or its modal window has been closed
        /// swallows all exceptions. One of that exceptions could be thrown by trying to set very
        /// low or very high progress value.
        /// </summary>        
        public static void UpdateProgress(IProgressInfo pi, String progressText)
        {
            if (pi != null)
            {
                if (CoreProject.IsGuiMode)
                    Application.DoEvents();

                try
                {
                    if (progressText != null)
                        pi.SetText(progressText);
                }
                catch (Exception)
                {
                }

                if (CoreProject.IsGuiMode)
                    Application.DoEvents();
            }
        }

        /// <summary>
        /// Updates progress bar. If progress bar doesn't exist or its modal window has been closed
        /// swallows all exceptions. One of that exceptions could be thrown by trying to set very
        /// low or very high progress value.
        /// </summary>        
        public static void IncrementProgress(IProgressInfo pi, String progressText)
        {
            if (pi != null)
            {
                if (CoreProject.IsGuiMode)
                    Application.DoEvents();

                try
                {
                    if (progressText != null)
                        pi.SetText(progressText);
                    pi.Inc();
                }
                catch (Exception)
                {
                }

                if (CoreProject.IsGuiMode)
                    Application.DoEvents();
            }
        }

        /// <summary>
        /// Updates progress bar Inc. If progress bar doesn't exist or its modal window has been closed
        /// swallows all exceptions. One of that exceptions could be thrown by trying to set very
        /// low or very high progress value.
        /// </summary>        
        public static void UpdateProgress(IProgressInfo pi)
        {
            if (pi != null)
            {
                if (CoreProject.IsGuiMode)
                    Application.DoEvents();

                try
                {
                    pi.Inc();
                }
                catch (Exception)
                {
                }

                if (CoreProject.IsGuiMode)
                    Application.DoEvents();
            }
        }
        #endregion
    }
}
