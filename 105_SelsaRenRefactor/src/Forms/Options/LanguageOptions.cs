/*
 * Edits the list of language templates used to wrap copied SQL text, on copies, so that nothing
 * reaches the stored settings until Save. RefreshLanguages binds the working collection to the
 * combo box. The combo's selection handler sets m_selectedLanguage and loads its fields into the
 * edit boxes through UpdateLangPropertiesInGui. The field handlers write edits back into that
 * working copy, except for the eight built-in names that isDefaultLanguage locks, and each edit
 * rebuilds the preview. New, Copy and Delete change only the working collection and then rebind.
 * Save rejects names that repeat when case is ignored, otherwise it replaces the stored
 * collection's contents; Set as default writes to the application options at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;

using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.Metro;
using SelsaRen.Refactor.Options;
using SelsaRen.Common.Formatting.UI;

namespace SelsaRen.Refactor.Forms.Options
{
    public partial class LanguageOptions : MetroForm
    {
        /// <summary>
        /// Guards the lazy creation of the single shared form instance in Instance.
        /// </summary>
        private static object s_lockObj = new object();
        private const string NEW_TEMPLATE_NAME = "NewTemplate";
        /// <summary>
        /// The one form instance handed out by Instance; once created it is kept for every later
        /// call.
        /// </summary>
        private static LanguageOptions s_languageOptions;
        /// <summary>
        /// The stored collection itself, taken by reference from the application options, so
        /// clearing and refilling it in BtnOkClick changes the stored settings directly.
        /// </summary>
        private readonly LanguageSettingsCollection m_languages;
        /// <summary>
        /// Holds the copies that the combo box and all edit handlers work on; Delete, New and Copy
        /// change only this list.
        /// </summary>
        private readonly LanguageSettingsCollection m_workingLanguages;
        /// <summary>
        /// Cleared by BtnOkClick when a duplicate name is found; FormClosing reads it to cancel the
        /// close and then sets it back to true.
        /// </summary>
        private bool m_canCloseOnOk = true;
        /// <summary>
        /// The template shown in the edit boxes, or null when nothing is selected; every field
        /// handler writes into this object.
        /// </summary>
        private LanguageSettings m_selectedLanguage;
        private List<LanguageComboItem> m_languagesCombo = new List<LanguageComboItem>();
        /// <summary>
        /// True while a handler puts a built-in template's value back into its box, so the
        /// TextChanged raised by that reset does not show the message again or loop.
        /// </summary>
        private bool isResetValue;
        /// <summary>
        /// Only compared against in BtnDeleteClick; it is never added to the working collection.
        /// </summary>
        private readonly LanguageSettings m_newLang = new LanguageSettings();

        /// <summary>
        /// Three lines joined by Environment.NewLine, with double- and single-quoted text, so the
        /// preview gives the line separator and quote escape settings something to act on.
        /// </summary>
        private readonly string m_exampleCode =
            StringUtility.Format("SELECT field1{0}FROM \"table\"{0}WHERE field2 = 'string'", Environment.NewLine);

        public LanguageOptions()
        {
            InitializeComponent();

            Icon = Properties.Resources.Icon;

            // Create a new collection of languages as working copy
            m_languages = ApplicationOptions.Instance.Public.LanguageColl;

            // The working collection holds copies of the stored LanguageSettings instances.
            // Only Save replaces the stored list, and it does so with new
            // LanguageSettings copies.
            m_workingLanguages = new LanguageSettingsCollection();
            // Each working item is a new LanguageSettings built from the stored one, so edits in
            // the dialog change these copies and not the stored objects.
            foreach (var lang in m_languages)
            {
                m_workingLanguages.Add(new LanguageSettings(lang));
            }

            // Nothing is selected until RefreshLanguages sets the combo index during Load.
            m_selectedLanguage = null;
            SetIcons();
        }

        /// <summary>
        /// Double-checked lock: the outer null test skips the lock once the form exists, and the
        /// inner test stops a second thread that waited on the lock from building another form.
        /// </summary>
        public static LanguageOptions Instance
        {
            get
            {
                if (s_languageOptions == null)
                    lock (s_lockObj)
                    {
                        if (s_languageOptions == null)
                            s_languageOptions = new LanguageOptions();
                    }

                return s_languageOptions;
            }
        }

        public bool Initialized { get; set; }

        public void Init()
        {
            Initialized = true;
        }

        protected override string GetFullHelpUrl()
        {
            return Properties.HelpLinks.HELP_COPY_SQL_CODE_AS;
        }

        private void RefreshLanguages()
        {
            // Detached while rebinding, because resetting the data source changes the combo text,
            // and the handler would otherwise rename the selected template to that text.
            cmbLanguageTemplates.TextChanged -= CmbLanguageTemplatesTextChanged;
            // Clearing the source first makes the combo drop its old item list before the new list
            // is bound.
            cmbLanguageTemplates.DataSource = null;
            m_languagesCombo = new List<LanguageComboItem>();
            // Stays 0 when no template matches DefaultLanguage, so the first template is then
            // selected; if several match, the last one wins.
            var index = 0;

            foreach (var el in m_workingLanguages)
            {
                var item = new LanguageComboItem(el);
                RefactorLogger.Instance.Info(item.ToString());
                m_languagesCombo.Add(item);

                if (el.Name == ApplicationOptions.Instance.Public.DefaultLanguage)
                {
                    index = m_languagesCombo.Count - 1;
                    // Set only when a match is found; it is never cleared here, and the selection
                    // handler corrects it when the selected item changes.
                    btnSetAsDefault.IsSelected = true;
                }
            }

            // Assign the combobox its datasource
            cmbLanguageTemplates.DataSource = m_languagesCombo;
            cmbLanguageTemplates.DisplayMember = "Name";
            cmbLanguageTemplates.ValueMember = "Language";

            // With an empty list no index is set, so m_selectedLanguage keeps whatever value it
            // had before.
            if (cmbLanguageTemplates.Items.Count > 0)
            {
                // Setting the index raises SelectedValueChanged, which sets m_selectedLanguage and
                // fills the edit boxes.
                cmbLanguageTemplates.SelectedIndex = index;
            }

            cmbLanguageTemplates.TextChanged += CmbLanguageTemplatesTextChanged;
        }

        private void SetIcons()
        {
            btnNew.TitleImage = CommonIcons.Add_16;
            btnDelete.TitleImage = CommonIcons.Delete_16;
            btnCopy.TitleImage = CommonIcons.Copy_16;
            btnSetAsDefault.TitleImage = CommonIcons.Check_16;
        }

        private void GeneratePreview()
        {
            // With no selection the preview keeps its last text.
            if (m_selectedLanguage != null)
            {
                txtPreview.Text = m_selectedLanguage.CopySql(m_exampleCode);
            }
        }

        /// <summary>
        /// Turns stored text into the array for a multiline box's Lines. Null or empty input gives
        /// null. ReadLine splits on CR LF, LF or CR, so "a\r\nb\n" gives ["a","b"]: a trailing line
        /// break adds no empty line.
        /// </summary>
        private string[] SplitOnLines(string source)
        {
            if (string.IsNullOrEmpty(source))
                return null;

            var result = new List<string>();

            var reader = new StringReader(source);
            while (true)
            {
                var line = reader.ReadLine();
                if (line == null)
                    break;

                result.Add(line);
            }

            return result.ToArray();
        }

        private void UpdateLangPropertiesInGui(LanguageSettings lang)
        {
            if (lang != null)
            {
                // All five change handlers are detached while values are loaded, so loading
                // neither writes back into the template nor shows the built-in warning for the
                // locked templates.
                txtLineSeparator.TextChanged -= TxtLineSeparatorTextChanged;
                txtStatementSuffix.TextChanged -= TxtStatementSuffixTextChanged;
                txtStatementPrefix.TextChanged -= TxtStatementPrefixTextChanged;
                txtEscapeCharacter.TextChanged -= TxtEscapeCharacterTextChanged;
                txtStatementLength.ValueChanged -= TxtStatementLengthValueChanged;

                txtStatementPrefix.Lines = SplitOnLines(lang.Prefix);
                txtStatementSuffix.Lines = SplitOnLines(lang.Suffix);
                txtLineSeparator.Lines = SplitOnLines(lang.LineSeparator);
                txtEscapeCharacter.Text = lang.EscapeCharsForQuotes;

                // A stored limit of 0 is shown as 1, the lowest value the up-down allows (Minimum
                // is 1).
                if (lang.LengthLimit == 0)
                    txtStatementLength.Text = "1";
                else
                    txtStatementLength.Text = lang.LengthLimit.ToString(CultureInfo.InvariantCulture);

                txtLineSeparator.TextChanged += TxtLineSeparatorTextChanged;
                txtStatementSuffix.TextChanged += TxtStatementSuffixTextChanged;
                txtStatementPrefix.TextChanged += TxtStatementPrefixTextChanged;
                txtEscapeCharacter.TextChanged += TxtEscapeCharacterTextChanged;
                txtStatementLength.ValueChanged += TxtStatementLengthValueChanged;

                GeneratePreview();
            }
            else
            {
                // The null branch empties the boxes with the handlers detached for the same
                // reason; GeneratePreview then does nothing, so the old preview text stays.
                txtLineSeparator.TextChanged -= TxtLineSeparatorTextChanged;
                txtStatementSuffix.TextChanged -= TxtStatementSuffixTextChanged;
                txtStatementPrefix.TextChanged -= TxtStatementPrefixTextChanged;
                txtEscapeCharacter.TextChanged -= TxtEscapeCharacterTextChanged;
                txtStatementLength.ValueChanged -= TxtStatementLengthValueChanged;

                txtStatementPrefix.Clear();
                txtStatementSuffix.Clear();
                txtLineSeparator.Clear();
                txtEscapeCharacter.Clear();
                txtStatementLength.Clear();

                txtLineSeparator.TextChanged += TxtLineSeparatorTextChanged;
                txtStatementSuffix.TextChanged += TxtStatementSuffixTextChanged;
                txtStatementPrefix.TextChanged += TxtStatementPrefixTextChanged;
                txtEscapeCharacter.TextChanged += TxtEscapeCharacterTextChanged;
                txtStatementLength.ValueChanged += TxtStatementLengthValueChanged;

                GeneratePreview();
            }
        }

        /// <summary>
        /// Handler for 'Load' event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void LanguageOptionsLoad(object sender, EventArgs e)
        {
            // The title bar icon is shown only when the form is opened by the UI caller.
            ShowIcon = (Helper.CallerId == RefactorCallerId.UI);
            RefreshLanguages();

            // One tooltip text is put on both labels and the number box of the length row, so
            // hovering over any part of that row shows it.
            toolTip1.UseFading = true;
            var tooltip = Properties.GuiStrings.LANGUAGES_COPY_LENGTH_TOOLTIP;
            toolTip1.SetToolTip(lblStatementLength, tooltip);
            toolTip1.SetToolTip(lblStatementLength1, tooltip);
            toolTip1.SetToolTip(txtStatementLength, tooltip);
        }

        /// <summary>
        /// Handler for 'FormClosing' event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void LanguageOptionsFormClosing(object sender, FormClosingEventArgs e)
        {
            // When BtnOkClick found a duplicate name, the close is cancelled so the user can
            // rename; resetting the flag lets a later close go through.
            e.Cancel = !m_canCloseOnOk;
            m_canCloseOnOk = true;
        }

        // The next property belong to lang.
        private void TxtStatementPrefixTextChanged(object sender, EventArgs e)
        {
            // The template's value is changed only for templates that are not built in; for a
            // built-in one the message is shown and the old value is written back into the box.
            if (m_selectedLanguage != null)
            {
                if (!isDefaultLanguage())
                {
                    m_selectedLanguage.Prefix = txtStatementPrefix.Text;
                }
                else
                {
                    if (!isResetValue)
                    {
                        isResetValue = true;
                        AddinMessage.Instance.Info(
                            StringUtility.Format("Language '{0}' is SelsaRen Refactor built-in language that can't be edited", m_selectedLanguage.Name) );
                        // Writing the old value raises TextChanged again; isResetValue is still
                        // true, so that nested call only rebuilds the preview.
                        txtStatementPrefix.Text = m_selectedLanguage.Prefix;
                        isResetValue = false;
                    }
                }
            }

            GeneratePreview();
        }

        private void TxtStatementSuffixTextChanged(object sender, EventArgs e)
        {
            if (m_selectedLanguage != null)
            {
                if (!isDefaultLanguage())
                {
                    m_selectedLanguage.Suffix = txtStatementSuffix.Text;
                }
                else
                {
                    if (!isResetValue)
                    {
                        isResetValue = true;
                        AddinMessage.Instance.Info(
                            StringUtility.Format("Language '{0}' is SelsaRen Refactor built-in language that can't be edited", m_selectedLanguage.Name) );
                        txtStatementSuffix.Text = m_selectedLanguage.Suffix;
                        isResetValue = false;
                    }
                }
            }

            GeneratePreview();
        }

        private void TxtLineSeparatorTextChanged(object sender, EventArgs e)
        {
            if (m_selectedLanguage != null)
            {
                if (!isDefaultLanguage())
                {
                    m_selectedLanguage.LineSeparator = txtLineSeparator.Text;
                }
                else
                {
                    if (!isResetValue)
                    {
                        isResetValue = true;
                        // Unlike the other handlers, this one restores the box before showing the
                        // message; the nested TextChanged is still blocked by isResetValue.
                        txtLineSeparator.Text = m_selectedLanguage.LineSeparator;
                        AddinMessage.Instance.Info(StringUtility.Format("Language '{0}'" +
                                                                        " is SelsaRen Refactor built-in language that can't be edited",
                            m_selectedLanguage.Name));
                        isResetValue = false;
                    }
                }
            }

            GeneratePreview();
        }

        /// <summary>
        /// Handler for 'Click' event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void BtnDeleteClick(object sender, EventArgs e)
        {
            // Returns early with no selection or when the selection is m_newLang.
            if (m_selectedLanguage == null || m_selectedLanguage == m_newLang)
                return;

            if (isDefaultLanguage())
            {
                AddinMessage.Instance.Info(
                            StringUtility.Format("Language '{0}' is SelsaRen Refactor built-in language that can't be deleted", m_selectedLanguage.Name));
                return;
            }

            // Only Yes deletes; No and Cancel both keep the template.
            if (AddinMessage.Instance.Question(StringUtility.Format("Delete template '{0}' ?", m_selectedLanguage.Name), MessageBoxButtons.YesNoCancel) !=
                DialogResult.Yes)
                return;

            // Removes the template from the working list only; the stored list changes when Save
            // succeeds.
            m_workingLanguages.Remove(m_selectedLanguage);
            m_selectedLanguage = null;
            // Rebinding selects the default template again, or the first one, because the deleted
            // one is gone.
            RefreshLanguages();
        }

        /// <summary>
        /// A template is locked when its name exactly matches one of eight built-in names, case
        /// included, so "C# (Copy)" or "c#" can be edited. m_selectedLanguage must be non-null,
        /// which every caller checks first.
        /// </summary>
        private bool isDefaultLanguage()
        {
            if (m_selectedLanguage.Name == "Java" ||
                m_selectedLanguage.Name == "VB .NET" ||
                m_selectedLanguage.Name == "C#" ||
                m_selectedLanguage.Name == "Perl" ||
                m_selectedLanguage.Name == "PHP" ||
                m_selectedLanguage.Name == "Delphi" ||
                m_selectedLanguage.Name == "Ruby" ||
                m_selectedLanguage.Name == "C++")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handler for 'Click' event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // Copies are collected first, so the stored list changes only if no duplicate is
            // found.
            var checkedLanguages = new List<LanguageSettings>();
            m_canCloseOnOk = true;

            foreach (var lang in m_workingLanguages)
            {
                // check for uniqe name
                foreach (var temp in checkedLanguages)
                {
                    // Checks each name against all earlier ones with case ignored, so "Java" and
                    // "java" count as a duplicate; the first duplicate stops both loops.
                    if (StringUtility.Compare(temp.Name, lang.Name, true) != 0) 
                        continue;

                    m_canCloseOnOk = false;
                    break;
                }

                if (!m_canCloseOnOk)
                    break;

                checkedLanguages.Add(new LanguageSettings(lang));
            }

            if (!m_canCloseOnOk)
                AddinMessage.Instance.Message(Properties.GuiStrings.guiLanguageOptionsDuplicateName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
            {
                // Replaces the stored list's contents in place with fresh copies, so later edits
                // in the dialog do not reach the saved objects until the next Save.
                m_languages.Clear();
                foreach (var lang in checkedLanguages)
                    m_languages.Add(lang);
            }
        }

        /// <summary>
        /// Typing in the combo renames the selected template. If the text matches the current name
        /// with case ignored, nothing is applied, so "java" to "Java" is not saved; blank text is
        /// also ignored.
        /// </summary>
        private void CmbLanguageTemplatesTextChanged(object sender, EventArgs e)
        {
            if (m_selectedLanguage == null)
                return;

            // SelectedValue is the LanguageSettings itself, because ValueMember is "Language".
            var item = (LanguageSettings)cmbLanguageTemplates.SelectedValue;

            if (StringUtility.Compare(item.Name, cmbLanguageTemplates.Text, true) != 0)
            {
                if (!string.IsNullOrEmpty(cmbLanguageTemplates.Text.Trim()))
                    item.Name = cmbLanguageTemplates.Text;
            }
        }

        /// <summary>
        /// Runs on every selection change, including the one set in RefreshLanguages. It loads the
        /// chosen template into the boxes and lights Set as default only when that template's name
        /// is the current default.
        /// </summary>
        private void CmbLanguageTemplatesSelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // With no selection, item is null and the selected template is cleared.
                var item = (LanguageComboItem)cmbLanguageTemplates.SelectedItem?.DataRow;
                m_selectedLanguage = item?.Language;
                UpdateLangPropertiesInGui(m_selectedLanguage);
                
                if(item != null && item.Language.Name == ApplicationOptions.Instance.Public.DefaultLanguage)
                {
                    btnSetAsDefault.IsSelected = true;
                }
                else
                {
                    btnSetAsDefault.IsSelected = false;
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                // After a failure the name is copied back from the combo's selected value.
                if (m_selectedLanguage != null)
                    m_selectedLanguage.Name = (cmbLanguageTemplates.SelectedValue as LanguageSettings).Name;
            }
        }

        private void TxtEscapeCharacterTextChanged(object sender, EventArgs e)
        {
            if (m_selectedLanguage != null)
            {
                if (!isDefaultLanguage())
                {
                    m_selectedLanguage.EscapeCharsForQuotes = txtEscapeCharacter.Text;
                }
                else
                {
                    if (!isResetValue)
                    {
                        isResetValue = true;
                        AddinMessage.Instance.Info(
                            StringUtility.Format("Language '{0}' is SelsaRen Refactor built-in language that can't be edited", m_selectedLanguage.Name));
                        txtEscapeCharacter.Text = m_selectedLanguage.EscapeCharsForQuotes;
                        isResetValue = false;
                    }
                }
            }

            GeneratePreview();
        }

        private void TxtStatementLengthValueChanged(object sender, EventArgs e)
        {
            // Values below 1, such as after the box is cleared, are ignored rather than stored.
            if (txtStatementLength.Value <= 0)
                return;

            if (m_selectedLanguage != null)
            {
                if (!isDefaultLanguage())
                {
                    m_selectedLanguage.LengthLimit = txtStatementLength.Value;
                }
                else
                {
                    if (!isResetValue)
                    {
                        isResetValue = true;
                        AddinMessage.Instance.Info(
                            StringUtility.Format("Language '{0}' is SelsaRen Refactor built-in language that can't be edited", m_selectedLanguage.Name));
                        // Restores the stored limit for a built-in template; a stored 0 is skipped
                        // by the <= 0 check on re-entry.
                        txtStatementLength.Value = m_selectedLanguage.LengthLimit;
                        isResetValue = false;
                    }
                }
            }

            GeneratePreview();
        }

        private void BtnCopyClick(object sender, EventArgs e)
        {
            try
            {
                LanguageSettings newCreatedLanguage = null;
                var bSelectOnCombobox = false;

                // The copy is based on what the combo shows now, and that template also becomes
                // the current selection.
                m_selectedLanguage = (LanguageSettings)cmbLanguageTemplates.SelectedValue;
                if (m_selectedLanguage != null)
                {
                    // " (Copy)" is added until the name matches nothing in the list, case ignored:
                    // copying "C#" when "C# (Copy)" exists gives "C# (Copy) (Copy)". A pass with a
                    // change sets bOk false, so the list is scanned again.
                    var newName = StringUtility.Format("{0} (Copy)", m_selectedLanguage.Name);

                    bool bOk;
                    do
                    {
                        bOk = true;
                        foreach (var lang in m_workingLanguages)
                        {
                            if (StringUtility.Compare(lang.Name, newName, true) != 0)
                                continue;

                            newName = StringUtility.Format("{0} (Copy)", newName);
                            bOk = false;
                        }
                    } while (!bOk);

                    // User's template is copied based on template selected in combo box
                    newCreatedLanguage = new LanguageSettings(m_selectedLanguage);
                    newCreatedLanguage.Name = newName;
                    m_workingLanguages.Add(newCreatedLanguage);

                    bSelectOnCombobox = true;
                }

                if (!bSelectOnCombobox)
                    return;

                RefreshLanguages();
                // Selects the new copy and selects its text so the user can type a new name at
                // once; any exception in this path is dropped.
                cmbLanguageTemplates.SelectedValue = newCreatedLanguage;
                cmbLanguageTemplates.Select();
                cmbLanguageTemplates.TextBox.SelectAll();
            }
            catch
            {
                // ignored
            }
        }

        private void BtnSetAsDefaultClick(object sender, EventArgs e)
        {
            m_selectedLanguage = (LanguageSettings)cmbLanguageTemplates.SelectedValue;
            // Written to the application options at once, not held back until Save.
            ApplicationOptions.Instance.Public.DefaultLanguage = m_selectedLanguage.Name;
            btnSetAsDefault.IsSelected = true;
        }

        private void BtnNewClick(object sender, EventArgs e)
        {
            // "NewTemplate1" is used when no name starts with NewTemplate (case ignored).
            var newName = StringUtility.Format("{0}{1}", NEW_TEMPLATE_NAME, "1");

            // Check for name duplicity and obtain 'free' name
            foreach (var cl in m_workingLanguages)
            {
                // Each matching name sets newName again, so the last match in list order decides:
                // "NewTemplate" or a non-digit suffix gives NewTemplate1, and "NewTemplate5" gives
                // NewTemplate6.
                if (!cl.Name.StartsWith(NEW_TEMPLATE_NAME, StringComparison.InvariantCultureIgnoreCase))
                    continue;

                var prefix = 1;

                if (StringUtility.Compare(cl.Name, NEW_TEMPLATE_NAME, true) != 0)
                {
                    var subStr = cl.Name.Substring(NEW_TEMPLATE_NAME.Length);
                    if (Regex.IsMatch(subStr, @"^\d+$"))
                        prefix = Convert.ToInt32(subStr, CultureInfo.InvariantCulture) + 1;
                }

                newName = StringUtility.Format("{0}{1}", NEW_TEMPLATE_NAME,
                    prefix.ToString(CultureInfo.InvariantCulture));
            }

            var newCreatedLanguage = new LanguageSettings();

            newCreatedLanguage.Name = newName;
            // A new template starts with no prefix, suffix or line separator, a backslash as the
            // escape characters and a length limit of 40.
            newCreatedLanguage.Suffix = string.Empty;
            newCreatedLanguage.Prefix = string.Empty;
            newCreatedLanguage.LineSeparator = string.Empty;
            newCreatedLanguage.EscapeCharsForQuotes = @"\";
            newCreatedLanguage.LengthLimit = 40;

            m_workingLanguages.Add(newCreatedLanguage);

            // Rebinding selects the default again, so the new template is then selected by value
            // and its name text is selected for editing.
            RefreshLanguages();
            cmbLanguageTemplates.SelectedValue = newCreatedLanguage;
            cmbLanguageTemplates.Select();
            cmbLanguageTemplates.TextBox.SelectAll();
        }

        /// <summary>
        /// Helper class that contains information about specified language
        /// </summary>
        private class LanguageComboItem
        {
            /// <summary>
            /// The wrapped template itself, not a copy, so a rename through the combo changes the
            /// working-list item.
            /// </summary>
            private readonly LanguageSettings m_language;

            private string Name
            {
                get { return Language.Name; }
            }

            public LanguageSettings Language
            {
                get { return m_language; }
            }

            public LanguageComboItem(LanguageSettings lang)
            {
                m_language = lang;
            }

            /// <summary>
            /// Gives the template name as the item's text; RefreshLanguages also logs this text for
            /// each item.
            /// </summary>
            public override string ToString()
            {
                return StringUtility.Format("{0}", Name);
            }
        }
    }
}
