/*
 * Reaches into a SQL editor's results control by reflection. The results control object is read
 * from the editor through sqlScriptEditorControl.DisplaySqlResultsControl. QueryExecutor wraps
 * that object's private _queryExecutor field, and QeOleSqlExec wraps the _sqlExec field of that in
 * turn, so the three fields are always rebuilt together. Separately, a caller records a text
 * document and a line/column range with SetStartEndPointForDelete, which DeleteTextRange later
 * reads to widen and remove text around that range. The size-change handler raises the static
 * DeactivateHintList event.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using SelsaRen.Common.Extensibility.Enums;

namespace SelsaRen.Common.Extensibility.Utils
{
	[Obfuscation(Exclude = true, ApplyToMembers = false)]
	public class DisplaySqlResultsTabControl
	{
		/// <summary>
		/// Results control object as read from the editor; null until the public constructor or
		/// GetDisplaySqlResultsTabControl2012 runs.
		/// </summary>
		private object m_displaySqlResultsTabControl;
		/// <summary>
		/// This and the other line, column, document and selection fields are set only by
		/// SetStartEndPointForDelete and read only by DeleteTextRange.
		/// </summary>
		private int m_endColumn;
		private int m_endLine;
		private QeOleSqlExec m_qeOleSqlExec;
		private QueryExecutor m_queryExecutor;
		private int m_startColumn;
		private int m_startLine;
		private object m_textDocument;
		private bool m_textSelected;

		public DisplaySqlResultsTabControl(object scriptEditor, SqlEditorTabbedEditorPane sqlScriptEditorControl)
		{
			m_displaySqlResultsTabControl = sqlScriptEditorControl.DisplaySqlResultsControl.GetValue(scriptEditor);
			m_queryExecutor = new QueryExecutor(m_displaySqlResultsTabControl);
			m_qeOleSqlExec = new QeOleSqlExec(m_queryExecutor);
		}

		/// <summary>
		/// Leaves every field null, so the wrapper properties return null until
		/// GetDisplaySqlResultsTabControl2012 is called.
		/// </summary>
		internal DisplaySqlResultsTabControl()
		{
		}

		/// <summary>
		/// Static, so one subscription hears the size-change handler of every instance.
		/// </summary>
		public static event EventHandler DeactivateHintList;

		public object DisplaySqlResultsTabCtr => m_displaySqlResultsTabControl;

		public QueryExecutor QueryExecutorWrapper => m_queryExecutor;

		internal QeOleSqlExec GetQeOleSqlExec => m_qeOleSqlExec;

		/// <summary>
		/// Same three steps as the public constructor, so an instance made with the internal
		/// constructor can be filled, or an existing one repointed at another editor.
		/// </summary>
		public void GetDisplaySqlResultsTabControl2012(object scriptEditor, SqlEditorTabbedEditorPane sqlScriptEditorControl)
		{
			m_displaySqlResultsTabControl = sqlScriptEditorControl.DisplaySqlResultsControl.GetValue(scriptEditor);
			m_queryExecutor = new QueryExecutor(m_displaySqlResultsTabControl);
			m_qeOleSqlExec = new QeOleSqlExec(m_queryExecutor);
		}

		/// <summary>
		/// Only stores its arguments; nothing is checked or moved until DeleteTextRange runs.
		/// </summary>
		public void SetStartEndPointForDelete(object textDoc, bool textSelected, int startLine, int startColumn, int endLine, int endColumn)
		{
			m_textDocument = textDoc;
			m_textSelected = textSelected;
			m_startLine = startLine;
			m_startColumn = startColumn;
			m_endLine = endLine;
			m_endColumn = endColumn;
		}

		/// <summary>
		/// Widens the stored range by whole words and deletes two spans: the one between the stored
		/// end and the moved stop point, and the one between the moved start point and the stored
		/// start. Any exception is logged and swallowed, so if the second delete fails the first
		/// has already changed the document.
		/// </summary>
		private void DeleteTextRange()
		{
            ExtensibilityLogger.Instance.Info($"Begin {nameof(DeleteTextRange)}");
            try
            {
                var textDoc = m_textDocument as TextDocument;

                // A document that is not an EnvDTE TextDocument, including null, makes the method
                // do nothing.
                if (textDoc == null)
                    return;

                // The points come in pairs at the same position: startEditPoint and stopEditPoint
                // get moved, while curEditPoint and curEditPoint2 stay as anchors at the stored
                // start and end.
                var startEditPoint = textDoc.StartPoint.CreateEditPoint();
                startEditPoint.MoveToLineAndOffset(m_startLine, m_startColumn);

                var curEditPoint = textDoc.StartPoint.CreateEditPoint();
                curEditPoint.MoveToLineAndOffset(m_startLine, m_startColumn);

                var stopEditPoint = textDoc.StartPoint.CreateEditPoint();
                stopEditPoint.MoveToLineAndOffset(m_endLine, m_endColumn);

                var curEditPoint2 = textDoc.StartPoint.CreateEditPoint();
                curEditPoint2.MoveToLineAndOffset(m_endLine, m_endColumn);


                startEditPoint.GetText(curEditPoint);

                stopEditPoint.GetText(curEditPoint2);

                // With a selection the start moves two words right, so the deleted span lies after
                // the stored start; without one it moves two words left and the span lies before
                // it.
                if (m_textSelected)
                    startEditPoint.WordRight(2);
                else
                    startEditPoint.WordLeft(2);

                // The stop point always moves three words right of the stored end, whatever the
                // selection flag.
                stopEditPoint.WordRight(3);


                startEditPoint.GetText(curEditPoint);

                stopEditPoint.GetText(curEditPoint2);

                // With a selection the stop point is pulled back until the text between the end
                // anchor and it ends with "TRANSACTION". A single trailing space is dropped by one
                // step left. Otherwise it steps left one character at a time, stopping at the
                // anchor if no match turns up.
                if (m_textSelected)
                {
                    var stopText = stopEditPoint.GetText(curEditPoint2);
                    if (stopText.EndsWith("TRANSACTION "))
                    {
                        stopEditPoint.CharLeft(1);
                    }
                    else if (!stopText.EndsWith("TRANSACTION"))
                    {
                        while (stopEditPoint.GreaterThan(curEditPoint2) && !stopEditPoint.GetText(curEditPoint2).EndsWith("TRANSACTION"))
                            stopEditPoint.CharRight(-1);
                    }
                }

                startEditPoint.GetText(curEditPoint);

                stopEditPoint.GetText(curEditPoint2);

                // The end span is removed before the start span.
                stopEditPoint.Delete(curEditPoint2);

                startEditPoint.Delete(curEditPoint);
            }
            catch (Exception ex)
            {
                ExtensibilityLogger.Instance.Exception(ex);
            }
        }

		[Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
		private bool ScriptExecStarted(object sender, object args)
		{
			// Always reports true, whatever the arguments.
			return true;
		}

		[Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
		private void SQLEditorSizeChanged(object sender, object e)
		{
			// Raises the event with this instance as sender and empty args; nothing happens when
			// no handler is attached.
			if (DeactivateHintList != null)
			{
				DeactivateHintList(this, new EventArgs());
			}
		}

		public class QeOleSqlExec
		{
			private readonly object m_qeSqlExec;

			public QeOleSqlExec(QueryExecutor queryExecutor)
			{
				// Reads the private _sqlExec instance field of the query executor object; if the
				// runtime type has no such field, QeSqlExec stays null.
				FieldInfo fieldQeSqlExec = queryExecutor.QueryExec.GetType().GetField("_sqlExec", BindingFlags.Instance | BindingFlags.NonPublic);
				if (fieldQeSqlExec != null)
					m_qeSqlExec = fieldQeSqlExec.GetValue(queryExecutor.QueryExec);
			}

			public object QeSqlExec => m_qeSqlExec;
		}

		public class QueryExecutor
		{
			private readonly object m_queryExecutor;

			public QueryExecutor(object displaySqlResultsTabControl)
			{
				// Same pattern one level up: the private _queryExecutor field of the results
				// control, or null when the field is absent.
				FieldInfo fieldQueryExec = displaySqlResultsTabControl.GetType().GetField("_queryExecutor", BindingFlags.Instance | BindingFlags.NonPublic);
				if (fieldQueryExec != null) m_queryExecutor = fieldQueryExec.GetValue(displaySqlResultsTabControl);
			}

			public object QueryExec => m_queryExecutor;
		}
	}
}
