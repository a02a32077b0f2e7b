/*
 * Drives the update dialog around a ProductUpdater. On load it shows the progress page and fetches
 * update info on a thread-pool worker, then marshals back to the UI thread to show the
 * update-available, latest or error page. Choosing a download sets a lock-guarded in-progress
 * flag, downloads on a worker, clears the flag and runs the installer before closing. Worker-side
 * calls reach the controls only through the InvokeRequired/Invoke pattern each UI method repeats.
 * The checkbox states are saved back to the updater options when the form closes.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Properties;
using SelsaRen.Common.UI.Forms;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Common.Updater
{
	public partial class UpdaterForm : SelsaRen.Common.Metro.MetroForm
	{
		public const string DOWNLOAD_PAGE_URL = "http://www.product-vendor.example/downloads.asp";

		/// <summary>
		/// Static, so this lock is shared by every instance of the form, not just this one.
		/// </summary>
		private static object m_lock = new object();

		private bool m_downloadInProgress;
		private ProductUpdater m_updater;


		public UpdaterForm(ProductUpdater updater)
		{
			InitializeComponent();

			m_updater = updater;
			m_updater.OnDownloadProgress += DownloadProgress;

			chkCheckForUpdatesAtStartup.Checked = m_updater.Options.CheckForUpdatesAtStartup;
			chkCheckForPatches.Checked = m_updater.Options.ShowPatches;

			uicRelease.DownloadClick += OnDownloadClick;
			uicPatch.DownloadClick += OnDownloadClick;

			Text = m_updater.Info.ProductName + " available updates";
		}

		/// <summary>
		/// rbPatch is checked only when UpdateVisibleUpdates picked or offered the patch, so false
		/// here means the release download.
		/// </summary>
		private void btnUpdate_Click(object sender, EventArgs e)
		{
			OnDownloadClick(rbPatch.Checked);
		}

		private void CheckForUpdates()
		{
			tabsMain.SelectedTab = tabProgress;
			// Any exception from fetching or populating ends on the error page, because ShowError
			// marshals itself onto the UI thread.
			ThreadPool.QueueUserWorkItem((state) =>
			{
				try
				{
					m_updater.DownloadUpdateInfo(false);
					PopulateAvailableUpdates();
				}
				catch (Exception ex)
				{
					ShowError(ex.Message);
				}
			});
		}

		private void chkCheckForPatches_CheckedChanged(object sender, EventArgs e)
		{
			UpdateVisibleUpdates();
		}

		private void chkCheckForPatches_CheckedChanged_1(object sender, EventArgs e)
		{
			UpdateVisibleUpdates();
		}

		/// <summary>
		/// Raised by the updater, possibly off the UI thread; before a handle exists the value is
		/// dropped. Values are clamped, so 130 shows as 100 and -5 as 0.
		/// </summary>
		private void DownloadProgress(int progress)
		{
			if (InvokeRequired)
			{
				if (IsHandleCreated)
				{
					Invoke(new Action<int>(DownloadProgress), progress);
				}
				return;
			}

			if (progress < 0)
				progress = 0;
			else if (progress > 100)
				progress = 100;
			pgProgress.Value = progress;
		}

		private void lblDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(DOWNLOAD_PAGE_URL);
			}
			catch (SystemException ex)
			{
				Logger.Exception(ex);
				MetroMessage.Exception(this, ex);
			}
		}

		private void OnDownloadClick(bool isPatch)
		{
			tabsMain.SelectedTab = tabDownloading;

			pgProgress.Value = 0;

			// Set before the worker is queued, so a close request made at any point after the page
			// switches sees the download as running.
			lock (m_lock)
			{
				m_downloadInProgress = true;
			}

			ThreadPool.QueueUserWorkItem((state) =>
			{
				try
				{
					m_updater.DownloadUpdate(isPatch);

					// Cleared before StartUpdate, because StartUpdate calls Close and FormClosing
					// would otherwise ask to cancel a finished download.
					lock (m_lock)
					{
						m_downloadInProgress = false;
					}

					StartUpdate();
				}
				catch (Exception ex)
				{
					ShowError(ex.Message);
				}
			});
		}

		private void PopulateAvailableUpdates()
		{
			if (InvokeRequired)
			{
				Invoke(new Action(PopulateAvailableUpdates));
				return;
			}

			// With no update info the form does not switch pages and the progress page stays
			// selected.
			if (m_updater.UpdateInfo == null)
			{
				return;
			}

			uicRelease.SetData(m_updater.UpdateInfo.Release, m_updater.ReleaseUpdateType);
			uicPatch.SetData(m_updater.UpdateInfo.Patch, UpdateType.Patch);
			UpdateVisibleUpdates();
		}

		private void ShowError(string error)
		{
			if (InvokeRequired)
			{
				// After the form is closed the handle is gone and Invoke would throw, so the
				// error is dropped.
				if (IsHandleCreated && !IsDisposed)
				{
					Invoke(new Action<string>(ShowError), error);
				}
				return;
			}

			tabsMain.SelectedTab = tabError;
			lblError.Text = string.Format("Error: {0}", error);
		}

		private void StartUpdate()
		{
			if (InvokeRequired)
			{
				Invoke(new Action(StartUpdate));
				return;
			}

			// Holding the lock keeps FormClosing from running its prompt while the installer is
			// applied. The form closes whether the installer succeeds, returns false or throws;
			// only a true result makes the dialog result OK.
			try
			{
				lock (m_lock)
				{
					if (m_updater.ApplyDownloadedInstaller())
						DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				MetroMessage.Exception(this, ex);
			}
			Close();
		}

		private void UpdatePatchVisibility()
		{
			if (InvokeRequired)
			{
				Invoke(new Action(UpdatePatchVisibility));
				return;
			}

			var patchAvailable = m_updater.PatchUpdateAvailable &&
								 chkCheckForPatches.Checked;

			uicPatch.Visible = patchAvailable;
		}

		/// <summary>
		/// Runs on every close, including the close from StartUpdate.
		/// </summary>
		private void UpdaterForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			//Save state for next start
			m_updater.Options.CheckForUpdatesAtStartup = chkCheckForUpdatesAtStartup.Checked;
			m_updater.Options.ShowPatches = chkCheckForPatches.Checked;
			m_updater.Options.SaveUpdaterOptions();
		}

		private void UpdaterForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The lock makes this check and the worker's clearing of m_downloadInProgress
			// exclusive, so a download finishing during the prompt cannot start the installer
			// until the answer is in. Yes cancels the download and lets the form close; No and
			// Cancel keep the download running and the form open.
			lock (m_lock)
			{
				//If download is in progress but user closes form
				//ask for confirmation and cancel download
				if (m_downloadInProgress)
				{
					if (MetroMessage.Question(this, GuiStrings.CancelDownload, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
						m_updater.CancelDownload();
					else
						e.Cancel = true;
				}
			}
		}

		private void UpdaterForm_Load(object sender, EventArgs e)
		{
			CheckForUpdates();
		}

		/// <summary>
		/// Both flags false shows the latest page and hides Update. Release only: release checked,
		/// no radios. Patch only (with Show patches on): rbPatch checked, so Update downloads the
		/// patch. Both: both radios shown with release preselected.
		/// </summary>
		private void UpdateVisibleUpdates()
		{
			if (InvokeRequired)
			{
				Invoke(new Action(UpdateVisibleUpdates));
				return;
			}

			var releaseAvailable = m_updater.ReleaseUpdateAvailable;
			var patchAvailable = m_updater.PatchUpdateAvailable && chkCheckForPatches.Checked;

			if (releaseAvailable || patchAvailable)
			{
				btnUpdate.Visible = true;
				tabsMain.SelectedTab = tabUpdateAvailable;

				uicRelease.Visible = releaseAvailable;
				rbRelease.Visible = (releaseAvailable && patchAvailable);
				// Resets the choice to release on every call, so toggling Show patches discards an
				// earlier patch selection.
				rbRelease.Checked = true;

				uicPatch.Visible = patchAvailable;
				rbPatch.Visible = (patchAvailable && releaseAvailable);

				lblCurrentVersion.Text = "Current version: " + m_updater.Info.FormatVersion;


				if (!releaseAvailable)
					rbPatch.Checked = true;
				if (!patchAvailable)
					rbRelease.Checked = true;
			}
			else
			{
				btnUpdate.Visible = false;
				tabsMain.SelectedTab = tabLatest;
			}
		}
	}
}
