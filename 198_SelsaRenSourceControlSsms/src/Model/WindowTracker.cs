/*
 * Keeps track of IDE editor windows opened for mapped SQL objects. It stores each window's
 * SqlObjectInfo and resolves it back to the current ObjectMappingInfo through WrapperContainer on
 * demand. UpdateReadonlyStatus, called on window activation, makes the document read-only unless
 * the cached checkout status is Present. Windows are dropped from tracking when they close, or
 * when a save puts the document at a path other than the object's source-control location. A drop
 * caused by a save also refreshes the command UI.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class WindowTracker
    {
        #region fields
        /// <summary>
        /// Keyed by window, holding the object info rather than the mapping. Mappings are looked up
        /// again from WrapperContainer each time.
        /// </summary>
        private readonly Dictionary<Window, SqlObjectInfo> m_openedEditors = new Dictionary<Window, SqlObjectInfo>();
        private DTE2 m_dte;
        private WindowEvents m_windowsEvents;
        private DocumentEvents m_documentEvents;
        #endregion

        #region API
        /// <summary>
        /// A window that is already tracked keeps its first mapping; later calls for it are
        /// ignored.
        /// </summary>
        public void AddWindow(Window window, ObjectMappingInfo mi)
        {
            if (!m_openedEditors.ContainsKey(window))
            {
                m_openedEditors.Add(window, mi.SqlObjectInfo);
            }
        }

        /// <summary>
        /// Matches by reference, so only the exact mapping instance counts. The first window mapped
        /// to it decides the result: it is returned only when its document path equals LocalPath,
        /// ignoring case. Otherwise null is returned without checking other windows.
        /// </summary>
        public Window GetWindow(ObjectMappingInfo omi)
        {
            foreach (Window window in m_openedEditors.Keys)
            {
                var sqlObjectInfo = m_openedEditors[window];
                var mi = WrapperContainer.GetObject(sqlObjectInfo);
                if (Object.ReferenceEquals(omi, mi))
                {
                    if (string.Compare(omi.LocalPath, window.Document.FullName, StringComparison.OrdinalIgnoreCase) == 0)
                    { return window; }
                    return null;
                }
            }

            return null;
        }

        public bool IsEditorWindow(Window w)
        {
            return m_openedEditors.ContainsKey(w);
        }
        #endregion

        #region private
        /// <summary>
        /// Loops over the document's windows, not the dictionary, so removing entries inside the
        /// loop is allowed.
        /// </summary>
        private void DocumentSaved(Document document)
        {
            bool update = false;
            foreach (Window w in document.Windows)
            {
                var mappedObject = GetMappedObject(w);
                if (mappedObject != null &&
                    mappedObject.SourceControlItemForSCE != null &&
                    string.Compare(document.FullName, mappedObject.SourceControlItemForSCE.Location, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    m_openedEditors.Remove(w);
                    update = true;
                }
            }

            // Refreshes command enabled states only when at least one window stopped being
            // tracked.
            if (update)
            {
                Commands2 commands = m_dte.Commands as Commands2;
                if (commands != null)
                {
                    commands.UpdateCommandUI(true);
                }
            }

        }

        /// <summary>
        /// Untracked windows and objects with no cache entry keep their current read-only flag.
        /// </summary>
        public void UpdateReadonlyStatus(Window w)
        {
            ObjectMappingInfo mappedObject = GetMappedObject(w);
            if (mappedObject == null) return;

            ObjectStatus status = Utility.CacheCore[mappedObject.NamedObject];
            if (status == null) return;

            // Any status other than Present, such as not checked out, makes the editor read-only.
            if (status.CheckoutStatus != MappedStatus.Present)
            {
                w.Document.ReadOnly = true;
                return;
            }
            w.Document.ReadOnly = false;
        }

        private void WindowActivated(EnvDTE.Window gotfocus, EnvDTE.Window lostfocus)
        {
            UpdateReadonlyStatus(gotfocus);
        }

        private void WindowClosing(Window window)
        {
            if (window != null && m_openedEditors.ContainsKey(window))
            {
                m_openedEditors.Remove(window);
            }
        }

        /// <summary>
        /// Returns null for a null or untracked window; otherwise it returns whatever
        /// WrapperContainer currently holds for the stored object info.
        /// </summary>
        public ObjectMappingInfo GetMappedObject(Window window)
        {
            SqlObjectInfo objectInfo;
            if (window != null && m_openedEditors.TryGetValue(window, out objectInfo))
            {
                ObjectMappingInfo omi = WrapperContainer.GetObject(objectInfo);
                return omi;
            }
            return null;
        }
        #endregion
    }
}
