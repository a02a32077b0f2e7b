using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace SelsaRen.Common.MergeDiff.Algorithm
{
    /// <summary>
    /// Class representing one patch operation &lt;{Patch} https://en.wikipedia.org/wiki/Patch_(Unix)&gt;
    /// </summary>
    public class Patch
    {
        public IList<Diff> diffs = new List<Diff>();
        /// <summary>
        /// Start offset in the source text.
        /// </summary>
        public int start1;
        /// <summary>
        /// Start offset in the target text.
        /// </summary>
        public int start2;
        /// <summary>
        /// Length of thechunk in the source text.
        /// </summary>
        public int length1;
        /// <summary>
        /// Length of the chunk in the target text.
        /// </summary>
        public int length2;

        /// <summary>
        /// Emulate GNU diff's format.
        /// Header: &lt;{@@ -382,8 +481,9 @@}&gt;
        /// Indicies are printed as 1-based, not 0-based.
        /// </summary>
        /// <returns>The GNU diff string.</returns>
        public override string ToString()
        {
            string coords1;
            // An empty range prints the 0-based start unchanged; other ranges print start+1.
            // Example: start 5 gives "5,0" for length 0, "6" for length 1 and "6,3" for length 3.
            if (this.length1 == 0)
            {
                coords1 = this.start1 + ",0";
            }
            else if (this.length1 == 1)
            {
                coords1 = Convert.ToString(this.start1 + 1);
            }
            else
            {
                coords1 = (this.start1 + 1) + "," + this.length1;
            }
            string coords2;
            if (this.length2 == 0)
            {
                coords2 = this.start2 + ",0";
            }
            else if (this.length2 == 1)
            {
                coords2 = Convert.ToString(this.start2 + 1);
            }
            else
            {
                coords2 = (this.start2 + 1) + "," + this.length2;
            }
            StringBuilder text = new StringBuilder();
            text.Append("@@ -").Append(coords1).Append(" +")
            .Append(coords2).Append(" @@" + Environment.NewLine);
            // Escape the body of the patch with %xx notation.
            foreach (Diff aDiff in this.diffs)
            {
                // An operation other than these three gets no prefix character.
                switch (aDiff.operation)
                {
                    case Operation.INSERT:
                        text.Append('+');
                        break;
                    case Operation.DELETE:
                        text.Append('-');
                        break;
                    case Operation.EQUAL:
                        text.Append(' ');
                        break;
                }
                
                // Each diff becomes one line. UrlEncode writes spaces as '+' and a literal '+' as
                // %2B, so turning '+' back into ' ' restores only spaces.
                text.Append(HttpUtility.UrlEncode(aDiff.text, new UTF8Encoding()).Replace('+', ' ')).Append(Environment.NewLine);
            }
            return text.ToString();
        }
    };
}
