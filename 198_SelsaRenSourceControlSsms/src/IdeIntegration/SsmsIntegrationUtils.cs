/*
 * Finds the control hosting a script editor inside the IDE main window. It walks the Win32
 * child-window chain MDIClient, SinkHwndWrapper, EzMdiContainer, DockingView, GenericPane with
 * FindWindowEx, matching each level by window class. The two docking levels must also carry the
 * given caption. The handle found is turned into a Windows Forms control with Control.FromHandle,
 * which yields null when no such control is attached to the handle.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Ssms.IdeIntegration
{
    internal
        static class SsmsIntegrationUtils
    {
        /// <summary>
        /// scriptWindowCaption is matched as a substring of window captions, not as a whole title.
        /// </summary>
        internal static Control FindScriptEditor(IntPtr ideWindowHandle, string scriptWindowCaption)
        {
            IntPtr scriptEditorWindowHandle = FindScriptEditorHandle(ideWindowHandle, scriptWindowCaption);
            return Control.FromHandle(scriptEditorWindowHandle);
        }
        /// <summary>
        /// Find script editor window handle
        /// </summary>
        /// <remarks>
        /// IDE                           = MainWindow
        ///     MDIClient                 = MDIClient
        ///         SinkHwndWrapper                = SinkHwndWrapper
        ///             EzMdiContainer  = WindowsForms10.EzMdiContainer.app.0.35649c6_r6_ad1
        ///                 DockingView = WindowsForms10.EzDockingWindow.app.0.35649c6_r6_ad1
        ///                     GenericPane = WindowsForms10.EzDockingPane.app.0.35649c6_r6_ad1
        ///                     c --              &lt;plugin control&gt;
        /// </remarks>
        private static IntPtr FindScriptEditorHandle(IntPtr ideWindowHandle, string scriptWindowCaption)
        {
            if (ideWindowHandle == IntPtr.Zero)
                return IntPtr.Zero;

            IntPtr mdiClientWindowHandle = NativeMethods.FindWindowEx(ideWindowHandle, IntPtr.Zero, "MDIClient", null);
            if (mdiClientWindowHandle == IntPtr.Zero)
                return IntPtr.Zero;

            IntPtr sinkHwndWrapperWindowHandle = NativeMethods.FindWindowEx(mdiClientWindowHandle, IntPtr.Zero, "SinkHwndWrapper", null);
            // Without a SinkHwndWrapper layer, the containers are searched directly under
            // MDIClient.
            if (sinkHwndWrapperWindowHandle == IntPtr.Zero)
                sinkHwndWrapperWindowHandle = mdiClientWindowHandle;

            return FindScriptEditorHandle(FindChildWindowHandles(sinkHwndWrapperWindowHandle, "EzMdiContainer"), scriptWindowCaption);
        }
        /// <summary>
        /// Tries each EzMdiContainer in turn and returns the first child window of the first
        /// matching GenericPane. A container is skipped when its DockingView or GenericPane caption
        /// lacks the caption part, or when the pane has no child.
        /// </summary>
        private static IntPtr FindScriptEditorHandle(IEnumerable<IntPtr> ezMdiContainerWindowHandles, string scriptWindowCaption)
        {
            foreach (IntPtr ezMdiContainerWindowHandle in ezMdiContainerWindowHandles)
            {
                IntPtr dockingViewWindowHandle = FindChildWindowHandle(ezMdiContainerWindowHandle, "DockingView", scriptWindowCaption);
                if (dockingViewWindowHandle == IntPtr.Zero)
                    continue;

                IntPtr genericPaneWindowHandle = FindChildWindowHandle(dockingViewWindowHandle, "GenericPane", scriptWindowCaption);
                if (genericPaneWindowHandle == IntPtr.Zero)
                    continue;

                IntPtr result = NativeMethods.FindWindowEx(genericPaneWindowHandle, IntPtr.Zero, null, null);
                if (result == IntPtr.Zero)
                    continue;

                return result;
            }

            return IntPtr.Zero;
        }
        /// <summary>
        /// Collects every direct child with the class name. Each FindWindowEx call starts after the
        /// previous hit, until the call returns zero.
        /// </summary>
        private static IEnumerable<IntPtr> FindChildWindowHandles(IntPtr parentHandle, String childClassName)
        {
            List<IntPtr> result = new List<IntPtr>();
            for (IntPtr windowHandle = NativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, childClassName, null);
                 windowHandle != IntPtr.Zero;
                 windowHandle = NativeMethods.FindWindowEx(parentHandle, windowHandle, childClassName, null))
                result.Add(windowHandle);

            return result;
        }
        /// <summary>
        /// Returns the first child of the given class whose caption contains childCaptionPart,
        /// using an ordinal, case-sensitive match. Returns zero if no child matches.
        /// </summary>
        private static IntPtr FindChildWindowHandle(IntPtr parentHandle, String childClassName, String childCaptionPart)
        {
            for (IntPtr windowHandle = NativeMethods.FindWindowEx(parentHandle, IntPtr.Zero, childClassName, null);
                 windowHandle != IntPtr.Zero;
                 windowHandle = NativeMethods.FindWindowEx(parentHandle, windowHandle, childClassName, null))
            {
                int len = NativeMethods.GetWindowTextLength(windowHandle);
                StringBuilder sb = new StringBuilder(len);
                // The size passed is one more than the text length, to leave room for the
                // terminating null character.
                NativeMethods.GetWindowText(windowHandle, sb, len + 1);
                string caption = sb.ToString();
                if (caption.Contains(childCaptionPart))
                    return windowHandle;
            }

            return IntPtr.Zero;
        }
    }
}
