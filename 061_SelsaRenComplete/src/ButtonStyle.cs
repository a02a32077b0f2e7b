/*
 * Styles DevExpress buttons for the current theme, which lives in the static Theme property and
 * must be set before SetBtnStyleAndFeel is called to take effect.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Common.Formatting.Autocomplete;

namespace SelsaRen.Complete
{
    public class ButtonStyle
    {
        /// <summary>
        /// Sets the button style and feel.
        /// </summary>
        /// <param name="btn">The button.</param>
        public static void SetBtnStyleAndFeel(SimpleButton btn)
        {
            // Every button gets a transparent background and cannot take focus, whatever the
            // theme.
            btn.Appearance.BackColor = Color.Transparent;
            btn.AllowFocus = false;
            AutocompleteOptions autocompleteOptions = new AutocompleteOptions();
            // Only the dark theme changes the text color, to white; the light theme, any other
            // name and a null Theme leave it unchanged.
            switch (Theme)
            {
                case "Visual Studio 2013 Light":
                    break;
                case "Visual Studio 2013 Dark":
                    btn.Appearance.ForeColor = Color.White;
                    break;
            }
       }

        /// <summary>
        /// Gets or sets the theme.
        /// </summary>
        /// <value>
        /// The theme.
        /// </value>
        public static string Theme { get; set; }

    }
}
