using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Refactor.Msvs.MenuItems;

namespace SelsaRen.Refactor.Msvs
{
	/// <summary>
	/// The add-in's connection, like the SSMS add-in's (109): the host's
	/// DTE and add-in, the manager's start, the menus on start-up, the SQL context entry following the active
	/// window; on disconnection the commands are removed.
	/// </summary>
	public partial class MsvsCommandTarget
	{
		/// <summary>
		/// Called by Visual Studio when the add-in is loaded.
		/// </summary>
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			try
			{
				m_dte = (DTE2)application;
				m_addIn = (AddIn)addInInst;

				RefactorManager.Instance.Initialize(m_dte);

				if (connectMode == ext_ConnectMode.ext_cm_Startup || connectMode == ext_ConnectMode.ext_cm_AfterStartup)
				{
					DeleteAllOldCommands();
					AddToMainMenu();

					m_windowsEvents = m_dte.Events.get_WindowEvents(null);
					m_windowsEvents.WindowActivated += WindowActivated;
				}
			}
			catch (Exception ex)
			{
				Utils.DisplayExceptionReporter(ex);
			}
		}

		/// <summary>
		/// Called by Visual Studio when the add-in is unloaded.
		/// </summary>
		public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
		{
			try
			{
				if (m_windowsEvents != null)
				{
					m_windowsEvents.WindowActivated -= WindowActivated;
				}

				foreach (AddInMenuItemBase item in s_menus.Values)
				{
					item.DeleteCommand();
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Error in MsvsCommandTarget::OnDisconnection", ex);
			}
		}
	}
}
