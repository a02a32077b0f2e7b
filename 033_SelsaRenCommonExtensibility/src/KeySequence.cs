using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Represents KeySequence class that contains key values of the character sequence
    /// </summary>
    public class KeySequence
    {
        /// <summary>
        /// The list is built once from the AccentFormatter.Combination keys, so every sequence
        /// matches an entry there. The list and each sequence's Count are shared process-wide.
        /// </summary>
        private static readonly List<KeySequence> s_list;

        /// <summary>
        /// Represents current sequence count
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Represents an array of integers that contains key character values
        /// </summary>
        public int[] Sequence { get; set; }

        /// <summary>
        /// Initializes an instance of the KeySequence class
        /// </summary>
        /// <param name="newSequence">Integer values of the key characters</param>
        public KeySequence(int[] newSequence)
        {
            Sequence = newSequence;
        }

        static KeySequence() 
        {
            s_list = new List<KeySequence>();
            s_list.AddRange(
                AccentFormatter.Combination.Keys
                    .Select(x => new
                    {
                        String = x,
                        Sequence = x.Select(c => (int)c).ToArray()
                    })
                    .Select(s => new KeySequence(s.Sequence))
            );
        }

        /// <summary>
        /// Returns formatted symbol value
        /// </summary>
        /// <param name="provider">Represents format provider interface</param>
        /// <returns>Pressed character to string</returns>
        public string ToString(IFormatProvider provider)
        {
            if (provider != null)
            {
                // An int[] is not an object[], so Sequence is passed as one format argument and
                // reaches ICustomFormatter.Format whole.
                return
                    string.Format(provider, "{0}", Sequence);
            }
            else
            {
                return
                    new string(
                        Sequence.Select(x => (char)x).ToArray());
            }
        }

        /// <summary>
        /// Returns formatted symbol value
        /// </summary>
        /// <returns>Pressed character to string</returns>
        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Returns whether the current key sequence
        /// captures pressed symbol value
        /// </summary>
        /// <param name="keyValue">Represents character integer value</param>
        /// <returns>True - if the sequence captures pressed symbol</returns>
        public bool Captures(int keyValue)
        {
            // Count is how many leading keys have matched so far. A key advances Count only if it
            // sits at index Count. Count resets to 0 only when the key differs from the first
            // element.
            int length = Sequence.Length;

            // Take the sequence [accent, a]. Accent gives Count 1, then a gives 2 and a capture.
            // Accent then b resets Count to 0. Accent then accent keeps Count at 1.
            while (length-- > 0)
            {
                if (Sequence[length] == keyValue)
                {
                    if (Count == length)
                    {
                        Count++;
                        break;
                    }
                    continue;
                }

                if (length == 0)
                {
                    Count = 0;
                }
            }

            bool captured = (Sequence.Length == Count);
            // Count resets after a capture so the sequence starts over on the next key.
            Count = (captured ? 0 : Count);

            return captured;
        }

        /// <summary>
        /// Returns first, if any, sequence that captures pressed symbol
        /// </summary>
        /// <param name="keyValue">Represents character integer value</param>
        /// <returns>KeySequence instance, if any</returns>
        public static KeySequence Captured(int keyValue)
        {
            // FirstOrDefault stops at the first capture, so that key does not advance sequences
            // later in s_list.
            KeySequence captured = s_list.FirstOrDefault(x => x.Captures(keyValue));
            if (captured != null)
            {
                // After a capture every sequence starts over on the next key.
                s_list.ForEach(x => x.Count = 0);
            }
            return captured;
        }
    }
}
