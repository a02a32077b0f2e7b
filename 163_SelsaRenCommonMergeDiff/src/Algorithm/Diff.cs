using System;

namespace SelsaRen.Common.MergeDiff.Algorithm
{
    /// <summary>
    /// Class representing one diff operation &lt;{Diff} https://en.wikipedia.org/wiki/Diff&gt;
    /// </summary>
    [Serializable]
    public class Diff
    {
        /// <summary>
        /// One of: INSERT, DELETE or EQUAL.
        /// </summary>
        public Operation operation;
        /// <summary>
        /// The text associated with this diff operation.
        /// </summary>
        public string text;

        /// <summary>
        /// Constructor.  Initializes the diff with the provided values.
        /// </summary>
        /// <param name="operation">One of INSERT, DELETE or EQUAL</param>
        /// <param name="text">The text being applied</param>
        public Diff(Operation operation, string text)
        {
            this.operation = operation;
            this.text = text;
        }

        //  Is this Diff equivalent to another Diff?
        public override bool Equals(object obj)
        {
            Diff diff = obj as Diff;
            if (diff == null)
                return false;

            // Two diffs are equal when operation and text both match, with text compared by value.
            return diff.operation == this.operation && diff.text == this.text;
        }

        //  Is this Diff equivalent to another Diff?
        public bool Equals(Diff obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }
            return obj.operation == this.operation && obj.text == this.text;
        }

        public override int GetHashCode()
        {
            // text must be non-null here, although Equals accepts null text.
            return text.GetHashCode() ^ operation.GetHashCode();
        }

        /// <summary>
        /// Display a human-readable version of this Diff.
        /// </summary>
        /// <returns>text version</returns>
        public override string ToString()
        {
            // Only Environment.NewLine is shown as ¶; a lone "\n" stays as it is. Example:
            // Diff(INSERT,"ab¶c").
            string prettyText = this.text.Replace(Environment.NewLine, "¶");
            return "Diff(" + this.operation.ToString() + ",\"" + prettyText + "\")";
        }
    };
}
