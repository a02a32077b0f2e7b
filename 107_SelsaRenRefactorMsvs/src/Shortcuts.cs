using System;
using System.Collections;
using EnvDTE;
using EnvDTE80;

namespace SelsaRen.Refactor.Msvs
{
    /// <summary>
    /// Checks is the shortcut already in use
    /// </summary>
    public class Shortcuts
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Shortcuts()
        {

        }

        /// <summary>
        /// Check shortcuts
        /// </summary>
        /// <param name="application">VS application object</param>
        /// <returns>ArrayList</returns>
        public ArrayList GetCommands(DTE2 application)
        {
            // Each entry has the form "CommandName\binding", with several bindings joined by
            // "--OR-- ".
            ArrayList r = new ArrayList();
            foreach (Command command in application.Commands)
            {
                string s = string.Empty;
                
                // Bindings comes back from COM as an untyped object and is cast to Array so it can
                // be enumerated.
                foreach (object b in (Array)command.Bindings)
                {
                    if (s.Length > 0)
                    {
                        // This goes between bindings, for example "Global::Ctrl+R --OR-- Text
                        // Editor::Ctrl+R".
                        s += "--OR-- ";
                    }
                    
                    s += b + " ";
                }

                s = s.Trim();

                // Commands with a blank name or with no bindings are left out.
                if (!command.Name.Trim().Equals(string.Empty) && (!s.Equals(string.Empty)))
                {
                    r.Add(command.Name + "\\" + s);
                }
            }
             
            return r;
        }

        /// <summary>
        /// Check active shortcuts
        /// </summary>
        /// <param name="comm">Command name</param>
        /// <param name="application">Application name</param>
        /// <returns>string</returns>
        public string CheckCommands(string comm, DTE2 application)
        {
            ArrayList ar = GetCommands(application);
            if (ar.Count > 0)
            {
                for (int i = 0; i < ar.Count; i++)
                {
                    // A match counts at the end of the entry or just before a separator, so any
                    // binding of the command that ends with comm is found. The first Contains
                    // check adds nothing to the others.
                    if (ar[i].ToString().Contains(comm) && (ar[i].ToString().EndsWith(comm) || ar[i].ToString().Contains(comm + " --OR-- ")))
                    {
                        // This returns the command name before the first backslash, for the first
                        // entry that matches.
                        string rm = ar[i].ToString().Substring(0, ar[i].ToString().IndexOf("\\"));
                        
                        return rm;
                    }
                }
            }
            else
            {
                // Both this branch and the fall-through return an empty string when nothing
                // matches.
                return string.Empty;
            }
                        
            return string.Empty;
        }
    }
}
