/*
 * Lists the input and window events the autocomplete reacts to. These are single keys, key chords,
 * navigation keys, mouse clicks, Before-prefixed key variants, and tooltip or form visibility
 * changes. Each member has an explicit value from 0 to 49 with no gaps, so int casts keep their
 * meaning as long as existing numbers stay unchanged.
 */
namespace SelsaRen.Complete
{
    public enum AutocompleteAction : int
    {
        Space = 0,
        Dot = 1,
        Colon = 2,
        Comma = 3,
        Tab = 4,
        At = 5,
        OpenBracket = 6,
        CtrlSpace = 7,
        CtrlShiftSpace = 8,
        CtrlD = 9,
        CtrlShiftY = 10,
        CtrlAltShiftR = 11,
        CtrlAltK = 12,
        CtrlAltShiftK = 13,
        CtrlOpenBrackets = 14,
        CtrlShiftOpenBrackets = 15,
        CtrlShiftCloseBrackets = 16,
        CtrlCloseBrackets = 17,
        HighlightAssociated = 18,
        Back = 19,
        Up = 20,
        Down = 21,
        Left = 22,
        Right = 23,
        CloseBracket = 24,
        Alphanumerical = 25,
        Click = 26,
        DoubleClick = 27,
        Escape = 28,
        PageUp = 29,
        PageDown = 30,
        BeforeReturn = 31,
        InsertSnippet = 32,
        Return = 33,
        /// <summary>
        /// BeforeTab through BeforeGreater are grouped apart from Tab, Space and the other plain
        /// keys. Equals, Less and Greater appear only in this Before form.
        /// </summary>
        BeforeTab = 34,
        BeforeSpace = 35,
        BeforeDot = 36,
        BeforeComma = 37,
        BeforeOpenBracket = 38,
        BeforeCloseBracket = 39,
        BeforeEquals = 40,
        BeforeLess = 41,
        BeforeGreater = 42,
        Deactivate = 43,
        Scroll = 44,
        ShowMouseTooltip = 45,
        HideMouseTooltip = 46,
        Astericks = 47,
        TemporaryHideForm = 48,
        TemporaryShowForm = 49
    }
}
