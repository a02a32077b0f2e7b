/*
 * Contract an editor implements so the autocomplete UI can read its text and selection, walk
 * characters around the caret, get locations and bounds, and find where to place its popup.
 */
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.AutocompleteUI
{
    public interface IAutocompleteProvider
    {
        IEnumerator<char> GetCharacterReverseEnumerator();

        IEnumerator<char> GetCharacterNextEnumerator();

        /// <summary>
        /// positionType chooses whether the returned point lies above or below the line at
        /// location.
        /// </summary>
        Point GetPopupPosition(Location location,
            AutocompletePopupPositionType positionType);

        Rectangle GetClientAreaBounds();

        Location GetLocation();

        Location GetLastSelectionLocation();

        Location GetFirstSelectionLocation();

        string GetAllText();

        string GetSelectedText();

        void LoadObjectsInBackground();
    }
}
