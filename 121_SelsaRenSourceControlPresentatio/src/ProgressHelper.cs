using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.Domain;

namespace SelsaRen.SourceControl.Presentation
{
    public static class ProgressHelper
    {
        /// <summary>
        /// Shows progress form
        /// </summary>
        /// <typeparam name="T">Type of the progress made</typeparam>
        /// <param name="owner">Form owner</param>
        /// <param name="steps">Progress steps</param>
        /// <param name="action">Action performed</param>
        /// <returns>Result of the action performed</returns>
        public static T ShowProgress<T>(
            IWin32Window owner,
            List<string> steps,
            Func<IProgressUpdate, T> action)
        {
            try
            {
                Initializer.Stop();

                var progreser = new Progreser<T>(action, steps);
                
                ProgressForm.ShowProgress(owner, progreser);
                
                // If the action threw, Progreser has already logged it and Result stays
                // default(T). Callers therefore cannot tell a failure from a default result.
                return progreser.Result;
            }
            catch (Exception e)
            {
                // Failures outside the action are logged by message only, without a stack trace,
                // and also yield default(T).
                AddinLogger.Instance.Error(e.Message);

                return default;
            }
        }
    }
}
