using System;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor.Msvs.Properties;

namespace SelsaRen.Refactor.Msvs
{
    public partial class RefactorManager
    {
        /// <summary>
        /// For the command target and the menus, like the SSMS add-in's (109): runs a
        /// refactoring of the active query window through 105's AddinWrapper, on the connection the command target
        /// holds for that window, and puts the result back into the editor (a new window for the encapsulated
        /// object, markers for unused variables).
        /// </summary>
        internal void RefactorSQL(RefactoringType refactoringType)
        {
            LogHelper.LogInformation(StringUtility.Format("Refactor {0} is called.", refactoringType));
            if (refactoringType == RefactoringType.BatchFormatting)
            {
                AddinWrapper.FormatSqlScripts(Utils.GetOwnerForm());
                return;
            }

            Document activeDocument = application == null ? null : application.ActiveDocument;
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
            ConnectionSettings connection;
            MsvsCommandTarget.ConnectionDict.TryGetValue(new DocumentKey(activeDocument), out connection);
            Session session = connection == null ? null : new Session(connection.ServerName, connection.Database,
                connection.AuthenticationType == AuthenticationType.Windows ? null : connection.Login,
                connection.AuthenticationType == AuthenticationType.Windows ? null : connection.Password);
            IWin32Window owner = Utils.GetOwnerForm();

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
                        OpenNewFile("New query.sql", encapsulated.RefactorResult, connection);
                    }
                    break;
                case RefactoringType.FindUnusedVariablesAndParameters:
                    if (syntaxHigh == null)
                    {
                        syntaxHigh = new SyntaxHighlighterProvider(application);
                    }
                    docKey = new DocumentKey(activeDocument);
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
    }
}
