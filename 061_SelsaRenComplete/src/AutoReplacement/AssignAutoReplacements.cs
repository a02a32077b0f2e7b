using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Common.Formatting.Helpers;

using GridEX = Janus.Windows.GridEX;

namespace SelsaRen.Complete.AutoReplacement
{
    [System.CLSCompliant(false)]
	
    /// <summary>
	/// Form responsible for assigning auto-replacements.
	/// </summary>
	public partial class AssignAutoReplacements : SelsaRen.Common.Metro.MetroForm
    {
        #region constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AssignAutoReplacements()
        {
            InitializeComponent();
            txtReplace.Document.LoadLanguageFromXml
                (
                SelsaRen.Common.Formatting.Helpers.BackwardCompatibilityHelper.StringToStream(
                SelsaRen.Common.Formatting.UI.Properties.CommonIcons.SQLEditor),0);
            // The line counter label keeps its designer text "~" until the document reports at
            // least one line.
            if (txtReplace.Document.Lines.Count != 0)
                lblLinesCount.Text = txtReplace.Document.Lines.Count.ToString();
            
            // Create and update share one button; the handler attached here decides whether a
            // click adds a new node or changes an existing one.
            this.btnCreateUpdate.Click += new EventHandler(BTNCreateClick);
        }

        /// <summary>
        /// Constructor for editing auto-replacements
        /// </summary>
        /// <param name="autoReplacement">When editing existing auto-replacement, this value is not <b>null</b></param>
        public AssignAutoReplacements(string autoReplacement)
        {
            InitializeComponent();
            txtReplace.Document.LoadLanguageFromXml
                (
                SelsaRen.Common.Formatting.Helpers.BackwardCompatibilityHelper.StringToStream(
                SelsaRen.Common.Formatting.UI.Properties.CommonIcons.SQLEditor),0);
            if (txtReplace.Document.Lines.Count != 0)
                lblLinesCount.Text = txtReplace.Document.Lines.Count.ToString();
            txtReplacement.Text = autoReplacement;
            txtReplacement.Tag = autoReplacement;

            XmlDocument doc = GetReplacements();
            try
            {
                if (txtReplacement.Tag.ToString().StartsWith("'") && txtReplacement.Tag.ToString().EndsWith("'"))
                {
                    // Keywords both starting and ending with an apostrophe, for example 'x', are
                    // wrapped in double quotes so the XPath literal stays well formed.
                    XmlNode node = doc.SelectSingleNode("//Replacement[@Find = \"" + txtReplacement.Tag + "\"]");
                    // If no node matches, node is null and this throws NullReferenceException,
                    // which the XPathException handler does not catch.
                    txtReplace.Text = node.InnerText;
                }
                else
                {
                    // The Find value is compared in code rather than spliced into an XPath literal,
                    // so quotes inside the keyword do not break the lookup.
                    XmlNode node = FindReplacement(doc, txtReplacement.Tag.ToString());
                    txtReplace.Text = node.InnerText;
                }
            }
            catch (XPathException ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }

            // In edit mode the button updates the existing entry instead of creating a new one.
            this.btnCreateUpdate.Click += new EventHandler(BTNUpdateClick);
        }
        #endregion //constructors

        #region overrides
        /// <summary>
        /// Full help URL for concrete components returned by the inherited classes, if any.
        /// </summary>
        /// <returns>URL pointing to current help web page</returns>
        protected override string GetFullHelpUrl()
        {
            return SelsaRen.Complete.Properties.HelpUrls.TOPIC_MANAGE_AUTO_REPLACEMENTS;
        }
        #endregion //overrides

        #region methods

