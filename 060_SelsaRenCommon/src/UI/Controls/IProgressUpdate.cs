/*
 * Declares progress reporting tied to a window: reporting errors, starting a step with an optional
 * maximum, and setting progress.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    public interface IProgressUpdate : IWin32Window
    {
        void ReportError(string errorDetails = null);

        void SetProgress(int progress = -1);

        void StartStep(int maxSteps = 0);
    }
}
