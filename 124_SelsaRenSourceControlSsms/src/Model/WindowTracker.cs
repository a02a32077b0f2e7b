/*
 * Maps open editor windows to the SQL object each one shows. It finds an object's editor, resolves
 * a window to its current mapping through WrapperContainer, and makes a document read-only unless
 * the cache reports CheckedOutSelf. DocumentSaved, WindowActivated and WindowClosing have the
 * shape of DTE event handlers. Saving away from the source-control location drops a mapping,
 * activation refreshes read-only state, and closing removes the entry.
 */
using System;
using System.Collections.Generic;
using EnvDTE;
using SelsaRen.Common.UI;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControl.Ssms.MenuItems;
using EnvDTE80;
using SelsaRen.SourceControl.SC.Cache;

namespace SelsaRen.SourceControl.Ssms.Model
{
    class WindowTracker
    {
        private EnvDTE80.DTE2 m_dte;
        private WindowEvents m_windowsEvents;
        private DocumentEvents m_documentEvents;
        /// <summary>
        /// Stores SqlObjectInfo, so every lookup re-resolves the mapping through
        /// WrapperContainer.GetObject.
        /// </summary>
        private readonly Dictionary<Window, SqlObjectInfo> m_openedEditors = new Dictionary<Window, SqlObjectInfo>();

        public void AddWindow(Window window, ObjectMappingInfo mi)
        {
            // A window already tracked keeps its first object; later adds for it are ignored.
            if (!m_openedEditors.ContainsKey(window))
            {
                m_openedEditors.Add(window, mi.SqlObjectInfo);
            }
        }

        public Window GetWindow(ObjectMappingInfo omi)
        {
            foreach (Window editorWindow in m_openedEditors.Keys)
            {
                IObjectMappingInfo om = WrapperContainer.GetObject(m_openedEditors[editorWindow]);

                // Stops at the first tracked window mapped to this object. If that window's
                // document path differs from LocalPath (compared case-insensitively), null is
                // returned without checking other windows.
                if (omi == om)
                {
                    if (String.Compare(omi.LocalPath, editorWindow.Document.FullName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return editorWindow;
                    }

                    return null;
                }
            }

            return null;
        }

        public bool IsEditorWindow(Window w)
        {
            return m_openedEditors.ContainsKey(w);
        }

        public void UpdateReadonlyStatus(Window w)
        {
            IObjectMappingInfo omi = GetMappedObject(w);

            if (omi == null)
            {
                return;
            }

            ObjectStatus os = Utility.CacheCore[omi.NamedObject];

            if (os == null)
            {
                return;
            }

            // Any status other than CheckedOutSelf makes the editor read-only; windows with no
            // mapping or no cache entry are left unchanged.
            w.Document.ReadOnly = os.CheckoutStatus != SC.Interfaces.MappedStatus.CheckedOutSelf;
        }

        public IObjectMappingInfo GetMappedObject(Window window)
        {
            SqlObjectInfo soi;
            if (window != null && m_openedEditors.TryGetValue(window, out soi))
            {
                return WrapperContainer.GetObject(soi);
            }

            return null;
        }

        private void DocumentSaved(Document document)
        {
            bool changed = false;

            foreach (Window windowWithDocument in document.Windows)
            {
                IObjectMappingInfo omi = GetMappedObject(windowWithDocument);
                // An editor whose document was saved somewhere other than
                // SourceControlItemForSCE.Location loses its mapping; windows without an SC item
                // are kept.
                if (omi != null
                    && omi.SourceControlItemForSCE != null
                    && String.Compare(document.FullName, omi.SourceControlItemForSCE.Location, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    m_openedEditors.Remove(windowWithDocument);
                    changed = true;
                }
            }

            // The command UI is refreshed once, and only when a mapping was removed.
            if (changed)
            {
                EnvDTE80.Commands2 commands2 = m_dte.Commands as Commands2;
                if (commands2 != null)
                {
                    commands2.UpdateCommandUI(true);
                }
            }
        }

        private void WindowActivated(Window gotfocus, Window lostfocus)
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
    }
}