        /// <summary>
        /// Save the new / changed replacement to the XML file
        /// </summary>
        /// <param name="doc">Current XML document</param>
        private bool SaveReplacements(XmlDocument doc)
        {
            // Both failure kinds are shown to the user and logged, and false tells the caller to
            // leave the dialog open.
            try
            {
                doc.Save(FileHelper.ReplacementFilePath);
            }
            catch (System.UnauthorizedAccessException exc)
            {
                AddinMessage.Instance.Exception(exc);
                CompleteLogger.Instance.Exception(exc);
                return false;
            }
            catch (Exception exc)
            {
                AddinMessage.Instance.Exception(exc);
                CompleteLogger.Instance.Exception(exc);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads current replacements into the XML document
        /// </summary>
        private XmlDocument GetReplacements()
        {
            // This returns the shared document held by AutoReplacement, not a fresh copy, so edits
            // made here appear in it even if saving fails.
            return AutoReplacement.ReplacementDoc;
        }

        /// <summary>
        /// Finds the replacement node whose Find attribute equals the given text
        /// </summary>
        /// <param name="doc">Current XML document</param>
        /// <param name="find">Text to look for</param>
        private static XmlNode FindReplacement(XmlDocument doc, string find)
        {
            // Comparing attribute values in code, rather than building an XPath predicate, keeps
            // quotes in the keyword from breaking the query.
            foreach (XmlNode node in doc.SelectNodes("//Replacement"))
            {
                XmlAttribute attribute = node.Attributes["Find"];
                if (attribute != null && attribute.Value == find)
                    return node;
            }
            return null;
        }

        #endregion //methods

        #region events

        /// <summary>
        /// Add newly created replacement into XML. Sets dialog result when finished.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void BTNCreateClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtReplacement.Text.Trim()) ||
                string.IsNullOrEmpty(txtReplace.Text.Trim()))
            {
                AddinMessage.Instance.Message(
                    SelsaRen.Complete.Properties.GuiStrings.AUTOREPLACE_EMPTY,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Asterisk);
                return;
            }

            XmlDocument doc = GetReplacements();
            if (doc == null)
                return;

			// Remove spaces
			this.txtReplacement.Text = this.txtReplacement.Text.Replace(" ", string.Empty);

            // The duplicate lookup runs after spaces are stripped, so "a b" and "ab" count as the
            // same keyword.
            XmlNode node = FindReplacement(doc, txtReplacement.Text);
            //Check if this replacement already exists in the replacement XML file
            if (node != null)
            {
                AddinMessage.Instance.Message(
                    StringUtility.Format(SelsaRen.Complete.Properties.GuiStrings.AUTOREPLACE_EXISTS, txtReplacement.Text),
                   MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            
            node = doc.CreateElement("Replacement");

            XmlAttribute findAttribute = doc.CreateAttribute("Find");
            node.Attributes.Append(findAttribute);

            try
            {
                // Two root layouts are accepted; the SelsaRenEdit root is tried first and msSQLed
                // is the fallback. A missing path makes SelectSingleNode return null, and the
                // resulting exception moves on to the next root.
                doc.SelectSingleNode("/SelsaRenEdit/WordReplacements").AppendChild(node);
            }
            catch
            {
                try
                {
                    doc.SelectSingleNode("/msSQLed/WordReplacements").AppendChild(node);
                }
                catch
                {
                    //Problem with creating element node in XML
                }
            }

            //new element has been added, now assign the new value
            node.SelectSingleNode("@Find").InnerText = txtReplacement.Text;
            // These values are set even when neither root was found, leaving the node detached
            // from the document, so the saved file will not contain it.
            node.InnerText = txtReplace.Text;

            // The dialog stays open when saving fails, so the user keeps the typed text and can
            // retry.
            if (!SaveReplacements(doc))
                return;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Update the replacement. Sets dialog result when finished.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void BTNUpdateClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtReplacement.Text.Trim()) ||
                string.IsNullOrEmpty(txtReplace.Text.Trim()))
            {
                AddinMessage.Instance.Message(
                    SelsaRen.Complete.Properties.GuiStrings.AUTOREPLACE_EMPTY,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Asterisk);
                return;
            }

            XmlDocument doc = GetReplacements();
            if (doc == null)
                return;

			// Remove spaces
			this.txtReplacement.Text = this.txtReplacement.Text.Replace(" ", string.Empty);

            // Tag is a string only when the editing constructor ran, so the update path does
            // nothing for a dialog opened in create mode.
            if (this.txtReplacement.Tag is string)
            {
                // The lookup uses the keyword the dialog was opened with, kept in Tag, so renaming
                // rewrites the existing node instead of adding a second one.
                XmlNode node = FindReplacement(doc, txtReplacement.Tag.ToString());

                //When editing existing replacement, check for conflicts before saving the replacement
                if (txtReplacement.Text != txtReplacement.Tag.ToString() &&
                    FindReplacement(doc, txtReplacement.Text) != null)
                {
                    AddinMessage.Instance.Message(
                        StringUtility.Format(SelsaRen.Complete.Properties.GuiStrings.AUTOREPLACE_EXISTS, txtReplacement.Text),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }

                node.SelectSingleNode("@Find").InnerText = txtReplacement.Text;
                node.InnerText = txtReplace.Text;

                if (!SaveReplacements(doc))
                    return;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Close form
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void BTNCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Captures keypress events
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void AssignAutoReplacements_KeyDown(object sender, KeyEventArgs e)
        {
            // The form uses KeyPreview and the editor also forwards KeyDown here, so Escape closes
            // the dialog even while focus is in the SQL editor.
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
        #endregion //events

        #region smart guidance events

        private void tableLayoutPanel2_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion // smart guidance events

        private void txtReplace_Click(object sender, EventArgs e)
        {
            // Lines shows the document's total line count, and Line shows the line the caret is
            // on.
            lblLinesCount.Text = txtReplace.Document.Lines.Count.ToString();
            lblLineCount.Text = txtReplace.Caret.DisplayDocumentPosition.Line.ToString();
        }

        private void txtReplace_KeyUp(object sender, KeyEventArgs e)
        {
            // The counters are refreshed on key release so that they reflect the text after the
            // keystroke has been applied.
            lblLinesCount.Text = txtReplace.Document.Lines.Count.ToString();
            lblLineCount.Text = txtReplace.Caret.DisplayDocumentPosition.Line.ToString();
        }

    }
}
