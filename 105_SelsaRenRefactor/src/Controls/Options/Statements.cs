/*
 * Builds a scrolling settings panel for statement formatting options and moves them between the
 * controls and a FormattingOptions profile. InitializeComponent creates and stacks the controls.
 * The override methods then link parent checkboxes to their dependent options, group radio
 * buttons, attach tooltips and set numeric ranges. FetchProfile copies a profile into the controls
 * while the common events are detached, reattaches them and raises one settings-changed
 * notification. StoreProfile copies the controls back into the profile, including the
 * nested-select options held by the embedded parenthesis control.
 */
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Properties;

namespace SelsaRen.Refactor.Controls.Options
{
	public class Statements : RefactorSettingsPanel
	{
		private System.ComponentModel.IContainer components;
		private AxCheckBox axChkAlignSelectWithInsert;
		private Label lblDataOther;
		private Label lblDataAlias;
		private Label lblDataDataStatements;
		private AxCheckBox chkDataFormatDataStatements;
		private AxCheckBoxIntUpDown chkDataFormatDataStatementsOnlyLongerThan;
		private AxCheckBox chkDataFormatDataStatementsMoveFromToNewLine;
		private AxRadioButton rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword;
		private AxRadioButtonIntUpDown rbtDataFormatDataStatementsMoveFromToNewLineIndent;
		private AxCheckBox chkDataFormatDataStatementsMoveWhereToNewLine;
		private AxRadioButton rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword;
		private AxRadioButton rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom;
		private AxRadioButtonIntUpDown rbtDataFormatDataStatementsMoveWhereToNewLineIndent;
		private AxCheckBox chkDataFormatDataStatementsMoveSetToNewLine;
		private AxRadioButton rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword;
		private AxRadioButtonIntUpDown rbtDataFormatDataStatementsMoveSetToNewLineIndent;
		private AxCheckBox chkDataAliasesAlignallAliasesNames;
		private AxCheckBox chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts;
		private AxCheckBox chkDataAliasesPlaceAsOnNewLine;
		private AxRadioButton rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword;
		private AxRadioButtonIntUpDown rbtDataAliasesPlaceAsOnNewLineIndent;
		private AxCheckBox axChkDataOtherAlyawsUseINTOInINSERT;
		private AxCheckBoxIntUpDown chkSchemaIndentBody;
		private AxCheckBox chkSchemaPlaceBodyOnNewLine;
		private Label lblSchemaObjectDef;
		/// <summary>
		/// Edits the parenthesis settings stored under the ParenthesisTypes.NestedSelect key only.
		/// FetchProfile reads that entry and StoreProfile writes it back under the same key.
		/// </summary>
		private ParenthesisContol parenthesisContol;

		public Statements() : base()
		{
			InitializeComponent();
			// Runs after InitializeComponent because the control fields stay null until that
			// method assigns them, and the overrides below dereference them.
			SetupTab();
		}


		#region Housekeeping

		#region --> SetupHierarchy override

		/// <summary>
		/// Builds a two-level tree under chkDataFormatDataStatements: the length limit and the
		/// FROM, WHERE and SET checkboxes are its children, and each of those three checkboxes owns
		/// its own radio options. AS placement and schema body indent form separate one-level
		/// trees. A new dependent option has to be added here and, if it is a radio button, also to
		/// the matching group in SetupSiblings.
		/// </summary>
		protected override void SetupHierarchy()
		{
			chkSchemaPlaceBodyOnNewLine.AddChild(chkSchemaIndentBody);
			chkDataFormatDataStatements.AddChildren(new System.Collections.Generic.List<AxControl> { chkDataFormatDataStatementsOnlyLongerThan, chkDataFormatDataStatementsMoveFromToNewLine, chkDataFormatDataStatementsMoveWhereToNewLine, chkDataFormatDataStatementsMoveSetToNewLine });
			chkDataFormatDataStatementsMoveFromToNewLine.AddChildren(new System.Collections.Generic.List<AxControl> { rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword, rbtDataFormatDataStatementsMoveFromToNewLineIndent });
			chkDataFormatDataStatementsMoveWhereToNewLine.AddChildren(new System.Collections.Generic.List<AxControl> { rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword, rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom, rbtDataFormatDataStatementsMoveWhereToNewLineIndent });
			chkDataFormatDataStatementsMoveSetToNewLine.AddChildren(new System.Collections.Generic.List<AxControl> { rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword, rbtDataFormatDataStatementsMoveSetToNewLineIndent });
			chkDataAliasesPlaceAsOnNewLine.AddChildren(new System.Collections.Generic.List<AxControl> { rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword, rbtDataAliasesPlaceAsOnNewLineIndent });
		}

		#endregion

		#region --> SetupSiblings override

		/// <summary>
		/// Each list matches one radio group from SetupHierarchy exactly: FROM has two options,
		/// WHERE three, SET two and AS two. Keep these lists equal to the children lists, or a
		/// radio button can end up under a parent without belonging to its group.
		/// </summary>
		protected override void SetupSiblings()
		{
			AxControl.ConnectSibilings(new System.Collections.Generic.List<AxControl> { rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword, rbtDataFormatDataStatementsMoveFromToNewLineIndent });
			AxControl.ConnectSibilings(new System.Collections.Generic.List<AxControl> { rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword, rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom, rbtDataFormatDataStatementsMoveWhereToNewLineIndent });
			AxControl.ConnectSibilings(new System.Collections.Generic.List<AxControl> { rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword, rbtDataFormatDataStatementsMoveSetToNewLineIndent });
			AxControl.ConnectSibilings(new System.Collections.Generic.List<AxControl> { rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword, rbtDataAliasesPlaceAsOnNewLineIndent });
		}

		#endregion

		#region --> SetToolTipsText override

