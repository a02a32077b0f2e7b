namespace SelsaRen.Common.AutocompleteUI
{
    /// <summary>
    /// Each value names one key, mouse or window event the popup reacts to; the "Before" members
    /// fire ahead of the matching key's normal handling.
    /// </summary>
    public enum AutocompleteAction
    {
        /// <summary>
        /// Space character is pressed/clicked/typed
        /// </summary>
        Space,
        /// <summary>
        /// Dot character is pressed/clicked/typed
        /// </summary>
        Dot,
        /// <summary>
        /// Colon character is pressed/clicked/typed
        /// </summary>
        Colon,
        /// <summary>
        /// Comma character is pressed/clicked/typed
        /// </summary>
        Comma,
        /// <summary>
        /// Tab character is pressed/clicked/typed
        /// </summary>
        Tab,
        /// <summary>
        /// At character is pressed/clicked/typed
        /// </summary>
        At,
        /// <summary>
        /// Open bracket is pressed/clicked/typed
        /// </summary>
        OpenBracket,
        /// <summary>
        /// CTRL+Space is pressed
        /// </summary>
        CtrlSpace,
        /// <summary>
        /// CTRL+Shift+Space is pressed
        /// </summary>
        CtrlShiftSpace,
        /// <summary>
        /// CTRL+D is pressed
        /// </summary>
        CtrlD,
        /// <summary>
        /// CTRL+SHIFT+Y is pressed
        /// </summary>
        CtrlShiftY,
        /// <summary>
        /// CTRL+ALT+SHIFT+R is pressed
        /// </summary>
        CtrlAltShiftR,
        /// <summary>
        /// CTRL+ALT+K is pressed
        /// </summary>
        CtrlAltK,
        /// <summary>
        /// CTRL+ALT+SHIFT+K is pressed
        /// </summary>
        CtrlAltShiftK,

        /// <summary>
        /// Bracket shortcuts with CTRL, optionally combined with SHIFT, alongside the single-key
        /// bracket actions.
        /// </summary>
        CtrlOpenBrackets,
        CtrlShiftOpenBrackets,
        CtrlShiftCloseBrackets,
        CtrlCloseBrackets,
        /// <summary>
        /// Highlight statement is enabled
        /// </summary>
        HighlightAssociated,
        /// <summary>
        /// Back key is pressed
        /// </summary>
        Back,
        /// <summary>
        /// Up key is pressed
        /// </summary>
        Up,
        /// <summary>
        /// Down key is pressed
        /// </summary>
        Down,
        /// <summary>
        /// Left key is pressed
        /// </summary>
        Left,
        /// <summary>
        /// Right key is pressed
        /// </summary>
        Right,
        /// <summary>
        /// Close bracket key is pressed
        /// </summary>
        CloseBracket,
        /// <summary>
        /// Alphanumerical key is pressed
        /// </summary>
        Alphanumerical,
        /// <summary>
        /// Mouse click on form item
        /// </summary>
        Click,
        /// <summary>
        /// Mouse double click on form item
        /// </summary>
        DoubleClick,
        /// <summary>
        /// Escape key is pressed
        /// </summary>
        Escape,
        /// <summary>
        /// Page up key is pressed
        /// </summary>
        PageUp,
        /// <summary>
        /// Page down key is pressed
        /// </summary>
        PageDown,
        /// <summary>
        /// Before enter key is pressed
        /// Used only for IntelliTypeDefault IntelliTypePopupType in case when user types two words separated by spaces
        /// </summary>
        BeforeReturn,
        /// <summary>
        /// Sits between BeforeReturn and Return, so code that compares members by order sees it in
        /// that range.
        /// </summary>
        InsertSnippet,
        /// <summary>
        /// Enter key is pressed
        /// </summary>
        Return,
        /// <summary>
        /// Before tab key is pressed
        /// </summary>
        BeforeTab,
        /// <summary>
        /// Before space key is pressed.
        /// </summary>
        BeforeSpace,
        /// <summary>
        /// Before dot key is pressed
        /// </summary>
        BeforeDot,
        /// <summary>
        /// Before comma key is pressed
        /// </summary>
        BeforeComma,
        /// <summary>
        /// Before open bracket key is pressed
        /// </summary>
        BeforeOpenBracket,
        /// <summary>
        /// Before close bracket key is pressed
        /// </summary>
        BeforeCloseBracket,

        /// <summary>
        /// Before equals key is pressed.
        /// </summary>
        BeforeEquals,

        /// <summary>
        /// Before less-than key is pressed.
        /// </summary>
        BeforeLess,

        /// <summary>
        /// Before greater-than key is pressed.
        /// </summary>
        BeforeGreater,
        /// <summary>
        /// Deactivate form event is pressed
        /// </summary>
        Deactivate,
        /// <summary>
        /// Scroll is pressed
        /// </summary>
        Scroll,
        /// <summary>
        /// Show popup form
        /// </summary>
        ShowMouseTooltip,
        /// <summary>
        /// Counterpart of ShowMouseTooltip.
        /// </summary>
        HideMouseTooltip,

        /// <summary>
        /// Asterisk character is typed; the member name is used as it stands.
        /// </summary>
        Astericks,

        /// <summary>
        /// Hides the form without closing it; TemporaryShowForm brings it back.
        /// </summary>
        TemporaryHideForm,
        TemporaryShowForm
    }
}
