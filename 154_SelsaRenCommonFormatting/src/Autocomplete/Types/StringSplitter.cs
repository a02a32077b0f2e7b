using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
    internal class StringSplitter
    {
        private static readonly char[] chars = new char[2] { '\r', '\n' };

        private readonly String text;
        private int index;

        internal StringSplitter(String text)
        {
            this.text = text;
            this.index = 0;
        }

        /// <summary>
        /// Advances past the next line break in the text
        /// </summary>
        /// <returns>The position after the next line break, the text length if there is none, or -1 when past the end</returns>
        internal int ReadLine()
        {
            // The index reaches text.Length after the final line, so one more call still returns
            // the length before calls start returning -1.
            if (this.index > this.text.Length)
            {
                return -1;
            }

            int index = this.text.IndexOfAny(StringSplitter.chars, this.index);

            if (index < 0)
            {
                this.index = this.text.Length + 1;
                return this.text.Length;
            }

            // A CR LF pair is consumed as a single break, as is a lone CR or a lone LF.
            if (this.text[index] == '\r')
            {
                ++index;
                if (this.text.Length > index && this.text[index] == '\n')
                {
                    ++index;
                }
            }
            else
            {
                ++index;
            }

            this.index = index;
            return this.index;
        }
    }      
}