		/// <summary>
		/// Every Ax checkbox and radio button gets a text from FormattingTooltips. The labels and
		/// the parenthesis control get none here.
		/// </summary>
		protected override void SetToolTipsText()
		{
			chkDataFormatDataStatements.ToolTipText = FormattingTooltips.DATA_STATEMENTS_FORMAT_DATA_STATEMENT;
			chkDataFormatDataStatementsOnlyLongerThan.ToolTipText = FormattingTooltips.DATA_STATEMENTS_FORMAT_DATA_STATEMENT_ONLY_FORMAT_LONGER_THAN_X_CHARACTERS;
			chkDataFormatDataStatementsMoveFromToNewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_FROM_CLAUSE_TO_NEW_LINE;
			rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_FROM_CLAUSE_ALIGN_WITH_KEYWORDS;
			rbtDataFormatDataStatementsMoveFromToNewLineIndent.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_FROM_CLAUSE_INDENT_X_SPACES_TABS;
			chkDataFormatDataStatementsMoveWhereToNewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_TO_NEW_LINE;
			rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_ALIGN_WITH_KEYWORDS;
			rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_ALIGN_WITH_FROM;
			rbtDataFormatDataStatementsMoveWhereToNewLineIndent.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_INDENT_X_SPACES_TABS;
			chkDataFormatDataStatementsMoveSetToNewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_SET_CLAUSE_TO_NEW_LINE;
			rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_SET_CLAUSE_ALIGN_WITH_KEYWORDS;
			rbtDataFormatDataStatementsMoveSetToNewLineIndent.ToolTipText = FormattingTooltips.DATA_STATEMENTS_MOVE_SET_CLAUSE_INDENT_X_SPACES_TABS;
			chkDataAliasesAlignallAliasesNames.ToolTipText = FormattingTooltips.DATA_STATEMENTS_ALIGN_ALL_ALIAS_NAMES;
			chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.ToolTipText = FormattingTooltips.DATA_STATEMENTS_ALWAYS_USE_AS_FOR_ALIASES_IN_SELECT_STATEMENTS;
			chkDataAliasesPlaceAsOnNewLine.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_AS_ON_NEW_LINE;
			rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_AS_ON_NEW_LINE_ALIGN_WITH_KEYWORDS;
			rbtDataAliasesPlaceAsOnNewLineIndent.ToolTipText = FormattingTooltips.DATA_STATEMENTS_PLACE_AS_ON_NEW_LINE_INDENT_X_SPACES_TABS;
			axChkDataOtherAlyawsUseINTOInINSERT.ToolTipText = FormattingTooltips.DATA_STATEMENTS_ALWAYS_USE_INTO_IN_INSERT_STATEMENTS;
			axChkAlignSelectWithInsert.ToolTipText = FormattingTooltips.ALIGN_SELECT_WITH_INSERT;
			chkSchemaPlaceBodyOnNewLine.ToolTipText = FormattingTooltips.SCHEMA_STATEMENTS_PLACE_BODY_ON_NEW_LINE;
			chkSchemaIndentBody.ToolTipText = FormattingTooltips.SCHEMA_STATEMENTS_PLACE_BODY_INDENT_X_SPACES_TABS;
		}

		#endregion


		#region --> FetchProfile (public) method

		public override void FetchProfile(FormattingOptions fo)
		{
			// The assignments below run between DeAssignCommonEvents and AssignCommonEvents.
			// Whatever those methods attach is therefore absent while the controls are loaded, and
			// one OnSettingsChanged is raised at the end.
			DeAssignCommonEvents(null);

			// Keeps the profile on the panel.
			this.FormattingOptions = fo;

			// Replaces the Options object that InitializeComponent loaded from the resource file
			// with the profile's nested-select entry.
			parenthesisContol.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.NestedSelect);

			axChkAlignSelectWithInsert.Checked = fo.AlignSelectWithInsert;
			axChkDataOtherAlyawsUseINTOInINSERT.Checked = fo.QueriesOtherAlwaysUseIntoInInsertStatements;

			// Each block sets the numeric value and the radio states first and checks the owning
			// checkbox last. The FROM, WHERE, SET, length and schema blocks below use the same
			// order.
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Value = fo.QueriesAliasesPlaceAsFixedIndentSize;
			// Each radio is checked by comparing the enum with one value. If the profile holds a
			// value matching neither radio, both stay unchecked.
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Checked = (fo.QueriesAliasesPlaceAsIndentType == AsIndentType.Fixed);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Checked = (fo.QueriesAliasesPlaceAsIndentType == AsIndentType.AlignWithKeyword);
			chkDataAliasesPlaceAsOnNewLine.Checked = fo.QueriesAliasesPlaceAsOnNewLine;
			chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Checked = fo.QueriesAliasesAlwaysUseAsForAliases;
			chkDataAliasesAlignallAliasesNames.Checked = fo.QueriesAliasesAlignAllAliasNames;

			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Value = fo.QueriesPlaceSetFixedIndentSize;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Checked = (fo.QueriesPlaceSetIndentType == SetIndentType.Fixed);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Checked = (fo.QueriesPlaceSetIndentType == SetIndentType.AlignWithKeyword);
			chkDataFormatDataStatementsMoveSetToNewLine.Checked = fo.QueriesPlaceSetOnNewLine;

			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Value = fo.QueriesPlaceWhereFixedIndentSize;
			// With WhereIndentType.AlignWithFrom, only the Align-with-FROM radio of the three is
			// checked. The Indent radio's Value still gets the fixed size from the line above, so
			// the number survives when another mode is chosen.
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Checked = (fo.QueriesPlaceWhereIndentType == SelsaRen.Common.Formatting.Formatting.Enums.WhereIndentType.Fixed);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Checked = (fo.QueriesPlaceWhereIndentType == SelsaRen.Common.Formatting.Formatting.Enums.WhereIndentType.AlignWithFrom);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Checked = (fo.QueriesPlaceWhereIndentType == SelsaRen.Common.Formatting.Formatting.Enums.WhereIndentType.AlignWithKeyword);
			chkDataFormatDataStatementsMoveWhereToNewLine.Checked = fo.QueriesPlaceWhereOnNewLine;

			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Value = fo.QueriesPlaceFromFixedIndentSize;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Checked = (fo.QueriesPlaceFromIndentType == FromIndentType.Fixed);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Checked = (fo.QueriesPlaceFromIndentType == FromIndentType.AlignWithKeyword);
			chkDataFormatDataStatementsMoveFromToNewLine.Checked = fo.QueriesPlaceFromOnNewLine;
			
