/*
 * Tracks editor documents and draws Visual Studio text markers over the ranges of reported syntax
 * errors, with a tooltip showing each error's message. ActivateTab must run for a document first:
 * it activates the tab, registers a DocumentData entry keyed by DocumentKey and fills it with the
 * document's IVsTextLines from the running document table.
 * HighlightUnusedVariablesAndParametersInQuery then looks that entry up. It invalidates and drops
 * the markers stored for the document on the previous call, and creates one marker per error
 * through GetMarkerForUnusedVariableOrParameter. The documents and markersByDocuments dictionaries
 * are the state shared between these calls, and Dispose releases the service provider and the
 * tabs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace SelsaRen.Refactor.Msvs
{
    internal class SyntaxHighlighterProvider : IDisposable
    {
        /// <summary>
        /// Wraps the DTE object as an OLE service provider and is used to fetch the running
        /// document table on each lookup.
        /// </summary>
        private readonly ServiceProvider serviceProvider;
        private readonly SyntaxHighlighterTabs tabs;
        /// <summary>
        /// Holds one entry per document passed to ActivateTab. Entries are added but never removed
        /// here, and a repeated activation only refreshes Lines.
        /// </summary>
        private readonly Dictionary<DocumentKey, DocumentData> documents = new Dictionary<DocumentKey, DocumentData>();
        /// <summary>
        /// Holds the markers created on the last highlighting pass for each document, so the next
        /// pass can invalidate them before drawing new ones. It is exposed as-is through Markers.
        /// </summary>
        private Dictionary<DocumentKey, List<IVsTextLineMarker>> markersByDocuments = new Dictionary<DocumentKey, List<IVsTextLineMarker>>();
        
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dte">Current DTE object</param>
        internal SyntaxHighlighterProvider(DTE dte)
        {
            LogHelper.LogInformation("Invoke SyntaxHighlighterProvider constructor");
            try
            {
                tabs = new SyntaxHighlighterTabs();
                // The cast throws InvalidCastException if the DTE object does not implement the
                // OLE IServiceProvider interface. The finally block still logs completion in that
                // case.
                serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)dte);
            }
            finally
            {
                LogHelper.LogInformation("SyntaxHighlighterProvider constructor finished");
            }
        }

        #endregion
       
        /// <summary>
        /// Gets the text line interface of the document
        /// </summary>
        /// <param name="path">Document</param>
        /// <returns>Text lines of the document</returns>
        private IVsTextLines GetRunningDocumentContents(string path)
        {
            // The table is queried on every call rather than cached, and a null service makes the
            // method return null.
            IVsRunningDocumentTable runningDocumentTable = (IVsRunningDocumentTable)serviceProvider.GetService(typeof(SVsRunningDocumentTable));

            if (null != runningDocumentTable)
            {
                IntPtr docData = IntPtr.Zero;
                try
                {
                    uint cookie, itemID;
                    IVsHierarchy hierarchy;
                    // RDT_NoLock looks the document up without taking a read or edit lock, so no
                    // matching unlock is needed. A failing HRESULT is turned into an exception by
                    // ThrowOnFailure.
                    ErrorHandler.ThrowOnFailure(runningDocumentTable.FindAndLockDocument(
                        (uint)_VSRDTFLAGS.RDT_NoLock, path, out hierarchy, out itemID, out docData, out cookie));

                    // The raw pointer carries its own COM reference, which the finally block
                    // releases on every path, including the early return and any exception. The
                    // managed object from GetObjectForIUnknown holds a separate reference.
                    if (docData != IntPtr.Zero)
                    {
                        object doc = Marshal.GetObjectForIUnknown(docData);
                        IVsTextLines lines = null;

                        // The document data is either the text buffer itself or an object that
                        // hands one out. Any other kind, or a failed GetTextBuffer, yields null.
                        if (doc is IVsTextLines)
                        {
                            lines = (IVsTextLines)doc;
                        }
                        else if (doc is IVsTextBufferProvider)
                        {
                            IVsTextBufferProvider bufferProvider = (IVsTextBufferProvider)doc;
                            if (bufferProvider.GetTextBuffer(out lines) != VSConstants.S_OK)
                                lines = null;
                        }

                        if (null != lines)
                        {
                            return lines;
                        }
                    }
                }
                finally
                {
                    if (docData != IntPtr.Zero)
                    {
                        Marshal.Release(docData);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Activates the tab for the document
        /// </summary>
        /// <param name="document">The document</param>
        internal void ActivateTab(Document document)
        {
            LogHelper.LogInformation(LoggerHelper.GetFormattedMessage("Begin SyntaxHighlighterProvider.ActivateTab"));
            try
            {
                // Both layers log and rethrow the same exception, so a failure appears twice in
                // the log and still reaches the caller.
                try
                {
                    DocumentKey key = new DocumentKey(document);                
                    // If activation throws, no DocumentData entry is created for the key.
                    tabs.ActivateTab(key);

                    if (!documents.ContainsKey(key))
                        documents.Add(key, new DocumentData());

                    // Lines is refreshed on every activation and can become null when the document
                    // is not resolved. That later makes marker creation return null for every
                    // error.
                    documents[key].Lines = GetRunningDocumentContents(document.FullName);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("exc in active tab ", ex);
                    throw;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Active tab exception.", ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the text marker interface for the current syntax error
        /// </summary>
        /// <param name="error">Syntax error</param>
        /// <param name="documentKey">Document loaded</param>
        /// <returns>Text marker interface</returns>
        private IVsTextLineMarker GetMarkerForUnusedVariableOrParameter(SyntaxError error, DocumentKey documentKey)
        {
            IVsTextLineMarker marker = null;
            // Forces a full garbage collection before each marker is created, so highlighting
            // three errors triggers three collections.
            GC.Collect();
            DocumentData documentData = GetDocumentData (documentKey);
            if (documentData != null && documentData.Lines != null)
            {
                // CreateLineMarker writes the new marker into the single slot of this out array.
                // The slot stays null if creation fails, and that null is returned.
                IVsTextLineMarker[] markers = new IVsTextLineMarker[1];

                // Nonzero HRESULTs here and below are only logged, never thrown.
                int returnResult = documentData.Lines.LockBuffer();
                if (returnResult != 0)
                    LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Lock returns = {0}", returnResult));

                // The span comes straight from the error's begin and end line and column with no
                // conversion. A TextMarkerToolTip bound to the error supplies the hover text.
                returnResult = documentData.Lines.CreateLineMarker(
                    11,
                    error.BeginLocation.Line,
                    error.BeginLocation.Column,
                    error.EndLocation.Line,
                    error.EndLocation.Column,
                    new TextMarkerToolTip(error), markers);
                if (returnResult != 0)
                    LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Create returns = {0}", returnResult));

                marker = markers[0];

                // Runs even when creation failed, keeping LockBuffer and UnlockBuffer paired.
                returnResult = documentData.Lines.UnlockBuffer();
                if (returnResult != 0)
                    LogHelper.LogWarning(string.Format("GetMarkerForUnusedVariableOrParameter, Unlock returns = {0}", returnResult));
            }
            else
                marker = null;
            return marker;
        }

		/// <summary>
		/// Gets the dictionary that holds text markers list for the document that is key in dictionary
		/// </summary>
		internal Dictionary<DocumentKey, List<IVsTextLineMarker>> Markers
		{
			// Returns the live dictionary, not a copy, so callers see and can change the markers
			// this class will invalidate on the next pass.
			get { return markersByDocuments; }
		}
        /// <summary>
        /// Highlights unused variables and parameters in the query text
        /// </summary>
        /// <param name="tabKey">Editor tab key</param>
        /// <param name="errors">list of syntax errors</param>
        internal void HighlightUnusedVariablesAndParametersInQuery(object tabKey, ReadOnlyCollection<SyntaxError> errors)
        {
            // Nothing is drawn or cleared unless ActivateTab registered this key. A non-null
            // result also means tabKey is a DocumentKey, so key below is not null.
            DocumentData documentData = GetDocumentData(tabKey);
            if (documentData != null)
            {
                DocumentKey key = tabKey as DocumentKey;
                
                if (markersByDocuments.ContainsKey(key))
                {
                    List<IVsTextLineMarker> newMarkers = null;
                    newMarkers = null;
                    
                    // Old markers are invalidated and the entry removed before new ones are built.
                    // This also keeps the Add at the end from failing on a duplicate key.
                    if (markersByDocuments.TryGetValue (key, out newMarkers))
                    {
                        foreach (IVsTextLineMarker marker in newMarkers)
                        {
                            int returnResultForInvalidate = marker.Invalidate();
                            if (returnResultForInvalidate != 0)
                                LogHelper.LogWarning(string.Format("HighlightUnusedVariablesAndParametersInQuery, returnResultForInvalidate = {0}", returnResultForInvalidate));
                        }

                        newMarkers.Clear();
                        markersByDocuments.Remove(key);
                    }
                }
                //Insert new Markers              
                List<IVsTextLineMarker> markers = new List<IVsTextLineMarker>();
                // Each error yields at most one marker, and errors whose marker is null are logged
                // and skipped. With three errors and one failure, the stored list holds two
                // markers, and an empty collection stores an empty list.
                foreach (SyntaxError error in errors)
                {
                    IVsTextLineMarker marker = GetMarkerForUnusedVariableOrParameter(error, key);
                    if (marker != null)                    
                        markers.Add(marker);                    
                    else
                        LogHelper.LogWarning(string.Format("SyntaxHighlighterProvider: Unable to create a marker for syntax error '{0}'", error.Message));
                }
                markersByDocuments.Add(key, markers);
            }
        }

        private DocumentData GetDocumentData(object tabKey)
        {
            // Returns null for a key that is not a DocumentKey or was never passed through
            // ActivateTab.
            DocumentKey documentKey = tabKey as DocumentKey;
            DocumentData documentData;
            if (documentKey != null && documents.TryGetValue(documentKey, out documentData))			
                return documentData;
			
            return null;
        }

        /// <summary>
        /// Object disposal
        /// </summary>
        public void Dispose()
        {
            // Releases the service provider and the tabs. Stored markers and document entries stay
            // in the dictionaries.
            LogHelper.LogInformation(LoggerHelper.GetFormattedMessage("Begin SyntaxHighlighterProvider.Dispose"));
            if (serviceProvider != null)
                serviceProvider.Dispose();            
            if (tabs != null)            
                tabs.Free();

            GC.SuppressFinalize(this);
            LogHelper.LogInformation(LoggerHelper.GetFormattedMessage("End SyntaxHighlighterProvider.Dispose"));

        }

        /// <summary>
        /// Iherent class for creating tooltip for the text markers
        /// </summary>
        private class TextMarkerToolTip : IVsTextMarkerClient
        {
            /// <summary>
            /// The error whose message becomes the marker's tooltip. When it is null, no text is
            /// written.
            /// </summary>
            private readonly SyntaxError error;

            internal TextMarkerToolTip(SyntaxError error)
            {
                this.error = error;
            }

            #region IVsTextMarkerClient Members

            public void MarkerInvalidated()
            {
            }

            /// <summary>
            /// Fills only the first element of the output array, and reports S_OK even when it
            /// writes nothing, as for an empty array.
            /// </summary>
            public int GetTipText(IVsTextMarker pMarker, string[] pbstrText)
            {
                if (pbstrText != null && pbstrText.Length > 0 && error != null)
                {
                    pbstrText[0] = error.Message;
                }
                return VSConstants.S_OK;
            }

            public void OnBufferSave(string pszFileName)
            {
            }

            public void OnBeforeBufferClose()
            {
            }

            /// <summary>
            /// Marker commands and change notifications are not handled; these members only return
            /// S_OK.
            /// </summary>
            public int GetMarkerCommandInfo(IVsTextMarker pMarker, int iItem, string[] pbstrText, uint[] pcmdf)
            {
                return VSConstants.S_OK;
            }

            public int ExecMarkerCommand(IVsTextMarker pMarker, int iItem)
            {
                return VSConstants.S_OK;
            }

            public void OnAfterSpanReload()
            {
            }

            public int OnAfterMarkerChange(IVsTextMarker pMarker)
            {
                return VSConstants.S_OK;
            }

            #endregion
        }

        /// <summary>
        /// DocumentData definition
        /// </summary>
        private class DocumentData : IDisposable
        {
            /// <summary>
            /// The text buffer set by ActivateTab, which is null when the document could not be
            /// resolved.
            /// </summary>
            private IVsTextLines lines;

            internal DocumentData()
            {
            }

            public IVsTextLines Lines
            {
                get
                {
                    return lines;
                }
                set
                {
                    lines = value;
                }
            }

            /// <summary>
            /// Releases nothing and only suppresses finalization.
            /// </summary>
            public void Dispose()
            {
                GC.SuppressFinalize(this);
            }
        }
    } // Class end >> SyntaxHighlighterProvider
}
