using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;

namespace SelsaRen.Complete.Tabs
{
    /// <summary>
    /// The Inserts options page: what autocomplete writes around the names and brackets it inserts.
    /// </summary>
    public class Inserts : UserControl
    {
        private readonly CheckBox cbClosingParenthesis = new CheckBox { Text = "Insert closing parenthesis", AutoSize = true };
        private readonly CheckBox cbClosingQuote = new CheckBox { Text = "Insert closing quote", AutoSize = true };
        private readonly CheckBox cbClosingDoubleQuote = new CheckBox { Text = "Insert closing double quote", AutoSize = true };
        private readonly CheckBox cbClosingSquareBracket = new CheckBox { Text = "Insert closing square bracket", AutoSize = true };
        private readonly CheckBox cbClosingCommentMark = new CheckBox { Text = "Insert closing comment mark", AutoSize = true };
        private readonly CheckBox cbSquareBrackets = new CheckBox { Text = "Insert square brackets for identifiers", AutoSize = true };
        private readonly CheckBox cbOwnerObjectName = new CheckBox { Text = "Insert owner name of objects", AutoSize = true };
        private readonly CheckBox cbColumnOwnerName = new CheckBox { Text = "Insert owner name of columns", AutoSize = true };
        private readonly CheckBox cbProcedureParameters = new CheckBox { Text = "Insert procedure parameters", AutoSize = true };
        private readonly CheckBox cbFullInsertUpdate = new CheckBox { Text = "Insert full INSERT/UPDATE statement", AutoSize = true };
        private readonly CheckBox cbAutomaticAliasing = new CheckBox { Text = "Use automatic aliasing", AutoSize = true };
        private readonly CheckBox cbAsKeyword = new CheckBox { Text = "Use AS keyword for aliases", AutoSize = true };
        private readonly CheckBox cbUpperCaseAlias = new CheckBox { Text = "Upper-case aliases", AutoSize = true };

        public Inserts()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { cbClosingParenthesis, cbClosingQuote, cbClosingDoubleQuote, cbClosingSquareBracket, cbClosingCommentMark,
                cbSquareBrackets, cbOwnerObjectName, cbColumnOwnerName, cbProcedureParameters, cbFullInsertUpdate, cbAutomaticAliasing, cbAsKeyword, cbUpperCaseAlias });
            Controls.Add(panel);
        }

        public void SetOptions(AutocompleteOptions options)
        {
            cbClosingParenthesis.Checked = options.InsertClosingCharacterForParenthesis;
            cbClosingQuote.Checked = options.InsertClosingCharacterForQuote;
            cbClosingDoubleQuote.Checked = options.InsertClosingCharacterForDoubleQuote;
            cbClosingSquareBracket.Checked = options.InsertClosingCharacterForSquareBracket;
            cbClosingCommentMark.Checked = options.InsertClosingCharacterForCommentMark;
            cbSquareBrackets.Checked = options.InsertSquareBracketsForIdentifiers;
            cbOwnerObjectName.Checked = options.InsertOwnerObjectName;
            cbColumnOwnerName.Checked = options.InsertColumnOwnerName;
            cbProcedureParameters.Checked = options.InsertProcedureParametersAutomatically;
            cbFullInsertUpdate.Checked = options.InsertFullInsertUpdateStatement;
            cbAutomaticAliasing.Checked = options.UseAutomaticAliasing;
            cbAsKeyword.Checked = options.UseASkeywordForAlias;
            cbUpperCaseAlias.Checked = options.UseUpperCaseAlias;
        }

        public void SaveOptions(ref AutocompleteOptions options)
        {
            options.InsertClosingCharacterForParenthesis = cbClosingParenthesis.Checked;
            options.InsertClosingCharacterForQuote = cbClosingQuote.Checked;
            options.InsertClosingCharacterForDoubleQuote = cbClosingDoubleQuote.Checked;
            options.InsertClosingCharacterForSquareBracket = cbClosingSquareBracket.Checked;
            options.InsertClosingCharacterForCommentMark = cbClosingCommentMark.Checked;
            options.InsertSquareBracketsForIdentifiers = cbSquareBrackets.Checked;
            options.InsertOwnerObjectName = cbOwnerObjectName.Checked;
            options.InsertColumnOwnerName = cbColumnOwnerName.Checked;
            options.InsertProcedureParametersAutomatically = cbProcedureParameters.Checked;
            options.InsertFullInsertUpdateStatement = cbFullInsertUpdate.Checked;
            options.UseAutomaticAliasing = cbAutomaticAliasing.Checked;
            options.UseASkeywordForAlias = cbAsKeyword.Checked;
            options.UseUpperCaseAlias = cbUpperCaseAlias.Checked;
        }
    }
}
