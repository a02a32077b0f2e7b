/*
 * Binds the simple filter of a ReportsViewModel to three event-source check boxes, eight checked
 * combo boxes, a text box and an operations tree. A caller first passes the model to
 * SetReportModel and then calls SetReportGUI. SetReportGUI fills every editor from the model while
 * m_isSetGUIMode is set, so the change handlers ignore those updates. After that, each user edit
 * runs a handler that writes the new value into the model, calls SimpleFilterDataChanged on it and
 * raises FilterDataChanged. One refresh button is shared by all combo popups: it reloads the
 * lookup data and rebuilds the items of the combo that is open. The tooltip controller builds each
 * tooltip from the checked values of the control under the pointer.
 */
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;
using SelsaRen.Audit.UI.Shared.Controls.Reports.ReportEditControl;
using SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Reports
{

	/// <summary>
	/// Control used to edit the reports simple filter
	/// </summary>
	public class ReportEditSimpleControl : XtraUserControl, IReportEdit
	{
		#region Private Fields

		/// <summary>
		/// True while the editors are being filled from the model. The combo, check-box and text
		/// handlers return at once while it is set, so filling an editor is not written back to the
		/// model or reported through FilterDataChanged. The operations tree handler does not check
		/// it.
		/// </summary>
		private bool m_isSetGUIMode;
		/// <summary>
		/// A single button shared by every filter combo. ComboBox_Popup places it in a popup
		/// window, and its Tag records which combo it belongs to.
		/// </summary>
		private MetroButton m_LookUpRefreshButton;
		private LayoutControl lcMain;
		private CheckEdit checkEdit2;
		private SelsaRen.Common.UI.Controls.GroupTitle gtEventSource;
		private CheckEdit ceTrace;
		private SelsaRen.Common.UI.Controls.GroupTitle gtFilter;
		private CheckEdit ceBeforeAfter;
		private CheckEdit ceInternal;
		private CheckedComboBoxEdit cbceServers;
		private CheckedComboBoxEdit cbceDatabases;
		private CheckedComboBoxEdit cbceSchemas;
		private CheckedComboBoxEdit cbceObjects;
		private CheckedComboBoxEdit cbceLogins;
		private CheckedComboBoxEdit cbceClientHost;
		private CheckedComboBoxEdit cbceApplications;
		private TextEdit teTextData;
		private LayoutControlItem layoutControlItem6;
		private LayoutControlItem layoutControlItem7;
		private LayoutControlItem layoutControlItem10;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem9;
		private LayoutControlItem lciFilter1;
		private LayoutControlItem lciFilter2;
		private LayoutControlItem lciFilter3;
		private LayoutControlItem lciFilter4;
		private LayoutControlItem lciFilter5;
		private LayoutControlItem lciFilter6;
		private LayoutControlItem lciFilter7;
		private LayoutControlItem lciTextData;
		private OperationsTree otReportOperations;
		private LayoutControlItem layoutControlItem11;
		private LayoutControlGroup layoutControlGroup1;
		private CheckedComboBoxEdit cbceInternalEventType;
		private LayoutControlItem lciInternal;
		/// <summary>
		/// Assigned to each filter combo and to the text box; ttcFilter_GetActiveObjectInfo
		/// supplies the tooltip content.
		/// </summary>
		private ToolTipController ttcFilter;
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Private Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="ReportEditSimpleControl"/> class.
		/// </summary>
		public ReportEditSimpleControl()
		{
			this.InitializeComponent();
			// The button is made in code rather than placed on the control, because it only ever
			// appears inside a combo's popup window.
			m_LookUpRefreshButton = new MetroButton();
			m_LookUpRefreshButton.Image = Resources.Refresh_16;
			m_LookUpRefreshButton.AutoSize = true;
			m_LookUpRefreshButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_LookUpRefreshButton.Click += LookUpRefreshButton_Click;
		}

		/// <summary>
		/// Handles the CustomDisplayText event of the cbceApplications control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="CustomDisplayTextEventArgs"/> instance containing the event data.</param>
		private void cbceApplications_Properties_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			// The Applications combo uses '|' as its separator, so the displayed text swaps it for
			// commas: a value of "App1|App2" shows as "App1,App2".
			e.DisplayText = e.Value.ToString().Replace('|', ',');
		}

		/// <summary>
		/// Handles the EditValueChanged event of the CbFilter control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void CbFilter_EditValueChanged(object sender, EventArgs e)
		{
			// Skipped while items are being rebuilt, because clearing and re-adding items would
			// otherwise overwrite the model's lists with partial selections.
			if (m_isSetGUIMode)
				return;

			// The sender tells which combo changed. Its checked values then replace the matching
			// model list as a whole, with each value cast to string.
			if (sender == this.cbceServers)
				this.ReportModel.Servers = ((List<object>)this.cbceServers.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceDatabases)
				this.ReportModel.Databases = ((List<object>)this.cbceDatabases.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceSchemas)
				this.ReportModel.Schemas = ((List<object>)this.cbceSchemas.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceObjects)
				this.ReportModel.Objects = ((List<object>)this.cbceObjects.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceLogins)
				this.ReportModel.Logins = ((List<object>)this.cbceLogins.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceClientHost)
				this.ReportModel.ClientHosts = ((List<object>)this.cbceClientHost.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceApplications)
				this.ReportModel.Applications = ((List<object>)this.cbceApplications.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>();
			else if (sender == this.cbceInternalEventType)
			{
				this.ReportModel.InternalEventsDataSource.Clear();

				// Maps each checked description back to an event type by comparing it with the
				// description of every entry in ReportsViewModel.InternalOperations. If no
				// description matches, Find yields the type's default value.
				var selectedEvents = new List<SelsaRen.Audit.Shared.Event.AuditEventType>();
				foreach (var selectedValue in ((List<object>)this.cbceInternalEventType.Properties.Items.GetCheckedValues()))
					selectedEvents.Add(ReportsViewModel.InternalOperations.Find(io => EnumHelper.GetDescriptionFromEnum(io).Equals(selectedValue)));

				this.ReportModel.InternalEventsDataSource = selectedEvents;
			}

			// Runs after any branch, including a sender that matches none of them: first the model
			// is notified, then outside subscribers.
			ReportModel.SimpleFilterDataChanged();

			FilterDataChanged?.Invoke();
		}

		/// <summary>
		/// Occurs when filter data has changed.
		/// </summary>
		public event Action FilterDataChanged;
		/// <summary>
		/// Handles the 
		/// event that occurs when an event source is checked or unchecked by the user
		/// </summary>
		/// <param name="sender">Event source object</param>
		/// <param name="e">Event data</param>
		private void CeEventSources_CheckedChanged(object sender, EventArgs e)
		{
			if (m_isSetGUIMode)
				return;

			CheckEdit ceEventSource = sender as CheckEdit;

			var esUserControlValue = this.ReportModel.EventSourcesDataSource;
			// Nothing is changed when the sender is not a CheckEdit or the model has no
			// event-source data.
			if (ceEventSource == null || esUserControlValue == null)
				return;

			EventSourceParameterItem esItem = null;

			// Maps the check box to its EventSources value. If that source has no entry in
			// EventSourceItems, esItem stays null and no change is stored or reported.
			if (ceEventSource == this.ceTrace)
				esItem = esUserControlValue.EventSourceItems.Find
					(i => i.EventSource == EventSources.Trace);
			else if (ceEventSource == this.ceBeforeAfter)
				esItem = esUserControlValue.EventSourceItems.Find
					(i => i.EventSource == EventSources.BeforeAfter);
			else if (ceEventSource == this.ceInternal)
				esItem = esUserControlValue.EventSourceItems.Find
					(i => i.EventSource == EventSources.Internal);

			if (esItem != null)
			{
				esItem.IsSelected = ceEventSource.Checked;

				ReportModel.SimpleFilterDataChanged();

				FilterDataChanged?.Invoke();
			}
		}
		/// <summary>
		/// Handles the event that occurs when a drop-down list is shown in any control
		/// </summary>
		/// <param name="sender">Event source object</param>
		/// <param name="e">Event data</param>
		private void ComboBox_Popup(object sender, EventArgs e)
		{
			IPopupControl comboBox = sender as IPopupControl;
			// Returns when the sender has no popup, when this popup window already holds the
			// button (the window is reused on later openings), or when the popup has no child
			// control to align with.
			if (comboBox == null || comboBox.PopupWindow.Controls.Contains(m_LookUpRefreshButton) || comboBox.PopupWindow.Controls.Count <= 0)
				return;

			var controlPopup = comboBox.PopupWindow.Controls[0];
			// The button goes 10 pixels from the left edge, level with the top of the popup's
			// first child control.
			m_LookUpRefreshButton.Location = new System.Drawing.Point(10, controlPopup.Location.Y);
			comboBox.PopupWindow.Controls.Add(m_LookUpRefreshButton);
			// Reassigned on every popup, so the click handler always refreshes the combo whose
			// popup was opened most recently.
			m_LookUpRefreshButton.Tag = sender;
		}
		/// <summary>
		/// Handles the Click event of the LookUpRefreshButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void LookUpRefreshButton_Click(object sender, EventArgs e)
		{
			var cbceCombo = m_LookUpRefreshButton.Tag as CheckedComboBoxEdit;
			if (cbceCombo != null)
			{
				// Reloads the lookup lists in the model first, so the rebuild below fills the
				// combos from fresh data.
				ReportModel.LoadLookupsData();

				// The flag covers closing, rebuilding and reopening the popup, so that clearing
				// and re-adding items fires no model writes. Checked states are restored from the
				// model's lists, so a selection survives whenever its value is still present in
				// the new lookup data. Reopening the popup shows the rebuilt items.
				this.m_isSetGUIMode = true;

				cbceCombo.ClosePopup();

				this.SetReportSimpleFilterGUINonOperation();

				cbceCombo.ShowPopup();

				this.m_isSetGUIMode = false;
			}
		}

		/// <summary>
		/// The tree keeps its own edits; this handler only notifies the model and outside
		/// subscribers.
		/// </summary>
		private void OtReportOperations_SettingsChanged()
		{
			this.ReportModel.SimpleFilterDataChanged();

			this.FilterDataChanged?.Invoke();
		}

		/// <summary>
		/// The combo and text handlers are attached here, when the control loads, while the check
		/// boxes are wired in InitializeComponent. Edits made before Load therefore do not reach
		/// the model.
		/// </summary>
		private void ReportEditSimpleControl_Load(object sender, EventArgs e)
		{
			this.cbceServers.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceDatabases.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceSchemas.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceObjects.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceLogins.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceClientHost.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceApplications.EditValueChanged += this.CbFilter_EditValueChanged;
			this.cbceInternalEventType.EditValueChanged += this.CbFilter_EditValueChanged;
			this.teTextData.TextChanged += this.TeTextData_TextChanged;
			
			this.otReportOperations.SettingsChanged += OtReportOperations_SettingsChanged;
		}

		/// <summary>
		/// Sets the simple report filter GUI event sources
		/// </summary>
		private void SetReportSimpleFilterGUIEventSources()
		{
			// When the model has no event-source data, the check boxes keep their current state.
			// Sources other than these three are ignored.
			var esUserControlValue = this.ReportModel.EventSourcesDataSource;
			if (esUserControlValue != null)
			{
				foreach (EventSourceParameterItem psItem in esUserControlValue.EventSourceItems)
				{
					switch (psItem.EventSource)
					{
						case EventSources.BeforeAfter:
							this.ceBeforeAfter.Checked = psItem.IsSelected;
							break;
						case EventSources.Internal:
							this.ceInternal.Checked = psItem.IsSelected;
							break;
						case EventSources.Trace:
							this.ceTrace.Checked = psItem.IsSelected;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Sets the simple report filter GUI non-operation
		/// </summary>
		private void SetReportSimpleFilterGUINonOperation()
		{
			// Each combo is cleared and refilled from LookUpData, and an item is checked when the
			// matching model list contains it. For example, lookups {A,B,C} with Servers {B} give
			// three items with only B checked. A null lookup list leaves the combo empty. A model
			// value missing from the lookups gets no item but stays in the model list until that
			// combo is edited.
			this.cbceServers.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.ServerName != null)
				foreach (string item in this.ReportModel.LookUpData.ServerName)
					this.cbceServers.Properties.Items.Add(item, this.ReportModel.Servers.Contains(item));

			this.cbceDatabases.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.DatabaseName != null)
				foreach (string item in this.ReportModel.LookUpData.DatabaseName)
					this.cbceDatabases.Properties.Items.Add(item, this.ReportModel.Databases.Contains(item));

			this.cbceSchemas.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.SchemaName != null)
				foreach (string item in this.ReportModel.LookUpData.SchemaName)
					this.cbceSchemas.Properties.Items.Add(item, this.ReportModel.Schemas.Contains(item));

			this.cbceObjects.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.ObjectName != null)
				foreach (string item in this.ReportModel.LookUpData.ObjectName)
					this.cbceObjects.Properties.Items.Add(item, this.ReportModel.Objects.Contains(item));

			this.cbceLogins.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.LoginName != null)
				foreach (string item in this.ReportModel.LookUpData.LoginName)
					this.cbceLogins.Properties.Items.Add(item, this.ReportModel.Logins.Contains(item));

			this.cbceClientHost.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.ClientHostName != null)
				foreach (string item in this.ReportModel.LookUpData.ClientHostName)
					this.cbceClientHost.Properties.Items.Add(item, this.ReportModel.ClientHosts.Contains(item));

			this.cbceApplications.Properties.Items.Clear();
			if (this.ReportModel.LookUpData.ApplicationName != null)
				foreach (string item in this.ReportModel.LookUpData.ApplicationName)
					this.cbceApplications.Properties.Items.Add(item, this.ReportModel.Applications.Contains(item));

			// Internal event types come from ReportsViewModel.InternalOperations rather than
			// LookUpData. They are shown by description and checked when InternalEventsDataSource
			// contains them.
			this.cbceInternalEventType.Properties.Items.Clear();
			foreach (var io in ReportsViewModel.InternalOperations)
			{
				var eventType = EnumHelper.GetDescriptionFromEnum(io);
				this.cbceInternalEventType.Properties.Items.Add(eventType, this.ReportModel.InternalEventsDataSource.Contains(io));
			}

			// With the flag set, TeTextData_TextChanged does not copy this value back to the
			// model.
			this.teTextData.Text = this.ReportModel.TextData;
		}

		/// <summary>
		/// Sets the simple report filter GUI operation
		/// </summary>
		private void SetReportSimpleFilterGUIOperation()
		{
			// A null operations list is replaced with an empty list before it is handed to the
			// tree.
			List<OperationType> operations = this.ReportModel.Operations;
			if (operations != null)
				this.otReportOperations.SetDataSource(operations);
			else
				this.otReportOperations.SetDataSource(new List<OperationType>());
		}

		/// <summary>
		/// Opens SqlEditorForm with the current text as its only value. The result is applied only
		/// on OK and only when exactly one value comes back. Setting Text then fires
		/// TeTextData_TextChanged, which stores the value in the model.
		/// </summary>
		private void teTextData_Click(object sender, EventArgs e)
		{
			SqlEditorForm sql = new SqlEditorForm(new List<object> { this.teTextData.Text }, "", FieldType.TextData);

			if (sql.ShowDialog(this.FindForm()) == DialogResult.OK)
				if (sql.Values.Count == 1)
					this.teTextData.Text = sql.Values[0].ToString();
		}

		/// <summary>
		/// Handles the TextChanged event of the TeTextData control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void TeTextData_TextChanged(object sender, EventArgs e)
		{
			if (m_isSetGUIMode)
				return;

			// Stores the raw text in the model; unlike the combos, no splitting takes place.
			this.ReportModel.TextData = this.teTextData.Text;
			this.ReportModel.SimpleFilterDataChanged();

			this.FilterDataChanged?.Invoke();
		}

		/// <summary>
		/// Handles the GetActiveObjectInfo event of the ttcFilter control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs"/> instance containing the event data.</param>
		private void ttcFilter_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// A tooltip is built only for a filter combo or the text box. Its title is the caption
			// of the layout item holding the control, and its body is either the checked values,
			// one per line, or the text. No tooltip is shown when nothing is checked, the text is
			// empty, or the control has no layout item.
			string toolTipSource = String.Empty;
			string toolTipLayoutGroupText = String.Empty;

			CheckedComboBoxEdit comboBox = e.SelectedControl as CheckedComboBoxEdit;
			TextEdit textEdit = e.SelectedControl as TextEdit;

			// The combo test has to come first, because CheckedComboBoxEdit derives from TextEdit
			// and would otherwise be treated as a text box. For any plain TextEdit, the text of
			// teTextData is used.
			if (comboBox != null)
				toolTipSource = string.Join("\r\n", ((List<object>)comboBox.Properties.Items.GetCheckedValues()).Cast<string>().ToList<string>());
			else if (textEdit != null)
				toolTipSource = this.teTextData.Text;

			LayoutControlItem lciItem = lcMain.GetItemByControl(e.SelectedControl);

			if (lciItem != null)
				toolTipLayoutGroupText = lciItem.Text;

			if (string.IsNullOrEmpty(toolTipSource) || string.IsNullOrEmpty(toolTipLayoutGroupText))
				return;

			SuperToolTip superTip = new SuperToolTip();
			superTip.Items.AddTitle(toolTipLayoutGroupText);
			superTip.Items.Add(toolTipSource);
			superTip.FixedTooltipWidth = false;

			ToolTipControlInfo info = new ToolTipControlInfo();
			info.SuperTip = superTip;
			// Object identifies the hovered item to the controller; using the tooltip text itself
			// makes a change in the checked values count as a new item.
			info.Object = toolTipSource;

			e.Info = info;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get or sets the report model.
		/// </summary>
		/// <value>
		/// The report model.
		/// </value>
		public ReportsViewModel ReportModel { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Set the report GUI of the matched user control
		/// </summary>
		public void SetReportGUI()
		{
			// The flag suppresses the change handlers while the fills run in this order:
			// operations, then combos and text, then event sources. ReportModel must already be
			// set through SetReportModel, because each fill reads from it.
			this.m_isSetGUIMode = true;

			this.SetReportSimpleFilterGUIOperation();
			this.SetReportSimpleFilterGUINonOperation();
			this.SetReportSimpleFilterGUIEventSources();

			this.m_isSetGUIMode = false;
		}
		/// <summary>
		/// Sets the user control model of matched user controls
		/// NOTE: The model may be null if matched user control doesn't have a model
		/// </summary>
		/// <param name="model">Model to set</param>
		public void SetReportModel(ReportsViewModel model)
		{
			// Only stores the reference; nothing is shown until SetReportGUI is called.
			this.ReportModel = model;
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.lcMain = new DevExpress.XtraLayout.LayoutControl();
            this.cbceInternalEventType = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.ttcFilter = new DevExpress.Utils.ToolTipController(this.components);
            this.gtEventSource = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.ceTrace = new DevExpress.XtraEditors.CheckEdit();
            this.gtFilter = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.ceBeforeAfter = new DevExpress.XtraEditors.CheckEdit();
            this.ceInternal = new DevExpress.XtraEditors.CheckEdit();
            this.cbceServers = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cbceDatabases = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cbceSchemas = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cbceObjects = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cbceLogins = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cbceClientHost = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cbceApplications = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.teTextData = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilter7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTextData = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciInternal = new DevExpress.XtraLayout.LayoutControlItem();
            this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.otReportOperations = new SelsaRen.Audit.UI.Shared.Controls.Configure.OperationsTree();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).BeginInit();
            this.lcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbceInternalEventType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTrace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBeforeAfter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInternal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceServers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceDatabases.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceSchemas.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceObjects.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceLogins.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceClientHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceApplications.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTextData.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInternal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            this.SuspendLayout();
            // 
            // lcMain
            // 
            this.lcMain.AllowCustomization = false;
            this.lcMain.Controls.Add(this.cbceInternalEventType);
            this.lcMain.Controls.Add(this.gtEventSource);
            this.lcMain.Controls.Add(this.ceTrace);
            this.lcMain.Controls.Add(this.gtFilter);
            this.lcMain.Controls.Add(this.ceBeforeAfter);
            this.lcMain.Controls.Add(this.ceInternal);
            this.lcMain.Controls.Add(this.cbceServers);
            this.lcMain.Controls.Add(this.cbceDatabases);
            this.lcMain.Controls.Add(this.cbceSchemas);
            this.lcMain.Controls.Add(this.cbceObjects);
            this.lcMain.Controls.Add(this.cbceLogins);
            this.lcMain.Controls.Add(this.cbceClientHost);
            this.lcMain.Controls.Add(this.cbceApplications);
            this.lcMain.Controls.Add(this.teTextData);
            this.lcMain.Controls.Add(this.otReportOperations);
            this.lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcMain.Location = new System.Drawing.Point(0, 0);
            this.lcMain.Name = "lcMain";
            this.lcMain.Root = this.layoutControlGroup1;
            this.lcMain.Size = new System.Drawing.Size(268, 556);
            this.lcMain.TabIndex = 1;
            this.lcMain.Text = "layoutControl2";
            // 
            // cbceInternalEventType
            // 
            this.cbceInternalEventType.EditValue = "";
            this.cbceInternalEventType.Location = new System.Drawing.Point(99, 258);
            this.cbceInternalEventType.Name = "cbceInternalEventType";
            this.cbceInternalEventType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceInternalEventType.Size = new System.Drawing.Size(167, 20);
            this.cbceInternalEventType.StyleController = this.lcMain;
            this.cbceInternalEventType.TabIndex = 78;
            this.cbceInternalEventType.ToolTipController = this.ttcFilter;
            this.ttcFilter.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ttcFilter_GetActiveObjectInfo);
            // 
            // gtEventSource
            // 
            this.gtEventSource.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtEventSource.BottomSpacing = false;
            this.gtEventSource.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Events_16;
            this.gtEventSource.Location = new System.Drawing.Point(2, 2);
            this.gtEventSource.Margin = new System.Windows.Forms.Padding(0);
            this.gtEventSource.Name = "gtEventSource";
            this.gtEventSource.Size = new System.Drawing.Size(264, 24);
            this.gtEventSource.TabIndex = 64;
            this.gtEventSource.Title = "Event source";
            this.gtEventSource.TopSpacing = false;
            // 
            // ceTrace
            // 
            this.ceTrace.Location = new System.Drawing.Point(2, 30);
            this.ceTrace.Name = "ceTrace";
            this.ceTrace.Properties.Caption = "Trace";
            this.ceTrace.Size = new System.Drawing.Size(67, 19);
            this.ceTrace.StyleController = this.lcMain;
            this.ceTrace.TabIndex = 65;
            this.ceTrace.CheckedChanged += new System.EventHandler(this.CeEventSources_CheckedChanged);
            // 
            // gtFilter
            // 
            this.gtFilter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtFilter.BottomSpacing = false;
            this.gtFilter.Image = global::SelsaRen.Audit.UI.Shared.Properties.Resources.Filter_16;
            this.gtFilter.Location = new System.Drawing.Point(2, 53);
            this.gtFilter.Name = "gtFilter";
            this.gtFilter.Size = new System.Drawing.Size(264, 33);
            this.gtFilter.TabIndex = 68;
            this.gtFilter.Title = "Filter";
            this.gtFilter.TopSpacing = true;
            // 
            // ceBeforeAfter
            // 
            this.ceBeforeAfter.Location = new System.Drawing.Point(73, 30);
            this.ceBeforeAfter.Name = "ceBeforeAfter";
            this.ceBeforeAfter.Properties.Caption = "Before-after";
            this.ceBeforeAfter.Size = new System.Drawing.Size(98, 19);
            this.ceBeforeAfter.StyleController = this.lcMain;
            this.ceBeforeAfter.TabIndex = 66;
            this.ceBeforeAfter.CheckedChanged += new System.EventHandler(this.CeEventSources_CheckedChanged);
            // 
            // ceInternal
            // 
            this.ceInternal.Location = new System.Drawing.Point(175, 30);
            this.ceInternal.Name = "ceInternal";
            this.ceInternal.Properties.Caption = "Internal";
            this.ceInternal.Size = new System.Drawing.Size(91, 19);
            this.ceInternal.StyleController = this.lcMain;
            this.ceInternal.TabIndex = 67;
            this.ceInternal.CheckedChanged += new System.EventHandler(this.CeEventSources_CheckedChanged);
            // 
            // cbceServers
            // 
            this.cbceServers.EditValue = "";
            this.cbceServers.Location = new System.Drawing.Point(99, 90);
            this.cbceServers.Name = "cbceServers";
            this.cbceServers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceServers.Size = new System.Drawing.Size(167, 20);
            this.cbceServers.StyleController = this.lcMain;
            this.cbceServers.TabIndex = 70;
            this.cbceServers.ToolTipController = this.ttcFilter;
            this.cbceServers.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // cbceDatabases
            // 
            this.cbceDatabases.EditValue = "";
            this.cbceDatabases.Location = new System.Drawing.Point(99, 114);
            this.cbceDatabases.Name = "cbceDatabases";
            this.cbceDatabases.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceDatabases.Size = new System.Drawing.Size(167, 20);
            this.cbceDatabases.StyleController = this.lcMain;
            this.cbceDatabases.TabIndex = 71;
            this.cbceDatabases.ToolTipController = this.ttcFilter;
            this.cbceDatabases.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // cbceSchemas
            // 
            this.cbceSchemas.EditValue = "";
            this.cbceSchemas.Location = new System.Drawing.Point(99, 138);
            this.cbceSchemas.Name = "cbceSchemas";
            this.cbceSchemas.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceSchemas.Size = new System.Drawing.Size(167, 20);
            this.cbceSchemas.StyleController = this.lcMain;
            this.cbceSchemas.TabIndex = 72;
            this.cbceSchemas.ToolTipController = this.ttcFilter;
            this.cbceSchemas.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // cbceObjects
            // 
            this.cbceObjects.EditValue = "";
            this.cbceObjects.Location = new System.Drawing.Point(99, 162);
            this.cbceObjects.Name = "cbceObjects";
            this.cbceObjects.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceObjects.Size = new System.Drawing.Size(167, 20);
            this.cbceObjects.StyleController = this.lcMain;
            this.cbceObjects.TabIndex = 73;
            this.cbceObjects.ToolTipController = this.ttcFilter;
            this.cbceObjects.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // cbceLogins
            // 
            this.cbceLogins.EditValue = "";
            this.cbceLogins.Location = new System.Drawing.Point(99, 186);
            this.cbceLogins.Name = "cbceLogins";
            this.cbceLogins.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceLogins.Size = new System.Drawing.Size(167, 20);
            this.cbceLogins.StyleController = this.lcMain;
            this.cbceLogins.TabIndex = 74;
            this.cbceLogins.ToolTipController = this.ttcFilter;
            this.cbceLogins.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // cbceClientHost
            // 
            this.cbceClientHost.EditValue = "";
            this.cbceClientHost.Location = new System.Drawing.Point(99, 210);
            this.cbceClientHost.Name = "cbceClientHost";
            this.cbceClientHost.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceClientHost.Size = new System.Drawing.Size(167, 20);
            this.cbceClientHost.StyleController = this.lcMain;
            this.cbceClientHost.TabIndex = 75;
            this.cbceClientHost.ToolTipController = this.ttcFilter;
            this.cbceClientHost.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // cbceApplications
            // 
            this.cbceApplications.EditValue = "";
            this.cbceApplications.Location = new System.Drawing.Point(99, 234);
            this.cbceApplications.Name = "cbceApplications";
            this.cbceApplications.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbceApplications.Properties.SeparatorChar = '|';
            this.cbceApplications.Properties.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.cbceApplications_Properties_CustomDisplayText);
            this.cbceApplications.Size = new System.Drawing.Size(167, 20);
            this.cbceApplications.StyleController = this.lcMain;
            this.cbceApplications.TabIndex = 76;
            this.cbceApplications.ToolTipController = this.ttcFilter;
            this.cbceApplications.Popup += new System.EventHandler(this.ComboBox_Popup);
            // 
            // teTextData
            // 
            this.teTextData.EditValue = "";
            this.teTextData.Location = new System.Drawing.Point(99, 282);
            this.teTextData.Name = "teTextData";
            this.teTextData.Size = new System.Drawing.Size(167, 20);
            this.teTextData.StyleController = this.lcMain;
            this.teTextData.TabIndex = 77;
            this.teTextData.ToolTipController = this.ttcFilter;
            this.teTextData.Click += new System.EventHandler(this.teTextData_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem10,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.lciFilter1,
            this.lciFilter2,
            this.lciFilter3,
            this.lciFilter4,
            this.lciFilter5,
            this.lciFilter6,
            this.lciFilter7,
            this.lciTextData,
            this.layoutControlItem11,
            this.lciInternal});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(268, 556);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.gtEventSource;
            this.layoutControlItem6.CustomizationFormText = "layoutControlItem6";
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(0, 28);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(98, 28);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(268, 28);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ceTrace;
            this.layoutControlItem7.CustomizationFormText = "layoutControlItem7";
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 28);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(71, 23);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.gtFilter;
            this.layoutControlItem10.CustomizationFormText = "layoutControlItem10";
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 51);
            this.layoutControlItem10.MaxSize = new System.Drawing.Size(0, 37);
            this.layoutControlItem10.MinSize = new System.Drawing.Size(38, 37);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(268, 37);
            this.layoutControlItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.ceBeforeAfter;
            this.layoutControlItem8.CustomizationFormText = "layoutControlItem8";
            this.layoutControlItem8.Location = new System.Drawing.Point(71, 28);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(102, 23);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.ceInternal;
            this.layoutControlItem9.CustomizationFormText = "layoutControlItem9";
            this.layoutControlItem9.Location = new System.Drawing.Point(173, 28);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(95, 23);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // lciFilter1
            // 
            this.lciFilter1.Control = this.cbceServers;
            this.lciFilter1.CustomizationFormText = "lciFilter1";
            this.lciFilter1.Location = new System.Drawing.Point(0, 88);
            this.lciFilter1.Name = "lciFilter1";
            this.lciFilter1.Size = new System.Drawing.Size(268, 24);
            this.lciFilter1.Text = "Servers";
            this.lciFilter1.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciFilter2
            // 
            this.lciFilter2.Control = this.cbceDatabases;
            this.lciFilter2.CustomizationFormText = "lciFilter2";
            this.lciFilter2.Location = new System.Drawing.Point(0, 112);
            this.lciFilter2.Name = "lciFilter2";
            this.lciFilter2.Size = new System.Drawing.Size(268, 24);
            this.lciFilter2.Text = "Databases";
            this.lciFilter2.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciFilter3
            // 
            this.lciFilter3.Control = this.cbceSchemas;
            this.lciFilter3.CustomizationFormText = "lciFilter3";
            this.lciFilter3.Location = new System.Drawing.Point(0, 136);
            this.lciFilter3.Name = "lciFilter3";
            this.lciFilter3.Size = new System.Drawing.Size(268, 24);
            this.lciFilter3.Text = "Schemas";
            this.lciFilter3.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciFilter4
            // 
            this.lciFilter4.Control = this.cbceObjects;
            this.lciFilter4.CustomizationFormText = "lciFilter4";
            this.lciFilter4.Location = new System.Drawing.Point(0, 160);
            this.lciFilter4.Name = "lciFilter4";
            this.lciFilter4.Size = new System.Drawing.Size(268, 24);
            this.lciFilter4.Text = "Objects";
            this.lciFilter4.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciFilter5
            // 
            this.lciFilter5.Control = this.cbceLogins;
            this.lciFilter5.CustomizationFormText = "lciFilter5";
            this.lciFilter5.Location = new System.Drawing.Point(0, 184);
            this.lciFilter5.Name = "lciFilter5";
            this.lciFilter5.Size = new System.Drawing.Size(268, 24);
            this.lciFilter5.Text = "Logins";
            this.lciFilter5.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciFilter6
            // 
            this.lciFilter6.Control = this.cbceClientHost;
            this.lciFilter6.CustomizationFormText = "lciFilter6";
            this.lciFilter6.Location = new System.Drawing.Point(0, 208);
            this.lciFilter6.Name = "lciFilter6";
            this.lciFilter6.Size = new System.Drawing.Size(268, 24);
            this.lciFilter6.Text = "Client host";
            this.lciFilter6.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciFilter7
            // 
            this.lciFilter7.Control = this.cbceApplications;
            this.lciFilter7.CustomizationFormText = "lciFilter7";
            this.lciFilter7.Location = new System.Drawing.Point(0, 232);
            this.lciFilter7.Name = "lciFilter7";
            this.lciFilter7.Size = new System.Drawing.Size(268, 24);
            this.lciFilter7.Text = "Applications";
            this.lciFilter7.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciTextData
            // 
            this.lciTextData.Control = this.teTextData;
            this.lciTextData.CustomizationFormText = "Text data";
            this.lciTextData.Location = new System.Drawing.Point(0, 280);
            this.lciTextData.Name = "lciTextData";
            this.lciTextData.Size = new System.Drawing.Size(268, 24);
            this.lciTextData.Text = "Text data";
            this.lciTextData.TextSize = new System.Drawing.Size(94, 13);
            // 
            // lciInternal
            // 
            this.lciInternal.Control = this.cbceInternalEventType;
            this.lciInternal.Location = new System.Drawing.Point(0, 256);
            this.lciInternal.Name = "lciInternal";
            this.lciInternal.Size = new System.Drawing.Size(268, 24);
            this.lciInternal.Text = "Internal event type";
            this.lciInternal.TextSize = new System.Drawing.Size(94, 13);
            // 
            // checkEdit2
            // 
            this.checkEdit2.Location = new System.Drawing.Point(155, 30);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "Internal";
            this.checkEdit2.Size = new System.Drawing.Size(80, 19);
            this.checkEdit2.TabIndex = 67;
            // 
            // otReportOperations
            // 
            this.otReportOperations.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.otReportOperations.Location = new System.Drawing.Point(0, 304);
            this.otReportOperations.Margin = new System.Windows.Forms.Padding(0);
            this.otReportOperations.Name = "otReportOperations";
            this.otReportOperations.OperationsToShow = SelsaRen.Audit.UI.Shared.Controls.Configure.OperationsTree.ShowOperations.All;
            this.otReportOperations.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            this.otReportOperations.Size = new System.Drawing.Size(268, 252);
            this.otReportOperations.TabIndex = 69;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.otReportOperations;
            this.layoutControlItem11.CustomizationFormText = "layoutControlItem11";
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 304);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem11.Size = new System.Drawing.Size(268, 252);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // ReportEditSimpleControl
            // 
            this.Controls.Add(this.lcMain);
            this.Name = "ReportEditSimpleControl";
            this.Size = new System.Drawing.Size(268, 556);
            this.Load += new System.EventHandler(this.ReportEditSimpleControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.lcMain)).EndInit();
            this.lcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbceInternalEventType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceTrace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceBeforeAfter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInternal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceServers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceDatabases.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceSchemas.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceObjects.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceLogins.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceClientHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbceApplications.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teTextData.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilter7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTextData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciInternal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
	}
}
