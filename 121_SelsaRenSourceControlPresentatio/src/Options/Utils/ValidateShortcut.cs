/*
 * Turns one KeyEventArgs into a ShortcutEnum flag set and accepts it only as a named
 * modifier-plus-letter-or-digit combination. The constructor sets the modifier masks before
 * SetCharKey because that method strips them from KeyData.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Utils
{
    public class ValidateShortcut
    {
        private int m_alt;
        private KeyEventArgs m_args;
        private int m_ctrl;
        private int m_shift;
        private ShortcutEnum m_shortcut;

        public ValidateShortcut(KeyEventArgs e)
        {
            m_args = e;
            SetAltKey();
            SetControlKey();
            SetShiftKey();

            SetCharKey();
        }

        public bool IsShiftChar { get { return m_shortcut == ShortcutEnum.ShiftChar; } }

        public string KeyCombination()
        {
            string keyCombination = m_shortcut.ToString();
            // Inserts a plus sign before each later capital letter, so a name such as
            // CtrlShiftChar becomes Ctrl+Shift+Char, and then Ctrl+Shift+A for the A key; i++
            // skips past the inserted sign.
            for (int i = 1; i < keyCombination.Length; i++)
                if (Char.IsUpper(keyCombination[i]))
                    keyCombination = keyCombination.Insert(i++, "+");

            return keyCombination.Replace("Char", m_args.KeyCode.ToString());
        }

        public bool Validate()
        {
            if (m_shortcut == ShortcutEnum.Char) return false;

            // Rejects any set without a letter or digit key; a key pressed with no modifier was
            // already rejected above.
            if ((m_shortcut & ShortcutEnum.Char) != ShortcutEnum.Char) return false;

            // Only flag sets that exist as named enum values pass.
            foreach (object shortcutEnum in Enum.GetValues(typeof (ShortcutEnum)))
                if (m_shortcut == (ShortcutEnum) shortcutEnum) return true;

            return false;
        }

        private void SetAltKey()
        {
            if (!m_args.Alt) return;

            m_shortcut |= ShortcutEnum.Alt;
            m_alt = 262144;
        }

        private void SetCharKey()
        {
            int showRemoveChar = (int)m_args.KeyData;
            // XOR removes the Keys.Shift, Keys.Control and Keys.Alt bits that were set, which
            // leaves the bare key code.
            showRemoveChar ^= (m_shift | m_alt | m_ctrl);

            // 65 to 90 are Keys.A to Keys.Z, and 48 to 57 are Keys.D0 to Keys.D9.
            if(showRemoveChar >= 65 && showRemoveChar <= 90 || showRemoveChar >= 48 && showRemoveChar <= 57) m_shortcut |= ShortcutEnum.Char;
        }

        private void SetControlKey()
        {
            if (!m_args.Control) return;

            m_shortcut |= ShortcutEnum.Ctrl;
            m_ctrl = 131072;
        }

        private void SetShiftKey()
        {
            if (!m_args.Shift) return;

            m_shortcut |= ShortcutEnum.Shift;
            m_shift = 65536;
        }
    }
}
