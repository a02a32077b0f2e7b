/*
 * Shows SQL statement formatting settings in an options tab and fills its editors from a
 * FormattingOptions object. The constructor builds the controls and then gives each info tip its
 * text from FormattingTooltips. LoadOptions keeps a reference to the caller's options and copies
 * each setting into a check box, a spin editor or a group of check editors. Those check editors
 * act as choices, and each is checked only when an enum setting equals its own value. Common event
 * handlers are removed before the copy and restored after it, and then a single settings-changed
 * notification is raised.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common;
using SelsaRen.Refactor.Controls.Common;
using SelsaRen.Refactor.Helpers;
using SelsaRen.Refactor.Properties;
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace SelsaRen.Refactor.Controls.Options
{
	public partial class StatementsDX : OptionsTab
	{
		#region Private fields & Properties

		/// <summary>
		/// Container of the kind the WinForms designer pattern uses to hold non-visual components
		/// that belong to this tab.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Section captions and the layout control that arranges every editor on the tab. The
		/// layout items, empty space items and simple label items declared further down only
		/// position the editors and hold no setting values.
		/// </summary>
		private LabelControl lblDataDataStatements;
		private DevExpress.XtraLayout.LayoutControl StatementsDXlayoutControl1ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem labelControl1item;
		/// <summary>
		/// ORDER BY group: the spin editor holds the fixed indent size
		/// (QueriesPlaceOrderByFixedIndentSize). Of the three rbt check editors, LoadOptions checks
		/// the one whose OrderByIndentType value (Indent, AlignWithWhere or AlignWithKeyword)
		/// matches the options.
		/// </summary>
		private SpinEdit seDataFormatDataStatementsMoveOrderByToNewLineIndent;
		private InfoTip infoTipDataFormatDataStatementsMoveOrderByToNewLineAlignWithWhere;
		private InfoTip infoTipDataFormatDataStatementsMoveOrderByToNewLineAlignWithKeyword;
		private InfoTip infoTipDataFormatDataStatementsMoveOrderByToNewLine;
		private CheckEdit rbtDataFormatDataStatementsMoveOrderByToNewLineIndent;
		private CheckEdit rbtDataFormatDataStatementsMoveOrderByToNewLineAlignWithWhere;
		private CheckEdit rbtDataFormatDataStatementsMoveOrderByToNewLineAlignWithKeyword;
		/// <summary>
		/// Check box bound to QueriesPlaceSetOnNewLine. Its choice editors and indent spin editor
		/// are declared further down.
		/// </summary>
		private CheckEdit chkDataFormatDataStatementsMoveSetToNewLine;
		/// <summary>
		/// WHERE group, built the same way as ORDER BY. The spin editor holds
		/// QueriesPlaceWhereFixedIndentSize, and the three rbt check editors stand for
		/// WhereIndentType Indent, AlignWithFrom and AlignWithKeyword.
		/// </summary>
		private InfoTip infoTipDataFormatDataStatementsMoveWhereToNewLineIndent;
		private SpinEdit seDataFormatDataStatementsMoveWhereToNewLineIndent;
		private InfoTip infoTipDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom;
		private InfoTip infoTipDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword;
		private InfoTip infoTipDataFormatDataStatementsMoveWhereToNewLine;
		private CheckEdit rbtDataFormatDataStatementsMoveWhereToNewLineIndent;
		private CheckEdit rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom;
		private CheckEdit rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword;
		private CheckEdit chkDataFormatDataStatementsMoveOrderByToNewLine;
		/// <summary>
		/// FROM group, which has only two choices: FromIndentType Indent and AlignWithKeyword. The
		/// "AlignWit" spelling is part of the field names that LoadOptions and SetToolTipsText use.
		/// </summary>
		private InfoTip infoTipDataFormatDataStatementsMoveFromToNewLineIndent;
		private InfoTip infoTipDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword;
		private SpinEdit seDataFormatDataStatementsMoveFromToNewLineIndent;
		private CheckEdit rbtDataFormatDataStatementsMoveFromToNewLineIndent;
		private InfoTip infoTipDataFormatDataStatementsMoveFromToNewLine;
		private CheckEdit chkDataFormatDataStatementsMoveWhereToNewLine;
		private CheckEdit rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword;
		private CheckEdit chkDataFormatDataStatementsMoveFromToNewLine;
		/// <summary>
		/// Top-level switches for data statements. chkDataFormatDataStatements maps to
		/// QueriesFormatDataStatements. The "only longer than" check box maps to
		/// QueriesFormatDataStatementsExceptWithLength, and its spin editor holds
		/// QueriesFormatDataStatementsMinLength.
		/// </summary>
		private InfoTip infoTipDataFormatDataStatementsOnlyLongerThan;
		private InfoTip infoTipDataFormatDataStatements;
		private SpinEdit seDataFormatDataStatementsOnlyLongerThan;
		private CheckEdit chkDataFormatDataStatementsOnlyLongerThan;
		private CheckEdit chkDataFormatDataStatements;
		/// <summary>
		/// Nested control that edits parenthesis settings. LoadOptions gives it the procedure entry
		/// from ParenthesisOptions and also uses its first child control for event wiring.
		/// </summary>
		private Format.ParenthesisContolDX parenthesisContol;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
		/// <summary>
		/// SET clause choices. The indent editor is checked for SetIndentType.Space, unlike the
		/// other groups, which compare against an Indent member.
		/// </summary>
		private CheckEdit rbtDataFormatDataStatementsMoveSetToNewLineIndent;
		private CheckEdit rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword;
		private InfoTip infoTipDataFormatDataStatementsMoveOrderByToNewLineIndent;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem4;
		private InfoTip infoTipDataFormatDataStatementsMoveSetToNewLine;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
		private InfoTip infoTipDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
		/// <summary>
		/// Schema definition settings: chkSchemaPlaceBodyOnNewLine maps to
		/// DefinitionsPlaceBodyOnNewLine, chkSchemaIndentBody to
		/// DefinitionsPlaceBodyOnNewLineIndent, and seSchemaIndentBody to
		/// DefinitionsPlaceBodyOnNewLineIndentSize.
		/// </summary>
		private LabelControl lblDataAlias;
		private InfoTip infoTipSchemaIndentBody;
		private SpinEdit seSchemaIndentBody;
		private InfoTip infoTipSchemaPlaceBodyOnNewLine;
		private CheckEdit chkSchemaIndentBody;
		private CheckEdit chkSchemaPlaceBodyOnNewLine;
		private LabelControl lblSchemaObjectDef;
		/// <summary>
		/// Indent size used when the SET clause is indented instead of aligned, loaded from
		/// QueriesPlaceSetFixedIndentSize.
		/// </summary>
		private InfoTip infoTipDataFormatDataStatementsMoveSetToNewLineIndent;
		private SpinEdit seDataFormatDataStatementsMoveSetToNewLineIndent;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem45;
		/// <summary>
		/// Alias settings: align all alias names, always use AS in SELECT, and place AS on a new
		/// line. The AS placement has two choices (AsIndentType Indent and AlignWithKeyword) and a
		/// spin editor for QueriesAliasesPlaceAsFixedIndentSize.
		/// </summary>
		private InfoTip infoTipDataAliasesAlignallAliasesNames;
		private CheckEdit chkDataAliasesPlaceAsOnNewLine;
		private CheckEdit chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts;
		private CheckEdit chkDataAliasesAlignallAliasesNames;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem46;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem47;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem48;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem49;
		private InfoTip infoTipDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem50;
		private CheckEdit rbtDataAliasesPlaceAsOnNewLineIndent;
		private CheckEdit rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem51;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem52;
		private InfoTip infoTipDataAliasesPlaceAsOnNewLine;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem53;
		private InfoTip infoTipDataAliasesPlaceAsOnNewLineAlignwithKeyword;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem54;
		private SpinEdit seDataAliasesPlaceAsOnNewLineIndent;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem55;
		private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem8;
		private InfoTip infoTipDataAliasesPlaceAsOnNewLineIndent;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem56;
		private LabelControl lblDataOther;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem57;
		/// <summary>
		/// Editors for other settings: align SELECT with INSERT (AlignSelectWithInsert) and always
		/// use INTO in INSERT (QueriesOtherAlwaysUseIntoInInsertStatements).
		/// </summary>
		private CheckEdit axChkAlignSelectWithInsert;
		private CheckEdit axChkDataOtherAlyawsUseINTOInINSERT;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem58;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem59;
		private InfoTip infoTipDataOtherAlyawsUseINTOInINSERT;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem60;
		private InfoTip infoTipAlignSelectWithInsert;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem61;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem19;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem22;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem23;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem24;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem25;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem26;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem27;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem28;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem29;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem30;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem31;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem32;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem33;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem34;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem35;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem36;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem37;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem38;
		/// <summary>
		/// Bar manager and its four dock controls. Nothing in this class body reads them.
		/// </summary>
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem39;

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the tab. The order of the two calls matters: SetToolTipsText calls methods on the
		/// info tip fields, so those controls must already exist when it runs.
		/// </summary>
		public StatementsDX()
		{
			// Creates and arranges the editors and layout items declared above.
			InitializeComponent();
			// Fills every info tip with its text before the tab is shown.
			SetToolTipsText();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Set / Get the Formatting.Formatting Options type
		/// </summary>
		private FormattingOptions FormattingOptions { get; set; } = new FormattingOptions();

		#endregion

		/// <summary>
		/// Gives each info tip its text from a FormattingTooltips constant and always passes null
		/// as the first argument. Each info tip is paired by name with the editor it explains. For
		/// example, the WHERE "align with FROM" tip gets
		/// DATA_STATEMENTS_MOVE_WHERE_CLAUSE_ALIGN_WITH_FROM. It is protected, so a derived tab can
		/// call it again after replacing controls.
		/// </summary>
		protected void SetToolTipsText()
		{
			infoTipDataFormatDataStatements.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FORMAT_DATA_STATEMENT);
			infoTipDataFormatDataStatementsOnlyLongerThan.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_FORMAT_DATA_STATEMENT_ONLY_FORMAT_LONGER_THAN_X_CHARACTERS);
			infoTipDataFormatDataStatementsMoveFromToNewLine.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_FROM_CLAUSE_TO_NEW_LINE);
			infoTipDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_FROM_CLAUSE_ALIGN_WITH_KEYWORDS);
			infoTipDataFormatDataStatementsMoveFromToNewLineIndent.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_FROM_CLAUSE_INDENT_X_SPACES_TABS);
			infoTipDataFormatDataStatementsMoveWhereToNewLine.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_TO_NEW_LINE);
			infoTipDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_ALIGN_WITH_KEYWORDS);
			infoTipDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_ALIGN_WITH_FROM);
			infoTipDataFormatDataStatementsMoveWhereToNewLineIndent.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_WHERE_CLAUSE_INDENT_X_SPACES_TABS);
			// The three ORDER BY texts used here use the constant names that end in "1", except
			// for the align-with-WHERE text.
			infoTipDataFormatDataStatementsMoveOrderByToNewLine.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_ORDER_BY_CLAUSE_TO_NEW_LINE1);
			infoTipDataFormatDataStatementsMoveOrderByToNewLineAlignWithKeyword.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_ORDER_BY_CLAUSE_ALIGN_WITH_KEYWORDS1);
			infoTipDataFormatDataStatementsMoveOrderByToNewLineAlignWithWhere.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_ORDER_BY_CLAUSE_ALIGN_WITH_WHERE);
			infoTipDataFormatDataStatementsMoveOrderByToNewLineIndent.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_ORDER_BY_CLAUSE_INDENT_X_SPACES_TABS1);
			infoTipDataFormatDataStatementsMoveSetToNewLine.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_SET_CLAUSE_TO_NEW_LINE);
			infoTipDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_SET_CLAUSE_ALIGN_WITH_KEYWORDS);
			infoTipDataFormatDataStatementsMoveSetToNewLineIndent.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_MOVE_SET_CLAUSE_INDENT_X_SPACES_TABS);
			// Alias tips. The field names keep their own spellings ("Alignall", "Statemtnts") and
			// are paired with constants that are spelled normally.
			infoTipDataAliasesAlignallAliasesNames.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_ALIGN_ALL_ALIAS_NAMES);
			infoTipDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_ALWAYS_USE_AS_FOR_ALIASES_IN_SELECT_STATEMENTS);
			infoTipDataAliasesPlaceAsOnNewLine.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_PLACE_AS_ON_NEW_LINE);
			infoTipDataAliasesPlaceAsOnNewLineAlignwithKeyword.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_PLACE_AS_ON_NEW_LINE_ALIGN_WITH_KEYWORDS);
			infoTipDataAliasesPlaceAsOnNewLineIndent.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_PLACE_AS_ON_NEW_LINE_INDENT_X_SPACES_TABS);
			// Other settings: the INTO tip and the SELECT/INSERT alignment tip.
			infoTipDataOtherAlyawsUseINTOInINSERT.SetTooltip(null, FormattingTooltips.DATA_STATEMENTS_ALWAYS_USE_INTO_IN_INSERT_STATEMENTS);
			infoTipAlignSelectWithInsert.SetTooltip(null, FormattingTooltips.ALIGN_SELECT_WITH_INSERT);
			// Schema body tips. Only two are set, so chkSchemaIndentBody and seSchemaIndentBody
			// share the indent tip.
			infoTipSchemaPlaceBodyOnNewLine.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_BODY_ON_NEW_LINE);
			infoTipSchemaIndentBody.SetTooltip(null, FormattingTooltips.SCHEMA_STATEMENTS_PLACE_BODY_INDENT_X_SPACES_TABS);
		}

		/// <summary>
		/// Copies every setting in fo into the editors, keeps fo as the tab's current options and
		/// gives the parenthesis control its procedure options. Each choice group is set by
		/// comparing one enum value per editor. If the enum holds a value that no editor in the
		/// group stands for, every editor in that group stays unchecked. For example, a
		/// WhereIndentType of AlignWithFrom checks only
		/// rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.
		/// </summary>
		public void LoadOptions(FormattingOptions fo)
		{
			// Removes the common handlers from the tab's first child and from the parenthesis
			// control's first child, so that the many Checked and Value writes below don't each
			// run those handlers. Both indexers need at least one child control to be present, or
			// they throw.
			DeAssignCommonEvents(Controls[0]);
			DeAssignCommonEvents(parenthesisContol.Controls[0]);

			// Stores the caller's object in place of the instance the property was created with.
			// Later reads of FormattingOptions go to what the caller passed.
			FormattingOptions = fo;
			// Only the Procedure entry of ParenthesisOptions is shown on this tab, and
			// fo.ParenthesisOptions must not be null.
			parenthesisContol.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Procedure);
			// Other settings come first, then aliases, SET, ORDER BY, WHERE, FROM, the top-level
			// data switches and finally the schema settings.
			axChkAlignSelectWithInsert.Checked = fo.AlignSelectWithInsert;

			axChkDataOtherAlyawsUseINTOInINSERT.Checked = fo.QueriesOtherAlwaysUseIntoInInsertStatements;
			// The int setting is widened to the decimal that SpinEdit.Value holds. For example, an
			// indent size of 4 appears as 4 in the editor.
			seDataAliasesPlaceAsOnNewLineIndent.Value = fo.QueriesAliasesPlaceAsFixedIndentSize;
			// The AS placement choices: Indent checks the first editor and AlignWithKeyword checks
			// the second.
			rbtDataAliasesPlaceAsOnNewLineIndent.Checked = fo.QueriesAliasesPlaceAsIndentType == AsIndentType.Indent;
			rbtDataAliasesPlaceAsOnNewLineAlignwithKeyword.Checked = fo.QueriesAliasesPlaceAsIndentType == AsIndentType.AlignWithKeyword;
			chkDataAliasesPlaceAsOnNewLine.Checked = fo.QueriesAliasesPlaceAsOnNewLine;
			chkDataAliasesAlwaysUseAsForAliasesInSelectStatemtnts.Checked = fo.QueriesAliasesAlwaysUseAsForAliases;
			chkDataAliasesAlignallAliasesNames.Checked = fo.QueriesAliasesAlignAllAliasNames;
			seDataFormatDataStatementsMoveSetToNewLineIndent.Value = fo.QueriesPlaceSetFixedIndentSize;
			// The SET clause checks its indent editor on SetIndentType.Space. Any other value
			// besides AlignWithKeyword leaves both SET editors unchecked.
			rbtDataFormatDataStatementsMoveSetToNewLineIndent.Checked = fo.QueriesPlaceSetIndentType == SetIndentType.Space;
			rbtDataFormatDataStatementsMoveSetToNewLineAlignWithKeyword.Checked = fo.QueriesPlaceSetIndentType == SetIndentType.AlignWithKeyword;
			chkDataFormatDataStatementsMoveSetToNewLine.Checked = fo.QueriesPlaceSetOnNewLine;
			seDataFormatDataStatementsMoveOrderByToNewLineIndent.Value = fo.QueriesPlaceOrderByFixedIndentSize;
			// These three comparisons on one value check at most one ORDER BY editor. For example,
			// AlignWithWhere gives false, true, false for Indent, AlignWithWhere and
			// AlignWithKeyword.
			rbtDataFormatDataStatementsMoveOrderByToNewLineIndent.Checked = fo.QueriesPlaceOrderByIndentType == OrderByIndentType.Indent;
			rbtDataFormatDataStatementsMoveOrderByToNewLineAlignWithWhere.Checked = fo.QueriesPlaceOrderByIndentType == OrderByIndentType.AlignWithWhere;
			rbtDataFormatDataStatementsMoveOrderByToNewLineAlignWithKeyword.Checked = fo.QueriesPlaceOrderByIndentType == OrderByIndentType.AlignWithKeyword;
			chkDataFormatDataStatementsMoveOrderByToNewLine.Checked = fo.QueriesPlaceOrderByOnNewLine;
			seDataFormatDataStatementsMoveWhereToNewLineIndent.Value = fo.QueriesPlaceWhereFixedIndentSize;
			// The WHERE choices follow the same one-of-three rule, with AlignWithFrom in the
			// middle.
			rbtDataFormatDataStatementsMoveWhereToNewLineIndent.Checked = fo.QueriesPlaceWhereIndentType == WhereIndentType.Indent;
			rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithFrom.Checked = fo.QueriesPlaceWhereIndentType == WhereIndentType.AlignWithFrom;
			rbtDataFormatDataStatementsMoveWhereToNewLineAlignWithKeyword.Checked = fo.QueriesPlaceWhereIndentType == WhereIndentType.AlignWithKeyword;
			chkDataFormatDataStatementsMoveWhereToNewLine.Checked = fo.QueriesPlaceWhereOnNewLine;
			seDataFormatDataStatementsMoveFromToNewLineIndent.Value = fo.QueriesPlaceFromFixedIndentSize;
			// FROM has two choices, so any FromIndentType other than Indent or AlignWithKeyword
			// leaves both unchecked.
			rbtDataFormatDataStatementsMoveFromToNewLineIndent.Checked = fo.QueriesPlaceFromIndentType == FromIndentType.Indent;
			rbtDataFormatDataStatementsMoveFromToNewLineAlignWitKeyword.Checked = fo.QueriesPlaceFromIndentType == FromIndentType.AlignWithKeyword;
			chkDataFormatDataStatementsMoveFromToNewLine.Checked = fo.QueriesPlaceFromOnNewLine;
			// The minimum length goes to the spin editor, while the switch that turns the length
			// limit on goes to its own check box on the next line.
			seDataFormatDataStatementsOnlyLongerThan.Value = fo.QueriesFormatDataStatementsMinLength;
			chkDataFormatDataStatementsOnlyLongerThan.Checked = fo.QueriesFormatDataStatementsExceptWithLength;
			// Master switch for formatting data statements, set after all the settings under it.
			chkDataFormatDataStatements.Checked = fo.QueriesFormatDataStatements;
			// Schema body settings: the indent size, whether to indent, and whether the body goes
			// on a new line.
			seSchemaIndentBody.Value = fo.DefinitionsPlaceBodyOnNewLineIndentSize;
			chkSchemaIndentBody.Checked = fo.DefinitionsPlaceBodyOnNewLineIndent;
			chkSchemaPlaceBodyOnNewLine.Checked = fo.DefinitionsPlaceBodyOnNewLine;
			// Restores the common handlers on the same two roots they were removed from, in the
			// same order, so that edits the user makes after this point run them again.
			AssignCommonEvents(Controls[0]);
			AssignCommonEvents(parenthesisContol.Controls[0]);
			// Raises a single settings-changed notification for the whole load, because the
			// handlers were detached while the individual values were written.
			OnSettingsChanged(new EventArgs());
		}
	}
}
