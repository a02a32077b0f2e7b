/*
 * Defines what a host editor supplies to autocomplete: backward and forward character enumerators,
 * and caret and selection locations. It also supplies a popup Point for a Location placed above or
 * below its line, client bounds, and full, selected and clipboard text. A version string and a
 * background object-loading trigger complete it.
 */
using System.Collections.Generic;
using System.Drawing;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Complete
{
    public interface IAutocompleteProvider
    {
        IEnumerator<char> GetCharacterReverseEnumerator();

        IEnumerator<char> GetCharacterNextEnumerator();

        Point GetPopupPosition(Location location, AutocompletePopupPositionType positionType);

        Rectangle GetClientAreaBounds();

        Location GetLocation();

        Location GetLastSelectionLocation();

        Location GetFirstSelectionLocation();

        string GetAllText();

        string GetSelectedText();

        string GetTextFromClipboard();

        string GetVersion();

        void LoadObjectsInBackground();
    }
}
