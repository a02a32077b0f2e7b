using System;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Helpers;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;

namespace SelsaRen.Common.Extensibility
{
	public abstract partial class Wrapper
	{
		/// <summary>
		/// Called by the loader once the host's DTE and version are known: the add-in initializes
		/// and fills its menus, the menus are made in the host, and the host's window, document and
		/// command events are followed.
		/// </summary>
		internal void RaiseInitialize(VsPackageLoader loader)
		{
			m_serviceProvider = loader;
			ObjectExplorer = new ObjectExplorer(this, m_serviceProvider, Dte);
			Theme = ThemeUtil.GetCurrentTheme(this);

			Initialize();
			InitializeMenu();
			WrapperMenuItemHelper.SetWrapperForMenu(this);

			try
			{
				Events2 events = (Events2)Dte.Events;
				m_windowsEvents = events.get_WindowEvents(null);
				m_windowsEvents.WindowActivated += WindowActivated;
				m_windowsEvents.WindowClosing += WindowClosing;

				s_documentEvents = events.get_DocumentEvents(null);
				s_documentEvents.DocumentSaved += DocumentSaved;

				Command exit = Dte.Commands.Item("File.Exit", -1);
				s_beforeExit = events.get_CommandEvents(exit.Guid, exit.ID);
				s_beforeExit.BeforeExecute += ExitBeforeExecute;

				Command execute = Dte.Commands.Item("Query.Execute", -1);
				s_queryExecute = events.get_CommandEvents(execute.Guid, execute.ID);
				s_queryExecute.BeforeExecute += QueryExecuteBeforeExecute;

				s_textDocumentKeyPressEvents = events.get_TextDocumentKeyPressEvents(null);
				s_textDocumentKeyPressEvents.AfterKeyPress += AfterKeyPressEventHandler;
			}
			catch (Exception ex)
			{
				ExtensibilityLogger.Instance.Exception(ex);
			}

			m_initFinished = true;
			// Visual Studio 2010 gets its menus once its main window shows (WaitForMainWindow).
			if (!(IDE == IDE.VS && Version == 10))
			{
				WrapperMenuItemHelper.GenerateMenuItems(this, m_initFinished);
			}
			WrapperMenuItemHelper.WaitForMainWindow(this, m_needRaiseMainWindowShow, m_initFinished);
		}

		/// <summary>
		/// Follows the activated window: a SQL document window gets its QueryWindow (made on first
		/// activation, connected to a session a new query asked for) and becomes the active one.
		/// </summary>
		private void WindowActivatedDellayed(EnvDTE.Window gotFocus, EnvDTE.Window lostFocus)
		{
			try
			{
				m_activeDteWindow = gotFocus;
				if (!WrapperQueryWindowHelper.IsSqlWindow(gotFocus))
				{
					return;
				}

				s_activeDocument = gotFocus.Document;
				QueryWindow queryWindow;
				lock (s_queryWindowsLock)
				{
					queryWindow = WrapperQueryWindowHelper.FindByWindow(gotFocus, s_queryWindows);
					if (queryWindow == null)
					{
						queryWindow = new QueryWindow(this, m_serviceProvider, Dte, gotFocus, QueryHelper.GetSqlEditorFromWindow(this, gotFocus));
						s_queryWindows.Add(queryWindow);
						AddQueryWindow(IDE == IDE.VS ? queryWindow.FullDocumentName : gotFocus.GetHashCode().ToString(), gotFocus);

						EFCurrentSession session = null;
						lock (m_querySessions)
						{
							if (m_querySessions.Count > 0)
							{
								session = m_querySessions[0];
								m_querySessions.RemoveAt(0);
							}
						}
						if (session != null)
						{
							WrapperQueryWindowHelper.setQueryWindowConnection(queryWindow, session);
						}
						queryWindow.RaiseOnInit();
					}
				}

				m_activeQueryWindow = WrapperQueryWindowHelper.SetActiveQueryWindow(queryWindow, m_activeQueryWindow);
				WrapperQueryWindowHelper.checkQueryWindowConnection(queryWindow, this);
				UpdateSelectionColor(queryWindow);
			}
			catch (Exception ex)
			{
				ExtensibilityLogger.Instance.Exception(ex);
			}
		}
	}
}
