/*
 * Five WinForms settings panels, each tying one list-layout entry of a FormattingOptions profile
 * to a ListsControl, plus a parenthesis-placement entry through a ParenthesisContol for three of
 * them. Each panel is used the same way: the constructor builds the child controls and then calls
 * SetupTab, FetchProfile loads the profile's entries into the controls and raises
 * OnSettingsChanged, and StoreProfile lets the base class write first and then writes the
 * controls' options back under the same keys. Tables and MultiRowValues have only the list control
 * and so touch only ListOptions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Refactor.Controls.Format;

namespace SelsaRen.Refactor.Controls.Options.Lists
{
    /// <summary>
    /// Panel for parameter list layout and parameter parenthesis placement. It reads and writes the
    /// ListType.Parameters and ParenthesisTypes.Parameters entries of a profile.
    /// </summary>
    public class Parameters: RefactorSettingsPanel
    {
        /// <summary>
        /// Never assigned by InitializeComponent, so Dispose sees null here unless something else
        /// sets it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Edits the ListType.Parameters entry; its Options are replaced on every FetchProfile.
        /// </summary>
        private ListsControl listsControl;
        /// <summary>
        /// Edits the ParenthesisTypes.Parameters entry and is hidden from header and code options
        /// in InitializeComponent.
        /// </summary>
        private ParenthesisContol parenthesisContol;

        public Parameters()
        {
            // The child controls are null until InitializeComponent runs, and overrides such as
            // SetToolTipsText dereference them, so this call must come before SetupTab.
            InitializeComponent();
            SetupTab();
        }

        /// <summary>
        /// Setting tool tips text for the controls
        /// </summary>
        protected override void SetToolTipsText()
        {
            // Only this panel also sets a tooltip on DoNotIndentComma; the other panels leave that
            // control's tooltip untouched.
            listsControl.FormatLists.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_FORMAT_PARAMETER_LISTS;
            listsControl.PlaceListOnNewLine.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_PARAMETERS_ON_NEW_LINE;
            listsControl.Indent.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_PARAMETERS_INDENT_X_SPACES_TABS;
            listsControl.AlignWithKeyword.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_PARAMETERS_ALIGN_WITH_KEYWORD;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_ON_NEW_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_PLACE_COMMA_AFTER_LIST_ITEMS;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_PLACE_COMMA_BEFORE_LIST_ITEMS;
            listsControl.DoNotIndentComma.ToolTipText = Properties.FormattingTooltips.SCHEMA_STATEMENTS_PLACE_EACH_PARAMETER_DO_NOT_INDENT_COMMA;

        }

        /// <summary>
        /// Loads this panel's two entries from fo and keeps fo in FormattingOptions. A key missing
        /// from either collection fails here before the events are reattached.
        /// </summary>
        public override void FetchProfile(FormattingOptions fo)
        {
            // Every option assignment in this method sits between DeAssignCommonEvents and
            // AssignCommonEvents; any new control load added later belongs inside that pair as
            // well.
            DeAssignCommonEvents(null);

            FormattingOptions = fo;

            // Indexes the list collection with the same key that StoreProfile later passes to
            // UpdateOptions.
            listsControl.Options = fo.ListOptions[ListType.Parameters];

            parenthesisContol.Options = fo.ParenthesisOptions[ParenthesisTypes.Parameters];

            AssignCommonEvents(null);

            // Raised once, after every control holds the new profile, so listeners see one
            // complete state rather than a half-loaded one.
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Writes the panel's state back into the caller's profile. fo is passed by ref, so the
        /// base call may replace the instance before the entries below are written to it.
        /// </summary>
        public override void StoreProfile(ref FormattingOptions fo)
        {
            // The base class writes first; the two UpdateOptions calls then write this panel's own
            // entries into whatever fo refers to afterwards.
            base.StoreProfile(ref fo);

            // The keys here must match those read in FetchProfile, or edits made on this panel
            // land in another entry.
            fo.ListOptions.UpdateOptions(ListType.Parameters, listsControl.Options);
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Parameters, parenthesisContol.Options);
        }

        /// <summary>
        /// Disposes the components container only when disposing from code and it exists, then lets
        /// the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both children dock to Top, and WinForms docks the last-added control
        /// first, so listsControl, added second, sits above parenthesisContol. The Options loaded
        /// from resources are defaults shown only until FetchProfile replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Parameters));
            listsControl = new ListsControl();
            parenthesisContol = new ParenthesisContol();
            SuspendLayout();
            // 
            // listsControl
            // 
            listsControl.BackColor = Color.White;
            listsControl.Dock = DockStyle.Top;
            listsControl.HeaderText = "Parameters";
            listsControl.Location = new Point(0, 0);
            listsControl.Name = "listsControl";
            listsControl.Options = (ListFormattingOptions)resources.GetObject("listsControl.Options");
            listsControl.Size = new Size(343, 175);
            listsControl.TabIndex = 221;
            // 
            // parenthesisContol
            // 
            parenthesisContol.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            parenthesisContol.BackColor = Color.White;
            parenthesisContol.Dock = DockStyle.Top;
            parenthesisContol.HeaderText = "Parenthesis placement";
            parenthesisContol.Location = new Point(0, 175);
            parenthesisContol.Name = "parenthesisContol";
            parenthesisContol.Options = (ParenthesisTypeOptions)resources.GetObject("parenthesisContol.Options");
            parenthesisContol.ShowCodeOptions = false;
            parenthesisContol.ShowHeader = false;
            parenthesisContol.Size = new Size(343, 366);
            parenthesisContol.TabIndex = 222;
            // 
            // Parameters
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(parenthesisContol);
            Controls.Add(listsControl);
            Name = "Parameters";
            Size = new Size(343, 450);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Panel for value list layout and its parenthesis placement, bound to ListType.Values and
    /// ParenthesisTypes.Values.
    /// </summary>
    public class Values: RefactorSettingsPanel
    {
        /// <summary>
        /// Set by nothing shown, so the null check in Dispose guards it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Edits the ListType.Values entry.
        /// </summary>
        private ListsControl listsControl;
        /// <summary>
        /// Edits the ParenthesisTypes.Values entry.
        /// </summary>
        private ParenthesisContol parenthesisContol;

        public Values()
        {
            InitializeComponent();
            // Runs after InitializeComponent so that the tooltip and option code finds the
            // controls created.
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            listsControl.FormatLists.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_FORMAT_VALUE_LISTS;
            listsControl.PlaceListOnNewLine.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_VALUE_LIST_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_VALUE_LIST_ON_NEW_LINE_ALIGN_WITH_KEYWORD;
            listsControl.Indent.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_VALUE_LIST_ON_NEW_LINE_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_EACH_ROW_ON_NEW_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_EACH_VALUE_ON_NEW_LINE_PLACE_COMMA_AFTER_LIST_ITEMS;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_EACH_VALUE_ON_NEW_LINE_PLACE_COMMA_BEFORE_LIST_ITEMS;
        }

        /// <summary>
        /// Same load sequence as Parameters, applied to the Values keys.
        /// </summary>
        public override void FetchProfile(FormattingOptions fo)
        {
            DeAssignCommonEvents(null);

            FormattingOptions = fo;

            listsControl.Options = fo.ListOptions[ListType.Values];

            // Reads through Get instead of the indexer used by Parameters; StoreProfile writes
            // back with UpdateOptions under the same ParenthesisTypes.Values key.
            parenthesisContol.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.Values);

            AssignCommonEvents(null);

            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Base entries first, then the value-list and parenthesis entries read in FetchProfile.
        /// </summary>
        public override void StoreProfile(ref FormattingOptions fo)
        {
            base.StoreProfile(ref fo);

            fo.ListOptions.UpdateOptions(ListType.Values, listsControl.Options);
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.Values, parenthesisContol.Options);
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
        /// Same docking rule as the other panels: listsControl is added last, so it docks at the
        /// top and parenthesisContol fills in below it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Values));
            listsControl = new ListsControl();
            parenthesisContol = new ParenthesisContol();
            SuspendLayout();
            // 
            // listsControl
            // 
            listsControl.BackColor = Color.White;
            listsControl.Dock = DockStyle.Top;
            listsControl.HeaderText = "Value lists";
            listsControl.Location = new Point(0, 0);
            listsControl.Name = "listsControl";
            listsControl.Options = (ListFormattingOptions)resources.GetObject("listsControl.Options");
            listsControl.Size = new Size(334, 175);
            listsControl.TabIndex = 230;
            // 
            // parenthesisContol
            // 
            parenthesisContol.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            parenthesisContol.BackColor = Color.White;
            parenthesisContol.Dock = DockStyle.Top;
            parenthesisContol.HeaderText = "Parenthesis placement";
            parenthesisContol.Location = new Point(0, 175);
            parenthesisContol.Name = "parenthesisContol";
            parenthesisContol.Options = (ParenthesisTypeOptions)resources.GetObject("parenthesisContol.Options");
            parenthesisContol.ShowCodeOptions = false;
            parenthesisContol.ShowHeader = false;
            parenthesisContol.Size = new Size(334, 366);
            parenthesisContol.TabIndex = 231;
            // 
            // Values
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(parenthesisContol);
            Controls.Add(listsControl);
            Name = "Values";
            Size = new Size(334, 451);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Panel for the ListType.Tables list layout only; it has no parenthesis control and writes no
    /// parenthesis entry.
    /// </summary>
    public class Tables : RefactorSettingsPanel
    {
        private IContainer components;
        private ListsControl listsControl;

        public Tables()
        {
            InitializeComponent();
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            listsControl.FormatLists.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_LIST;
            listsControl.PlaceListOnNewLine.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_ITEM_LIST_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_ITEM_LIST_ALIGN_WITH_KEYWORD;
            listsControl.Indent.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_ITEM_LIST_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_EACH_ITEM_ON_SEPARATE_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_EACH_ITEM_PLACE_COMMA_AFTER_ITEM;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_FROM_PLACE_EACH_ITEM_PLACE_COMMA_BEFORE_ITEM;
        }

        /// <summary>
        /// With a single control, only the ListType.Tables entry is loaded between the event detach
        /// and reattach.
        /// </summary>
        public override void FetchProfile(FormattingOptions fo)
        {
            DeAssignCommonEvents(null);

            FormattingOptions = fo;

            listsControl.Options = fo.ListOptions[ListType.Tables];

            AssignCommonEvents(null);

            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Writes the single Tables entry after the base class has stored its own part of the
        /// profile.
        /// </summary>
        public override void StoreProfile(ref FormattingOptions fo)
        {
            base.StoreProfile(ref fo);

            // The key must match the ListType.Tables entry read in FetchProfile.
            fo.ListOptions.UpdateOptions(ListType.Tables, listsControl.Options);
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
        /// Builds the single docked list control; its resource-loaded Options apply only until
        /// FetchProfile runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Tables));
            listsControl = new ListsControl();
            SuspendLayout();
            // 
            // listsControl
            // 
            listsControl.BackColor = Color.White;
            listsControl.Dock = DockStyle.Top;
            listsControl.HeaderText = "Table lists";
            listsControl.Location = new Point(0, 0);
            listsControl.Name = "listsControl";
            listsControl.Options = (ListFormattingOptions)resources.GetObject("listsControl.Options");
            listsControl.Size = new Size(267, 177);
            listsControl.TabIndex = 410;
            // 
            // Tables
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(listsControl);
            Name = "Tables";
            Size = new Size(267, 187);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Panel for the ListType.MultiRowValues list layout. Its tooltips reuse several value-list
    /// resource strings, and it has no parenthesis control.
    /// </summary>
    public class MultiRowValues : RefactorSettingsPanel
    {
        private IContainer components;
        private ListsControl listsControl;

        public MultiRowValues()
        {
            InitializeComponent();
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            listsControl.FormatLists.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_FORMAT_VALUE_LISTS;
            listsControl.PlaceListOnNewLine.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_ROW_VALUES_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_ROW_VALUES_ON_NEW_LINE_ALIGN_WITH_KEYWORD;
            listsControl.Indent.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_ROW_VALUES_ON_NEW_LINE_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_EACH_VALUE_ON_NEW_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_EACH_ROW_ON_NEW_LINE_PLACE_COMMA_BEFORE_LIST_ITEMS;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = Properties.FormattingTooltips.VALUE_LISTS_PLACE_EACH_ROW_ON_NEW_LINE_PLACE_COMMA_AFTER_LIST_ITEMS;
        }

        /// <summary>
        /// Loads only the ListType.MultiRowValues entry, keeping the same detach, assign, reattach
        /// and notify order as the other panels.
        /// </summary>
        public override void FetchProfile(FormattingOptions fo)
        {
            DeAssignCommonEvents(null);

            FormattingOptions = fo;

            listsControl.Options = fo.ListOptions[ListType.MultiRowValues];

            AssignCommonEvents(null);

            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Writes the MultiRowValues entry back under the key that FetchProfile read.
        /// </summary>
        public override void StoreProfile(ref FormattingOptions fo)
        {
            base.StoreProfile(ref fo);

            fo.ListOptions.UpdateOptions(ListType.MultiRowValues, listsControl.Options);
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
        /// Creates and docks the single list control with resource defaults, which FetchProfile
        /// overwrites.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiRowValues));
            listsControl = new ListsControl();
            SuspendLayout();
            // 
            // listsControl
            // 
            listsControl.BackColor = Color.White;
            listsControl.Dock = DockStyle.Top;
            listsControl.HeaderText = "Multi row value lists";
            listsControl.Location = new Point(0, 0);
            listsControl.Name = "listsControl";
            listsControl.Options = (ListFormattingOptions)resources.GetObject("listsControl.Options");
            listsControl.Size = new Size(260, 178);
            listsControl.TabIndex = 229;
            // 
            // MultiRowValues
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(listsControl);
            Name = "MultiRowValues";
            Size = new Size(260, 182);
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Panel for WHERE IN value lists and their parentheses, bound to ListType.WhereInValues and
    /// ParenthesisTypes.WhereInValues.
    /// </summary>
    public class WhereInValues: RefactorSettingsPanel
    {
        /// <summary>
        /// Not created by InitializeComponent, so Dispose disposes it only if something else
        /// assigned it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Edits the ListType.WhereInValues entry.
        /// </summary>
        private ListsControl listsControl;
        /// <summary>
        /// Edits the ParenthesisTypes.WhereInValues entry.
        /// </summary>
        private ParenthesisContol parenthesisContol;

        public WhereInValues()
        {
            InitializeComponent();
            SetupTab();
        }

        protected override void SetToolTipsText()
        {
            listsControl.FormatLists.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_FROMAT_VALUE_LIST;
            listsControl.PlaceListOnNewLine.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_PLACE_VALUE_LIST_ON_NEW_LINE;
            listsControl.AlignWithKeyword.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_PLACE_VALUE_LIST_ALIGN_WITH_KEYWORD;
            listsControl.Indent.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_PLACE_VALUE_LIST_INDENT_X_SPACES_TABS;
            listsControl.PlaceEachItemOnANewLine.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_PLACE_EACH_VALUE_ON_SEPARATE_LINE;
            listsControl.PlaceCommaAfterEachItem.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_PLACE_EACH_VALUE_PLACE_COMMA_AFTER_VALUE;
            listsControl.PlaceCommaBeforeEachItem.ToolTipText = Properties.FormattingTooltips.DATA_STATEMENTS_WHERE_IN_PLACE_EACH_VALUE_PLACE_COMMA_BEFORE_VALUE;

        }

        /// <summary>
        /// Loads the WHERE IN list and parenthesis entries inside the event detach and reattach
        /// pair, then raises one settings-changed notification.
        /// </summary>
        public override void FetchProfile(FormattingOptions fo)
        {
            DeAssignCommonEvents(null);

            FormattingOptions = fo;

            listsControl.Options = fo.ListOptions[ListType.WhereInValues];

            // Uses Get, as Values does; the matching UpdateOptions call in StoreProfile must use
            // the same key.
            parenthesisContol.Options = fo.ParenthesisOptions.Get(ParenthesisTypes.WhereInValues);

            AssignCommonEvents(null);

            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Base entries first, then both WHERE IN entries, with the keys mirroring FetchProfile.
        /// </summary>
        public override void StoreProfile(ref FormattingOptions fo)
        {
            base.StoreProfile(ref fo);

            fo.ListOptions.UpdateOptions(ListType.WhereInValues, listsControl.Options);
            fo.ParenthesisOptions.UpdateOptions(ParenthesisTypes.WhereInValues, parenthesisContol.Options);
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
        /// Same two-control layout as Parameters and Values, with listsControl added last so that
        /// it docks above the parenthesis control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WhereInValues));
            listsControl = new ListsControl();
            parenthesisContol = new ParenthesisContol();
            SuspendLayout();
            // 
            // listsControl
            // 
            listsControl.BackColor = Color.White;
            listsControl.Dock = DockStyle.Top;
            listsControl.HeaderText = "WHERE IN value lists";
            listsControl.Location = new Point(0, 0);
            listsControl.Name = "listsControl";
            listsControl.Options = (ListFormattingOptions)resources.GetObject("listsControl.Options");
            listsControl.Size = new Size(330, 175);
            listsControl.TabIndex = 411;
            // 
            // parenthesisContol
            // 
            parenthesisContol.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            parenthesisContol.BackColor = Color.White;
            parenthesisContol.Dock = DockStyle.Top;
            parenthesisContol.HeaderText = "Parenthesis placement";
            parenthesisContol.Location = new Point(0, 175);
            parenthesisContol.Name = "parenthesisContol";
            parenthesisContol.Options = (ParenthesisTypeOptions)resources.GetObject("parenthesisContol.Options");
            parenthesisContol.ShowCodeOptions = false;
            parenthesisContol.ShowHeader = false;
            parenthesisContol.Size = new Size(330, 366);
            parenthesisContol.TabIndex = 412;
            // 
            // WhereInValues
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(parenthesisContol);
            Controls.Add(listsControl);
            Name = "WhereInValues";
            Size = new Size(330, 442);
            ResumeLayout(false);
        }
    }
}
