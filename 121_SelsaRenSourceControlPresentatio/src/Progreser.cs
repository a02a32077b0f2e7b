/*
 * Turns a function that takes the progress reporter into a progress job. The caller's step list is
 * returned unchanged, and StartWork runs the function synchronously with ProgressUpdate, so that
 * property must be set first. Any exception is logged and turned into false, and Result then keeps
 * its earlier value, which is default if it was never set.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.Domain;

namespace SelsaRen.SourceControl.Presentation
{
    public class Progreser<T> : IProgressInfo
    {
        public Progreser(Func<IProgressUpdate, T> action, List<string> steps)
        {
            Function = action;
            Steps = steps;
        }

        private Func<IProgressUpdate, T> Function { get; }
        public T Result { get; set; }
        private List<string> Steps { get; }

        public void CancelWork()
        {
        }

        public List<string> InitializeSteps()
        {
            return Steps;
        }

        public IProgressUpdate ProgressUpdate { get; set; }

        public bool StartWork()
        {
            try
            {
                Result = Function.Invoke(ProgressUpdate);

                return true;
            }
            catch (Exception exception)
            {
                AddinLogger.Instance.Exception(exception);

                return false;
            }
        }
    }
}
