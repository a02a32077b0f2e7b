using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Performs symbol conversion
    /// </summary>
    public class AccentFormatter : IFormatProvider, ICustomFormatter
    {
        /// <summary>List of available candidates and accents</summary>
        public readonly static Dictionary<string, char> Combination;

        /// <summary>Represents acute accent symbol</summary>
        public readonly static string AcuteSymbol;

        /// <summary>Represents grave accent symbol</summary>
        public readonly static string GraveSymbol;

        /// <summary>
        /// These are the letters that take an acute accent. Index i pairs with index i of the acute
        /// tables below, so order matters.
        /// </summary>
        public readonly static char[] AcuteCandidates;

        /// <summary>
        /// These are the letters that take a grave accent, paired by index with the grave tables.
        /// </summary>
        public readonly static char[] GraveCandidates;

        /// <summary>Represents accent formatter instance</summary>
        public readonly static AccentFormatter Default = new AccentFormatter();

        static AccentFormatter() 
        {
            const char latinSmallLetterAe = (char)230;
            const char latinSmallLetterOWithSlash = (char)248;

            AcuteSymbol = ((char)180).ToString();
            GraveSymbol = ((char)96).ToString();

            AcuteCandidates = ("acegiklmnoprsuwyz" + latinSmallLetterAe + latinSmallLetterOWithSlash).ToArray();
            GraveCandidates = "aeinouwy".ToArray();

            // Each table must have as many entries as its candidate array. A longer table makes
            // type initialization fail on the index. A shorter one drops the trailing candidates.
            // The acute tables have 19 entries and the grave tables 8.
            var convertionList1 =
                new int[]{ 225, 263, 233, 501, 237, 7729, 314, 7743, 324, 243, 7765, 341, 347, 250,
                    7811, 253, 378, 509, 511 }
                    .Select((x, i) => new
                    {
                        Key = AcuteSymbol + AcuteCandidates[i],
                        Value = (char)x
                    });
            var convertionList2 =
                new int[] { 193, 262, 201, 500, 205, 7728, 313, 7742, 323, 211, 7764, 340, 346, 218,
                    7810, 221, 377, 508, 510 }
                    .Select((x, i) => new
                    {
                        Key = AcuteSymbol + char.ToUpper(AcuteCandidates[i]),
                        Value = (char)x
                    });
            var convertionList3 =
                new int[] { 224, 232, 236, 505, 242, 249, 7809, 7923 }

                    .Select((x, i) => new
                    {
                        Key = GraveSymbol + GraveCandidates[i],
                        Value = (char)x
                    });
            var convertionList4 =
                new int[] { 192, 200, 204, 504, 210, 217, 7808, 7922 }
                    .Select((x, i) => new
                    {
                        Key = GraveSymbol + char.ToUpper(GraveCandidates[i]),
                        Value = (char)x
                    });

            // Keys are the accent symbol followed by the letter, e.g. AcuteSymbol + "a". A
            // duplicate key would make ToDictionary throw and type initialization fail.
            Combination = convertionList1
                            .Concat(convertionList2)
                            .Concat(convertionList3)
                            .Concat(convertionList4)
                            .ToDictionary(
                                x => x.Key,
                                x => x.Value);
        }

        string ICustomFormatter.Format(string format, object arg, IFormatProvider formatProvider)
        {
            // arg must be an int[] of character codes, as KeySequence.ToString passes it. Anything
            // else makes the as cast yield null, and Select then throws.
            return GetAccent(new string((arg as int[]).Select(x => (char)x).ToArray()));
        }

        object IFormatProvider.GetFormat(Type formatType)
        {
            // Only ICustomFormatter is served, so string.Format routes the argument through Format
            // above.
            if (typeof(ICustomFormatter) == formatType)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Returns accented character relative to the key sequence
        /// </summary>
        /// <param name="input">Key sequence</param>
        /// <returns>Represents character that corresponds to the key sequence</returns>
        public static string GetAccent(string input)
        {
            // Input that is not a key yields an empty string, not an exception.
            if (!Combination.Keys.Contains(input, StringComparer.OrdinalIgnoreCase))
            {
                return string.Empty;
            }
            else
            {
                return Combination[input].ToString();
            }
        }
    }
}
