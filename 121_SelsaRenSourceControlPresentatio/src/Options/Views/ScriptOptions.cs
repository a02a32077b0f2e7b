/*
 * Shows script comparison options per linked database, with a selector on top and the selected
 * database's ScriptOption editor filling the panel. Editors are created on first selection of a
 * database and cached by LinkDatabaseInfo, so switching back reuses unsaved edits. The defaults
 * commands act only on the editor of the currently selected database, while Save writes every
 * cached editor back to its database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.DiffEngine.UI.Controls;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.Models;
using SelsaRen.SourceControl.Presentation.Options.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
	public class ScriptOptions : XtraUserControl, IManualUpdateOptions, IOptions, IValidateOnTabOpen
	{
		/// <summary>
		/// Filled only by DatabaseChanged; one editor per database visited.
		/// </summary>
		private readonly Dictionary<LinkDatabaseInfo, ScriptOption> m_controls = 
			new Dictionary<LinkDatabaseInfo, ScriptOption>();

		private IContainer components;
		private ServerAndDatabaseControl serverAndDatabaseControl1;
		private PanelControl panelControl1;

		public ScriptOptions()
		{
			InitializeComponent();
			Dock = DockStyle.Fill;
			serverAndDatabaseControl1.DatabaseChanged += ServerAndDatabaseControl1_DatabaseChanged;
			serverAndDatabaseControl1.ServerChanged += ServerAndDatabaseControl1_ServerChanged;
		}

		/// <summary>
		/// Null with no selection; otherwise relies on DatabaseChanged having cached an editor,
		/// since the indexer throws for a missing key.
		/// </summary>
		private ScriptOption CurrentScriptOption =>
			serverAndDatabaseControl1.LinkDatabaseInfo == null ? 
				null : m_controls[serverAndDatabaseControl1.LinkDatabaseInfo];

		void IManualUpdateOptions.Save()
		{
			// Editors save first, then their resulting options are copied onto each
			// LinkDatabaseInfo; reversing the passes would copy values from before the save.
			m_controls.ForEach(pair => pair.Value.Save());
			m_controls.ForEach(pair => pair.Key.ComparisonOptions = pair.Value.ComparisonOptions.Options);
		}

		#region  IOptions members

		public bool IsFooterVisible => true;

		public bool LoadDefaults()
		{
			// False tells the caller nothing was reset because no database is selected.
			if (CurrentScriptOption == null) return false;
			CurrentScriptOption.SetDefaults();
			return true;
		}

		public bool LoadMyDefaults(MyDefaultsOptions options)
		{
			// Null propagation turns a missing selection into false.
			return CurrentScriptOption?.LoadMyDefaults(options.ComparisonOptions) ?? false;
		}

		public string OptionName => "Script options";

		public bool UpdateMyDefaults(MyDefaultsOptions myDefaults)
		{
			if (CurrentScriptOption == null) return false;
			CurrentScriptOption?.UpdateMyDefaults(myDefaults);
			return true;
		}

		#endregion

		public bool ValidateOnTabOpen()
		{
			bool result = CurrentSessionHelper.Instance.IsAnyLinked;
			if (!result)
			{
				MetroMessage.Info(
					ParentForm,
					string.Format(Properties.GUIStrings.UNAVAILABLE_TAB, OptionName)
				);
			}
			return result;
		}

		private void RefreshPanel(ScriptOption scriptOption)
		{
			panelControl1.Controls.Clear();
			// Set here because editors are created without docking.
			scriptOption.Dock = DockStyle.Fill;
			panelControl1.Controls.Add(scriptOption);
		}

		private void ServerAndDatabaseControl1_DatabaseChanged(object sender, EventArgs e)
		{
			LinkDatabaseInfo databaseInfo = serverAndDatabaseControl1.LinkDatabaseInfo;
			m_controls.TryGetValue(databaseInfo, out ScriptOption scriptOption);
			if (scriptOption == null)
			{
				// The editor starts from the database's stored comparison options.
				var options = new ComparisonOptions
				{
					Options = databaseInfo.ComparisonOptions
				};
				ScriptOption tmp = new ScriptOption(options.Options);
				tmp.AddDefaultsFooter(false);
				m_controls.Add(databaseInfo, tmp);
				RefreshPanel(tmp);
				return;
			}
			RefreshPanel(scriptOption);
		}

		/// <summary>
		/// Detaches the editor without disposing it, keeping it cached for the next selection.
		/// </summary>
		private void ServerAndDatabaseControl1_ServerChanged(object sender, EventArgs e)
		{
			panelControl1.Controls.Clear();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Fill panel is added before the Top-docked selector so the selector is docked first,
		/// taking the top strip, and the panel fills what remains.
		/// </summary>
		private void InitializeComponent()
		{
			serverAndDatabaseControl1 = new ServerAndDatabaseControl();
			panelControl1 = new PanelControl();
			((ISupportInitialize)panelControl1).BeginInit();
			SuspendLayout();
			// 
			// serverAndDatabaseControl1
			// 
			serverAndDatabaseControl1.Dock = DockStyle.Top;
			serverAndDatabaseControl1.Location = new Point(0, 0);
			serverAndDatabaseControl1.Margin = new Padding(0);
			serverAndDatabaseControl1.Name = "serverAndDatabaseControl1";
			serverAndDatabaseControl1.ShowOnlyShared = false;
			serverAndDatabaseControl1.ShowOnlyTFS = false;
			serverAndDatabaseControl1.Size = new Size(497, 62);
			serverAndDatabaseControl1.TabIndex = 0;
			// 
			// panelControl1
			// 
			panelControl1.BorderStyle = BorderStyles.NoBorder;
			panelControl1.Dock = DockStyle.Fill;
			panelControl1.Location = new Point(0, 62);
			panelControl1.Margin = new Padding(0);
			panelControl1.Name = "panelControl1";
			panelControl1.Size = new Size(497, 88);
			panelControl1.TabIndex = 4;
			// 
			// ScriptOptions
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(panelControl1);
			Controls.Add(serverAndDatabaseControl1);
			Name = "ScriptOptions";
			Size = new Size(497, 150);
			((ISupportInitialize)panelControl1).EndInit();
			ResumeLayout(false);
		}
	}
}
