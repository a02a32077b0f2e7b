/*
 * Treats a block-wise char provider as one large string value and supports comparison with other
 * such values, plain strings, encoded bytes and binary data, as well as SQL literal text and
 * binary saving. Most comparisons read characters through the provider's indexer or enumerator, so
 * every call moves the provider's current block. The case-sensitive and case-insensitive variants
 * share their loops and differ only in the ComparerHandler delegate passed in.
 * GetFormattedValueInternal builds a quoted literal in which NUL characters are written as CHAR(0)
 * pieces joined with +.
 */
using System;
using System.Text;
using System.Collections;
using System.Data.SqlTypes;
using System.IO;
using System.Collections.Generic;
using SelsaRen.DataDiff.Engine.Data.DataStores;

namespace SelsaRen.DataDiff.Engine.Data
{
    [Serializable]
    public class BigString : BlobBase<char>, IBinarySerializable, IBigValueFormatter, IComparer
    {
        #region [ --- Constructors --- ]

        public BigString(BigDataProvider<char> filler) : base(filler)
        {
        }

        #endregion

        #region [ --- IBigValueFormatter Members --- ]

        string IBigValueFormatter.GetFormattedValue(int offset, int length)
        {
            // Quotes are added, and each text run that follows a NUL character gets an N prefix.
            return GetFormattedValueInternal(offset, length, true, true);
        }

        public string GetValueWithoutQuotes()
        {
            // Capacity starts at the total char count, and each block copy from the enumerator is
            // appended in order.
            StringBuilder result = new StringBuilder(ItemCount);
            foreach (char[] chars in provider)
            {
                result.Append(chars);
            }
            return result.ToString();
        }

        int IBigValueFormatter.Length
        {
            get { return ItemCount; }
        }

        #endregion

        #region [ --- IBinarySerializable members --- ]

        /// <summary>
        /// The header holds the char count; BinaryWriter then encodes the chars with its own
        /// encoding, so the byte length after the header can differ from that count.
        /// </summary>
        public void Save(BinaryWriter writer)
        {
            // write header
            writer.Write(this.ItemCount);

            // write value
            foreach (char[] buffer in provider)
            {
                // Arrays from the enumerator are trimmed to the filled part of the block, so
                // buffer.Length is the exact char count of each block.
                writer.Write(buffer, 0, buffer.Length);
            }
        }

        public int TypeId
        {
            get { return SerializationMap.BIG_STRING; }
        }


        #endregion

        #region [ --- Comparer --- ]

        /// <summary>
        /// Treats null, DBNull and the empty string all as missing and sorts missing values first;
        /// any other x must be a BigString and y a BlobBase&lt;char&gt;, or the casts throw.
        /// </summary>
        public class BigStringComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object x, object y)
            {
                bool d1 = (x == null || x == DBNull.Value);
                bool d2 = (y == null || y == DBNull.Value);

                // some data sources return empty string instead of null
                if ((x as string) != null && (x as string).Length == 0)
                    d1 = true;
                if ((y as string) != null && (y as string).Length == 0)
                    d2 = true;

                if (d1 && d2)
                {
                    return 0;
                }
                if (d1)
                {
                    return -1;
                }
                if (d2)
                {
                    return 1;
                }
                // Both values are present, so the comparison falls to BlobBase.Compare.
                return ((BigString)x).Compare((BlobBase<char>)y);
            }

