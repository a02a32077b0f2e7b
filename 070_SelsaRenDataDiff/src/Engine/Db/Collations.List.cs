using System.Collections.Generic;

namespace SelsaRen.DataDiff.Engine.Db
{
    /// <summary>
    /// The collations known without a server (windows collation families with their usual
    /// sensitivity suffixes, and the SQL_ collations), each with the code page of its
    /// non-Unicode data.
    /// </summary>
    public static partial class Collations
    {
        public const string DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";

        private static readonly string[] s_suffixes = { "_CI_AS", "_CS_AS", "_CI_AI", "_CS_AI", "_CI_AS_KS_WS", "_BIN", "_BIN2" };

        static Collations()
        {
            var families = new Dictionary<string, int>
            {
                { "Latin1_General", 1252 }, { "Danish_Norwegian", 1252 }, { "Finnish_Swedish", 1252 }, { "French", 1252 },
                { "German_PhoneBook", 1252 }, { "Icelandic", 1252 }, { "Modern_Spanish", 1252 }, { "Traditional_Spanish", 1252 },
                { "Albanian", 1250 }, { "Croatian", 1250 }, { "Czech", 1250 }, { "Hungarian", 1250 }, { "Polish", 1250 },
                { "Romanian", 1250 }, { "Slovak", 1250 }, { "Slovenian", 1250 },
                { "Cyrillic_General", 1251 }, { "Ukrainian", 1251 }, { "Greek", 1253 }, { "Turkish", 1254 },
                { "Hebrew", 1255 }, { "Arabic", 1256 }, { "Estonian", 1257 }, { "Latvian", 1257 }, { "Lithuanian", 1257 },
                { "Vietnamese", 1258 }, { "Thai", 874 }, { "Japanese", 932 }, { "Chinese_PRC", 936 }, { "Korean_Wansung", 949 },
                { "Chinese_Taiwan_Stroke", 950 },
            };
            CollationWithCodePage = new Dictionary<string, int>();
            foreach (KeyValuePair<string, int> family in families)
            {
                foreach (string suffix in s_suffixes)
                {
                    CollationWithCodePage[family.Key + suffix] = family.Value;
                }
            }
            foreach (string sql in new[] { "SQL_Latin1_General_CP1_CI_AS", "SQL_Latin1_General_CP1_CS_AS", "SQL_Latin1_General_CP1_CI_AI",
                "SQL_Latin1_General_CP1_CS_AI", "SQL_Latin1_General_CP850_BIN", "SQL_Latin1_General_CP850_BIN2" })
            {
                CollationWithCodePage[sql] = sql.Contains("CP850") ? 850 : 1252;
            }
            CollationWithCodePage["SQL_Latin1_General_CP1250_CI_AS"] = 1250;
            CollationWithCodePage["SQL_Latin1_General_CP1251_CI_AS"] = 1251;
            CollationWithCodePage["SQL_Latin1_General_CP1253_CI_AS"] = 1253;
            CollationWithCodePage["SQL_Latin1_General_CP1254_CI_AS"] = 1254;
            CollationWithCodePage["SQL_Latin1_General_CP1255_CI_AS"] = 1255;
            CollationWithCodePage["SQL_Latin1_General_CP1256_CI_AS"] = 1256;
            CollationWithCodePage["SQL_Latin1_General_CP1257_CI_AS"] = 1257;
        }

        public static IEnumerable<string> Get()
        {
            return CollationWithCodePage.Keys;
        }
    }
}
