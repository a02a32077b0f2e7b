/*
 * Text helpers for rule scripts that begin with a comment header. ReturnScript strips that header
 * off. ReturnScriptDescription pulls out the text between "Description:" and "Note.......:".
 * CreateStringDescription wraps a description into comment lines of about 50 characters.
 * CreateDescription prepends a header filled from the author and legal settings in ManageOptions,
 * and ReturnScript's fixed offset matches the end of that header, so
 * ReturnScript(CreateDescription(d, s)) gives back s when s holds no "**".
 */
using System;
using System.Collections.Generic;
using SelsaRen.Manage.Shared;
using System.Text.RegularExpressions;

namespace TestApp.Helpers
{
    public static class Tools
    {
        public static string ReturnScript(string s)
        {
            int scriptIndex = s.LastIndexOf("**");

            // The offset of 6 skips the last two asterisks of the header's final star row plus the
            // "\r\n\r\n" after it.
            string script = s.Substring(scriptIndex + 6);

            return script;
        }

        public static string ReturnScriptDescription(string test)
        {
            // Return the 'description' part of this script (removes 'author', 'copyright'...)
            int valueDescriptionIndex = test.LastIndexOf("Description:");

            // If either marker is missing, the input comes back unchanged.
            if (valueDescriptionIndex == -1)
                return test;
            else
            {
                int valueDescriptionIndexEnd = test.IndexOf("Note.......:", valueDescriptionIndex + 2);

                if (valueDescriptionIndexEnd == -1)
                    return test;
                else
                {
                    test = test.Remove(valueDescriptionIndexEnd);

                    // Example: "// Description: Checks X\r\n//   and Y\r\n// Note.......: z" is
                    // cut before Note and after the label, loses its "//" markers, is trimmed, and
                    // has its whitespace runs collapsed, giving "Checks X and Y".
                    test = test.Substring(valueDescriptionIndex);
                    test = test.Replace("Description:", "");
                    test = test.Replace("//", "");
                    test = test.Trim();
                    test = Regex.Replace(test, @"\s+", " ");

                    return test;
                }
            }
        }

        public static string CreateStringDescription(string description)
        {
            string line = description;
            string query = "";
            bool desc = true;
            int indexOfSpace = 0;

            do
            {
                if (description.Length > 50)
                {
                    // Wrapping prefers a break at position 50, then the first space from 51 to 60.
                    // Example: with 70 characters and a space at 50, the line is characters 0 to
                    // 49, and the 19 characters after the space go on.
                    if (description[50].Equals(' '))
                    {
                        line = description.Substring(0, 50);
                        indexOfSpace = 50;
                    }
                    else
                    {
                        indexOfSpace = 0;
                        for (int i = 51; i <= 60 && i <= description.Length - 1; i++)
                        {
                            if (description[i].Equals(' '))
                            {
                                line = description.Substring(0, i);
                                indexOfSpace = i;
                                break;
                            }
                        }

                        // No space from 51 to 60: take the last space before 50, so lines stay
                        // near 50 wide, else cut at 50.
                        for (int j = 50; indexOfSpace == 0 && 0 < j; j--)
                        {
                            if (description[j].Equals(' '))
                            {
                                line = description.Substring(0, j);
                                indexOfSpace = j;
                            }
                        }

                        if (indexOfSpace == 0)
                        {
                            line = description.Substring(0, 50);
                            // Set to 49 so the Substring below starts at 50, right after the
                            // forced cut.
                            indexOfSpace = 49;
                        }
                    }

                    // Drops the line and the space that ended it; a line cut at 50 drops no
                    // character.
                    description = description.Substring(indexOfSpace + 1);

                    // The first wrapped line gets ten spaces and no comment marker. Each later one
                    // starts a new line with "//" and sixteen spaces.
                    if (query.Length > 0)
                        query = query + "\n//                " + line;
                    else
                        query = "          " + line;
                }
                else
                {
                    // The last piece of 50 characters or fewer always goes on its own new line. So
                    // a short description comes back as a single newline-led comment line.
                    query = query + "\n//                " + description;
                    desc = false;
                }
            } while (desc);
           
            return query;
        }

        public static string CreateDescription(string description, string script)
        {
            // The header ends with a star row and a blank line before the script, which is the
            // layout ReturnScript expects.
            string header = string.Format("//*****************************************************************************\r\n// Author.....: {0}\r\n// Copyright..: {1}\r\n// Rule Type..: Best Practices\r\n//*****************************************************************************\r\n\r\n{2}", ManageOptions.Instance.GeneralSettings.txtAuthor, ManageOptions.Instance.GeneralSettings.txtLegal, script);

            return header;
        }
    }
}
