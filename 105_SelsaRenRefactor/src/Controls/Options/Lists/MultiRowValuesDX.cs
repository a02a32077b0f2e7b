/*
 * Provides an options tab that edits the list-formatting settings stored under the
 * MultiRowValueList key of a FormattingOptions object, using a single ListsControlDX. The
 * constructor builds the control and then fills in its info tips, so SetToolTipsText depends on
 * listsControl already existing. LoadOptions first detaches the base tab's common event handlers
 * from the list control's first child. It then assigns the MultiRowValueList options, reattaches
 * the handlers and raises OnSettingsChanged once. SaveOptions writes the control's current Options
 * back under the same key, so a load followed by a save round-trips that one entry.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Refactor.Controls.Format;
using SelsaRen.Refactor.Properties;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Controls.Options.Lists
{
    /// <summary>
    /// Multi row values user control
    /// </summary>
    public class MultiRowValuesDX : OptionsTab
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The only child editor; event wiring goes through its first child, Controls[0], so it
        /// must have at least one child control or the indexer throws.
        /// </summary>
        private ListsControlDX listsControl;

        /// <summary>
        /// Gets the formatting options.
        /// </summary>
        /// <value> The formatting options.</value>
        private FormattingOptions FormattingOptions
        {
            get { return new FormattingOptions(); }
            set { }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiRowValuesDX"/> class.
        /// </summary>
        public MultiRowValuesDX()
        {
            // InitializeComponent must run first, because SetToolTipsText dereferences
            // listsControl and its info-tip members.
            InitializeComponent();

            //Initialize tool tip
            SetToolTipsText();
        }

        /// <summary>
        /// Load tool tip texts.
        /// </summary>
        protected void SetToolTipsText()
        {
            // Each info tip of the list control gets its text from the FormattingTooltips resource
            // class, one SetTooltip call per tip.
            listsControl.FormatListsInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_FORMAT_VALUE_LISTS);
            listsControl.PlaceListOnNewLineInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_PLACE_ROW_VALUES_ON_NEW_LINE);
            listsControl.AlignWithKeywordInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_PLACE_ROW_VALUES_ON_NEW_LINE_ALIGN_WITH_KEYWORD);
            listsControl.IndentInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_PLACE_ROW_VALUES_ON_NEW_LINE_INDENT_X_SPACES_TABS);
            listsControl.PlaceEachItemOnANewLineInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_PLACE_EACH_VALUE_ON_NEW_LINE);
            listsControl.PlaceCommaAfterEachItemInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_PLACE_EACH_ROW_ON_NEW_LINE_PLACE_COMMA_BEFORE_LIST_ITEMS);
            listsControl.PlaceCommaBeforeEachItemInfoTip.SetTooltip(null, FormattingTooltips.VALUE_LISTS_PLACE_EACH_ROW_ON_NEW_LINE_PLACE_COMMA_AFTER_LIST_ITEMS);
        }

        /// <summary>
        /// Loads options.
        /// </summary>
        /// <param name="fo">The Formatting options.</param>
        public void LoadOptions(FormattingOptions fo)
        {
            //Remove events
            DeAssignCommonEvents(listsControl.Controls[0]);

            //Load options
            FormattingOptions = fo;

            #region List options

            //List
            listsControl.Options = fo.ListOptions[Enums.ListType.MultiRowValueList];

            #endregion

            //Add events
            AssignCommonEvents(listsControl.Controls[0]);

            //On settings changed
            OnSettingsChanged(new System.EventArgs());
        }

        /// <summary>
        /// Saves options.
        /// </summary>
        /// <param name="fo">The Formatting options.</param>
        public void SaveOptions(ref FormattingOptions fo)
        {
            // fo is changed through its ListOptions and never reassigned, even though it is passed
            // by ref.
            fo.ListOptions.UpdateOptions(Enums.ListType.MultiRowValueList, listsControl.Options);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only if one was
            // created; base.Dispose runs in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The initial list options are read from the resource file under the key
        /// listsControl.Options. Layout is suspended so the property assignments lead to one layout
        /// pass at ResumeLayout. With AutoScaleMode.Dpi and a 96 DPI base, a 144 DPI screen scales
        /// the 276x229 list by 1.5.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiRowValuesDX));
            listsControl = new ListsControlDX();
            SuspendLayout();
            // 
            // listsControl
            // 
            listsControl.HeaderText = "Multi row value lists";
            listsControl.Location = new System.Drawing.Point(0, 0);
            listsControl.Margin = new Padding(0);
            listsControl.Name = "listsControl";
            listsControl.Options = (ListFormattingOptions)resources.GetObject("listsControl.Options");
            listsControl.Size = new System.Drawing.Size(276, 229);
            listsControl.TabIndex = 0;
            // 
            // MultiRowValuesDX
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(listsControl);
            Margin = new Padding(0);
            Name = "MultiRowValuesDX";
            Size = new System.Drawing.Size(289, 229);
            ResumeLayout(false);
        }
    }
}