			// The value is shown even when the length limit is off. LoadMinMaxForNums bounds this
			// control to 15 through 160.
			this.chkDataFormatDataStatementsOnlyLongerThan.Value = fo.QueriesFormatDataStatementsMinLength;
			chkDataFormatDataStatementsOnlyLongerThan.Checked = fo.QueriesFormatDataStatementsExceptWithLength;
			chkDataFormatDataStatements.Checked = fo.QueriesFormatDataStatements;

			this.chkSchemaIndentBody.Value = fo.DefinitionsPlaceBodyOnNewLineIndentSize;
			chkSchemaIndentBody.Checked = fo.DefinitionsPlaceBodyOnNewLineIndent;
			chkSchemaPlaceBodyOnNewLine.Checked = fo.DefinitionsPlaceBodyOnNewLine;


			// Events are reattached only after every control holds its profile value, so the
			// notification that follows reports the complete profile.
			AssignCommonEvents(null);
			OnSettingsChanged(new System.EventArgs());
		}

		#endregion

		#region --> StoreProfile (public) method

		/// <summary>
		/// The base class writes its part of the profile first. Then each control state is copied
		/// into fo, which is passed by ref.
		/// </summary>
		public override void StoreProfile(ref FormattingOptions fo)
		{
			base.StoreProfile(ref fo);
			
			// Stores the parenthesis control's current options back under the NestedSelect key
			// that FetchProfile read from.
			fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.NestedSelect, parenthesisContol.Options);
			
			fo.QueriesFormatDataStatements = chkDataFormatDataStatements.Checked;
			fo.QueriesFormatDataStatementsExceptWithLength = chkDataFormatDataStatementsOnlyLongerThan.Checked;
			fo.QueriesFormatDataStatementsMinLength = chkDataFormatDataStatementsOnlyLongerThan.Value;
			
			fo.QueriesPlaceFromOnNewLine = chkDataFormatDataStatementsMoveFromToNewLine.Checked;
			// The indent type is set only by a checked radio. If neither FROM radio is checked, fo
			// keeps the indent type it already had. If more than one were checked, the later if
			// would win.
			if (rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Checked) { fo.QueriesPlaceFromIndentType = FromIndentType.AlignWithKeyword; }
			if (rbtDataFormatDataStatementsMoveFromToNewLineIndent.Checked) { fo.QueriesPlaceFromIndentType = FromIndentType.Fixed; }
			// The fixed size is copied whether or not the Indent radio is selected, so a size of 6
			// is kept even while Align with keyword is chosen.
			fo.QueriesPlaceFromFixedIndentSize = rbtDataFormatDataStatementsMoveFromToNewLineIndent.Value;
			
			fo.QueriesPlaceWhereOnNewLine = chkDataFormatDataStatementsMoveWhereToNewLine.Checked;
			// The three WHERE checks run in the order AlignWithFrom, AlignWithKeyword, Fixed. With
			// the grouping from SetupSiblings, at most one of them is expected to match.
			if (rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Checked) { fo.QueriesPlaceWhereIndentType = WhereIndentType.AlignWithFrom; }
			if (rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Checked) { fo.QueriesPlaceWhereIndentType = WhereIndentType.AlignWithKeyword; }
			if (rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Checked) { fo.QueriesPlaceWhereIndentType = WhereIndentType.Fixed; }
			fo.QueriesPlaceWhereFixedIndentSize = rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Value;

			fo.QueriesPlaceSetOnNewLine = chkDataFormatDataStatementsMoveSetToNewLine.Checked;
			if (rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Checked) { fo.QueriesPlaceSetIndentType = SetIndentType.AlignWithKeyword; }
			if (rbtDataFormatDataStatementsMoveSetToNewLineIndent.Checked) { fo.QueriesPlaceSetIndentType = SetIndentType.Fixed; }
			fo.QueriesPlaceSetFixedIndentSize = rbtDataFormatDataStatementsMoveSetToNewLineIndent.Value;
			
			fo.QueriesAliasesAlignAllAliasNames = this.chkDataAliasesAlignallAliasesNames.Checked;
			fo.QueriesAliasesAlwaysUseAsForAliases = this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Checked;
			fo.QueriesAliasesPlaceAsOnNewLine = chkDataAliasesPlaceAsOnNewLine.Checked;
			// Same pattern as FROM and SET: no checked radio leaves
			// QueriesAliasesPlaceAsIndentType unchanged.
			if (rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Checked) { fo.QueriesAliasesPlaceAsIndentType = AsIndentType.AlignWithKeyword;	}
			if (rbtDataAliasesPlaceAsOnNewLineIndent.Checked) { fo.QueriesAliasesPlaceAsIndentType = AsIndentType.Fixed; }
			fo.QueriesAliasesPlaceAsFixedIndentSize = rbtDataAliasesPlaceAsOnNewLineIndent.Value;
						
			fo.QueriesOtherAlwaysUseIntoInInsertStatements = axChkDataOtherAlyawsUseINTOInINSERT.Checked;
			fo.AlignSelectWithInsert = axChkAlignSelectWithInsert.Checked;

