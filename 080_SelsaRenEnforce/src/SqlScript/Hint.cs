/*
 * Splits a table hint's text into a kind name and its parameter text, then maps the name to
 * HintKind.
 */
using System;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class Hint : StatementsPart
    {
        public readonly string Parameters;

        public readonly TableSource TableSource;

        string fullvalue;
        string rawvalue;



        internal Hint(Statement Statement, TableSource tableSource, XmlElement stick, int num, string fullvalue)
            : base(stick, tableSource) {
            this.TableSource = tableSource;
            this.fullvalue = fullvalue;
            // '=' is searched before '(', so "INDEX=(ix)" keeps "(ix)" as parameters. Example
            // "INDEX(ix1)": name "INDEX", and parameters "ix1)" lose their closing parenthesis to
            // give "ix1"; "NOLOCK" has no separator and parameters "".
            int ind = fullvalue.IndexOf('=');
            if (ind == -1)
                ind = fullvalue.IndexOf('(');
            this.rawvalue = (ind == -1) ? fullvalue : fullvalue.Left((uint)ind).Trim().ToUpper();
            this.Parameters = (ind == -1) ? "" : fullvalue.Substring(ind + 1).Trim();
            if (ind > -1 && fullvalue[ind] == '(' && Parameters.Right(1) == ")")
                this.Parameters = Parameters.Left((uint)(Parameters.Length - 1)).Trim();
        }



        public HintKind HintKind {
            get {
                return LazyLoadedHintKind();
            }
        }



        /// <summary>
        /// Case-insensitive parse; Enum.Parse throws ArgumentException for a name that is not a
        /// HintKind member.
        /// </summary>
        private HintKind LazyLoadedHintKind() {
            return (HintKind)Enum.Parse(typeof(HintKind), rawvalue, true);
        }
    }
}
