/*
 * Reads every command registered with the DTE2 application and flattens each one into a
 * "Name\bindings" string. It then searches those strings for a given key binding to report which
 * command already uses it. CheckCommands rebuilds the list through GetCommands on each call, so it
 * reflects the current bindings.
 */
using System;
using EnvDTE;
using EnvDTE80;
using System.Collections;

namespace SelsaRen.Search.Ssms
{
    public class Shortcuts
    {
        public Shortcuts()
        {
        }

        public ArrayList GetCommands(DTE2 application)
        {
            ArrayList myList = new ArrayList();
            // Bindings are joined with "--OR-- ". A command X bound to "Global::Ctrl+C" and "Text
            // Editor::Ctrl+Ins" becomes "X\Global::Ctrl+C --OR-- Text Editor::Ctrl+Ins" once the
            // trailing space is trimmed.
            foreach (Command myComm in application.Commands)
            {
                string bindingText = "";
                foreach (object myObj in (object[])myComm.Bindings)
                {
                    if (bindingText.Length > 0)
                    {
                        bindingText += "--OR-- ";
                    }
                    bindingText += myObj + " ";
                }
                bindingText = bindingText.Trim();
                // Commands with a blank name or no bindings are left out of the list.
                if (!(myComm.Name.Trim().Equals(string.Empty)) && !(bindingText.Equals(string.Empty)))
                {
                    myList.Add(myComm.Name + "\\" + bindingText);
                }
            }
            return myList;
        }

        public string CheckCommands(string comm, DTE2 application)
        {
            ArrayList myArrayList = GetCommands(application);
            if (myArrayList.Count > 0)
            {
                for (int i = 0; i < myArrayList.Count; i++)
                {
                    // Matches when any one of the bindings equals comm, with or without its scope prefix.
                    string entry = myArrayList[i].ToString();
                    bool matched = false;
                    foreach (string binding in entry.Substring(entry.IndexOf(@"\") + 1).Split(new string[] { "--OR-- " }, StringSplitOptions.None))
                    {
                        string b = binding.Trim();
                        if (b.Equals(comm) || b.EndsWith("::" + comm))
                        {
                            matched = true;
                        }
                    }
                    if (matched)
                    {
                        // The first matching entry wins, and its command name is the text before
                        // the first backslash. When nothing matches, or the list is empty,
                        // string.Empty is returned.
                        string name = myArrayList[i].ToString().Substring(0, myArrayList[i].ToString().IndexOf(@"\"));
                        return name;
                    }
                }
            }
            else
                return string.Empty;
            return string.Empty;
        }
    }
}
