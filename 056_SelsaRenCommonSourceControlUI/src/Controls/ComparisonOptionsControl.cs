/*
 * Builds a scrollable page of option groups for comparing and synchronizing database structures,
 * binding each option to one section of the Options object. Init must run after Options is set: it
 * creates the groups, docks them at the top of the inner panel, sizes the panel to their total
 * height and then derives the scroll bar range from that height. Scrolling never moves the groups
 * themselves; it shifts the whole panel upward by the scroll value. Save, load and default calls
 * fan out to the top-level groups. A static flag shared by all instances records unsaved edits
 * between LoadOptions and the next save check.
 */
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.SourceControl.UI.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL;
using System.Resources;
using SelsaRen.Common.SourceControl.UI.Properties;

using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.ViewInfo;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    #region control

    /// <summary>
    /// Comparison options control
    /// </summary>
    public partial class ComparisonOptionsControl : DevExpress.XtraEditors.XtraUserControl, IMouseScroll
	{
		#region Properties

		/// <summary>
		/// Backing field for Options. Init dereferences it directly, so Init throws a
		/// NullReferenceException if Options has not been assigned first.
		/// </summary>
		private SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.ComparisonOptions m_options;

		/// <summary>
		/// Comparison options object
		/// </summary>
		public SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.ComparisonOptions Options
		{
			get
			{
				return m_options;
			}
			// Assigning a new object does not rebuild or reload the groups; only a later Init, or
			// LoadOptions on groups already built, sees it.
			set
			{
				m_options = value;
			}
		}

		/// <summary>
		/// Model of UI
		/// </summary>
		internal Model Model { get; set; }
		#endregion

		#region Variables
		/// <summary>
		/// Holds only the groups passed to Add. The four subgroups created inside the ignore
		/// section are not in this list, so the fan-out methods reach them only through their
		/// parent group.
		/// </summary>
		private readonly List<axGroup> m_groups = new List<axGroup>();
		/// <summary>
		/// Static, so one flag is shared by every instance of this control. Either callback sets
		/// it. Only LoadOptions clears it, and CheckToSave leaves it set.
		/// </summary>
		private static bool s_toSave;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the ComparisonOptionsControl class
		/// </summary>
		public ComparisonOptionsControl()
		{
			InitializeComponent();
			// The MouseWheel event is routed to the public handler below, which DoMouseWheel also
			// reaches by raising the event through the base class.
			this.MouseWheel += new MouseEventHandler(OnMouseWheel);
		}
		#endregion

		/// <summary>
		/// Initialize ComparisonOptionsControl
		/// </summary>
		public void Init()
		{
			this.panel.Left = 0;
			this.panel.Top = 0;
			// Leaves a 5-pixel gap before the scroll bar. With the designer sizes, the
			// right-docked bar starts at x = 596, so the panel width is 596 - 0 - 5 = 591.
			this.panel.Width = this.axScrollBar.Left - this.panel.Left - 5;

			// Top-level groups receive tab indexes 8, 7, 6 and then 4 for the ignore section.
			axGroup group = new axGroup(ControlStrings.IncludeOwnersInScript, this, true);
			Add(group, 8);
			group.Add(new AxStructSyncOwnersOptions(m_options.StructureSynchronizationOwners));
			// Assigning Height to itself runs the axGroup setter once all of the group's options
			// have been added.
			group.Height = group.Height;

			group = new axGroup(ControlStrings.SynchronizationScriptElements, this, true);
			Add(group, 7);
			group.Add(new AxScriptHeaderOption(m_options.HeaderScript, this));
			// Each option gets its label with every '&' removed by GetOptionName, a name string,
			// the options section it edits, a boolean, a description, an SQL sample from
			// SqlExamples, this control, and CompareOptionsChangedCallback, which raises the
			// shared unsaved-changes flag.
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.Comments), "SuppressComments", m_options.CommonOutputScript, false, ControlStrings.CommentsDesc, SqlExamples.SuppressComments, CompareOptionsChangedCallback, this, true));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.PrintStatements), "SuppressPrintStatements", m_options.CommonOutputScript, false, ControlStrings.PrintStatementDesc, SqlExamples.SuppressPrintStatements, CompareOptionsChangedCallback, this, true));
			group.Height = group.Height;

			group = new axGroup(ControlStrings.SynchronizationOptions, this, true);
			Add(group, 6);
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.AddWithEncryption), "AddWithEncryption", m_options.StructureSynchronization, false, "The WITH ENCRYPTION clause is added to SQL statements in a synchronization script", SqlExamples.AddWithEncryption, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.CheckForObjectExistence), "CheckForExistence", m_options.StructureSynchronization, false, "The IF EXISTS statement is added to the synchronization script to verify the object existence before the DROP, CREATE or ALTER statements", SqlExamples.CheckForExistence, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.DisableDDLTriggers), "DisableDdlTriggers", m_options.StructureSynchronization, false, "DDL triggers that may cause problems during synchronization are disabled in a destination data source. The option is available only for SQL Server 2005 and up", SqlExamples.DisableDDLTriggers, CompareOptionsChangedCallback, this, false));
			// Unlike its neighbours, this option is bound to the CommonGeneral section rather than
			// StructureSynchronization. The section argument must match the object that actually
			// holds the setting.
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IncludeTransactionHandling), "IncludeError", m_options.CommonGeneral, true, "Error handling statements with Rollback/Commit commands depending on the success or failure of the synchronization are added to the synchronization script ", SqlExamples.IncludeError, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IncludeDependentDatabaseObjects), "IncludeDependentObjects", m_options.StructureSynchronization, true, "Dependent database objects will be included in the synchronization script, even if they were unchecked for the synchronization process", SqlExamples.IncludeDependentObjects, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.UseDropCreateStatement), "UseDropCreateInsteadOfAlter", m_options.StructureSynchronization, false, "The DROP/CREATE statements are used in a synchronization script when a database object (procedure, function, trigger or view) is to be created in a destination data source. The ALTER statement is used otherwise", SqlExamples.UseDropCreateInsteadOfAlter, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.UseDropCreateTablesStatement), "UseDropCreateInsteadOfAlterTables", m_options.StructureSynchronization, false, "The DROP/CREATE statements are used in a synchronization script when a table is to be created in a destination data source. The ALTER statement is used otherwise", SqlExamples.UseDropCreateInsteadOfAlterTable, CompareOptionsChangedCallback, this, false));
			group.Height = group.Height;
			#region ignore compare options
			// The only top-level group that holds other groups. Its subgroups are built with false
			// as the third argument and are added to it rather than to the panel.
			axGroup gr_ignore = new axGroup("Ignore comparison options", this, true);
			Add(gr_ignore, 4);

			group = new axGroup(ControlStrings.IgnoredScriptObjects, this, false);
			// The width is set before the subgroup is placed inside the ignore section. Each of
			// the four subgroups repeats this step.
			group.Width = 1000;
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreCase), "IgnoreCase", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreCaseDesc, SqlExamples.IgnoreCase, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreComments), "IgnoreComments", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreCommentsDesc, SqlExamples.IgnoreComments, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreWhiteSpace), "IgnoreSpace", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreWhiteSpaceDesc, SqlExamples.IgnoreWhiteSpace, CompareOptionsChangedCallback, this, true));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreWithEncryption), "IgnoreWithEncryption", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreWithEncryptionDesc, SqlExamples.IgnoreWithEncryption, CompareOptionsChangedCallback, this, false));
			gr_ignore.Add(group);
			// Shifts the first subgroup 4 pixels up from the position the ignore section gave it
			// when it was added.
			group.Top -= 4;

			group = new axGroup(ControlStrings.IgnoredGeneralAttributes, this, false);
			group.Width = 1000;
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAnsiOptions), "IgnoreANSIOptions", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreAnsiOptionsDesc, SqlExamples.IgnoreAnsiOptions, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAuthorization), "IgnoreAuthorization", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreAuthorizationDesc, SqlExamples.IgnoreAuthorization, CompareOptionsChangedCallback, this, false));
			// Bound to StructureComparisonIgnoredTables, although the rest of this group edits
			// StructureComparisonIgnoredOthers.
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreBoundRulesDefaults), "IgnoreBoundDefaultsAndRules", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreBoundRulesDefaultsDesc, SqlExamples.IgnoreBoundRulesDefaults, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreCaseInNamesStruct), "IgnoreCaseInNames", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreCaseInNamesStructDesc, SqlExamples.IgnoreCaseInNames, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreExtendedProps), "IgnoreExtendedProperties", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreExtendedPropsDesc, SqlExamples.IgnoreExtendedProps, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnorePermissions), "IgnorePermissions", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnorePermissionsDesc, SqlExamples.IgnorePermissions, CompareOptionsChangedCallback, this, false));
			gr_ignore.Add(group);

			group = new axGroup(ControlStrings.IgnoredObjects, this, false);
			group.Width = 1000;
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreReplicationTriggers), "IgnoreReplicationTriggers", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreReplicationTriggersDesc, SqlExamples.IgnoreReplicationTriggers, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreSystemObjects), "IgnoreSystemObjects", m_options.StructureComparisonIgnoredOthers, true, ControlStrings.IgnoreSystemObjectsDesc, SqlExamples.IgnoreSystemObjects, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDMLTriggerOrder), "IgnoreDmlTriggersOrder", m_options.StructureComparisonIgnoredOthers, false, ControlStrings.IgnoreDMLTriggerOrderDesc, SqlExamples.IgnoreDMLTriggerOrder, CompareOptionsChangedCallback, this, false));
			gr_ignore.Add(group);

			group = new axGroup(ControlStrings.IgnoredTableAttributes, this, false);
			group.Width = 1000;
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAscDescForIndexColumns), "IgnoreIndexSortOrder", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreAscDescForIndexColumnsDesc, SqlExamples.IgnoreAscDescForIndexColumns, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreChecksAndDefaults), "IgnoreChecksAndDefaults", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreChecksAndDefaultsDesc, SqlExamples.IgnoreChecksAndDefaults, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreChangeTracking), "IgnoreChangeTracking", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreChangeTrackingDesc, SqlExamples.IgnoreChangeTracking, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreCollations), "IgnoreCollations", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreCollationsDesc, SqlExamples.IgnoreCollation, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreColumnOrders), "IgnoreColumnOrders", m_options.StructureComparisonIgnoredTables, true, ControlStrings.IgnoreColumnOrdersDesc, SqlExamples.IgnoreColumnOrder, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreConstraintNames), "IgnoreConstraintNames", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreConstraintNamesDesc, SqlExamples.IgnoreConstraintNames, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDataspaces), "IgnoreFileGroups", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreDataspacesDesc, SqlExamples.IgnoreDataspaces, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreDataCompression), "IgnoreDataCompression", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreDataCompressionDesc, SqlExamples.IgnoreDataCompression, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreFillfactor), "IgnoreFillfactor", m_options.StructureComparisonIgnoredTables, true, ControlStrings.IgnoreFillfactorDesc, SqlExamples.IgnoreFillFactorAttribute, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreForeignKeysActions), "IgnoreForeignKeysActions", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreForeignKeysActionsDesc, SqlExamples.IgnoreForeignKeyActions, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreForeignKeys), "IgnoreForeignKeys", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreForeignKeysDesc, SqlExamples.IgnoreFKs, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreFullTextIndexes), "IgnoreFullTextIndexes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreFullTextIndexesDesc, SqlExamples.IgnoreFullTextIndexes, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIdentity), "IgnoreIdentity", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIdentityDesc, SqlExamples.IgnoreIdentityPropertyOnColumns, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIdentitySeedAndIncrement), "IgnoreIdentitySeedAndIncrement", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIdentitySeedAndIncrementDesc, SqlExamples.IgnoreIdentitySeed, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIndexes), "IgnoreIndexes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexesDesc, SqlExamples.IgnoreIndexes, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIndexesName), "IgnoreIndexesName", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexesNameDesc, SqlExamples.IgnoreIndexesName, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreNotForReplication), "IgnoreNotForReplication", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreNotForReplicationDesc, SqlExamples.IgnoreNotForReplication, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreIndexLock), "IgnoreIndexLock", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreIndexLockDesc, SqlExamples.IgnoreLockPropertiesOfIndexes, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnorePrimaryKeys), "IgnorePrimaryKeys", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnorePrimaryKeysDesc, SqlExamples.IgnorePK, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreSecondaryAttributes), "IgnoreSecondaryAttributes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreSecondaryAttributesDesc, SqlExamples.IgnoreSecondaryAttributes, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreStatistics), "IgnoreStatistics", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreStatisticsDesc, SqlExamples.IgnoreStat, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreUniques), "IgnoreUniques", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreUniquesDesc, SqlExamples.IgnoreUKs, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreUserDefinedDataTypes), "IgnoreUserDefinedDataTypes", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreUserDefinedDataTypesDesc, SqlExamples.IgnoreUserDefinedDataTypes, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreWithNoCheck), "IgnoreWithNoCheck", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreWithNoCheckDesc, SqlExamples.IgnoreWithNoCheck, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreLockEscalation), "IgnoreLockEscalation", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreLockEscalationDesc, SqlExamples.IgnoreLockEscalation, CompareOptionsChangedCallback, this, false));
			group.Add(new axBooleanOption(GetOptionName(ControlStrings.IgnoreAnsiPadding), "IgnoreAnsiPadding", m_options.StructureComparisonIgnoredTables, false, ControlStrings.IgnoreAnsiPaddingDesc, SqlExamples.IgnoreAnsiPadding, CompareOptionsChangedCallback, this, false));
			gr_ignore.Add(group); 
			#endregion
			
			// Sums only the top-level groups, so the ignore section's height must already include
			// its subgroups. For example, heights of 60, 90, 250 and 900 give a panel height of
			// 1300.
			int totalHeight = 0;
			foreach (axGroup gr in m_groups)
			{
				totalHeight += gr.Height;
			}
			panel.Height = totalHeight;

			// Must follow the panel height assignment, because the scroll range is computed from
			// panel.Height.
			UpdateScrollBar();
		}

		#region scrollbar
		/// <summary>
		/// Scroll bar scroll event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AxScrollBarScroll(object sender, ScrollEventArgs e)
		{
			// Moving the panel up by the scroll value shows the content starting at that offset. A
			// value of 300 puts panel.Top at -300.
			panel.Top = -e.NewValue;
			axScrollBar.Focus();
		}

		/// <summary>
		/// Size changed event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComparisonPageSizeChanged(object sender, EventArgs e)
		{
			// Keeps the scroll range in step with the control's new height, since the bar's height
			// changes with it.
			UpdateScrollBar();
		}

		/// <summary>
		/// Public event handler attached in the constructor. It overloads, and does not override,
		/// the protected Control.OnMouseWheel. Each wheel event moves the bar by exactly one
		/// LargeChange (100), whatever the size of Delta.
		/// </summary>
		public void OnMouseWheel(object sender, MouseEventArgs e)
		{
			if (e.Delta > 0)
			{
				// Scrolling up clamps at Minimum. From a value of 50, 50 - 100 = -50 is below a
				// Minimum of 0, so the value becomes 0.
				axScrollBar.Value = axScrollBar.Value - axScrollBar.LargeChange < axScrollBar.Minimum ? axScrollBar.Minimum : axScrollBar.Value - axScrollBar.LargeChange;
			}
			else
			{
				// Scrolling down clamps at Maximum - LargeChange, the highest value the thumb
				// reaches. With Maximum 865 and a value of 700, 800 exceeds 765, so the value
				// becomes 765.
				axScrollBar.Value = axScrollBar.Value + axScrollBar.LargeChange > axScrollBar.Maximum - axScrollBar.LargeChange ? axScrollBar.Maximum - axScrollBar.LargeChange : axScrollBar.Value + axScrollBar.LargeChange;
			}

			// The panel is moved here directly, in the same way AxScrollBarScroll does for the
			// Scroll event.
			panel.Top = -axScrollBar.Value;
		}

		public void DoMouseWheel(MouseEventArgs e)
		{
			// Control.OnMouseWheel raises the MouseWheel event, which calls the handler subscribed
			// in the constructor.
			base.OnMouseWheel(e);
		}
		#endregion

		#region methods

		/// <summary>
		/// Checks to save
		/// </summary>
		/// <returns></returns>
		public bool CheckToSave()
		{
			// Saves only when an edit has been flagged since the last load. The flag stays true
			// afterwards, so each later call saves again until LoadOptions runs.
			if (s_toSave)
			{
				SaveOptions();
			}
			return s_toSave;
		}

		/// <summary>
		/// Saves options
		/// </summary>
		public void SaveOptions()
		{
			// Each top-level group writes its own options; nested subgroups are reached only
			// through the ignore section.
			foreach (axGroup gr in m_groups)
			{
				gr.SaveOptions();
			}
		}

		/// <summary>
		/// Loads options
		/// </summary>
		/// <param name="dontChangeDirty"></param>
		public void LoadOptions(bool dontChangeDirty)
		{
			foreach (axGroup gr in m_groups)
			{
				// The flag is passed to each group unchanged and is not checked here.
				gr.LoadOptions(dontChangeDirty);
			}
			// Cleared whatever dontChangeDirty says, and after the groups have loaded, so any
			// callbacks raised while loading do not leave the page marked as changed.
			s_toSave = false;
		}

		/// <summary>
		/// Sets default
		/// </summary>
		public void SetDefault()
		{
			// Resetting to defaults does not touch s_toSave here. Whether the page counts as
			// changed depends on the option callbacks.
			foreach (axGroup gr in m_groups)
			{
				gr.SetDefault();
			}
		}

		/// <summary>
		/// Clears options
		/// </summary>
		public void ClearOptions()
		{
			// Hides the bar and resets its value before the groups are dropped. Init does not show
			// the bar again; HideScrollbar(false) does that.
			HideScrollbar(true);
			axScrollBar.Value = 0;
			// Both the list and the panel must be cleared together, or a later Init would add
			// duplicate groups to the list or leave stale controls on the panel.
			m_groups.Clear();
			panel.Controls.Clear();
		}

		/// <summary>
		/// Hides scroll bar
		/// </summary>
		/// <param name="hide"></param>
		public void HideScrollbar(bool hide)
		{
			// The argument is inverted: true hides the bar and false shows it.
			axScrollBar.Visible = !hide;
		}
		#endregion

		/// <summary>
		/// Compare options changed callback
		/// </summary>
		public void CompareOptionsChangedCallback()
		{
			// Instance form of the change callback; it is the one handed to every boolean option
			// built in Init.
			s_toSave = true;
		}

		/// <summary>
		/// Compare options changed static callback
		/// </summary>
		public static void CompareOptionsChangedCallbackStatic()
		{
			// Sets the same static flag, so code without a reference to this control can still
			// mark the options as changed.
			s_toSave = true;
		}

		/// <summary>
		/// Add group
		/// </summary>
		/// <param name="gr"></param>
		/// <param name="tabOrder"></param>
		private void Add(axGroup gr, int tabOrder)
		{
			// Registers the group for the save, load and default fan-out and for the height total
			// in Init. It then clears padding and margin and docks the group at the top of the
			// panel.
			m_groups.Add(gr);
			gr.Padding = new Padding(0);
			gr.Margin = new Padding(0);
			// The tab index comes from the caller.
			gr.TabIndex = tabOrder;
			gr.Dock = DockStyle.Top;
			this.panel.Controls.Add(gr);
		}

		/// <summary>
		/// Update scroll bar
		/// </summary>
		private void UpdateScrollBar()
		{
			// The extra 100 matches LargeChange, so the highest reachable value is panel.Height
			// minus the bar's height, which brings the panel's bottom level with the bar's bottom.
			// For example, a panel of 1300 and a bar of 535 give Maximum 865, a reachable value of
			// 765, and panel.Top of -765.
			axScrollBar.Maximum = panel.Height - axScrollBar.Height + 100;
			axScrollBar.LargeChange = 100;
		}

		/// <summary>
		/// Gets option name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		internal static string GetOptionName(string name) { return name.Replace("&", string.Empty); }
	}

    #endregion
}
