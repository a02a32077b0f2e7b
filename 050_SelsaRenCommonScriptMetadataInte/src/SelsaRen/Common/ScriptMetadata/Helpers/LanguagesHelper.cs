/*
 * Loads the embedded full-text language list once into three lookup tables. Initialize reads a
 * manifest resource line by line, expecting tab-separated id, name and alias, and fills tables
 * keyed by id, by alias and by name, each mapping to the name. LanguagesById and LanguagesByAlias
 * run that load on first access, while Languages only returns what an earlier load filled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
    internal static class LanguagesHelper
    {
        private static Dictionary<int, string> s_languagesById;
        private static Dictionary<string, string> s_languagesByAlias;
        private static Dictionary<string, string> s_languages;

        internal static Dictionary<int, string> LanguagesById
        {
            get
            {
                if (s_languagesById == null)
                    Initialize();
                return s_languagesById;
            }
        }

        internal static Dictionary<string, string> LanguagesByAlias
        {
            get
            {
                // Loading is keyed on s_languagesById being null; Initialize fills all three
                // tables together.
                if (s_languagesById == null)
                    Initialize();
                return s_languagesByAlias;
            }
        }

        internal static Dictionary<string, string> Languages
        {
            // Stays null until LanguagesById or LanguagesByAlias has been read, because this
            // getter never loads.
            get { return s_languages; }
        }

        private static void Initialize()
        {
            Stream stream = null;

            try
            {
                // If the resource is missing, the stream is null and the StreamReader constructor
                // throws.
                stream = System.Reflection.Assembly.GetAssembly(typeof(LanguagesHelper)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Languages");
                using (StreamReader reader = new StreamReader(stream))
                {
                    // The reader now owns the stream and disposes it; clearing the local keeps the
                    // finally block from disposing it again.
                    stream = null;
                    s_languagesById = new Dictionary<int, string>();
                    s_languagesByAlias = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    s_languages = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                    while (!reader.EndOfStream)
                    {
                        string line = reader.ReadLine();
                        if (!string.IsNullOrEmpty(line))
                        {
                            string[] tsv = line.Split("\t".ToCharArray());
                            // Lines with any other field count are skipped; an id that is not an
                            // integer makes int.Parse throw, and a repeated id, alias or name
                            // makes Add throw.
                            if (tsv.Length == 3)
                            {
                                s_languagesById.Add(int.Parse(tsv[0], CultureInfo.InvariantCulture), tsv[1]);
                                s_languagesByAlias.Add(tsv[2], tsv[1]);
                                s_languages.Add(tsv[1], tsv[1]);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Only reached with a live stream if the StreamReader constructor failed before
                // taking ownership.
                if (stream != null) stream.Dispose();
            }
        }
    }
}
