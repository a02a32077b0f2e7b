/*
 * Draws error markers in open SSMS query documents from a list of SyntaxError values and shows
 * each error's message as the marker tooltip. ActivateTab must be called for a document first: it
 * registers the document under a DocumentKey and fetches its text buffer from the running document
 * table. HighlightUnusedVariablesAndParametersInQuery then looks that buffer up, removes the
 * markers it created last time, and creates a fresh marker for each error. The buffers and markers
 * are held per document in two dictionaries owned by this instance.
 */
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace SelsaRen.Refactor.Ssms
{
    internal class SyntaxHighlighterProvider : IDisposable
    {
        #region Fields

        /// <summary>
        /// Wraps the DTE object as an OLE service provider. It is used only to reach the running
        /// document table and is disposed in Dispose.
        /// </summary>
        private readonly ServiceProvider serviceProvider;

        /// <summary>
        /// One entry per document ever activated. The entry's Lines is refreshed on each
        /// ActivateTab call.
        /// </summary>
        private readonly Dictionary<DocumentKey, DocumentData> documents = new Dictionary<DocumentKey, DocumentData>();

        private readonly SyntaxHighlighterTabs tabs;

        /// <summary>
        /// Holds the markers made by the latest highlight call for each document, so the next call
        /// can invalidate them before drawing new ones.
        /// </summary>
        private Dictionary<DocumentKey, List<IVsTextLineMarker>> markersByDocuments = new Dictionary<DocumentKey, List<IVsTextLineMarker>>();

        #endregion

        #region Ctors

        internal SyntaxHighlighterProvider(DTE dte)
        {
            LogHelper.LogInformation("Invoke SyntaxHighlighterProvider constructor");
            try
            {
                this.tabs = new SyntaxHighlighterTabs();
                serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
            }
            finally
            {
                LogHelper.LogInformation("SyntaxHighlighterProvider constructor finished");
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Returns null when the running document table is unavailable or when the document yields
        /// no text buffer. A failing HRESULT from the lookup throws instead.
        /// </summary>
        private IVsTextLines GetRunningDocumentContents(string path)
        {
            IVsRunningDocumentTable rdt = (IVsRunningDocumentTable)serviceProvider.GetService(typeof(SVsRunningDocumentTable));
            if (rdt != null)
            {
                IntPtr docData = IntPtr.Zero;
                try
                {
                    uint cookie;
                    IVsHierarchy hierarchy;
                    uint itemId;

                    // RDT_NoLock finds the document without adding an edit or read lock, so no
                    // matching unlock is needed. The returned docData is a COM pointer that this
                    // method must release.
                    ErrorHandler.ThrowOnFailure(rdt.FindAndLockDocument((uint)_VSRDTFLAGS.RDT_NoLock, path, out hierarchy, out itemId, out docData, out cookie));
                    if (docData != IntPtr.Zero)
                    {
                        object data = Marshal.GetObjectForIUnknown(docData);

                        IVsTextLines lines = null;

                        // The document data either is the text buffer itself or is a provider that
                        // hands one out. Anything else leaves lines null.
                        if (data is IVsTextLines)
                        {
                            lines = (IVsTextLines)data;
                        }
                        else if (data is IVsTextBufferProvider)
                        {
                            IVsTextBufferProvider bufferProvider = (IVsTextBufferProvider)data;
                            if (bufferProvider.GetTextBuffer(out lines) != VSConstants.S_OK)
                            {
                                lines = null;
                            }
                        }

                        if (lines != null)
                        {
                            return lines;
                        }
                    }
                }
                finally
                {
                    // Releases the reference returned by FindAndLockDocument on every path,
                    // including when the buffer is returned or an exception is thrown. The managed
                    // lines object does not depend on this raw pointer.
                    if (docData != IntPtr.Zero)
                    {
                        Marshal.Release(docData);
                    }
                }
            }

            return null;
        }
        #endregion

        #region Internal methods

        internal void ActivateTab(Document document)
        {
            LogHelper.LogInformation(LoggerHelper.GetFormattedMessage("Begin SyntaxHighlighterProvider.ActivateTab"));
            try
            {
                // Both handlers log and rethrow the same exception, so a single failure appears
                // twice in the log and still reaches the caller.
                try
                {
                    var key = new DocumentKey(document);
                    tabs.ActivateTab(key);

                    // The entry is created only once per key, but the buffer is looked up again on
                    // every call. A reopened document therefore gets its current buffer.
                    if (!documents.ContainsKey(key))
                    {
                        documents.Add(key, new DocumentData());
                    }

                    documents[key].Lines = GetRunningDocumentContents(document.FullName);
                }
                catch (Exception exc)
                {
                    LogHelper.LogException("exc in active tab ", exc);
                    throw;
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogException("Active tab exception.", exc);
                throw;
            }
        }

        private IVsTextLineMarker GetMarkerForUnusedVariableOrParameter(SyntaxError error, DocumentKey documentKey)
        {
            IVsTextLineMarker marker = null;

            GC.Collect();

            var data = GetDocumentData(documentKey);
            if (data != null && data.Lines != null)
            {
                var iv_markers = new IVsTextLineMarker[1];

                // The reload result is only logged, so marker creation still goes ahead on
                // failure.
                // The buffer is reloaded only when it has no unsaved edits.
                int isDirty;
                var persistDocData = data.Lines as IVsPersistDocData;
                if (persistDocData != null && persistDocData.IsDocDataDirty(out isDirty) == VSConstants.S_OK && isDirty == 0)
                {
                    var reloadResult = data.Lines.Reload(0);
                    if (reloadResult != VSConstants.S_OK)
                    {
                        LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Reload returns = {0}", reloadResult));
                    }
                }

                // The lock and unlock bracket marker creation. Failures are only logged, so the
                // unlock is still attempted even when the lock or the creation failed.
                var resultLockBuffer = data.Lines.LockBuffer();
                if (resultLockBuffer != VSConstants.S_OK)
                {
                    LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Lock returns = {0}", resultLockBuffer));
                }

                // The error's begin and end line and column are passed unchanged. They must
                // already be in the buffer's zero-based line and character coordinates.
                var createLineMakerResult = data.Lines.CreateLineMarker(
                    (int)MARKERTYPE.MARKER_OTHER_ERROR,
                    error.BeginLocation.Line,
                    error.BeginLocation.Column,
                    error.EndLocation.Line,
                    error.EndLocation.Column,
                    new TextMarkerToolTip(error),
                    iv_markers);

                if (createLineMakerResult != VSConstants.S_OK)
                {
                    LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Create returns = {0}", createLineMakerResult));
                }

                // Holds null if CreateLineMarker did not fill the slot, and the caller treats that
                // as a marker that could not be made.
                marker = iv_markers[0];

                var resultUnlockBuffer = data.Lines.UnlockBuffer();
                if (resultUnlockBuffer != VSConstants.S_OK)
                {
                    LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Unlock returns = {0}", resultUnlockBuffer));
                }

            }
            else
            {
                marker = null;
            }

            return marker;
        }

        #endregion

        #region Internal properties
        internal Dictionary<DocumentKey, List<IVsTextLineMarker>> Markers { get { return this.markersByDocuments; } }
        #endregion

        #region Internal methods

        /// <summary>
        /// Does nothing unless tabKey is a DocumentKey that ActivateTab has registered.
        /// </summary>
        internal void HighlightUnusedVariablesAndParametersInQuery(object tabKey, ReadOnlyCollection<SyntaxError> errors)
        {
            var data = GetDocumentData(tabKey);
            if (data != null)
            {
                var documentKey = tabKey as DocumentKey;
                if (this.markersByDocuments.ContainsKey(documentKey))
                {
                    List<IVsTextLineMarker> markers = null;
                    if (this.markersByDocuments.TryGetValue(documentKey, out markers))
                    {
                        foreach (var item in markers)
                        {
                            // Invalidating removes the old marker from the buffer. Failures are
                            // logged, but the list is still cleared and the entry is removed.
                            var returnResultForInvalidate = item.Invalidate();
                            if (returnResultForInvalidate != VSConstants.S_OK)
                            {
                                LogHelper.LogWarning(string.Format("HighlightUnusedVariablesAndParametersInQuery, returnResultForInvalidate = {0}", returnResultForInvalidate));
                            }
                        }
                        markers.Clear();
                        this.markersByDocuments.Remove(documentKey);
                    }
                }

                var tempMarkers = new List<IVsTextLineMarker>();

                // For example, three errors where one marker cannot be created leave a list of two
                // markers. An empty errors collection stores an empty list, which clears all
                // highlighting for the document.
                foreach (var item in errors)
                {
                    var marker = this.GetMarkerForUnusedVariableOrParameter(item, documentKey);
                    if (marker != null)
                    {
                        tempMarkers.Add(marker);
                    }
                    else
                    {
                        LogHelper.LogWarning(string.Format("SyntaxHighlighterProvider: Unable to create a marker for syntax error '{0}'", item.Message));
                    }
                }
                // Adding cannot collide with an existing key, because any earlier entry for this
                // key was removed above.
                this.markersByDocuments.Add(documentKey, tempMarkers);
            }
        }

        /// <summary>
        /// The marker client for each created marker, keeping the SyntaxError that the marker's
        /// tooltip reports.
        /// </summary>
        private sealed class TextMarkerToolTip : IVsTextMarkerClient
        {
            private readonly SyntaxError error;

            internal TextMarkerToolTip(SyntaxError error)
            {
                this.error = error;
            }

            public void MarkerInvalidated() { }


            /// <summary>
            /// The text-marker API asks for the tip through a one-slot array. The error message
            /// goes into the first slot when both the slot and the error exist, and S_OK is
            /// returned in every case.
            /// </summary>
            public int GetTipText(IVsTextMarker pMarker, string[] pbstrText)
            {
                if (pbstrText != null && pbstrText.Length > 0 && this.error != null)
                {
                    pbstrText[0] = this.error.Message;
                }

                return VSConstants.S_OK;
            }

            public void OnBufferSave(string pszFileName) { /** So SonarQube don't issue warning */ }

            public void OnBeforeBufferClose() { /** So SonarQube don't issue warning */ }

            /// <summary>
            /// Offers no marker commands. This callback and ExecMarkerCommand only report S_OK.
            /// </summary>
            public int GetMarkerCommandInfo(IVsTextMarker pMarker, int iItem, string[] pbstrText, uint[] pcmdf)
            {
                return VSConstants.S_OK;
            }

            public int ExecMarkerCommand(IVsTextMarker pMarker, int iItem)
            {
                return VSConstants.S_OK;
            }

            public void OnAfterSpanReload() { /** So SonarQube don't issue warning */ }

            public int OnAfterMarkerChange(IVsTextMarker pMarker)
            {
                return VSConstants.S_OK;
            }
        }

        /// <summary>
        /// Returns null when tabKey is not a DocumentKey or when that document has never been
        /// activated.
        /// </summary>
        private DocumentData GetDocumentData(object tabKey)
        {
            DocumentData data;

            var key = tabKey as DocumentKey;
            if (key != null && documents.TryGetValue(key, out data))
            {
                return data;
            }

            return null;
        }

        #endregion

        #region DocumentData - helper class

        /// <summary>
        /// Holds only a reference to a document's text buffer. Its Dispose does nothing beyond
        /// suppressing finalization.
        /// </summary>
        private sealed class DocumentData : IDisposable
        {
            private IVsTextLines lines;

            internal DocumentData() { }

            public IVsTextLines Lines
            {
                get
                {
                    return this.lines;
                }
                set
                {
                    this.lines = value;
                }
            }

            public void Dispose()
            {
                GC.SuppressFinalize(this);
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            LogHelper.LogInformation(LoggerHelper.GetFormattedMessage("Begin SyntaxHighlighterProvider.Dispose"));

            // Disposes the service provider and frees the tab tracker. The document and marker
            // dictionaries are left as they are.
            if (this.serviceProvider != null)
            {
                this.serviceProvider.Dispose();
            }

            if (this.tabs != null)
            {
                this.tabs.Free();
            }

            GC.SuppressFinalize(this);

            LogHelper.LogInformation(LoggerHelper.GetFormattedMessage("End SyntaxHighlighterProvider.Dispose"));
        }
        #endregion
    }
}
