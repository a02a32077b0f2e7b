/*
 * Collects keyboard bindings from the IDE's DTE commands and from the wrapper's menu and toolbar
 * item trees as flat "name\shortcuts" strings, then searches them to tell whether a keystroke is
 * already taken. CheckCommands rebuilds the whole list on every call and returns the name of the
 * first owner found. KeyStrokeAvilable combines that search with a fixed set of clipboard and undo
 * shortcuts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Extensibility.Enums;

namespace SelsaRen.Common.Extensibility
{
    public class ShortcutsHelper
    {

        #region Normal Commads

        public static ArrayList GetCommands(EnvDTE80.DTE2 application)
        {
            ArrayList Comm = new ArrayList();

            foreach (EnvDTE.Command comm in application.Commands)
            {
                string _shcuts_ = string.Empty;

                // Bindings are joined with "--OR-- ": for bindings A and B the text becomes "A
                // --OR-- B ", which is trimmed to "A --OR-- B".
                foreach (Object o in comm.Bindings as Array)
                {
                    if (_shcuts_.Length > 0)
                    {
                        _shcuts_ += "--OR-- ";
                    }

                    _shcuts_ += o + " ";
                }

                _shcuts_ = _shcuts_.Trim();

                // Commands with no name or with no binding are left out.
                if (!(comm.Name.Trim().Equals(string.Empty)) && !(_shcuts_.Equals(string.Empty)))
                {
                    Comm.Add(comm.Name + @"\" + _shcuts_);
                }
            }

            return Comm;
        }

        #endregion

        #region Menu Command

        public static ArrayList GetMenuCommands(List<Item> Menus)
        {
            ArrayList Comm = new ArrayList();

            foreach (Item m in Menus)
            {
                GetMenuCommands(m, Comm);
            }

            return Comm;
        }

        public static void GetMenuCommands(Item item, ArrayList list)
        {
            // Every item is added, even one without a shortcut, and its children follow it
            // depth-first.
            list.Add(item.MenuId + @"\" + item.Shortcut);

            foreach (Item m1 in item.Items)
            {
                GetMenuCommands(m1, list);
            }
        }

        #endregion

        internal static bool KeyStrokeAvilable(string keystroke, EnvDTE80.DTE2 dte, Wrapper wrapper)
        {
            // Only the length of the returned name is tested, so a match whose text before the
            // backslash is empty counts as available.
            if (CheckCommands(keystroke, dte, wrapper).Length > 0 || CheckWinShortcutsCheck(keystroke))
            {
                return false;
            }

            return true;
        }

        private static bool CheckWinShortcutsCheck(string Text)
        {
            // Comparison ignores case, so "ctrl+c" is reserved as well.
            if (string.Compare("Ctrl+C", Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+X", Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+V", Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+A", Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+Z", Text, StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare("Ctrl+Y", Text, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }

            return false;
        }

        public static string CheckCommands(string comm, EnvDTE80.DTE2 application, Wrapper wrapper)
        {
            // DTE commands come first, so an IDE command is found before a menu item with the same
            // binding.
            ArrayList _all_comm_ = GetCommands(application);
            _all_comm_.AddRange(GetMenuCommands(wrapper.Menu));
            _all_comm_.AddRange(GetMenuCommands(wrapper.Toolbars));
            _all_comm_.AddRange(GetMenuCommands(wrapper.QueryMenus));
            _all_comm_.AddRange(GetMenuCommands(wrapper.QueryPlanMenus));
            _all_comm_.AddRange(GetMenuCommands(wrapper.ResultMenu));
            _all_comm_.AddRange(GetMenuCommands(wrapper.NodeMenu));
            ArrayList _arr_comm_ = _all_comm_;

            if (_arr_comm_.Count > 0)
            {
                for (int i = 0; i < _arr_comm_.Count; i++)
                {
                    // The first entry with a binding ending with comm wins. An empty comm matches
                    // every entry.
                    if (_arr_comm_[i].ToString().Contains(comm + " --OR-- ") || _arr_comm_[i].ToString().EndsWith(comm))
                    {
                        // Returns the text before the first backslash, which is the command name
                        // or MenuId of the entry.
                        return _arr_comm_[i].ToString().Substring(0, _arr_comm_[i].ToString().IndexOf("\\"));
                    }
                }
            }
            else
            {
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
