/*
 * Provides the shared path that message boxes take. It first fills a missing owner from a
 * pluggable top-window callback. It then moves to the owner's UI thread when called from another
 * thread, and fills an empty caption with the product name. Finally it shows the message through a
 * pluggable handler, or through plain MessageBox.Show.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.UI.Forms
{
    public class MetroMessageInternal 
    {
        #region Delegates
        public delegate DialogResult ShowInternalDelegate(IWin32Window owner, string text, string caption,MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded);

        /// <summary>
        /// When set, this handler replaces MessageBox.Show entirely and is the only consumer of
        /// checkUACNeeded.
        /// </summary>
        public static ShowInternalDelegate OnShowMessage { get; set; }
        public delegate IWin32Window GetTopApplicationWindowDelegate();

        public static GetTopApplicationWindowDelegate OnGetTopApplicationWindow { get; set; }

        #endregion
        protected static DialogResult ShowInternal(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool checkUACNeeded=false)
        {

            if (owner == null && OnGetTopApplicationWindow != null)
            {
                owner = OnGetTopApplicationWindow();
            }

            // See if we can invoke if required...
            if (owner != null && owner is ISynchronizeInvoke)
            {
                ISynchronizeInvoke isi = owner as ISynchronizeInvoke;
                if (isi != null && isi.InvokeRequired)
                {
                    // Re-enters ShowInternal on the owner's thread through Invoke, which blocks
                    // until the box closes, so the result can be returned.
                    return (DialogResult)isi.Invoke(new Func<DialogResult>(() => ShowInternal(owner, text, caption, buttons, icon, checkUACNeeded)), null);
                }
            }

            if (string.IsNullOrEmpty(caption))
            {
                caption = ProductInfo.Instance.ProductName;
            }

            if (OnShowMessage != null)
            {
                return OnShowMessage(owner, text, caption, buttons, icon, checkUACNeeded);
            }

            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
