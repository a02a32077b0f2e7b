/*
 * Reads the key bindings of the commands in the DTE command table and finds which command owns a
 * given key. GetCommands flattens each command into a "Name\bindings" string, with the bindings
 * joined by "--OR-- ". CheckCommands splits those strings apart again to compare each binding with
 * the requested key, so both methods depend on the same backslash and separator format.
 */
using System;
using System.Collections;
using Extensibility;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Search.Ssms
{
    public class Shortcuts
    {
        public Shortcuts()
        { 
        
        }

        public ArrayList GetCommands(DTE2 application)
        {
            ArrayList arlstResult = new ArrayList();

            foreach (Command cm in application.Commands)
            {
                string key = string.Empty;
                object[] objBindings = (object[])cm.Bindings;
                // For bindings "Global::Ctrl+K" and "Text Editor::Ctrl+K", this builds
                // "Global::Ctrl+K --OR-- Text Editor::Ctrl+K ", and the trim below drops the final
                // space.
                foreach (object objBinding in objBindings)
                {
                    if (key.Length > 0)
                        key += "--OR-- ";
                    key = key + objBinding + " ";
                }

                key = key.Trim();
                // Commands with a blank name or no bindings are left out of the list.
                if (!cm.Name.Trim().Equals(string.Empty) && !key.Equals(string.Empty))
                    arlstResult.Add(cm.Name + "\\" + key);
            }

            return arlstResult;
        }

        /// <summary>
        /// Returns the name of the first command with a binding equal to comm, or an empty string
        /// when nothing matches or no command has a binding.
        /// </summary>
        public string CheckCommands(string comm, DTE2 application)
        {
            ArrayList arlstResult = GetCommands(application);

            if (arlstResult.Count > 0)
            {
                for (int i = 0; i < arlstResult.Count; i++)
                {
                    // Matches when any one of the bindings equals comm, with or without its scope
                    // prefix.
                    string entry = arlstResult[i].ToString();
                    bool matched = false;
                    // Everything after the first backslash is the bindings text; splitting on the
                    // separator and trimming recovers each binding, so "Ctrl+K" also matches "Text
                    // Editor::Ctrl+K".
                    foreach (string binding in entry.Substring(entry.IndexOf("\\") + 1).Split(new string[] { "--OR-- " }, StringSplitOptions.None))
                    {
                        string b = binding.Trim();
                        if (b.Equals(comm) || b.EndsWith("::" + comm))
                        {
                            matched = true;
                        }
                    }
                    if (matched)
                    {
                        // The command name is the part before the first backslash; the first
                        // matching entry in command order wins.
                        string s = arlstResult[i].ToString().Substring(0, arlstResult[i].ToString().IndexOf("\\"));
                        return s;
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
