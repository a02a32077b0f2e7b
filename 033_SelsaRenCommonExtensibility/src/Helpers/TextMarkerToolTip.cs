using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace SelsaRen.Common.Extensibility.Helpers
{
    /// <summary>
    /// Gives a text marker its tooltip text.
    /// </summary>
    internal sealed class TextMarkerToolTip : IVsTextMarkerClient
    {
        private readonly string m_text;

        internal TextMarkerToolTip(string text)
        {
            m_text = text;
        }

        public void MarkerInvalidated() { }

        public int GetTipText(IVsTextMarker pMarker, string[] pbstrText)
        {
            if (pbstrText != null && pbstrText.Length > 0 && m_text != null)
            {
                pbstrText[0] = m_text;
            }

            return VSConstants.S_OK;
        }

        public void OnBufferSave(string pszFileName) { }

        public void OnBeforeBufferClose() { }

        public int GetMarkerCommandInfo(IVsTextMarker pMarker, int iItem, string[] pbstrText, uint[] pcmdf)
        {
            return VSConstants.S_OK;
        }

        public int ExecMarkerCommand(IVsTextMarker pMarker, int iItem)
        {
            return VSConstants.S_OK;
        }

        public void OnAfterSpanReload() { }

        public int OnAfterMarkerChange(IVsTextMarker pMarker)
        {
            return VSConstants.S_OK;
        }
    }
}