			// The body indent size is stored even when the indent checkbox or its parent is
			// unchecked.
			fo.DefinitionsPlaceBodyOnNewLine = chkSchemaPlaceBodyOnNewLine.Checked;
			fo.DefinitionsPlaceBodyOnNewLineIndent = chkSchemaIndentBody.Checked;
			fo.DefinitionsPlaceBodyOnNewLineIndentSize = chkSchemaIndentBody.Value;
		}

		#endregion

		#region --> LoadMinMaxForNums (protected) method

		/// <summary>
		/// Sets the allowed range for every numeric control. The length limit accepts 15 to 160
		/// characters, and the five indent controls each accept 0 to 20. These bounds apply to
		/// values assigned later, both from a loaded profile and from user input.
		/// </summary>
		protected override void LoadMinMaxForNums()
		{
			chkDataFormatDataStatementsOnlyLongerThan.Minimum = 15;
			chkDataFormatDataStatementsOnlyLongerThan.Maximum = 160;
			rbtDataFormatDataStatementsMoveFromToNewLineIndent.Minimum = 0;
			rbtDataFormatDataStatementsMoveFromToNewLineIndent.Maximum = 20;
			rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Minimum = 0;
			rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Maximum = 20;
			rbtDataFormatDataStatementsMoveSetToNewLineIndent.Minimum = 0;
			rbtDataFormatDataStatementsMoveSetToNewLineIndent.Maximum = 20;
			rbtDataAliasesPlaceAsOnNewLineIndent.Minimum = 0;
			rbtDataAliasesPlaceAsOnNewLineIndent.Maximum = 20;
			chkSchemaIndentBody.Minimum = 0;
			chkSchemaIndentBody.Maximum = 20;
		}

		#endregion

		#region --> Dispose override

		/// <summary>
		/// Disposes the designer container when it exists, then lets the base class release the
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Every control is docked to the top, and WinForms stacks top-docked controls in reverse
		/// order of Controls.Add. The label added last, "Data statements", therefore sits at the
		/// top, and the INSERT alignment checkbox added first sits at the bottom. To move a row,
		/// change its position in the Add sequence rather than its Location. The parenthesis
		/// control's initial Options come from the resource file and are replaced by FetchProfile.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Statements));
			this.axChkAlignSelectWithInsert = new AxCheckBox();
			this.lblDataOther = new Label();
			this.lblDataAlias = new Label();
			this.lblDataDataStatements = new Label();
			this.chkDataFormatDataStatements = new AxCheckBox();
			this.chkDataFormatDataStatementsOnlyLongerThan = new AxCheckBoxIntUpDown();
			this.chkDataFormatDataStatementsMoveFromToNewLine = new AxCheckBox();
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword = new AxRadioButton();
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent = new AxRadioButtonIntUpDown();
			this.chkDataFormatDataStatementsMoveWhereToNewLine = new AxCheckBox();
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword = new AxRadioButton();
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom = new AxRadioButton();
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent = new AxRadioButtonIntUpDown();
			this.chkDataFormatDataStatementsMoveSetToNewLine = new AxCheckBox();
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword = new AxRadioButton();
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent = new AxRadioButtonIntUpDown();
			this.chkDataAliasesAlignallAliasesNames = new AxCheckBox();
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts = new AxCheckBox();
			this.chkDataAliasesPlaceAsOnNewLine = new AxCheckBox();
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword = new AxRadioButton();
			this.rbtDataAliasesPlaceAsOnNewLineIndent = new AxRadioButtonIntUpDown();
			this.axChkDataOtherAlyawsUseINTOInINSERT = new AxCheckBox();
			this.chkSchemaIndentBody = new AxCheckBoxIntUpDown();
			this.chkSchemaPlaceBodyOnNewLine = new AxCheckBox();
			this.lblSchemaObjectDef = new Label();
			this.parenthesisContol = new ParenthesisContol();
			this.SuspendLayout();
			// 
			// axChkAlignSelectWithInsert
			// 
			this.axChkAlignSelectWithInsert.AutoSize = false;
			this.axChkAlignSelectWithInsert.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.axChkAlignSelectWithInsert.AxParent = null;
			this.axChkAlignSelectWithInsert.BackColor = System.Drawing.Color.White;
			this.axChkAlignSelectWithInsert.CheckBoxManualWidth = 150;
			this.axChkAlignSelectWithInsert.Checked = false;
			this.axChkAlignSelectWithInsert.Dock = DockStyle.Top;
			this.axChkAlignSelectWithInsert.Location = new System.Drawing.Point(0, 889);
			this.axChkAlignSelectWithInsert.Margin = new Padding(1);
			this.axChkAlignSelectWithInsert.MaximumSize = new System.Drawing.Size(0, 19);
			this.axChkAlignSelectWithInsert.MinimumSize = new System.Drawing.Size(172, 22);
			this.axChkAlignSelectWithInsert.Name = "axChkAlignSelectWithInsert";
			this.axChkAlignSelectWithInsert.Padding = new Padding(20, 0, 0, 0);
			this.axChkAlignSelectWithInsert.Size = new System.Drawing.Size(395, 22);
			this.axChkAlignSelectWithInsert.TabIndex = 212;
			this.axChkAlignSelectWithInsert.TextLeft = "Align SELECT with INSERT";
			this.axChkAlignSelectWithInsert.ToolTipVisible = true;
			// 
			// lblDataOther
			// 
			this.lblDataOther.AutoSize = true;
			this.lblDataOther.BackColor = System.Drawing.Color.Transparent;
			this.lblDataOther.Dock = DockStyle.Top;
			this.lblDataOther.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataOther.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.lblDataOther.Location = new System.Drawing.Point(0, 832);
			this.lblDataOther.Margin = new Padding(1);
			this.lblDataOther.Name = "lblDataOther";
			this.lblDataOther.Padding = new Padding(0, 10, 0, 4);
			this.lblDataOther.Size = new System.Drawing.Size(50, 35);
			this.lblDataOther.TabIndex = 210;
			this.lblDataOther.Text = "Other";
			// 
			// lblDataAlias
			// 
			this.lblDataAlias.AutoSize = true;
			this.lblDataAlias.BackColor = System.Drawing.Color.Transparent;
			this.lblDataAlias.Dock = DockStyle.Top;
			this.lblDataAlias.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataAlias.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.lblDataAlias.Location = new System.Drawing.Point(0, 701);
			this.lblDataAlias.Margin = new Padding(1);
			this.lblDataAlias.Name = "lblDataAlias";
			this.lblDataAlias.Padding = new Padding(0, 10, 0, 4);
			this.lblDataAlias.Size = new System.Drawing.Size(43, 35);
			this.lblDataAlias.TabIndex = 210;
			this.lblDataAlias.Text = "Alias";
			// 
			// lblDataDataStatements
			// 
			this.lblDataDataStatements.AutoSize = true;
			this.lblDataDataStatements.BackColor = System.Drawing.Color.Transparent;
			this.lblDataDataStatements.Dock = DockStyle.Top;
			this.lblDataDataStatements.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataDataStatements.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.lblDataDataStatements.Location = new System.Drawing.Point(0, 0);
			this.lblDataDataStatements.Margin = new Padding(1);
			this.lblDataDataStatements.Name = "lblDataDataStatements";
			this.lblDataDataStatements.Padding = new Padding(0, 0, 0, 4);
			this.lblDataDataStatements.Size = new System.Drawing.Size(122, 25);
			this.lblDataDataStatements.TabIndex = 210;
			this.lblDataDataStatements.Text = "Data statements";
			// 
			// chkDataFormatDataStatements
			// 
			this.chkDataFormatDataStatements.AutoSize = false;
			this.chkDataFormatDataStatements.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataFormatDataStatements.AxParent = null;
			this.chkDataFormatDataStatements.BackColor = System.Drawing.Color.White;
			this.chkDataFormatDataStatements.CheckBoxManualWidth = 142;
			this.chkDataFormatDataStatements.Checked = false;
			this.chkDataFormatDataStatements.Dock = DockStyle.Top;
			this.chkDataFormatDataStatements.Location = new System.Drawing.Point(0, 25);
			this.chkDataFormatDataStatements.Margin = new Padding(1);
			this.chkDataFormatDataStatements.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatements.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatements.Name = "chkDataFormatDataStatements";
			this.chkDataFormatDataStatements.Padding = new Padding(20, 0, 0, 0);
			this.chkDataFormatDataStatements.Size = new System.Drawing.Size(395, 19);
			this.chkDataFormatDataStatements.TabIndex = 360;
			this.chkDataFormatDataStatements.TextLeft = "Format data statements";
			this.chkDataFormatDataStatements.ToolTipVisible = true;
			// 
			// chkDataFormatDataStatementsOnlyLongerThan
			// 
			this.chkDataFormatDataStatementsOnlyLongerThan.AutoSize = false;
			this.chkDataFormatDataStatementsOnlyLongerThan.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataFormatDataStatementsOnlyLongerThan.AxParent = null;
			this.chkDataFormatDataStatementsOnlyLongerThan.BackColor = System.Drawing.Color.White;
			this.chkDataFormatDataStatementsOnlyLongerThan.CheckBoxManualWidth = 251;
			this.chkDataFormatDataStatementsOnlyLongerThan.Checked = false;
			this.chkDataFormatDataStatementsOnlyLongerThan.Dock = DockStyle.Top;
			this.chkDataFormatDataStatementsOnlyLongerThan.IntUpDownWidth = 34;
			this.chkDataFormatDataStatementsOnlyLongerThan.Location = new System.Drawing.Point(0, 44);
			this.chkDataFormatDataStatementsOnlyLongerThan.Margin = new Padding(1);
			this.chkDataFormatDataStatementsOnlyLongerThan.MaximumSize = new System.Drawing.Size(401, 22);
			this.chkDataFormatDataStatementsOnlyLongerThan.MinimumSize = new System.Drawing.Size(401, 22);
			this.chkDataFormatDataStatementsOnlyLongerThan.Name = "chkDataFormatDataStatementsOnlyLongerThan";
			this.chkDataFormatDataStatementsOnlyLongerThan.Padding = new Padding(40, 0, 0, 0);
			this.chkDataFormatDataStatementsOnlyLongerThan.Size = new System.Drawing.Size(401, 22);
			this.chkDataFormatDataStatementsOnlyLongerThan.TabIndex = 361;
			this.chkDataFormatDataStatementsOnlyLongerThan.TextLeft = "Only format data statements longer than";
			this.chkDataFormatDataStatementsOnlyLongerThan.TextRight = "characters";
			this.chkDataFormatDataStatementsOnlyLongerThan.ToolTipVisible = true;
			this.chkDataFormatDataStatementsOnlyLongerThan.Value = 4;
			// 
			// chkDataFormatDataStatementsMoveFromToNewLine
			// 
			this.chkDataFormatDataStatementsMoveFromToNewLine.AutoSize = false;
			this.chkDataFormatDataStatementsMoveFromToNewLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataFormatDataStatementsMoveFromToNewLine.AxParent = null;
			this.chkDataFormatDataStatementsMoveFromToNewLine.BackColor = System.Drawing.Color.White;
			this.chkDataFormatDataStatementsMoveFromToNewLine.CheckBoxManualWidth = 189;
			this.chkDataFormatDataStatementsMoveFromToNewLine.Checked = false;
			this.chkDataFormatDataStatementsMoveFromToNewLine.Dock = DockStyle.Top;
			this.chkDataFormatDataStatementsMoveFromToNewLine.Location = new System.Drawing.Point(0, 66);
			this.chkDataFormatDataStatementsMoveFromToNewLine.Margin = new Padding(1);
			this.chkDataFormatDataStatementsMoveFromToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatementsMoveFromToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatementsMoveFromToNewLine.Name = "chkDataFormatDataStatementsMoveFromToNewLine";
			this.chkDataFormatDataStatementsMoveFromToNewLine.Padding = new Padding(40, 0, 0, 0);
			this.chkDataFormatDataStatementsMoveFromToNewLine.Size = new System.Drawing.Size(395, 19);
			this.chkDataFormatDataStatementsMoveFromToNewLine.TabIndex = 362;
			this.chkDataFormatDataStatementsMoveFromToNewLine.TextLeft = "Move FROM clause to a new line";
			this.chkDataFormatDataStatementsMoveFromToNewLine.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword
			// 
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.AxParent = null;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Checked = false;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Location = new System.Drawing.Point(0, 85);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.MaximumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.MinimumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Name = "rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword";
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Size = new System.Drawing.Size(395, 17);
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.TabIndex = 363;
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.TextLeft = "Align with keyword";
			this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveFromToNewLineIndent
			// 
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.AxParent = null;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Checked = false;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.IntUpDownWidth = 43;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Location = new System.Drawing.Point(0, 102);
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.MaximumSize = new System.Drawing.Size(0, 22);
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.MinimumSize = new System.Drawing.Size(250, 22);
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Name = "rbtDataFormatDataStatementsMoveFromToNewLineIndent";
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Size = new System.Drawing.Size(395, 22);
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.TabIndex = 364;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.TextLeft = "Indent";
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.TextRight = "spaces";
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.ToolTipVisible = true;
			this.rbtDataFormatDataStatementsMoveFromToNewLineIndent.Value = 4;
			// 
			// chkDataFormatDataStatementsMoveWhereToNewLine
			// 
			this.chkDataFormatDataStatementsMoveWhereToNewLine.AutoSize = false;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.AxParent = null;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.BackColor = System.Drawing.Color.White;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.CheckBoxManualWidth = 195;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Checked = false;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Dock = DockStyle.Top;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Location = new System.Drawing.Point(0, 124);
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Margin = new Padding(1);
			this.chkDataFormatDataStatementsMoveWhereToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatementsMoveWhereToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Name = "chkDataFormatDataStatementsMoveWhereToNewLine";
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Padding = new Padding(40, 0, 0, 0);
			this.chkDataFormatDataStatementsMoveWhereToNewLine.Size = new System.Drawing.Size(395, 19);
			this.chkDataFormatDataStatementsMoveWhereToNewLine.TabIndex = 372;
			this.chkDataFormatDataStatementsMoveWhereToNewLine.TextLeft = "Move WHERE clause to a new line";
			this.chkDataFormatDataStatementsMoveWhereToNewLine.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword
			// 
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.AxParent = null;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Checked = false;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Location = new System.Drawing.Point(0, 143);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Name = "rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Size = new System.Drawing.Size(395, 17);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.TabIndex = 373;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.TextLeft = "Align with keyword";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom
			// 
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.AxParent = null;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Checked = false;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Location = new System.Drawing.Point(0, 160);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.MaximumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.MinimumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Name = "rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Size = new System.Drawing.Size(395, 17);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.TabIndex = 374;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.TextLeft = "Align with FROM";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveWhereToNewLineIndent
			// 
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.AxParent = null;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Checked = false;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.IntUpDownWidth = 43;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Location = new System.Drawing.Point(0, 177);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.MaximumSize = new System.Drawing.Size(0, 22);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.MinimumSize = new System.Drawing.Size(250, 22);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Name = "rbtDataFormatDataStatementsMoveWhereToNewLineIndent";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Size = new System.Drawing.Size(395, 22);
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.TabIndex = 375;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.TextLeft = "Indent";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.TextRight = "spaces";
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.ToolTipVisible = true;
			this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Value = 4;
			// 
			// chkDataFormatDataStatementsMoveSetToNewLine
			// 
			this.chkDataFormatDataStatementsMoveSetToNewLine.AutoSize = false;
			this.chkDataFormatDataStatementsMoveSetToNewLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataFormatDataStatementsMoveSetToNewLine.AxParent = null;
			this.chkDataFormatDataStatementsMoveSetToNewLine.BackColor = System.Drawing.Color.White;
			this.chkDataFormatDataStatementsMoveSetToNewLine.CheckBoxManualWidth = 174;
			this.chkDataFormatDataStatementsMoveSetToNewLine.Checked = false;
			this.chkDataFormatDataStatementsMoveSetToNewLine.Dock = DockStyle.Top;
			this.chkDataFormatDataStatementsMoveSetToNewLine.Location = new System.Drawing.Point(0, 199);
			this.chkDataFormatDataStatementsMoveSetToNewLine.Margin = new Padding(1);
			this.chkDataFormatDataStatementsMoveSetToNewLine.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatementsMoveSetToNewLine.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataFormatDataStatementsMoveSetToNewLine.Name = "chkDataFormatDataStatementsMoveSetToNewLine";
			this.chkDataFormatDataStatementsMoveSetToNewLine.Padding = new Padding(40, 0, 0, 0);
			this.chkDataFormatDataStatementsMoveSetToNewLine.Size = new System.Drawing.Size(395, 19);
			this.chkDataFormatDataStatementsMoveSetToNewLine.TabIndex = 390;
			this.chkDataFormatDataStatementsMoveSetToNewLine.TextLeft = "Move SET clause to a new line";
			this.chkDataFormatDataStatementsMoveSetToNewLine.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword
			// 
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.AxParent = null;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Checked = false;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Location = new System.Drawing.Point(0, 218);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Name = "rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword";
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Size = new System.Drawing.Size(395, 17);
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.TabIndex = 391;
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.TextLeft = "Align with keyword";
			this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.ToolTipVisible = true;
			// 
			// rbtDataFormatDataStatementsMoveSetToNewLineIndent
			// 
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.AutoSize = false;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.AxParent = null;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.BackColor = System.Drawing.Color.White;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Checked = false;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Dock = DockStyle.Top;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.IntUpDownWidth = 43;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Location = new System.Drawing.Point(0, 235);
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Margin = new Padding(1);
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.MaximumSize = new System.Drawing.Size(0, 22);
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.MinimumSize = new System.Drawing.Size(250, 22);
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Name = "rbtDataFormatDataStatementsMoveSetToNewLineIndent";
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Size = new System.Drawing.Size(395, 22);
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.TabIndex = 392;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.TextLeft = "Indent";
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.TextRight = "spaces";
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.ToolTipVisible = true;
			this.rbtDataFormatDataStatementsMoveSetToNewLineIndent.Value = 4;
			// 
			// chkDataAliasesAlignallAliasesNames
			// 
			this.chkDataAliasesAlignallAliasesNames.AutoSize = false;
			this.chkDataAliasesAlignallAliasesNames.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataAliasesAlignallAliasesNames.AxParent = null;
			this.chkDataAliasesAlignallAliasesNames.BackColor = System.Drawing.Color.White;
			this.chkDataAliasesAlignallAliasesNames.CheckBoxManualWidth = 136;
			this.chkDataAliasesAlignallAliasesNames.Checked = false;
			this.chkDataAliasesAlignallAliasesNames.Dock = DockStyle.Top;
			this.chkDataAliasesAlignallAliasesNames.Location = new System.Drawing.Point(0, 736);
			this.chkDataAliasesAlignallAliasesNames.Margin = new Padding(1);
			this.chkDataAliasesAlignallAliasesNames.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataAliasesAlignallAliasesNames.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataAliasesAlignallAliasesNames.Name = "chkDataAliasesAlignallAliasesNames";
			this.chkDataAliasesAlignallAliasesNames.Padding = new Padding(20, 0, 0, 0);
			this.chkDataAliasesAlignallAliasesNames.Size = new System.Drawing.Size(395, 19);
			this.chkDataAliasesAlignallAliasesNames.TabIndex = 403;
			this.chkDataAliasesAlignallAliasesNames.TextLeft = "Align all aliases names";
			this.chkDataAliasesAlignallAliasesNames.ToolTipVisible = true;
			// 
			// chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts
			// 
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.AutoSize = false;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.AxParent = null;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.BackColor = System.Drawing.Color.White;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.CheckBoxManualWidth = 258;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Checked = false;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Dock = DockStyle.Top;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Location = new System.Drawing.Point(0, 755);
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Margin = new Padding(1);
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Name = "chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts";
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Padding = new Padding(20, 0, 0, 0);
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Size = new System.Drawing.Size(395, 19);
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.TabIndex = 404;
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.TextLeft = "Always use AS for aliases in SELECT statements";
			this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.ToolTipVisible = true;
			// 
			// chkDataAliasesPlaceAsOnNewLine
			// 
			this.chkDataAliasesPlaceAsOnNewLine.AutoSize = false;
			this.chkDataAliasesPlaceAsOnNewLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkDataAliasesPlaceAsOnNewLine.AxParent = null;
			this.chkDataAliasesPlaceAsOnNewLine.BackColor = System.Drawing.Color.White;
			this.chkDataAliasesPlaceAsOnNewLine.CheckBoxManualWidth = 136;
			this.chkDataAliasesPlaceAsOnNewLine.Checked = false;
			this.chkDataAliasesPlaceAsOnNewLine.Dock = DockStyle.Top;
			this.chkDataAliasesPlaceAsOnNewLine.Location = new System.Drawing.Point(0, 774);
			this.chkDataAliasesPlaceAsOnNewLine.Margin = new Padding(1);
			this.chkDataAliasesPlaceAsOnNewLine.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkDataAliasesPlaceAsOnNewLine.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkDataAliasesPlaceAsOnNewLine.Name = "chkDataAliasesPlaceAsOnNewLine";
			this.chkDataAliasesPlaceAsOnNewLine.Padding = new Padding(20, 0, 0, 0);
			this.chkDataAliasesPlaceAsOnNewLine.Size = new System.Drawing.Size(395, 19);
			this.chkDataAliasesPlaceAsOnNewLine.TabIndex = 405;
			this.chkDataAliasesPlaceAsOnNewLine.TextLeft = "Place AS on a new line";
			this.chkDataAliasesPlaceAsOnNewLine.ToolTipVisible = true;
			// 
			// rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword
			// 
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.AutoSize = false;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.AxParent = null;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.BackColor = System.Drawing.Color.White;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Checked = false;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Dock = DockStyle.Top;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Location = new System.Drawing.Point(0, 793);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Margin = new Padding(1);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.MaximumSize = new System.Drawing.Size(0, 17);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.MinimumSize = new System.Drawing.Size(0, 17);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Name = "rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword";
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Padding = new Padding(60, 0, 0, 0);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Size = new System.Drawing.Size(395, 17);
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.TabIndex = 406;
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.TextLeft = "Align with keyword";
			this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.ToolTipVisible = true;
			// 
			// rbtDataAliasesPlaceAsOnNewLineIndent
			// 
			this.rbtDataAliasesPlaceAsOnNewLineIndent.AutoSize = false;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.AxParent = null;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.BackColor = System.Drawing.Color.White;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Checked = false;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Dock = DockStyle.Top;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.IntUpDownWidth = 43;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Location = new System.Drawing.Point(0, 810);
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Margin = new Padding(1);
			this.rbtDataAliasesPlaceAsOnNewLineIndent.MaximumSize = new System.Drawing.Size(0, 22);
			this.rbtDataAliasesPlaceAsOnNewLineIndent.MinimumSize = new System.Drawing.Size(204, 22);
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Name = "rbtDataAliasesPlaceAsOnNewLineIndent";
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Padding = new Padding(40, 0, 0, 0);
			this.rbtDataAliasesPlaceAsOnNewLineIndent.Size = new System.Drawing.Size(395, 22);
			this.rbtDataAliasesPlaceAsOnNewLineIndent.TabIndex = 407;
			this.rbtDataAliasesPlaceAsOnNewLineIndent.TextLeft = "Indent";
			this.rbtDataAliasesPlaceAsOnNewLineIndent.TextRight = "spaces";
			this.rbtDataAliasesPlaceAsOnNewLineIndent.ToolTipVisible = true;
			// 
			// axChkDataOtherAlyawsUseINTOInINSERT
			// 
			this.axChkDataOtherAlyawsUseINTOInINSERT.AutoSize = false;
			this.axChkDataOtherAlyawsUseINTOInINSERT.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.axChkDataOtherAlyawsUseINTOInINSERT.AxParent = null;
			this.axChkDataOtherAlyawsUseINTOInINSERT.BackColor = System.Drawing.Color.White;
			this.axChkDataOtherAlyawsUseINTOInINSERT.CheckBoxManualWidth = 215;
			this.axChkDataOtherAlyawsUseINTOInINSERT.Checked = false;
			this.axChkDataOtherAlyawsUseINTOInINSERT.Dock = DockStyle.Top;
			this.axChkDataOtherAlyawsUseINTOInINSERT.Location = new System.Drawing.Point(0, 867);
			this.axChkDataOtherAlyawsUseINTOInINSERT.Margin = new Padding(1);
			this.axChkDataOtherAlyawsUseINTOInINSERT.MaximumSize = new System.Drawing.Size(0, 19);
			this.axChkDataOtherAlyawsUseINTOInINSERT.MinimumSize = new System.Drawing.Size(237, 22);
			this.axChkDataOtherAlyawsUseINTOInINSERT.Name = "axChkDataOtherAlyawsUseINTOInINSERT";
			this.axChkDataOtherAlyawsUseINTOInINSERT.Padding = new Padding(20, 0, 0, 0);
			this.axChkDataOtherAlyawsUseINTOInINSERT.Size = new System.Drawing.Size(395, 22);
			this.axChkDataOtherAlyawsUseINTOInINSERT.TabIndex = 211;
			this.axChkDataOtherAlyawsUseINTOInINSERT.TextLeft = "Always use INTO in INSERT statements";
			this.axChkDataOtherAlyawsUseINTOInINSERT.ToolTipVisible = true;
			// 
			// chkSchemaIndentBody
			// 
			this.chkSchemaIndentBody.AutoSize = false;
			this.chkSchemaIndentBody.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkSchemaIndentBody.AxParent = null;
			this.chkSchemaIndentBody.BackColor = System.Drawing.Color.White;
			this.chkSchemaIndentBody.CheckBoxManualWidth = 75;
			this.chkSchemaIndentBody.Checked = false;
			this.chkSchemaIndentBody.Dock = DockStyle.Top;
			this.chkSchemaIndentBody.IntUpDownWidth = 34;
			this.chkSchemaIndentBody.Location = new System.Drawing.Point(0, 679);
			this.chkSchemaIndentBody.Margin = new Padding(1);
			this.chkSchemaIndentBody.MaximumSize = new System.Drawing.Size(201, 22);
			this.chkSchemaIndentBody.MinimumSize = new System.Drawing.Size(201, 22);
			this.chkSchemaIndentBody.Name = "chkSchemaIndentBody";
			this.chkSchemaIndentBody.Padding = new Padding(40, 0, 0, 0);
			this.chkSchemaIndentBody.Size = new System.Drawing.Size(201, 22);
			this.chkSchemaIndentBody.TabIndex = 410;
			this.chkSchemaIndentBody.TextLeft = "Indent";
			this.chkSchemaIndentBody.TextRight = "spaces";
			this.chkSchemaIndentBody.ToolTipVisible = true;
			this.chkSchemaIndentBody.Value = 4;
			// 
			// chkSchemaPlaceBodyOnNewLine
			// 
			this.chkSchemaPlaceBodyOnNewLine.AutoSize = false;
			this.chkSchemaPlaceBodyOnNewLine.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.chkSchemaPlaceBodyOnNewLine.AxParent = null;
			this.chkSchemaPlaceBodyOnNewLine.BackColor = System.Drawing.Color.White;
			this.chkSchemaPlaceBodyOnNewLine.CheckBoxManualWidth = 149;
			this.chkSchemaPlaceBodyOnNewLine.Checked = false;
			this.chkSchemaPlaceBodyOnNewLine.Dock = DockStyle.Top;
			this.chkSchemaPlaceBodyOnNewLine.Location = new System.Drawing.Point(0, 660);
			this.chkSchemaPlaceBodyOnNewLine.Margin = new Padding(1);
			this.chkSchemaPlaceBodyOnNewLine.MaximumSize = new System.Drawing.Size(0, 19);
			this.chkSchemaPlaceBodyOnNewLine.MinimumSize = new System.Drawing.Size(0, 19);
			this.chkSchemaPlaceBodyOnNewLine.Name = "chkSchemaPlaceBodyOnNewLine";
			this.chkSchemaPlaceBodyOnNewLine.Padding = new Padding(20, 0, 0, 0);
			this.chkSchemaPlaceBodyOnNewLine.Size = new System.Drawing.Size(395, 19);
			this.chkSchemaPlaceBodyOnNewLine.TabIndex = 409;
			this.chkSchemaPlaceBodyOnNewLine.TextLeft = "Place body on a new line";
			this.chkSchemaPlaceBodyOnNewLine.ToolTipVisible = true;
			// 
			// lblSchemaObjectDef
			// 
			this.lblSchemaObjectDef.AutoSize = true;
			this.lblSchemaObjectDef.BackColor = System.Drawing.Color.Transparent;
			this.lblSchemaObjectDef.Dock = DockStyle.Top;
			this.lblSchemaObjectDef.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSchemaObjectDef.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.lblSchemaObjectDef.Location = new System.Drawing.Point(0, 625);
			this.lblSchemaObjectDef.Margin = new Padding(1);
			this.lblSchemaObjectDef.Name = "lblSchemaObjectDef";
			this.lblSchemaObjectDef.Padding = new Padding(0, 10, 0, 4);
			this.lblSchemaObjectDef.Size = new System.Drawing.Size(132, 35);
			this.lblSchemaObjectDef.TabIndex = 408;
			this.lblSchemaObjectDef.Text = "Object definitions";
			// 
			// parenthesisContol
			// 
			this.parenthesisContol.AutoSize = true;
			this.parenthesisContol.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.parenthesisContol.BackColor = System.Drawing.Color.White;
			this.parenthesisContol.Dock = DockStyle.Top;
			this.parenthesisContol.HeaderText = "Nested selects";
			this.parenthesisContol.Location = new System.Drawing.Point(0, 257);
			this.parenthesisContol.Name = "parenthesisContol";
			this.parenthesisContol.Options = ((ParenthesisTypeOptions)(resources.GetObject("parenthesisContol.Options")));
			this.parenthesisContol.Padding = new Padding(0, 6, 0, 0);
			this.parenthesisContol.Size = new System.Drawing.Size(395, 368);
			this.parenthesisContol.TabIndex = 411;
			// 
			// Statements
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.axChkAlignSelectWithInsert);
			this.Controls.Add(this.axChkDataOtherAlyawsUseINTOInINSERT);
			this.Controls.Add(this.lblDataOther);
			this.Controls.Add(this.rbtDataAliasesPlaceAsOnNewLineIndent);
			this.Controls.Add(this.rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword);
			this.Controls.Add(this.chkDataAliasesPlaceAsOnNewLine);
			this.Controls.Add(this.chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts);
			this.Controls.Add(this.chkDataAliasesAlignallAliasesNames);
			this.Controls.Add(this.lblDataAlias);
			this.Controls.Add(this.chkSchemaIndentBody);
			this.Controls.Add(this.chkSchemaPlaceBodyOnNewLine);
			this.Controls.Add(this.lblSchemaObjectDef);
			this.Controls.Add(this.parenthesisContol);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveSetToNewLineIndent);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword);
			this.Controls.Add(this.chkDataFormatDataStatementsMoveSetToNewLine);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveWhereToNewLineIndent);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword);
			this.Controls.Add(this.chkDataFormatDataStatementsMoveWhereToNewLine);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveFromToNewLineIndent);
			this.Controls.Add(this.rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword);
			this.Controls.Add(this.chkDataFormatDataStatementsMoveFromToNewLine);
			this.Controls.Add(this.chkDataFormatDataStatementsOnlyLongerThan);
			this.Controls.Add(this.chkDataFormatDataStatements);
			this.Controls.Add(this.lblDataDataStatements);
			this.Name = "Statements";
			this.Size = new System.Drawing.Size(395, 916);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