            #endregion
        }

        /// <summary>
        /// Unlike BigStringComparer, only DBNull counts as missing here; empty strings and null go
        /// on to the casts.
        /// </summary>
        public int Compare(object x, object y)
        {
            bool d1 = (x is DBNull);
            bool d2 = (y is DBNull);

            if (d1 && d2)
            {
                return 0;
            }
            if (d1)
            {
                return -1;
            }
            if (d2)
            {
                return 1;
            }
            return ((BigString)x).Compare((BlobBase<char>)y);

        }
        #endregion

        #region [ --- Public Members --- ]

        /// <summary>
        /// Orders by length before content: a BigString with more chars returns 1 and one with
        /// fewer returns -1, so "b" against "aa" gives -1. Only strings of equal length are
        /// compared char by char; a null string returns 1.
        /// </summary>
        public int Compare(string value, bool ignoreCase)
        {
            if (value == null) return 1;

            if (provider.ItemCount - value.Length > 0)
            {
                return 1;
            }
            if (provider.ItemCount - value.Length < 0)
            {
                return -1;
            }

            ComparerHandler handler = (ignoreCase) ? new ComparerHandler(CompareIgnoreCase) : new ComparerHandler(CompareCase); 

            int charPosition = 0;
            foreach (char chr in value)
            {
                // Indexes run in ascending order, so each block is loaded once as the loop crosses
                // into it.
                int compareResult = handler(provider[charPosition++], chr);
                if (compareResult != 0)
                {
                    return compareResult;
                }
            }
            return 0;
        }

        public int Compare(Encoding encoding, SpatialCLRType spatialType)
        {
            // Compares with the spatial value's Text, ignoring case; the encoding is not involved.
            return Compare(spatialType.Text, true);
        }

        /// <summary>
        /// Encodes one block at a time and has bbd compare the resulting bytes at the running byte
        /// offset compPos. The Encoder is reused with flush false, so a surrogate pair split across
        /// two blocks is encoded as it would be in one piece.
        /// </summary>
        public int Compare(Encoding encoding, BigBinaryData bbd)
        {
            Encoder encoder = encoding.GetEncoder();
            // Sized for the worst case of one full block; for UTF-8 that is (4096 + 1) * 3 = 12291
            // bytes.
            byte[] bytes = new byte[encoding.GetMaxByteCount(provider.BufferLength)];
            int compPos = 0;
            foreach (char[] chars in this.provider)
            {
                int d = encoder.GetBytes(chars, 0, chars.Length, bytes, 0, false);
                int result = bbd.Compare(bytes, compPos, d);
                if (result != 0)
                {
                    return result;
                }
                compPos += d;
            }
            return 0;
        }

        /// <summary>
        /// Apart from the first length check, the result only shows equality: any differing byte or
        /// running past the end of array returns 1, never -1.
        /// </summary>
        public int Compare(Encoding encoding, byte[] array)
        {
            if (ItemCount < array.Length)
            {
                return -1;
            }
            Encoder encoder = encoding.GetEncoder();
            byte[] bytes = new byte[encoding.GetMaxByteCount(provider.BufferLength)];
            int compPos = 0;
            foreach (char[] chars in provider)
            {
                int d = encoder.GetBytes(chars, 0, chars.Length, bytes, 0, false);
                // Stops before array would be read past its end.
                if (compPos + d > array.Length)
                {
                    return 1;
                }
                for (int i = 0; i < d; i++)
                {
                    if (bytes[i] != array[compPos + i])
                    {
                        return 1;
                    }
                }
                compPos += d;
            }
            return 0;
        }

        /// <summary>
        /// Compares the common prefix ignoring case, then by length, through the private Compare
        /// overload.
        /// </summary>
        public int CompareIgnoringCase(BigString bsValue)
        {
            return Compare(bsValue, new ComparerHandler(CompareIgnoreCase));
        }

        public int CompareIgnoringTrailingSpaces(BigString bsValue)
        {
            return CompareIgnoringTrailingSpaces(bsValue, new ComparerHandler(CompareCase));
        }

        public int CompareIgnoringTrailingSpaces(string sValue)
        {
            return CompareIgnoringTrailingSpaces(sValue, new ComparerHandler(CompareCase));
        }

        public int CompareIgnoringTrailingSpacesAndCase(BigString bsValue)
        {
            return CompareIgnoringTrailingSpaces(bsValue, new ComparerHandler(CompareIgnoreCase));
        }

        public int CompareIgnoringTrailingSpacesAndCase(string sValue)
        {
            return CompareIgnoringTrailingSpaces(sValue, new ComparerHandler(CompareIgnoreCase));
        }

        /// <summary>
        /// Builds the whole value in memory as a string, block by block, in the same way as
        /// GetValueWithoutQuotes.
        /// </summary>
        public override object GetValue()
        {
            StringBuilder result = new StringBuilder(ItemCount);
            foreach (char[] buffer in provider)
            {
                result.Append(buffer);
            }
            return result.ToString();
        }
        #endregion

        #region [ --- Compare --- ]

        /// <summary>
        /// Compares the common prefix char by char through both indexers, then returns the length
        /// difference: "abc" against "abcde" gives 3 - 5 = -2.
        /// </summary>
        private int Compare(BigString obj, ComparerHandler handler)
        {
            if (obj == null) return 1;

            BigDataProvider<char> p1 = this.provider;
            BigDataProvider<char> p2 = obj.provider;

            int length = Math.Min(p1.ItemCount, p2.ItemCount);
            for (int i = 0; i < length; i++)
            {
                int compareResult = handler(p1[i], p2[i]);
                if (compareResult != 0)
                {
                    return compareResult;
                }
            }

            if (p1.ItemCount != p2.ItemCount)
            {
                return p1.ItemCount - p2.ItemCount;
            }

            return 0;
        }

        private delegate int ComparerHandler(char chr1, char chr2);

        /// <summary>
        /// Ordinal comparison of the two char values.
        /// </summary>
        private static int CompareCase(char chr1, char chr2)
        {
            return chr1.CompareTo(chr2);
        }

        private static int CompareIgnoreCase(char chr1, char chr2)
        {
            // Char.ToUpper without a culture argument uses the current culture, so the result can
            // depend on the thread's culture.
            return Char.ToUpper(chr1).CompareTo(Char.ToUpper(chr2));
        }
        
        /// <summary>
        /// Skips leading whitespace on both sides, then compares the remaining chars position by
        /// position over the shorter remainder. The longer remainder must have only whitespace past
        /// that point, or the result is inc: 1 if this value is longer and -1 otherwise. Example: "
        /// ab " against "ab" skips 2 and 0 chars, leaving 3 and 2; "ab" matches, and p1[4] is a
        /// space, so the result is 0.
        /// </summary>
        private int CompareIgnoringTrailingSpaces(BigString bsValue, ComparerHandler handler)
        {
            int thisIndex = 0;
            int valueIndex = 0;
            BigDataProvider<char> p1 = provider;
            BigDataProvider<char> p2 = bsValue.provider;
            for (; thisIndex < ItemCount; thisIndex++)
            {
                if (!Char.IsWhiteSpace(p1[thisIndex])) break;
            }
            for (; valueIndex < bsValue.ItemCount; valueIndex++)
            {
                if (!Char.IsWhiteSpace(p2[valueIndex])) break;
            }
            int thisIndexLimited = ItemCount - thisIndex;
            int valueIndexLimited = bsValue.ItemCount - valueIndex;

            int startIndex;
            BigDataProvider<char> base_p;
            int inc;

            // When both remainders have equal length, base_p is p2, but startIndex + len already
            // equals its count, so the tail loop below does not run.
            if (thisIndexLimited <= valueIndexLimited)
            {
                startIndex = valueIndex;
                base_p = p2;
                inc = -1;
            }
            else
            {
                startIndex = thisIndex;
                base_p = p1;
                inc = 1;
            }
            int len = Math.Min(thisIndexLimited, valueIndexLimited);

            int k = 0;
            for (int i = 0; i < len; i++)
            {
                char chr1 = p1[thisIndex + i];
                char chr2 = p2[valueIndex + i];

                int compareResult = handler(chr1, chr2);
                if (compareResult == 0)
                {
                    // A difference between two whitespace chars is held in k and returned only
                    // once a later position matches on a non-whitespace char: "a b" against "a\tb"
                    // holds the space/tab result and returns it at 'b'. A whitespace difference
                    // with nothing after it is ignored.
                    if (k != 0 && (!Char.IsWhiteSpace(chr1) || !Char.IsWhiteSpace(chr2)))
                    {
                        return k;
                    }
                }
                else
                    if (Char.IsWhiteSpace(chr1) && Char.IsWhiteSpace(chr2))
                    {
                        if (k == 0)
                        {
                            k = compareResult;
                        }
                    }
                    else
                    {
                        return compareResult;
                    }
            }
            // Moves to the first unmatched char of the longer remainder.
            startIndex = startIndex + len;
            int count = base_p.ItemCount;
            while (startIndex < count)
            {
                if (!Char.IsWhiteSpace(base_p[startIndex])) return inc;
                startIndex++;
            }
            return 0;
        }

        /// <summary>
        /// The string is trimmed at both ends, while this value skips only its leading whitespace
        /// and then requires its tail to be whitespace. Example: "  abc  " against " abc" compares
        /// "abc" from index 2, and indexes 5 and 6 are spaces, so the result is 0.
        /// </summary>
        private int CompareIgnoringTrailingSpaces(string sValue, ComparerHandler handler)
        {
            sValue = sValue.Trim();
            if (sValue.Length > ItemCount)
            {
                return -1;
            }
            int checkIndex;
            int l = ItemCount;
            for (checkIndex = 0; checkIndex < l; checkIndex++)
            {
                if (!Char.IsWhiteSpace(provider[checkIndex])) break;
            }

            int thisIndex = l - checkIndex;

            // What remains after the leading whitespace is shorter than the trimmed string, so
            // this value sorts first.
            if (thisIndex < sValue.Length)
            {
                return -1;
            }
            foreach (char chr in sValue)
            {
                char thisChr = provider[checkIndex];
                int compareResult = handler(thisChr, chr);
                if (compareResult != 0)
                {
                    return compareResult;
                }
                checkIndex++;
            }

            while (checkIndex < l)
            {
                char thisChr = provider[checkIndex];
                if (!Char.IsWhiteSpace(thisChr))
                {
                    return 1;
                }
                checkIndex++;
            }
            return 0;
        }

        #endregion

        #region [ --- Txt generation --- ]

        /// <summary>
        /// Writes the chars from offset on as a SQL string literal, doubling single quotes. Each
        /// NUL ends the quoted run and is written as +CHAR(0), and text after it starts again with
        /// +N'. Example: "a\0b" becomes 'a'+CHAR(0)+N'b'. Output capacity is length * 8 + 3, and
        /// most writes check pos against it.
        /// </summary>
        private string GetFormattedValueInternal(
            int offset,
            int length,
            bool useQuotes,
            bool useNBeforeQuotes)
        {
            if (offset < 0 || offset > ItemCount)
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            // Clamps length to the available chars: ItemCount 10, offset 8 and length 5 give
            // length 2.
            if (offset + length > ItemCount)
            {
                length = ItemCount - offset;
            }

            char[] buffer = new char[length * 8 + 3];
            int pos = 0;
            if (useQuotes)
            {
                buffer[pos++] = '\'';
            }

            // Assumes full 4096-char blocks: offset 5000 starts in block 1 at position 904.
            int block = offset / BigDataProvider<char>.MaxBufferLength;
            int blockOffset = offset % BigDataProvider<char>.MaxBufferLength;

            int charsWrote = 0;
            // Starts as a non-NUL char so that a NUL at the start still closes the opening quote,
            // which gives ''+CHAR(0).
            char lastChar = '1';

            do
            {
                provider.CurrentBlock = block;
                for (char[] chars = provider.Buffer; blockOffset < chars.Length && charsWrote < length; charsWrote++, blockOffset++)
                {
                    if (chars[blockOffset] == '\0' && useQuotes)
                    {
                        // Consecutive NUL chars write only +CHAR(0) each, since the quote was
                        // closed by the first one.
                        if (lastChar != '\0' && pos < buffer.Length) buffer[pos++] = '\'';
                        if (pos < buffer.Length) buffer[pos++] = '+';
                        Array.Copy("CHAR(0)".ToCharArray(), 0, buffer, pos, "CHAR(0)".Length);
                        pos += "CHAR(0)".Length;
                    }
                    else
                    {
                        // The first char after a NUL run reopens a quoted run with +, an optional
                        // N, and a quote.
                        if (charsWrote > 0 && lastChar == '\0' && useQuotes)
                        {
                            if (pos < buffer.Length) buffer[pos++] = '+';
                            if (pos < buffer.Length && useNBeforeQuotes) buffer[pos++] = 'N';
                            if (pos < buffer.Length) buffer[pos++] = '\'';
                        }
                        if (pos < buffer.Length) buffer[pos++] = chars[blockOffset];
                        // A single quote is doubled so it stays inside the literal.
                        if (useQuotes && chars[blockOffset] == '\'' && pos < buffer.Length) buffer[pos++] = '\'';
                    }
                    lastChar = chars[blockOffset];
                }
                block++;
                // Blocks after the first are read from their start.
                blockOffset = 0;
            } while (block < provider.BlockCount && charsWrote < length);

            // A value that ends in NUL ends with CHAR(0) and gets no closing quote.
            if (useQuotes && lastChar != '\0')
            {
                if (pos >= buffer.Length)
                {
                    // When the buffer is full, the last char is overwritten so that the literal
                    // still ends with a quote.
                    buffer[buffer.Length - 1] = '\'';
                }
                else
                {
                    buffer[pos++] = '\'';
                }
            }

            return new string(buffer, 0, pos);
        }

        #endregion
    }
}
