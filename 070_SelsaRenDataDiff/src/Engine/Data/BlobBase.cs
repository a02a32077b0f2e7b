/*
 * Base for large values whose items come from a BigDataProvider. It holds the provider and builds
 * a display prefix of at most 4096 items, further limited by MaxDisplayDataLength when that is
 * positive. It orders two values with the byte, char or generic provider comparison, chosen from
 * the runtime provider types, and then by total item count.
 */
using System;
using System.Text;

namespace SelsaRen.DataDiff.Engine.Data
{
    [Serializable]
    public abstract class BlobBase<T> where T: IComparable<T>
    {
        /// <summary>
        /// Zero or less means no limit beyond 4096; the field is static, so one value applies to
        /// all instances of the same T.
        /// </summary>
        public static int MaxDisplayDataLength = 0;

        protected readonly BigDataProvider<T> provider;

        public abstract object GetValue();

        protected BlobBase(BigDataProvider<T> filler)
        {
            provider = filler;
        }

        #region [ --- Properties --- ]

        public virtual string DisplayData
        {
            get
            {
                // Items are read through the provider's indexer, which loads blocks as needed.
                int displayLength = Math.Min(provider.ItemCount, 4096);
                if (MaxDisplayDataLength > 0)
                {
                    displayLength = Math.Min(displayLength, MaxDisplayDataLength);
                }
                StringBuilder sb = new StringBuilder(displayLength);
                for (int i = 0; i < displayLength; i++)
                {
                    sb.Append(provider[i]);
                }
                return sb.ToString();
            }
        }

        public int ItemCount
        {
            get { return provider.ItemCount; }
        }

        #endregion

        public int Compare(BlobBase<T> obj)
        {
            if (obj == null) return 1;

            BigDataProvider<T> p1 = this.provider;
            BigDataProvider<T> p2 = obj.provider;

            // T is generic, so the provider types are tested at run time through object casts;
            // matching byte providers go to the overload that uses memcmp.
            if ((object)p1 is BigDataProvider<byte> && (object)p2 is BigDataProvider<byte> )
            {
                int byteCmp = BigDataProvider<Byte>.Compare((object)this.provider as BigDataProvider<Byte>, (object)obj.provider as BigDataProvider<Byte>);
                if (byteCmp != 0)
                {
                    return byteCmp;
                }
            }
            else
                if ((object)p1 is BigDataProvider<char> && (object)p2 is BigDataProvider<char>)
                {
                    int byteCmp = BigDataProvider<char>.Compare((object)this.provider as BigDataProvider<char>, (object)obj.provider as BigDataProvider<char>);
                    if (byteCmp != 0)
                    {
                        return byteCmp;
                    }
                }
                else
                {
                    // The generic overload compares only the common prefix, so equal prefixes fall
                    // through to the count check below.
                    int compareResult = BigDataProvider<T>.Compare(p1, p2);
                    if (compareResult != 0)
                    {
                        return compareResult;
                    }
                }

            // Final tie break on total count: after an equal prefix, "abc" against "abcd" gives
            // -1.
            if (p1.ItemCount - p2.ItemCount > 0)
            {
                return 1;
            }
            else if (p1.ItemCount - p2.ItemCount < 0)
            {
                return -1;
            } else
            return 0;
        }

        #region [ --- Override --- ]

        /// <summary>
        /// Returns the display prefix, not the full value, so long values come back truncated.
        /// </summary>
        public override string ToString()
        {
            return DisplayData;
        }

        #endregion
    }
}
