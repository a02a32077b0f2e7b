/*
 * Shows one shared dialog for editing the keyboard shortcuts of four commands (object search, text
 * search, extended properties editing, safe rename) and a telemetry switch, all held in
 * ApplicationOptions.Instance. On Load the controls are filled from the options, text box handlers
 * are attached, the current values are copied into temp fields, m_load is set, and only then are
 * check box handlers attached. Key presses become shortcut text; when a text box is validated or
 * its check box is ticked, CheckExistingShortcut asks SCCallback and a fixed list of edit
 * shortcuts whether the shortcut clashes, asks the user, and clears other boxes holding the same
 * text. OK copies m_publicOptions into the application options and raises ShortcutsChanged, Cancel
 * writes the temp copy back, and Import and Export read and write PublicOptions as XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.Controls;
using SelsaRen.Search.Options;
using SelsaRen.Search.Properties;
using SelsaRen.Common.Formatting.Helpers;
using DevExpress.XtraBars;

namespace SelsaRen.Search.Forms
{
    /// <summary>
    /// One instance is shared through Instance; the edited values live in
    /// ApplicationOptions.Instance, and the m_tmp fields hold the copy that Cancel restores.
    /// </summary>
    public class SearchOptionsForm : XtraForm
    {
        #region Fields

        /// <summary>
        /// Created on first access to Instance and returned on every later access.
        /// </summary>
        private static SearchOptionsForm s_optionsForm;

        /// <summary>
        /// Locking object
        /// </summary>
        private static object s_lockObj = new object();

        /// <summary>
        /// Load event indicator
        /// </summary>
        private bool m_load;

        /// <summary>
        /// Maps each text box Name to its Text as of the last LoadTempData call; only
        /// CheckRefactorShortcuts reads it.
        /// </summary>
        private Dictionary<string, string> m_allShortcuts = new Dictionary<string, string>();
        /// <summary>
        /// Object that OK assigns to ApplicationOptions.Instance.Public; on load it references the
        /// live Public object, and Import replaces it with the deserialized one.
        /// </summary>
        private PublicOptions m_publicOptions;

        /// <summary>
        /// Temp checkbox values
        /// </summary>
        private bool m_tmpChkExtended;

        /// <summary>
        /// Filled by SaveShortcutsToTemp during Load and written back by LoadShortcutsFromTemp on
        /// Cancel.
        /// </summary>
        private bool m_tmpChkObjectSearch;
        private bool m_tmpChkSmartRename;
        private bool m_tmpChkTextSearch;
        private bool m_tmpChkVisualDep;
        /// <summary>
        /// The visual-dep values have no control on this form and are only carried from the
        /// snapshot back into the options.
        /// </summary>
        private bool m_tmpTelemetryOn;

        /// <summary>
        /// Temp textbox values
        /// </summary>
        private string m_tmpTxtExtended;

        /// <summary>
        /// Letter fields pair with the check fields above, one pair per option in
        /// ShortcutOptionsPublic.
        /// </summary>
        private string m_tmpTxtObject;
        private string m_tmpTxtRename;
        private string m_tmpTxtText;
        private string m_tmpTxtVisual;
        /// <summary>
        /// Text a box held when it gained focus; compared on Validated and by
        /// CheckWinShortcutsCheck, and reset to empty after every validation.
        /// </summary>
        private string m_oldValue = string.Empty;

        /// <summary>
        /// Given shortcut text, a non-empty result means it is already in use. While this is null,
        /// CheckExistingShortcut returns false, so ticking any shortcut check box after load
        /// unticks it again.
        /// </summary>
        public Func<string, string> SCCallback;

        /// <summary>
        /// Holds components such as the bar manager; disposed in Dispose.
        /// </summary>
        private IContainer components;
        private LayoutControl tlpMain;
        private LayoutControlGroup layoutControlGroup1;
        private CheckEdit chkTextSearch;
        private CheckEdit chkObjectSearch;
        private TextEdit txtObjectSearch;
        private TextEdit txtTextSearch;
        private CheckEdit chkExtended;
        private TextEdit txtExtended;
        private CheckEdit chkSafeRename;
        private TextEdit txtSafeRename;
        private SimpleButton btnDefaults;
        private SimpleButton btnImport;
        private SimpleButton btnExport;
        private SimpleButton btnSave;
        private SimpleButton btnCancel;
        private SimpleLabelItem lblShortcutsHeaderText;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem3;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem4;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem6;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlItem layoutControlItem13;
        private EmptySpaceItem emptySpaceItem9;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem15;
        private EmptySpaceItem emptySpaceItem10;
        private BarManager barManagerContextMenu;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem8;
        private EmptySpaceItem emptySpaceItem11;
        /// <summary>
        /// Its option object is set in the constructor, after InitializeComponent has left it null.
        /// </summary>
        private TelemetryOptions telemetryOptions1;
        private LayoutControlItem layoutControlItem5;
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because it creates the controls and sets the
        /// telemetry control's option object to null.
        /// </summary>
        public SearchOptionsForm()
        {
            InitializeComponent();
            telemetryOptions1.TelemetryOption = ApplicationOptions.Instance;
            base.Icon = Resources.Search;
            base.ShowIcon = true;

            // Stops users from rearranging the layout items at run time.
            tlpMain.AllowCustomization = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazily creates the shared form using double-checked locking.
        /// </summary>
        public static SearchOptionsForm Instance
        {
            get
            {
                // Skips the lock on every call after the form exists.
                if (s_optionsForm == null)
                {
                    // Make the whole operation thread safe.
                    lock (s_lockObj)
                    {
                        // Checked again under the lock, because another thread may have created
                        // the form while this one waited.
                        if (s_optionsForm == null)
                        {
                            s_optionsForm = new SearchOptionsForm();
                        }
                    }
                }
                return s_optionsForm;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Save shortcut for search and visual edit
        /// </summary>
        /// <param name="save"></param>
        public void SaveShortcuts(bool save)
        {
            #region Save shortcut settings

            //Object Search
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter = txtObjectSearch.Text;
            // Each text box and check box is copied into its matching ShortcutOptionsPublic letter
            // and check property.
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchCheck = chkObjectSearch.Checked;

            //Text Search
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchLetter = txtTextSearch.Text;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchCheck = chkTextSearch.Checked;

            //Smart Rename
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameLetter = txtSafeRename.Text;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameCheck = chkSafeRename.Checked;

            //Visual Edit Extended Properties
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedLetter = txtExtended.Text;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedCheck = chkExtended.Checked;

            // The telemetry value is read through the telemetry control's option object, which the
            // constructor set to ApplicationOptions.Instance.
            ApplicationOptions.Instance.TelemetryOn = telemetryOptions1.TelemetryOption.TelemetryOn;

            #endregion Save shortcut settings

            // With false, as Export passes, the values change only in memory and nothing is
            // written by Save.
            if (save)
            {
                ApplicationOptions.Instance.Save();
            }
        }

        /// <summary>
        /// Returns the helper painter so the form border is drawn with the form's icon.
        /// </summary>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            return new FormPainterIconHelper(this, LookAndFeel);
        }
        
        /// <summary>
        /// Escape closes the form directly; unlike the Cancel button it does not call
        /// LoadShortcutsFromTemp first.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData == Keys.Escape))
            {
                this.Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Writes profile as XML of the given type to path, creating the file or truncating an
        /// existing one.
        /// </summary>
        internal static void ExportOptions(object profile, Type type, string path)
        {
            FileStream fs = new FileStream(path, FileMode.Create);
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // its default xsi and xsd namespace declarations.
                ns.Add(string.Empty, string.Empty);

                XmlSerializer ser = new XmlSerializer(type);
                ser.Serialize(fs, profile, ns);
            }
            finally
            {
                // The stream is closed even when serialization throws, in which case the file may
                // hold only part of the XML.
                fs.Close();
            }
        }

        /// <summary>
        /// Returns null when the file cannot be opened; errors while deserializing propagate to the
        /// caller.
        /// </summary>
        internal static object ImportProfile(Type type, string path)
        {
            FileStream fs;
            try
            {
                fs = new FileStream(path, FileMode.Open);
            }
            catch
            {
                return null;
            }
            
            try
            {
                XmlSerializer ser = new XmlSerializer(type);
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs make the reader throw, and a null resolver means no external resources are
                // loaded while parsing.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(fs, settings))
                {
                    return ser.Deserialize(reader);
                }
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Saved pressed keys value to current textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allTextBoxes_KeyDown(object sender, KeyEventArgs
                e)
        {
            // Builds shortcut text from the pressed key only when Ctrl, Shift or Alt is held; a
            // plain key clears the box.
            TextEdit txtbox = sender as TextEdit;
            if (txtbox != null)
            {
                if (e.Control || e.Shift || e.Alt)
                {
                    HotKey hk = new HotKey();
                    hk.Ctrl = e.Control;
                    hk.Alt = e.Alt;
                    hk.Shift = e.Shift;
                    hk.Key = e.KeyCode;

                    txtbox.Text = hk.ToString();
                }
                else
                    txtbox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clear text from textbox for trigered event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allTextBoxes_TextChanged(object sender, EventArgs
                e)
        {
            // Strips stray characters typed into a box so that only text set by the KeyDown
            // handler survives.
            TextEdit txtbox = sender as TextEdit;
            if (txtbox == null)
                return;

            // Each removal sets Text, which raises TextChanged again, so it repeats until the text
            // is empty or starts with a modifier name; for example "ab" becomes "b" and then
            // empty.
            if (!txtbox.Text.StartsWith("Shift") && !txtbox.Text.StartsWith("Ctrl") && !txtbox.Text.StartsWith("Alt") && txtbox.Text.Length !=0 )
            {
                txtbox.Text = txtbox.Text.Remove(0, 1);
            }
        }
        
        /// <summary>
        /// Records the starting value so Validated can tell whether the user changed it.
        /// </summary>
        private void AllTextBoxesEnter(object sender, EventArgs e)
        {
            TextEdit txt = sender as TextEdit;
            if (txt != null)
            {
                m_oldValue = txt.Text;
            }
        }

        /// <summary>
        /// After load, a changed value is checked for conflicts and its check box is set from the
        /// result.
        /// </summary>
        private void AllTxtBoxesValidated(object sender, EventArgs e)
        {
            TextEdit txt = sender as TextEdit;
            if(txt == null)
                return;

            // Before Load finishes, m_load is false and no conflict check runs.
            if (m_load && (txt.Text != m_oldValue))
            {
                // Matches on the designer Name of each control, so renaming a text box stops its
                // checks without any error.
                switch (txt.Name)
                {
                    case "txtObjectSearch":
                        // A value equal to the stored option is not checked again.
                        if(txt.Text != ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter)
                            chkObjectSearch.Checked = CheckExistingShortcut(chkObjectSearch.Checked, txtObjectSearch);
                        break;
                    case "txtSafeRename":
                        if (txt.Text != ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameLetter)
                            chkSafeRename.Checked = CheckExistingShortcut(chkSafeRename.Checked,
                                                                            txtSafeRename);
                        break;
                    case "txtTextSearch":
                        if (txt.Text != ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchLetter)
                            chkTextSearch.Checked = CheckExistingShortcut(chkTextSearch.Checked,
                                                                        txtTextSearch);
                        break;
                    case "txtExtended":
                        if (txtExtended.Text != ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedLetter)
                            chkExtended.Checked = CheckExistingShortcut(chkExtended.Checked,
                                                                        txtExtended);
                        break;
                }
            }
            m_oldValue = string.Empty;
            // ShortcutsChanged is raised after every validation, whether or not the text changed.
            OnShortcutsChanged();
        }

        /// <summary>
        /// Assign all common events to text boxes
        /// </summary>
        private void AssignCommonEvents(Control sender)
        {
            try
            {
                Control control = this;
                if (sender != null)
                    control = sender;

                foreach (Control textbox in control.Controls)
                {
                    TextEdit box = textbox as TextEdit;
                    if (box != null)
                    {
                        box.Enter += AllTextBoxesEnter;
                        box.TextChanged += allTextBoxes_TextChanged;
                        box.KeyDown += allTextBoxes_KeyDown;
                        box.Validated += AllTxtBoxesValidated;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown to the caller.
                SearchLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Close options form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Restores the values read at load, which undoes any copy into the options that Export
            // made through SaveShortcuts(false).
            LoadShortcutsFromTemp();
            Close();
        }

        private void buttonDefaults_Click(object sender, EventArgs e)
        {
            // Only the controls change; ticking each box after load runs its conflict check
            // through OnCheckedChanged.
            LoadDefaults();
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (new WaitingOperation(this))
            {
                using (var dialogExport = new SaveFileDialog())
                {
                    dialogExport.InitialDirectory = Helper.SettingsFolder;
                    dialogExport.ShowHelp = true;
                    dialogExport.HelpRequest += export_HelpRequest;
                    dialogExport.Filter = "XML files|*.xml";
                    dialogExport.Title = "Save as";
                    
                    if (dialogExport.ShowDialog(this) == DialogResult.OK)
                    {
                        try
                        {
                            // Copies the current controls into ApplicationOptions.Instance.Public
                            // first, so the file matches what the dialog shows.
                            SaveShortcuts(false);
                            ExportOptions(ApplicationOptions.Instance.Public, typeof(PublicOptions), dialogExport.FileName);
                        }
                        catch (Exception ex)
                        {
                            // Any failure is shown as a general export error and logged; the
                            // dialog stays open.
                            MetroMessage.Warning(null, GuiStrings.shortcutsExportGeneralErrorMessage,
                                                MessageBoxButtons.OK);
                            SearchLogger.Instance.Exception(ex);
                        }

                    }
                }
            }
        }
        
        /// <summary>
        /// Reads a PublicOptions XML file and shows it in the controls; the options themselves
        /// change only when OK is pressed.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            using (var dialogOpen = new OpenFileDialog())
            {
                dialogOpen.InitialDirectory = Helper.SettingsFolder;
                dialogOpen.ShowHelp = true;
                dialogOpen.HelpRequest += import_HelpRequest;
                dialogOpen.Filter = "XML files|*.xml";
              
                if (dialogOpen.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // The file is checked before reading, because ImportProfile returns null
                        // rather than throwing when it cannot open the file.
                        if (File.Exists(dialogOpen.FileName))
                        {
                            // A null or mismatched result makes the cast or UpdateOptionsUI throw,
                            // which the catch below reports as an invalid settings file.
                            m_publicOptions = (PublicOptions) ImportProfile(typeof (PublicOptions),
                                                                            dialogOpen.FileName);
                            UpdateOptionsUI(m_publicOptions);
                        }
                        else
                        {
                            MetroMessage.Warning(null,
                                                GuiStrings.shortcutsImportFileDoesnotExist,
                                                MessageBoxButtons.OK);
                        }
                    }
                    catch (Exception ex)
                    {
                        MetroMessage.Warning(null,
                                             GuiStrings.shortcutsImportInvalidSettingsFile,
                                             MessageBoxButtons.OK);
                        SearchLogger.Instance.Exception(ex);
                        return;
                    }
                }
            }
        }
        
        /// <summary>
        /// Without an import, m_publicOptions is the same Public object set during load, so the
        /// assignment keeps it and the event still fires.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (m_publicOptions != null)
            {
                ApplicationOptions.Instance.Public = m_publicOptions;
                OnShortcutsChanged();
                // Rebuilds the shortcut map and clears any text box whose text ends in a digit;
                // the returned map is discarded here.
                LoadTempData();
            }
            Close();
        }

        /// <summary>
        /// Clear every other text box that holds the same shortcut
        /// </summary>
        /// <param name="editBox"></param>
        private void ChangeDuplicateShortcut(TextEdit editBox)
        {
            // Compares exact text and skips the box being edited by Name; clearing a box raises
            // its TextChanged handler.
            foreach (BaseEdit control in GetControls(tlpMain))
            {
                if (control is TextEdit && (((TextEdit) control).Text == editBox.Text) &&
                    (((TextEdit) control).Name != editBox.Name))
                {
                    ((TextEdit) control).Text = "";
                }
            }

        }

        /// <summary>
        /// Check for existing shortcut 
        /// </summary>
        /// <param name="check"></param>
        /// <param name="editBox"></param>
        /// <returns></returns>
        private bool CheckExistingShortcut(bool check, TextEdit editBox)
        {
            // Without a callback no shortcut is accepted, so callers untick the box.
            if (SCCallback == null)
                return false;

            //Check for Shift key, a shortcut with Shift only is rejected
            if (!CheckShiftKeyShortcut(editBox.Text))
                return false;

            // An empty box, an unticked box or a call before load falls through to the end and
            // returns false, leaving its check box unticked.
            if (check && editBox.Text.Length > 0 && m_load)
            {
                // A clash is either a non-empty callback result or one of the six standard edit
                // shortcuts newly entered in this box.
                if (SCCallback(editBox.Text).Length > 0 || CheckWinShortcutsCheck(editBox))
                {
                    // Answering No rejects the shortcut and unticks the box; answering Yes keeps
                    // it and clears every other box with the same text.
                    if (DialogResult.No ==
                        MetroMessage.Question(null, StringUtility.Format(GuiStrings.SHORTCUTS_WARNING, editBox.Text), MessageBoxButtons.YesNo))
                        return false;

                    ChangeDuplicateShortcut(editBox);
                    m_allShortcuts = LoadTempData();
                }
                // Returns true even when no clash was found, so the check box stays ticked.
                return true;
            }

            // The map is rebuilt even when the shortcut is rejected, so it matches the boxes as
            // they now stand.
            m_allShortcuts = LoadTempData();
            return false;
        }
        
        /// <summary>
        /// True when any box in the last built map, including this one, holds the same text.
        /// </summary>
        private bool CheckRefactorShortcuts(TextEdit editBox)
        {
            return m_allShortcuts.ContainsValue(editBox.Text);
        }

        /// <summary>
        /// Shift without Ctrl or Alt is refused with a warning; "Shift+F" fails, "Ctrl+Shift+F"
        /// passes, and empty text passes.
        /// </summary>
        private bool CheckShiftKeyShortcut(string shortcut)
        {
            if (shortcut.Contains("Shift") && !shortcut.Contains("Alt") && !shortcut.Contains("Ctrl"))
            {
                MetroMessage.Warning(null,GuiStrings.shortcutWrongCombination, MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Case-insensitive match against six fixed Ctrl shortcuts; it counts only when the text
        /// differs from the value held when the box gained focus.
        /// </summary>
        private bool CheckWinShortcutsCheck(TextEdit editBox)
        {
                if (String.Compare("Ctrl+C", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare("Ctrl+X", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare("Ctrl+V", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare("Ctrl+A", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare("Ctrl+Z", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare("Ctrl+Y", editBox.Text, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (editBox.Text != m_oldValue)
                    {
                        return true;
                    }
                }
            return false;
        }

        /// <summary>
        /// Order matters: controls are filled before text box handlers are attached, the snapshot
        /// comes next, m_load turns conflict checks on, and check box handlers are attached last so
        /// filling Checked does not trigger them.
        /// </summary>
        private void CompleteOptionsForm_Load(object sender, EventArgs e)
        {
            UpdateControlsBasedOnAppSettings();
            AssignCommonEvents(tlpMain);
            SaveShortcutsToTemp();
            m_load = true;
            HookCheckboxesEvent();
        }

        /// <summary>
        /// Deassign all common events from text boxes
        /// </summary>
        private void DeassignCommonEvents(LayoutControl sender)
        {
            try
            {
                Control control = this;
                if (sender != null)
                    control = sender;

                foreach (Control textbox in control.Controls)
                {
                    TextEdit box = textbox as TextEdit;
                    if (box != null)
                    {
                        box.Enter -= AllTextBoxesEnter;
                        box.TextChanged -= allTextBoxes_TextChanged;
                        box.KeyDown -= allTextBoxes_KeyDown;
                        box.Validated -= AllTxtBoxesValidated;
                    }
                }
            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                throw;
            }
        }


        /// <summary>
        /// Text shown when the help button of the export dialog is pressed.
        /// </summary>
        private void export_HelpRequest(object sender, EventArgs e)
        {
            MetroMessage.Info(this, "Save options to XML file.");
        }

        /// <summary>
        /// Returns the direct BaseEdit children of the layout, which include both check boxes and
        /// text boxes; callers narrow them to TextEdit when needed.
        /// </summary>
        private static IEnumerable<BaseEdit> GetControls(LayoutControl form)
        {
            List<BaseEdit> controls = new List<BaseEdit>();
            foreach (Control control in form.Controls)
            {
                if (control is BaseEdit)
                {
                    controls.Add(control as BaseEdit);
                }
            }
            return controls;
        }
        
        /// <summary>
        /// Attached only at the end of Load, after the check boxes have received their starting
        /// values.
        /// </summary>
        private void HookCheckboxesEvent()
        {
            chkExtended.CheckedChanged += OnCheckedChanged;
            chkObjectSearch.CheckedChanged += OnCheckedChanged;
            chkSafeRename.CheckedChanged += OnCheckedChanged;
            chkTextSearch.CheckedChanged += OnCheckedChanged;
        }

        private void import_HelpRequest(object sender, EventArgs e)
        {
            MetroMessage.Info(this, "Select XML file to import options.");
        }
        
        /// <summary>
        /// Fills the four boxes from resource defaults, ticks every box and turns telemetry on;
        /// nothing is stored until OK or Export.
        /// </summary>
        private void LoadDefaults()
        {
            txtObjectSearch.Text = Resources.OBJECT_SEARCH_DEFAULT_SHORTCUT;
            txtTextSearch.Text = Resources.TEXT_SEARCH_DEFAULT_SHORTCUT;
            txtSafeRename.Text = Resources.SMART_RENAME_DEFAULT_SHORTCUT;
            txtExtended.Text = Resources.VISUAL_EDIT_EXTENDED_SHORTCUT;
            chkObjectSearch.Checked = true;
            chkTextSearch.Checked = true;
            chkSafeRename.Checked = true;
            chkExtended.Checked = true;
            telemetryOptions1.TelemetryOption.TelemetryOn = true;
        }

        /// <summary>
        /// Writes every snapshot field back into the application options, including the visual-dep
        /// pair that this form never shows.
        /// </summary>
        private void LoadShortcutsFromTemp()
        {
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter = m_tmpTxtObject;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchCheck = m_tmpChkObjectSearch;

            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchLetter = m_tmpTxtText;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchCheck = m_tmpChkTextSearch;

            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameLetter = m_tmpTxtRename;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameCheck = m_tmpChkSmartRename;

            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.VisualDepLetter = m_tmpTxtVisual;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.VisualDepCheck = m_tmpChkVisualDep;
            
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedLetter = m_tmpTxtExtended;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedCheck = m_tmpChkExtended;

            ApplicationOptions.Instance.TelemetryOn = m_tmpTelemetryOn;
        }

        /// <summary>
        /// Rebuilds the Name-to-Text map of the text boxes and clears any box whose text ends in a
        /// digit.
        /// </summary>
        private Dictionary<string, string> LoadTempData()
        {
            Dictionary<string, string> shortcuts = new Dictionary<string, string>();
            IEnumerable<BaseEdit> controlList = GetControls(tlpMain);
            Regex regEx = new Regex(@"\d$");

            //fill shorcutcs for all controls
            foreach (TextEdit control in controlList.OfType<TextEdit>())
            {
                    // The pattern matches a digit at the end, so "Ctrl+1" is cleared and gets its
                    // own warning while "Ctrl+F" is kept.
                    if (regEx.IsMatch(control.Text))
                    {
                        control.Text = string.Empty;
                        MetroMessage.Warning(null, Resources.ERROR_DIGIT_SHORTCUT, MessageBoxButtons.OK);
                    }
                // Keyed by control Name; a second control with the same Name would make Add throw.
                shortcuts.Add(control.Name, control.Text);
            }
            return shortcuts;
        }

        /// <summary>
        /// Runs the conflict check only when a box becomes ticked; unticking needs no check.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            CheckEdit checkbox = sender as CheckEdit;
            if(checkbox == null)
                return;

            // Writing false back raises CheckedChanged again, but that call returns early because
            // the box is now unticked.
            if (m_load && checkbox.Checked)
            {
                switch (checkbox.Name)
                {
                    case "chkObjectSearch":
                        chkObjectSearch.Checked = CheckExistingShortcut(true, txtObjectSearch);
                        break;
                    case "chkSafeRename":
                        chkSafeRename.Checked = CheckExistingShortcut(true, txtSafeRename);
                        break;
                    case "chkTextSearch":
                        chkTextSearch.Checked = CheckExistingShortcut(true, txtTextSearch);
                        break;
                    case "chkExtended":
                        chkExtended.Checked = CheckExistingShortcut(true, txtExtended);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Raised with this form after each text box validation and when OK is pressed.
        /// </summary>
        public event Action<SearchOptionsForm> ShortcutsChanged;

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void OnShortcutsChanged()
        {
            if (ShortcutsChanged != null)
                ShortcutsChanged(this);
        }

        /// <summary>
        /// Get temp shortcuts for search and refactor
        /// </summary>
        private void SaveShortcutsToTemp()
        {
            //Object Search
            m_tmpTxtObject = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter;
            // Each letter and check value is read from ShortcutOptionsPublic into its m_tmp field,
            // so Cancel can restore them.
            m_tmpChkObjectSearch = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchCheck;

            //Text Search
            m_tmpTxtText = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchLetter;
            m_tmpChkTextSearch = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchCheck;

            //Smart Rename
            m_tmpTxtRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameLetter;
            m_tmpChkSmartRename = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameCheck;

            //Visual Edit
            m_tmpTxtVisual = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.VisualDepLetter;
            m_tmpChkVisualDep = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.VisualDepCheck;

            //Edit Extendend properties
            m_tmpTxtExtended = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedLetter;
            m_tmpChkExtended = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedCheck;

            //Telemetry
            m_tmpTelemetryOn = ApplicationOptions.Instance.TelemetryOn;
        }

        /// <summary>
        /// Detaches the text box handlers attached during Load.
        /// </summary>
        private void SearchOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DeassignCommonEvents(tlpMain);
        }

        /// <summary>
        /// Opens the help link; if starting it fails, the exception is shown in a message.
        /// </summary>
        private void SearchOptionsForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // The exception is shown to the user.
                System.Diagnostics.Process.Start(HelpLinks.HELP_OPTIONS_FORM);
            }
            catch (Exception exc)
            {
                MetroMessage.Exception(this, exc);
            }
        }

        /// <summary>
        /// Update controls at options form based on application options
        /// </summary>
        private void UpdateControlsBasedOnAppSettings()
        {
            //Object Search
            txtObjectSearch.Text = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter;
            chkObjectSearch.Checked = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchCheck;

            //Text Search
            txtTextSearch.Text = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchLetter;
            chkTextSearch.Checked = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.TextSearchCheck;

            //Smart Rename
            txtSafeRename.Text = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameLetter;
            chkSafeRename.Checked = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.SmartRenameCheck;

            //Visual Edit Extended props
            txtExtended.Text = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedLetter;
            // After these pairs, m_publicOptions is pointed at the live Public object and the
            // shortcut map is rebuilt from the filled boxes.
            chkExtended.Checked = ApplicationOptions.Instance.Public.ShortcutOptionsPublic.EditExtendedCheck;

            //Telemetry
            telemetryOptions1.TelemetryOption.TelemetryOn = ApplicationOptions.Instance.TelemetryOn;
            
            //App options
            m_publicOptions = ApplicationOptions.Instance.Public;

            //fill shorcutcs for all controls
            m_allShortcuts = LoadTempData();
        }

        /// <summary>
        /// Setting Checked after load runs OnCheckedChanged, so imported shortcuts go through the
        /// same conflict checks.
        /// </summary>
        private void UpdateOptionsUI(PublicOptions pbOptions)
        {
            //Object Search
            txtObjectSearch.Text = pbOptions.ShortcutOptionsPublic.ObjectSearchLetter;
            // Telemetry further down is taken from ApplicationOptions.Instance, not from the
            // imported object.
            chkObjectSearch.Checked = pbOptions.ShortcutOptionsPublic.ObjectSearchCheck;

            //Text Search
            txtTextSearch.Text = pbOptions.ShortcutOptionsPublic.TextSearchLetter;
            chkTextSearch.Checked = pbOptions.ShortcutOptionsPublic.TextSearchCheck;

            //Smart Rename
            txtSafeRename.Text = pbOptions.ShortcutOptionsPublic.SmartRenameLetter;
            chkSafeRename.Checked = pbOptions.ShortcutOptionsPublic.SmartRenameCheck;

            //Visual Edit Extended props
            txtExtended.Text = pbOptions.ShortcutOptionsPublic.EditExtendedLetter;
            chkExtended.Checked = pbOptions.ShortcutOptionsPublic.EditExtendedCheck;

            //Telemetry
            telemetryOptions1.TelemetryOption.TelemetryOn = ApplicationOptions.Instance.TelemetryOn;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer components before the base form.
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
        /// Designer layout code; the control Names set here are the ones matched by the switch
        /// statements, and it attaches the button, Load, FormClosing and help handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SearchOptionsForm));
            tlpMain = new LayoutControl();
            chkTextSearch = new CheckEdit();
            chkObjectSearch = new CheckEdit();
            txtObjectSearch = new TextEdit();
            txtTextSearch = new TextEdit();
            chkExtended = new CheckEdit();
            txtExtended = new TextEdit();
            chkSafeRename = new CheckEdit();
            txtSafeRename = new TextEdit();
            btnDefaults = new SimpleButton();
            btnImport = new SimpleButton();
            btnExport = new SimpleButton();
            btnSave = new SimpleButton();
            btnCancel = new SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            lblShortcutsHeaderText = new SimpleLabelItem();
            emptySpaceItem2 = new EmptySpaceItem();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            emptySpaceItem3 = new EmptySpaceItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            emptySpaceItem4 = new EmptySpaceItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlItem9 = new LayoutControlItem();
            layoutControlItem10 = new LayoutControlItem();
            emptySpaceItem7 = new EmptySpaceItem();
            emptySpaceItem6 = new EmptySpaceItem();
            layoutControlItem11 = new LayoutControlItem();
            layoutControlItem12 = new LayoutControlItem();
            layoutControlItem13 = new LayoutControlItem();
            emptySpaceItem9 = new EmptySpaceItem();
            layoutControlItem14 = new LayoutControlItem();
            layoutControlItem15 = new LayoutControlItem();
            emptySpaceItem10 = new EmptySpaceItem();
            emptySpaceItem1 = new EmptySpaceItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem8 = new EmptySpaceItem();
            emptySpaceItem11 = new EmptySpaceItem();
            barManagerContextMenu = new BarManager(components);
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            telemetryOptions1 = new TelemetryOptions();
            layoutControlItem5 = new LayoutControlItem();
            ((ISupportInitialize)tlpMain).BeginInit();
            tlpMain.SuspendLayout();
            ((ISupportInitialize)chkTextSearch.Properties).BeginInit();
            ((ISupportInitialize)chkObjectSearch.Properties).BeginInit();
            ((ISupportInitialize)txtObjectSearch.Properties).BeginInit();
            ((ISupportInitialize)txtTextSearch.Properties).BeginInit();
            ((ISupportInitialize)chkExtended.Properties).BeginInit();
            ((ISupportInitialize)txtExtended.Properties).BeginInit();
            ((ISupportInitialize)chkSafeRename.Properties).BeginInit();
            ((ISupportInitialize)txtSafeRename.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)lblShortcutsHeaderText).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)emptySpaceItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem10).BeginInit();
            ((ISupportInitialize)emptySpaceItem7).BeginInit();
            ((ISupportInitialize)emptySpaceItem6).BeginInit();
            ((ISupportInitialize)layoutControlItem11).BeginInit();
            ((ISupportInitialize)layoutControlItem12).BeginInit();
            ((ISupportInitialize)layoutControlItem13).BeginInit();
            ((ISupportInitialize)emptySpaceItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem14).BeginInit();
            ((ISupportInitialize)layoutControlItem15).BeginInit();
            ((ISupportInitialize)emptySpaceItem10).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem8).BeginInit();
            ((ISupportInitialize)emptySpaceItem11).BeginInit();
            ((ISupportInitialize)barManagerContextMenu).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            SuspendLayout();
            // 
            // tlpMain
            // 
            tlpMain.Controls.Add(telemetryOptions1);
            tlpMain.Controls.Add(chkTextSearch);
            tlpMain.Controls.Add(chkObjectSearch);
            tlpMain.Controls.Add(txtObjectSearch);
            tlpMain.Controls.Add(txtTextSearch);
            tlpMain.Controls.Add(chkExtended);
            tlpMain.Controls.Add(txtExtended);
            tlpMain.Controls.Add(chkSafeRename);
            tlpMain.Controls.Add(txtSafeRename);
            tlpMain.Controls.Add(btnDefaults);
            tlpMain.Controls.Add(btnImport);
            tlpMain.Controls.Add(btnExport);
            tlpMain.Controls.Add(btnSave);
            tlpMain.Controls.Add(btnCancel);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new Point(0, 0);
            tlpMain.Name = "tlpMain";
            tlpMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(761, 277, 650, 400);
            tlpMain.OptionsView.UseParentAutoScaleFactor = true;
            tlpMain.Root = layoutControlGroup1;
            tlpMain.Size = new Size(706, 525);
            tlpMain.TabIndex = 0;
            tlpMain.Text = "layoutControl1";
            // 
            // chkTextSearch
            // 
            chkTextSearch.Location = new Point(30, 67);
            chkTextSearch.MinimumSize = new Size(79, 0);
            chkTextSearch.Name = "chkTextSearch";
            chkTextSearch.Properties.Caption = "Text search";
            chkTextSearch.Size = new Size(80, 20);
            chkTextSearch.StyleController = tlpMain;
            chkTextSearch.TabIndex = 6;
            // 
            // chkObjectSearch
            // 
            chkObjectSearch.Location = new Point(30, 43);
            chkObjectSearch.MinimumSize = new Size(89, 0);
            chkObjectSearch.Name = "chkObjectSearch";
            chkObjectSearch.Properties.Caption = "Object search";
            chkObjectSearch.Size = new Size(90, 20);
            chkObjectSearch.StyleController = tlpMain;
            chkObjectSearch.TabIndex = 4;
            // 
            // txtObjectSearch
            // 
            txtObjectSearch.Location = new Point(190, 43);
            txtObjectSearch.MinimumSize = new Size(100, 0);
            txtObjectSearch.Name = "txtObjectSearch";
            txtObjectSearch.Size = new Size(110, 20);
            txtObjectSearch.StyleController = tlpMain;
            txtObjectSearch.TabIndex = 5;
            // 
            // txtTextSearch
            // 
            txtTextSearch.Location = new Point(190, 67);
            txtTextSearch.MinimumSize = new Size(100, 0);
            txtTextSearch.Name = "txtTextSearch";
            txtTextSearch.Size = new Size(110, 20);
            txtTextSearch.StyleController = tlpMain;
            txtTextSearch.TabIndex = 7;
            // 
            // chkExtended
            // 
            chkExtended.Location = new Point(30, 91);
            chkExtended.MinimumSize = new Size(141, 0);
            chkExtended.Name = "chkExtended";
            chkExtended.Properties.Caption = "Edit extended properties";
            chkExtended.Size = new Size(142, 20);
            chkExtended.StyleController = tlpMain;
            chkExtended.TabIndex = 10;
            // 
            // txtExtended
            // 
            txtExtended.Location = new Point(190, 91);
            txtExtended.MinimumSize = new Size(100, 0);
            txtExtended.Name = "txtExtended";
            txtExtended.Size = new Size(110, 20);
            txtExtended.StyleController = tlpMain;
            txtExtended.TabIndex = 11;
            // 
            // chkSafeRename
            // 
            chkSafeRename.Location = new Point(30, 115);
            chkSafeRename.MinimumSize = new Size(83, 0);
            chkSafeRename.Name = "chkSafeRename";
            chkSafeRename.Properties.Caption = "Safe rename";
            chkSafeRename.Size = new Size(84, 20);
            chkSafeRename.StyleController = tlpMain;
            chkSafeRename.TabIndex = 12;
            // 
            // txtSafeRename
            // 
            txtSafeRename.Location = new Point(190, 115);
            txtSafeRename.MinimumSize = new Size(100, 0);
            txtSafeRename.Name = "txtSafeRename";
            txtSafeRename.Size = new Size(110, 20);
            txtSafeRename.StyleController = tlpMain;
            txtSafeRename.TabIndex = 13;
            // 
            // btnDefaults
            // 
            btnDefaults.Location = new Point(12, 491);
            btnDefaults.Name = "btnDefaults";
            btnDefaults.Size = new Size(76, 22);
            btnDefaults.StyleController = tlpMain;
            btnDefaults.TabIndex = 14;
            btnDefaults.Text = "&Defaults";
            btnDefaults.Click += buttonDefaults_Click;
            // 
            // btnImport
            // 
            btnImport.Location = new Point(98, 491);
            btnImport.Name = "btnImport";
            btnImport.Size = new Size(76, 22);
            btnImport.StyleController = tlpMain;
            btnImport.TabIndex = 15;
            btnImport.Text = "&Import...";
            btnImport.Click += buttonImport_Click;
            // 
            // btnExport
            // 
            btnExport.Location = new Point(184, 491);
            btnExport.Name = "btnExport";
            btnExport.Size = new Size(70, 22);
            btnExport.StyleController = tlpMain;
            btnExport.TabIndex = 16;
            btnExport.Text = "&Export...";
            btnExport.Click += buttonExport_Click;
            // 
            // btnSave
            // 
            btnSave.Location = new Point(538, 491);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(70, 22);
            btnSave.StyleController = tlpMain;
            btnSave.TabIndex = 17;
            btnSave.Text = "&OK";
            btnSave.Click += buttonOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new Point(618, 491);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(76, 22);
            btnCancel.StyleController = tlpMain;
            btnCancel.TabIndex = 18;
            btnCancel.Text = "&Cancel";
            btnCancel.Click += buttonCancel_Click;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[]
            {
                lblShortcutsHeaderText,
                emptySpaceItem2,
                layoutControlItem1,
                layoutControlItem2,
                emptySpaceItem3,
                layoutControlItem3,
                layoutControlItem4,
                emptySpaceItem4,
                layoutControlItem7,
                layoutControlItem8,
                layoutControlItem9,
                layoutControlItem10,
                emptySpaceItem7,
                emptySpaceItem6,
                layoutControlItem11,
                layoutControlItem12,
                layoutControlItem13,
                emptySpaceItem9,
                layoutControlItem14,
                layoutControlItem15,
                emptySpaceItem10,
                emptySpaceItem1,
                emptySpaceItem5,
                emptySpaceItem8,
                emptySpaceItem11,
                layoutControlItem5
            });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(706, 525);
            layoutControlGroup1.TextVisible = false;
            // 
            // lblShortcutsHeaderText
            // 
            lblShortcutsHeaderText.AllowHotTrack = false;
            lblShortcutsHeaderText.AppearanceItemCaption.Font = new Font("Tahoma", 12F);
            lblShortcutsHeaderText.AppearanceItemCaption.Options.UseFont = true;
            lblShortcutsHeaderText.Location = new Point(0, 0);
            lblShortcutsHeaderText.MinSize = new Size(50, 30);
            lblShortcutsHeaderText.Name = "lblShortcutsHeaderText";
            lblShortcutsHeaderText.Size = new Size(148, 31);
            lblShortcutsHeaderText.SizeConstraintsType = SizeConstraintsType.Custom;
            lblShortcutsHeaderText.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 10);
            lblShortcutsHeaderText.Text = "Shortcuts";
            lblShortcutsHeaderText.TextSize = new Size(66, 19);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(148, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(538, 31);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = chkObjectSearch;
            layoutControlItem1.Location = new Point(0, 31);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            layoutControlItem1.Size = new Size(112, 24);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = txtObjectSearch;
            layoutControlItem2.Location = new Point(178, 31);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(114, 24);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(292, 31);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(394, 24);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = chkTextSearch;
            layoutControlItem3.Location = new Point(0, 55);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            layoutControlItem3.Size = new Size(102, 24);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = txtTextSearch;
            layoutControlItem4.Location = new Point(178, 55);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(114, 24);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(292, 55);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(394, 24);
            emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = chkExtended;
            layoutControlItem7.Location = new Point(0, 79);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            layoutControlItem7.Size = new Size(164, 24);
            layoutControlItem7.TextSize = new Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = txtExtended;
            layoutControlItem8.Location = new Point(178, 79);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(114, 24);
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = chkSafeRename;
            layoutControlItem9.Location = new Point(0, 103);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            layoutControlItem9.Size = new Size(106, 24);
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = txtSafeRename;
            layoutControlItem10.Location = new Point(178, 103);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new Size(114, 24);
            layoutControlItem10.TextSize = new Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new Point(292, 103);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new Size(394, 24);
            emptySpaceItem7.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(292, 79);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(394, 24);
            emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = btnDefaults;
            layoutControlItem11.Location = new Point(0, 479);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Size = new Size(80, 26);
            layoutControlItem11.TextSize = new Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem12
            // 
            layoutControlItem12.Control = btnImport;
            layoutControlItem12.Location = new Point(80, 479);
            layoutControlItem12.Name = "layoutControlItem12";
            layoutControlItem12.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            layoutControlItem12.Size = new Size(86, 26);
            layoutControlItem12.TextSize = new Size(0, 0);
            layoutControlItem12.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            layoutControlItem13.Control = btnExport;
            layoutControlItem13.Location = new Point(166, 479);
            layoutControlItem13.Name = "layoutControlItem13";
            layoutControlItem13.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 2, 2, 2);
            layoutControlItem13.Size = new Size(80, 26);
            layoutControlItem13.TextSize = new Size(0, 0);
            layoutControlItem13.TextVisible = false;
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.AllowHotTrack = false;
            emptySpaceItem9.Location = new Point(246, 479);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new Size(280, 26);
            emptySpaceItem9.TextSize = new Size(0, 0);
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = btnSave;
            layoutControlItem14.Location = new Point(526, 479);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            layoutControlItem14.Size = new Size(80, 26);
            layoutControlItem14.TextSize = new Size(0, 0);
            layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            layoutControlItem15.Control = btnCancel;
            layoutControlItem15.Location = new Point(606, 479);
            layoutControlItem15.Name = "layoutControlItem15";
            layoutControlItem15.Size = new Size(80, 26);
            layoutControlItem15.TextSize = new Size(0, 0);
            layoutControlItem15.TextVisible = false;
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.AllowHotTrack = false;
            emptySpaceItem10.Location = new Point(343, 127);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new Size(343, 352);
            emptySpaceItem10.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(112, 31);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(66, 24);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new Point(102, 55);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new Size(76, 24);
            emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new Point(164, 79);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new Size(14, 24);
            emptySpaceItem8.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new Point(106, 103);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new Size(72, 24);
            emptySpaceItem11.TextSize = new Size(0, 0);
            // 
            // barManagerContextMenu
            // 
            barManagerContextMenu.DockControls.Add(barDockControlTop);
            barManagerContextMenu.DockControls.Add(barDockControlBottom);
            barManagerContextMenu.DockControls.Add(barDockControlLeft);
            barManagerContextMenu.DockControls.Add(barDockControlRight);
            barManagerContextMenu.Form = this;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManagerContextMenu;
            barDockControlTop.Size = new Size(706, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 525);
            barDockControlBottom.Manager = barManagerContextMenu;
            barDockControlBottom.Size = new Size(706, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManagerContextMenu;
            barDockControlLeft.Size = new Size(0, 525);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(706, 0);
            barDockControlRight.Manager = barManagerContextMenu;
            barDockControlRight.Size = new Size(0, 525);
            // 
            // telemetryOptions1
            // 
            telemetryOptions1.Location = new Point(8, 137);
            telemetryOptions1.Margin = new System.Windows.Forms.Padding(0);
            telemetryOptions1.Name = "telemetryOptions1";
            telemetryOptions1.Size = new Size(345, 352);
            telemetryOptions1.TabIndex = 19;
            telemetryOptions1.TelemetryOption = null;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = telemetryOptions1;
            layoutControlItem5.Location = new Point(0, 127);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(-2, 0, 0, 0);
            layoutControlItem5.Size = new Size(343, 352);
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // SearchOptionsForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(706, 525);
            Controls.Add(tlpMain);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            HelpButton = true;
            IconOptions.Icon = (Icon)resources.GetObject("SearchOptionsForm.IconOptions.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(340, 260);
            Name = "SearchOptionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Options";
            HelpButtonClicked += SearchOptionsForm_HelpButtonClicked;
            Load += CompleteOptionsForm_Load;
            FormClosing += SearchOptionsForm_FormClosing;
            ((ISupportInitialize)tlpMain).EndInit();
            tlpMain.ResumeLayout(false);
            ((ISupportInitialize)chkTextSearch.Properties).EndInit();
            ((ISupportInitialize)chkObjectSearch.Properties).EndInit();
            ((ISupportInitialize)txtObjectSearch.Properties).EndInit();
            ((ISupportInitialize)txtTextSearch.Properties).EndInit();
            ((ISupportInitialize)chkExtended.Properties).EndInit();
            ((ISupportInitialize)txtExtended.Properties).EndInit();
            ((ISupportInitialize)chkSafeRename.Properties).EndInit();
            ((ISupportInitialize)txtSafeRename.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)lblShortcutsHeaderText).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)emptySpaceItem7).EndInit();
            ((ISupportInitialize)emptySpaceItem6).EndInit();
            ((ISupportInitialize)layoutControlItem11).EndInit();
            ((ISupportInitialize)layoutControlItem12).EndInit();
            ((ISupportInitialize)layoutControlItem13).EndInit();
            ((ISupportInitialize)emptySpaceItem9).EndInit();
            ((ISupportInitialize)layoutControlItem14).EndInit();
            ((ISupportInitialize)layoutControlItem15).EndInit();
            ((ISupportInitialize)emptySpaceItem10).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem8).EndInit();
            ((ISupportInitialize)emptySpaceItem11).EndInit();
            ((ISupportInitialize)barManagerContextMenu).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
