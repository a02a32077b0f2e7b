using System;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Ssms.SsmsLibrary;
using GuiStrings = SelsaRen.Refactor.Ssms.Properties.GuiStrings;

namespace SelsaRen.Refactor.Ssms
{
    public partial class RefactorManager
    {
        /// <summary>
        /// For the command target and the menus: runs a refactoring of the active query window
        /// through 105's AddinWrapper, on the connection of that window, and puts the result back into the editor (a
        /// new query window for the encapsulated object, markers for unused variables).
        /// </summary>
        internal void RefactorSQL(RefactoringType refactoringType)
        {
            LogHelper.LogInformation(StringUtility.Format("Refactor {0} is called.", refactoringType));
            if (refactoringType == RefactoringType.BatchFormatting)
            {
                AddinWrapper.FormatSqlScripts(ServiceCache.MainShellWindow);
                return;
            }

            var app = s_application ?? (ServiceCache.ExtensibilityModel.DTE as DTE2);
            Document activeDocument = app.ActiveDocument;
            var textDocument = activeDocument == null ? null : activeDocument.Object(TEXT_DOCUMENT_OBJECT) as TextDocument;
            if (textDocument == null)
            {
                Messages.ShowMessage(GuiStrings.NO_OPEN_QUERY_EDITOR, String.Empty);
                return;
            }

            var selection = (TextSelection)activeDocument.Selection;
            string text = textDocument.CreateEditPoint(null).GetText(textDocument.EndPoint);
            string selectedText = selection.IsEmpty ? text : selection.Text;
            var endPoint = new Point(textDocument.EndPoint.LineCharOffset, textDocument.EndPoint.Line);
            var bottomPoint = new Point(selection.BottomPoint.LineCharOffset, selection.BottomPoint.Line);
            var topPoint = new Point(selection.TopPoint.LineCharOffset, selection.TopPoint.Line);
            Session session = GetActiveWindowSession();
            IWin32Window owner = ServiceCache.MainShellWindow;

            switch (refactoringType)
            {
                case RefactoringType.ExpandWildcards:
                    ReplaceQueryText(textDocument, selection, AddinWrapper.WildcardExpansion(session, text, selectedText, endPoint, bottomPoint, topPoint, owner));
                    break;
                case RefactoringType.QualifyName:
                    ReplaceQueryText(textDocument, selection, AddinWrapper.QualifyObjectNames(session, text, selectedText, endPoint, bottomPoint, topPoint, owner));
                    break;
                case RefactoringType.EncapsulateAsSp:
                case RefactoringType.EncapsulateAsScalarInlineFunction:
                case RefactoringType.EncapsulateAsTableInlineFunction:
                case RefactoringType.EncapsulateAsView:
                    AddinWrapper encapsulated = Encapsulate(refactoringType, session, text, selectedText, endPoint, bottomPoint, topPoint, owner);
                    if (!string.IsNullOrEmpty(encapsulated.RefactorResult) && encapsulated.RefactorResult != selectedText)
                    {
                        textDocument.CreateEditPoint(null).ReplaceText(textDocument.EndPoint, encapsulated.ModifiedSourceString, (int)vsEPReplaceTextOptions.vsEPReplaceTextKeepMarkers);
                        SsmsManager.OpenQuery(encapsulated.RefactorResult, false);
                    }
                    break;
                case RefactoringType.FindUnusedVariablesAndParameters:
                    if (m_syntaxHigh == null)
                    {
                        m_syntaxHigh = new SyntaxHighlighterProvider((DTE)app);
                        m_textDocKeyEvents = ((Events2)app.Events).get_TextDocumentKeyPressEvents(null);
                        m_textDocKeyEvents.AfterKeyPress += m_textDocKeyEvents_AfterKeyPress;
                        m_documentEvents = app.Events.get_DocumentEvents(null);
                        m_documentEvents.DocumentClosing += m_documentEvents_DocumentClosing;
                    }
                    m_docKey = new DocumentKey(activeDocument);
                    AddinWrapper.UnusedVariables(session, text, selectedText, endPoint, bottomPoint, topPoint, owner);
                    RefreshSquiggle();
                    break;
                default:
                    LogHelper.LogWarning(StringUtility.Format("Refactor {0} does not run on the query text.", refactoringType));
                    break;
            }
        }

        private static AddinWrapper Encapsulate(RefactoringType refactoringType, Session session, string text, string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            switch (refactoringType)
            {
                case RefactoringType.EncapsulateAsScalarInlineFunction:
                    return AddinWrapper.EncapsulateCodeAsScalarInlineFunction(session, text, selectedText, endPoint, bottomPoint, topPoint, owner);
                case RefactoringType.EncapsulateAsTableInlineFunction:
                    return AddinWrapper.EncapsulateCodeAsTableInlineFunction(session, text, selectedText, endPoint, bottomPoint, topPoint, owner);
                case RefactoringType.EncapsulateAsView:
                    return AddinWrapper.EncapsulateCodeAsView(session, text, selectedText, endPoint, bottomPoint, topPoint, owner);
                default:
                    return AddinWrapper.EncapsulateCodeAsStoredProcedure(session, text, selectedText, endPoint, bottomPoint, topPoint, owner);
            }
        }

        /// <summary>
        /// Puts the refactored text in place of the selection, or of the whole query when nothing is selected.
        /// </summary>
        private static void ReplaceQueryText(TextDocument textDocument, TextSelection selection, string refactored)
        {
            if (string.IsNullOrEmpty(refactored))
                return;
            if (selection.IsEmpty)
                textDocument.CreateEditPoint(null).ReplaceText(textDocument.EndPoint, refactored, (int)vsEPReplaceTextOptions.vsEPReplaceTextKeepMarkers);
            else
                selection.Insert(refactored, (int)vsInsertFlags.vsInsertFlagsContainNewText);
        }

        /// <summary>
        /// The connection of the active query window (as NodeInformationParser reads it): server, database, and the
        /// login and password unless Windows authentication is used.
        /// </summary>
        private static Session GetActiveWindowSession()
        {
            var connectionInfo = ServiceCache.ScriptFactory.CurrentlyActiveWndConnectionInfo;
            if (connectionInfo == null || connectionInfo.UIConnectionInfo == null)
                return null;
            var uiConnection = connectionInfo.UIConnectionInfo;
            string[] databases = uiConnection.AdvancedOptions.GetValues("DATABASE");
            bool windowsAuthentication = uiConnection.AuthenticationType == 0;
            return new Session(uiConnection.ServerName, databases == null ? string.Empty : databases[0],
                windowsAuthentication ? null : uiConnection.UserName, windowsAuthentication ? null : uiConnection.Password);
        }
    }
}
