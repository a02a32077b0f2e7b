/*
 * Converts between WinForms key data and shortcut text such as Ctrl+Shift+S.
 * KeyCombinationToString builds that text from modifier flags and a key, and IsHotKeyMatch parses
 * stored text back into Keys flags and compares them with pressed key data.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.Documenter.Classes
{
	public static class HotKeyManager
	{
		public static bool IsHotKeyMatch(Keys keyData, string shortcut)
		{
			if (string.IsNullOrWhiteSpace(shortcut))
			{
				return false;
			}

			var shortcutKeysValue = ShortcutToKeysValue(shortcut);

			// The comparison is exact, so an extra or missing modifier in keyData means no match.
			return keyData == shortcutKeysValue;
		}

		public static bool IsValidHotKey(Keys keyData)
		{
			// Shift alone does not qualify; a hot key needs Alt or Control.
			return keyData.HasFlag(Keys.Alt) || keyData.HasFlag(Keys.Control);
		}

		public static string KeyCombinationToString(bool Ctrl, bool Alt, bool Shift, Keys key)
		{
			// Bare modifier keys give an empty string, as does any key outside A–Z (65–90) and
			// D0–D9 (48–57); modifiers are written as Ctrl, Shift, Alt, so Ctrl and Shift with S
			// give Ctrl+Shift+S.
			return key.ToString() == "ControlKey" || key.ToString() == "ShiftKey" || key.ToString() == "Menu"
					   ? string.Empty
					   : (((int)key >= 65 && (int)key <= 90) || ((int)key >= 48 && (int)key <= 57))
							 ? (Ctrl ? "Ctrl+" : "") + (Shift ? "Shift+" : "") + (Alt ? "Alt+" : "") + key.ToString()
							 : string.Empty;
		}

		private static Keys ShortcutToKeysValue(string shortcut)
		{
			// Each +-separated part is parsed case-insensitively and ORed in, so Ctrl+Shift+S
			// becomes Control | Shift | S; a part naming no Keys member makes Enum.Parse throw.
			var shortcutKeys = shortcut.Split(new[] { "+" }, StringSplitOptions.RemoveEmptyEntries);
			var shortcutKeysValue = Keys.None;
			foreach (var item in shortcutKeys)
			{
				Keys key;
				//Because Ctrl is mapped to Control Key
				if (item == "Ctrl")
				{
					key = (Keys)Enum.Parse(typeof(Keys), "Control", true);
				}
				else
				{
					key = (Keys)Enum.Parse(typeof(Keys), item, true);
				}
				shortcutKeysValue |= key;
			}

			return shortcutKeysValue;
		}
	}
}
